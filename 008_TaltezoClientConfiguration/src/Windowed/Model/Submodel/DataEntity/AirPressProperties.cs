/*
 * Holds air pressure sensor properties on top of the analog base properties, adding a data timeout
 * and, for analog interfaces, the analog channel and its voltage range. Load lets the base class
 * load first, then scans the container's parameters. For an analog interface it builds the initial
 * port setup from the channel, the poll interval, the minimum and maximum volts and the mBar value
 * type. Save writes the timeout and, for analog interfaces only, writes the channel and range from
 * the current port setup. Loading always sets the direction to input.
 */
using System;
using System.Collections.Generic;

using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.Network;
using Taltezo.HmiLib.Utils;
using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
    //  Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity.AirPressProperties 
    internal class AirPressProperties : VmsAnalogProperties
    {
        public AirPressProperties() { }
        public override bool AllowUserEdit { get { return true; } }

        public int TimeOut { get; set; }

        public override bool Load(IStorageContainer container, IDictionary<string, IStorageContainer> externals, out string error)
        {
            // The base result is returned unchanged. Parsing below does not alter it, and a
            // timeout that Convert.ToInt32 cannot parse throws instead of returning false.
            bool ok = base.Load(container, externals, out error);

            string analogPort = string.Empty;
            // NaN stands for a bound that is missing from the container and is passed to the port
            // setup unchanged.
            double analogMin = double.NaN, analogMax = double.NaN;
            foreach (IStorageParameter param in container.Parameters)
            {
                switch (param.Identifier)
                {
                    case "DataTimeoutSec": TimeOut = Convert.ToInt32(param.Value, ENFormat.FrameworkCulture); break;
                    // Stored channel names are physical. The mapper turns them into logical names
                    // here, and Save maps them back with GetPhysicalName.
                    case "AnalogChannel": analogPort = NavEngineInterfaceMapper.Instance.GetLogicalName(param.Value.ToString()); break;
                    case "AnalogMinVolt": analogMin = ENFormat.StringToDouble(param.Value.ToString()); break;
                    case "AnalogMaxVolt": analogMax = ENFormat.StringToDouble(param.Value.ToString()); break;
                }
            }

            // For non-analog interfaces the parsed channel and range are discarded, and this
            // method leaves the port setup untouched.
            if (IOType == InterfaceType.Analog)
            {
                PortSetup.InitialValue = VmsAnalogPortSetup.Create(
                        analogPort,
                        PollInterval,
                        analogMin, analogMax,
                        AnalogValueType.mBar);
            }

            Direction = NetworkDirection.In;
            return ok;
        }
        public override bool Save(IStorageContainer container, IDictionary<string, IStorageContainer> externals)
        {
            bool ok = base.Save(container, externals);

            VmsAnalogPortSetup analogPort = null;
            if (IOType == InterfaceType.Analog)
            {
                // An 'as' cast gives null when the current port setup is of another type.
                analogPort = PortSetup.Value as VmsAnalogPortSetup;
            }

            foreach (IStorageParameter param in container.Parameters)
            {
                switch (param.Identifier)
                {
                    // Unlike the analog keys, the timeout is written whatever the interface type.
                    case "DataTimeoutSec": param.Value = TimeOut.ToString(ENFormat.FrameworkCulture); break;
                    case "AnalogChannel":
                        // 'continue' moves on to the next parameter, so the stored value stays as
                        // it was for non-analog interfaces.
                        if (IOType != InterfaceType.Analog) continue;
                        param.Value = NavEngineInterfaceMapper.Instance.GetPhysicalName(analogPort.Channel);
                        break;
                    case "AnalogMinVolt":
                        if (IOType != InterfaceType.Analog) continue;
                        // Voltages are written with two decimals, so 4.567 is stored as "4.57".
                        param.Value = ENFormat.DoubleToString(analogPort.MinValue, "0.00");
                        break;
                    case "AnalogMaxVolt":
                        if (IOType != InterfaceType.Analog) continue;
                        param.Value = ENFormat.DoubleToString(analogPort.MaxValue, "0.00");
                        break;
                }
            }

            return ok;
        }

    }
}
