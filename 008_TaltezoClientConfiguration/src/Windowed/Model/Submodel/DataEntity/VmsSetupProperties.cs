/*
 * Maps named parameters of an IStorageContainer to and from the properties of input items and a
 * VmsAnalogPortSetup. VmsAnalogProperties reads and writes the simulation, poll interval,
 * interface type and range parameters. AirTempProperties derives from it and adds channel and
 * min/max parameters, while AirHumProperties derives from SharedProperties directly and handles
 * all of its parameters itself. In each Load, base.Load runs first, then the parameters are read,
 * and only when IOType is Analog is a VmsAnalogPortSetup built into PortSetup.InitialValue. Each
 * Save writes Analog items back from PortSetup.Value, so channel, limits and interval come from
 * the edited setup rather than from the loaded fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Taltezo.Services.i18n;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.Network;
using Taltezo.HmiLib.Utils;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
    /// <summary>
    /// Holds the parameters shared by analog input items; a derived Load calls this Load first, so
    /// IOType and PollInterval are filled before it builds its port setup.
    /// </summary>
    internal abstract class VmsAnalogProperties : SharedProperties, ISimulation
    {
        #region ISimulation properties
        /// <summary>
        /// Simulation settings come from "SimulationDataInterval" and "SimulateData"; on save the
        /// interval is written only when changed, and the flag every time.
        /// </summary>
        public int SimulationInterval { get; set; }
        public bool Simulate { get; set; }
        #endregion //#region ISimulation properties

        /// <summary>
        /// Read from the "RangeMin" and "RangeMax" parameters and written back with pattern "0.00#"
        /// only when ValueIsEqual reports a change.
        /// </summary>
        public double RangeMin { get; set; }
        public double RangeMax { get; set; }
        /// <summary>
        /// Set only by Load and passed by derived classes to VmsAnalogPortSetup.Create; Save writes
        /// the interval from the port setup instead.
        /// </summary>
        protected int PollInterval { get; set; }
      
        /// <summary>
        /// Load from persistent memory
        /// </summary>
        /// <param name="container">IStorageContainer with references to this configuration item</param>
        /// <param name="externals">References to other configuration items not directly referenced by this configuration item</param>
        /// <param name="error">Eventual error that occurred during configuration</param>
        /// <returns></returns>
        public override bool Load(IStorageContainer container, IDictionary<string, IStorageContainer> externals, out string error)
        {
            // Parameters are parsed only when the base load succeeds; otherwise the properties
            // here keep their prior values and the base error is returned.
            bool returnValue = base.Load(container, externals, out error);

            if (returnValue)
            {
                // Identifiers not listed below are ignored, and a repeated identifier overwrites
                // the earlier value, so the last one read wins.
                foreach (IStorageParameter param in container.Parameters)
                {
                    switch (param.Identifier)
                    {
                        case "SimulationDataInterval":
                            SimulationInterval = Convert.ToInt32(param.Value, ENFormat.FrameworkCulture);
                            break;
                        case "SimulateData":
                            Simulate = Convert.ToBoolean(param.Value, ENFormat.FrameworkCulture);
                            break;
                        case "AnalogPollInterval":
                            // NumberStyles.Integer accepts surrounding whitespace and a leading
                            // sign but not decimals, so "100" parses while "1.5" throws a
                            // FormatException that leaves Load as an exception rather than through
                            // error.
                            PollInterval = Int32.Parse(param.Value.ToString(), System.Globalization.NumberStyles.Integer, ENFormat.FrameworkCulture);
                            break;
                        case "InterfaceType":
                            // Parsing ignores case and throws on an unknown name; only Analog is
                            // assigned, so any other value leaves IOType as base.Load set it.
                            var iftype = (InterfaceType)Enum.Parse(typeof(InterfaceType), param.Value.ToString(), true);
                            if (iftype == InterfaceType.Analog)
                            {
                                IOType = iftype;
                            }
                            break;
                        case "RangeMin":
                            RangeMin = ENFormat.StringToDouble(param.Value.ToString());
                            break;
                        case "RangeMax":
                            RangeMax = ENFormat.StringToDouble(param.Value.ToString());
                            break;
                    }
                }
            }

            return returnValue;
        }

        public override bool Save(IStorageContainer container, IDictionary<string, IStorageContainer> externals)
        {
            // The parameters below are written whatever base.Save returns; its result is only
            // passed on.
            bool returnValue = base.Save(container, externals);
            VmsAnalogPortSetup setup = null;

            if (IOType == InterfaceType.Analog)
            {
                // Edits made in the port setup live in PortSetup.Value, so the interval is saved
                // from there.
                setup = PortSetup.Value as VmsAnalogPortSetup;
            }

            foreach (IStorageParameter param in container.Parameters)
            {
                switch (param.Identifier)
                {
                    case "SimulationDataInterval":
                        if (!ValueIsEqual(param, SimulationInterval))
                        {
                            param.Value = SimulationInterval.ToString(ENFormat.FrameworkCulture);
                        }
                        break;
                    case "SimulateData":
                        // Written unconditionally, unlike the interval and range parameters beside
                        // it.
                        param.Value = Simulate.ToString(ENFormat.FrameworkCulture);
                        break;
                    case "AnalogPollInterval":
                        // Skipped entirely for non-Analog items, which leaves the stored interval
                        // as it was.
                        if (IOType == InterfaceType.Analog && !ValueIsEqual(param,setup.Interval))
                        {
                            param.Value = setup.Interval.ToString(ENFormat.FrameworkCulture);
                        }
                        break;
                    case "InterfaceType":
                        // Writes the enum name, which the case-insensitive parse in Load reads
                        // back.
                        param.Value = IOType.ToString();
                        break;
                    case "RangeMin":
                        if (!ValueIsEqual(param, RangeMin))
                        {
                            param.Value = ENFormat.DoubleToString(RangeMin, "0.00#");
                        }
                        break;
                    case "RangeMax":
                        if (!ValueIsEqual(param, RangeMax))
                        {
                            param.Value = ENFormat.DoubleToString(RangeMax, "0.00#");
                        }
                        break;
                }
            }

            return returnValue;
        }
    }

    /// <summary>
    /// Temperature input item: adds channel and min/max parameters to the shared analog ones and
    /// forces the direction to In.
    /// </summary>
    internal class AirTempProperties : VmsAnalogProperties
    {
        public AirTempProperties()
        {
        }

        public override bool AllowUserEdit
        {
            get { return true; }
        }

        public override bool Load(IStorageContainer container, IDictionary<string, IStorageContainer> externals, out string error)
        {
            // The base load runs first so that IOType and PollInterval are known when the port
            // setup is built below; this loop runs even when the base load failed.
            bool returnValue = base.Load(container, externals, out error);
            string channel = string.Empty;
            double minTemp = 0;
            double maxTemp = 0;
            foreach (IStorageParameter param in container.Parameters)
            {
                switch (param.Identifier)
                {
                    case "AnalogChannelTemp":
                        // The stored physical name is mapped to a logical one; when no mapping is
                        // found, error is set and false is returned, but this break only leaves
                        // the switch, so later parameters still load.
                        string name = NavEngineInterfaceMapper.Instance.GetLogicalName(true, param.Value.ToString());

                        if (string.IsNullOrEmpty(name))
                        {
                            error = "Air/temperature interface: Unable to find channel";
                            returnValue = false;
                            break;
                        }
                        channel = name;
                        break;
                    case "AnalogTempMinVolt":
                        minTemp = ENFormat.StringToDouble(param.Value.ToString());
                        break;
                    case "AnalogTempMaxVolt":
                        maxTemp = ENFormat.StringToDouble(param.Value.ToString());
                        break;
                }
            }

            // Channel and limits gathered in the loop meet the base-loaded interval here; a failed
            // lookup leaves the channel empty, and a missing limit parameter leaves that limit at
            // 0.
            if (IOType == InterfaceType.Analog)
            {
                // Force use of VmsAnalogPortSetup
                PortSetup.InitialValue = VmsAnalogPortSetup.Create(channel, PollInterval, minTemp, maxTemp, AnalogValueType.Temperature);
            }

            // override direction
            Direction = NetworkDirection.In;
            return returnValue;
        }

        public override bool Save(IStorageContainer container, IDictionary<string, IStorageContainer> externals)
        {
            // The base save writes simulation, interval, interface type and range first; this loop
            // then adds the channel and limits.
            bool returnValue = base.Save(container, externals);
            VmsAnalogPortSetup setup = null;

            if (IOType == InterfaceType.Analog)
            {
                setup = PortSetup.Value as VmsAnalogPortSetup;
            }

            foreach (IStorageParameter param in container.Parameters)
            {
                switch (param.Identifier)
                {
                    case "AnalogChannelTemp":
                        if (IOType != InterfaceType.Analog)
                        {
                            break;
                        }
						// When the logical channel has no physical name, the stored value is left
						// as it was instead of being cleared.
						string phyName = NavEngineInterfaceMapper.Instance.GetPhysicalName(setup.Channel);

						if(String.IsNullOrEmpty(phyName))
						{
							break;
						}
                        param.Value = NavEngineInterfaceMapper.Instance.GetPhysicalName(setup.Channel);
                        break;
                    case "AnalogTempMinVolt":
                        if (IOType != InterfaceType.Analog)
                        {
                            break;
                        }
                        // Limits are saved with pattern "0.00", which has fewer decimals than the
                        // range pattern used by the base class.
                        param.Value = ENFormat.DoubleToString(setup.MinValue, "0.00");
                        break;
                    case "AnalogTempMaxVolt":
                        if (IOType != InterfaceType.Analog)
                        {
                            break;
                        }
                        param.Value = ENFormat.DoubleToString(setup.MaxValue, "0.00");
                        break;
                }
            }

            return returnValue;
        }
    }

    /// <summary>
    /// Humidity input item that derives from SharedProperties directly, so it parses the
    /// simulation, poll interval and interface type parameters itself and keeps the interval in a
    /// local.
    /// </summary>
    public class AirHumProperties : SharedProperties, ISimulation
    {
        public AirHumProperties()
        { }

        #region ISimulation properties
        
        public int SimulationInterval { get; set; }
        public bool Simulate { get; set; }
        #endregion //#region ISimulation properties

        public override bool AllowUserEdit
        {
            get { return true; }
        }

        /// <summary>
        /// Load from persistent memory
        /// </summary>
        /// <param name="container">IStorageContainer with references to this configuration item</param>
        /// <param name="externals">References to other configuration items not directly referenced by this configuration item</param>
        /// <param name="error">Eventual error that occurred during configuration</param>
        /// <returns></returns>
        public override bool Load(IStorageContainer container, IDictionary<string, IStorageContainer> externals, out string error)
        {
            // Unlike VmsAnalogProperties, parameters are read whether or not the base load
            // succeeded.
            bool returnValue = base.Load(container, externals, out error);
            string channel = string.Empty;
            int pollInterval = 0;
            double minHum = 0, maxHum = 0;

            foreach (IStorageParameter param in container.Parameters)
            {
                switch (param.Identifier)
                {
                    case "SimulationDataInterval":
                        SimulationInterval = Convert.ToInt32(param.Value, ENFormat.FrameworkCulture);
                        break;
                    case "SimulateData":
                        Simulate = Convert.ToBoolean(param.Value, ENFormat.FrameworkCulture);
                        break;
                    case "AnalogChannelHum":
                        // Uses the single-argument lookup with no empty check, so Load does not
                        // report a missing channel.
                        channel = NavEngineInterfaceMapper.Instance.GetLogicalName(param.Value.ToString());
                        break;
                    case "AnalogHumMinVolt":
                        minHum = ENFormat.StringToDouble(param.Value.ToString());
                        break;
                    case "AnalogHumMaxVolt":
                        maxHum = ENFormat.StringToDouble(param.Value.ToString());
                        break;
                    case "AnalogPollInterval":
                        pollInterval = Int32.Parse(param.Value.ToString(), System.Globalization.NumberStyles.Integer, ENFormat.FrameworkCulture);
                        break;
                    case "InterfaceType":
                        // Parsing here is case-sensitive, unlike the base analog class, so
                        // "analog" throws where "Analog" is accepted.
                        var iftype = (InterfaceType)Enum.Parse(typeof(InterfaceType), param.Value.ToString());
                        if (iftype == InterfaceType.Analog)
                        {
                            IOType = iftype;
                        }
                        break;
                }
            }
            if (IOType == InterfaceType.Analog)
            {
                // Built only for Analog items from the values gathered in the loop; a parameter
                // absent from the container leaves its value empty or 0.
                PortSetup.InitialValue = VmsAnalogPortSetup.Create(channel, pollInterval, minHum, maxHum, AnalogValueType.Temperature);
            }
            
            // Direction is forced to In on every load, whatever base.Load set and whether or not
            // loading failed.
            Direction = NetworkDirection.In;
            return returnValue;
        }

        public override bool Save(IStorageContainer container, IDictionary<string, IStorageContainer> externals)
        {
            // Every parameter here is overwritten on save without a ValueIsEqual check, unlike the
            // base analog class.
            bool returnValue = base.Save(container, externals);
            VmsAnalogPortSetup setup = null;
            if (IOType == InterfaceType.Analog)
            {
                setup = PortSetup.Value as VmsAnalogPortSetup;
            }
            foreach (IStorageParameter param in container.Parameters)
            {
                switch (param.Identifier)
                {
                    case "SimulationDataInterval":
                        param.Value = SimulationInterval.ToString(ENFormat.FrameworkCulture);
                        break;
                    case "SimulateData":
                        param.Value = Simulate.ToString(ENFormat.FrameworkCulture);
                        break;
                    case "AnalogChannelHum":
                        if (IOType != InterfaceType.Analog)
                        {
                            break;
                        }
                        // There is no empty check on the physical name here, unlike the
                        // temperature class, so the mapper's result is stored as returned.
                        param.Value = NavEngineInterfaceMapper.Instance.GetPhysicalName(setup.Channel);
                        break;
                    case "AnalogHumMinVolt":
                        if (IOType != InterfaceType.Analog)
                        {
                            break;
                        }
                        param.Value = ENFormat.DoubleToString(setup.MinValue, "0.00");
                        break;
                    case "AnalogHumMaxVolt":
                        if (IOType != InterfaceType.Analog)
                        {
                            break;
                        }
                        param.Value = ENFormat.DoubleToString(setup.MaxValue, "0.00");
                        break;
                    case "AnalogPollInterval":
                        if (IOType != InterfaceType.Analog)
                        {
                            break;
                        }
                        // The interval comes from the edited port setup, not from the value read
                        // in Load.
                        param.Value = setup.Interval.ToString(ENFormat.FrameworkCulture);
                        break;
                    case "InterfaceType":
                        param.Value = IOType.ToString();
                        break;
                }


            }
            return returnValue;
        }
    }
}
