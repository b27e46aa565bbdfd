/*
 * Adds a user-editable MRU type on top of the shared sensor settings and persists it in the
 * sensor's storage container. Load reads "Type" into a dirty-tracked value, remembers the result
 * for Enable, and always sets the direction to InOut. Enable refuses a NoIMU type unless a usable
 * earlier type can be restored. Save writes the type only when it changed. When the type changed,
 * Save also rewrites the "Interval" parameter and the serial baud rate, both derived from the
 * type.
 */
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.HmiLib.Network;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
    public class MruProperties : SensorProperties
    {
        #region Properties
        public DirtyValue<IMUType> SensorType { get { return _type; } }
        #endregion

        #region Constructors

        public MruProperties()
        {
            _type = new DirtyValue<IMUType>();
        }
        #endregion

        #region Overrides

        //Implementation of IConfigItemProperty
        public override bool AllowUserEdit
        {
            get
            {
                return true;
            }
        }

        //Overrides of SensorProperties
        public override bool IsMruSensor
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// A sensor set to NoIMU falls back to the type captured at Load. Only when that type was
        /// also NoIMU does it fail with a message, without calling the base Enable.
        /// </summary>
        public override bool Enable(out string message)
        {
            message = string.Empty;

            if (SensorType.Value == IMUType.NoIMU)
            {
                // If the handler has a previously known value - 
                // use that - else report an error.
                if (_initial_value != IMUType.NoIMU)
                {
                    SensorType.Value = _initial_value;
                }
                else
                {
                    message = "Interface cannot be enabled unless a proper MRU type is selected";
                    return false;
                }
            }

            return base.Enable(out message);
        }

        public override bool Load(IStorageContainer container, System.Collections.Generic.IDictionary<string, IStorageContainer> externals, out string error)
        {
            // The result of the base load is what this method returns; the type parsing below does
            // not change it.
            bool success = base.Load(container, externals, out error);

            foreach (IStorageParameter storageParameter in container.Parameters)
            {
                switch (storageParameter.Identifier)
                {
                    case "Type":
                        SensorType.InitialValue = MRUGeometryModel.ParseIMUType(storageParameter.Value.ToString());
                        break;
                }
            }

            // Taken after the parameter loop, so it holds whatever SensorType.Value is once Load
            // has set "Type". Enable uses it as the fallback.
            _initial_value = SensorType.Value;

            // Set on every load, whatever the stored direction was.
            Direction = NetworkDirection.InOut;

            return success;
        }

        public override bool Save(IStorageContainer container, System.Collections.Generic.IDictionary<string, IStorageContainer> externals)
        {
            bool success = base.Save(container, externals);
            // "Type" clears the dirty flag when it is written. If "Interval" or "PortSetup" comes
            // after "Type" in the collection, IsDirty is already false, and this flag is what
            // still marks the type as changed. If they come before "Type", IsDirty alone covers
            // them.
            bool is_type_set = false;

            SerialPortSetup port_setup;

            foreach (IStorageParameter storageParameter in container.Parameters)
            {
                switch (storageParameter.Identifier)
                {
                    case "Type":
                        if (SensorType.IsDirty)
                        {
                            storageParameter.Value = MRUGeometryModel.IMUTypeToString(SensorType.Value);
                            is_type_set = true;
                            SensorType.ResetDirtyFlag();
                        }
                        break;

                    case "Interval":
                    if (SensorType.IsDirty || is_type_set)
                    {
                        // MDL4 gets an interval of "16"; every other type gets "15".
                        storageParameter.Value = (SensorType.Value == IMUType.MDL4) ? "16" : "15";
                    }
                    break;

                    case "PortSetup":
                    // Only a serial port setup is adjusted; any other setup type leaves this
                    // parameter untouched.
                    port_setup = PortSetup.Value as SerialPortSetup;
                    if (port_setup != null)
                    {
                        if (SensorType.IsDirty || is_type_set)
                        {
                            // MDL4 runs at 115200 baud and every other type at 38400. The changed
                            // setup is then serialised back into the parameter.
                            port_setup.BaudRate = (SensorType.Value == IMUType.MDL4) ? SerialPortSetup.EBaudRate.BR115200 : SerialPortSetup.EBaudRate.BR38400;
                            storageParameter.Value = PreparePortSetupForSave(this);
                        }
                    }

                    break;
                }
            }

            return success;
        }
        #endregion

        #region Fields
        private DirtyValue<IMUType> _type;
        /// <summary>
        /// Type seen at the end of Load, kept for Enable to restore after the user picks NoIMU.
        /// </summary>
        private IMUType _initial_value;
        #endregion
    }
}
