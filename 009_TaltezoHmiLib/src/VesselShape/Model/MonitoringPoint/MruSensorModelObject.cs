/*
 * Configuration for an MRU sensor. It extends the sensor base with serial, simulation, data set
 * and listen-only settings, stored as flat keys in the same container. Load reads these keys only
 * after the base load succeeds, and Save writes them only after the base save succeeds. Booleans
 * are stored as the text "True" or "False", and the MRU type is stored by its enum name.
 */
using System;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Common.Utility;
using Taltezo.Services.Sensors;

namespace Taltezo.HmiLib.VesselShape.Model.MonitoringPoint
{
    public class MruSensorModelObject : BaseSensorModelObject
    {
        #region Private
        private int _simulationDataInterval;
        private bool _simluateData;
        private string _serialComm;
        private string _interfaceType;
        private bool _autoConfig;
        private string _dataSet;
        private bool _listenOnly;
        private string _listenDataSet;
        #endregion

        #region Constructor
        public MruSensorModelObject(string contextName): base(contextName)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets Sensor type
        /// </summary>
        public override SensorType SensorType
        {
            get { return SensorType.Mru; }
        }
        
        /// <summary>
        /// SimulationDataInterval is the length of the simulation interval in milliseconds.
        /// </summary>
        public int SimulationDataInterval
        {
            get { return _simulationDataInterval; }
            set { _simulationDataInterval = value; }
        }

        /// <summary>
        /// Enable/disable simulated data
        /// </summary>
        public bool SimulateData
        {
            get { return _simluateData; }
            set { _simluateData = value; }
        }

        /// <summary>
        /// Defines e.g COM1
        /// </summary>
        public string SerialComm
        {
            get { return _serialComm; }
            set { _serialComm = value; }
        }

        /// <summary>
        /// Specify interface type
        /// </summary>
        public string InterfaceType
        {
            get { return _interfaceType; }
            set { _interfaceType = value; }
        }

        /// <summary>
        /// Enables/disables auto configuration
        /// </summary>
        public bool AutoConfig
        {
            get { return _autoConfig; }
            set { _autoConfig = value; }
        }

        /// <summary>
        /// Selects data set
        /// </summary>
        public override string DataSet
        {
            get { return _dataSet; }
            set { _dataSet = value; }
        }

        /// <summary>
        /// Enables/disables Listen only mode
        /// </summary>
        public bool ListenOnly
        {
            get { return _listenOnly; }
            set { _listenOnly = value; }
        }

        /// <summary>
        /// Selects data set in Listen only mode
        /// </summary>
        public string ListenDataSet
        {
            get { return _listenDataSet; }
            set { _listenDataSet = value; }
        }

        #endregion

        #region Methods
        public override bool Load(IStorageContainer container, IReferencePointTranslator translator)
        {
            bool valid = false;
            if (base.Load(container, translator))
            {
                // These reads use overloads with no default, so what an absent key yields depends
                // on the container.
                _simulationDataInterval = container.GetInteger("SimulationDataInterval");
                _simluateData = ParseTrueFalse(container.GetString("SimulateData"));
                _serialComm = container.GetString("SerialComm");
                _interfaceType = container.GetString("InterfaceType");
                _autoConfig = ParseTrueFalse(container.GetString("AutoConfig"));
                _dataSet = container.GetString("DataSet");
                _listenOnly = ParseTrueFalse(container.GetString("ListenOnly"));
                // The listen-only data set is stored under the key "DataProtocol". Save uses the
                // same key, so the two stay paired.
                _listenDataSet = container.GetString("DataProtocol");

                bool valueWasRead;
                // Defaults to "MRU_5" when the key is absent. Enum.Parse ignores case but throws
                // when the text names no IMUType member, so an unknown stored type makes Load
                // throw instead of returning false.
                string storedType = container.GetString("Type", "MRU_5",
                                                             out valueWasRead);
                // Replaces the Unknown value that the base Load set.
                MruType = (IMUType)Enum.Parse(typeof(IMUType), storedType, true);
                
                valid = true;
            }
            return valid;
        }

        public override bool Save(IStorageContainer container, IReferencePointTranslator translator)
        {
            // The MRU keys are written only after the base has saved the location and geometry. If
            // the base save fails, they are not written and the method returns false.
            if (base.Save(container, translator))
            {
                
                // Writes the enum name, which Load parses back ignoring case.
                container.SetString("Type", MruType.ToString());
                container.SetInteger("SimulationDataInterval", _simulationDataInterval);
                container.SetString("SimulateData", FormatYesNo(_simluateData));
                container.SetString("SerialComm", _serialComm);
                container.SetString("InterfaceType", _interfaceType);
                container.SetString("AutoConfig", FormatYesNo(_autoConfig));
                container.SetString("DataSet", _dataSet);
                container.SetString("ListenOnly", FormatYesNo(_listenOnly));
                container.SetString("DataProtocol", _listenDataSet);
                return true;
            }

            return false;
        }

        private static bool ParseTrueFalse(string candidate)
        {
            // Only "True" in any case counts as true. For example, "true" and "TRUE" give true,
            // while "yes", "1" and null give false.
            return string.Compare(candidate, "True", StringComparison.OrdinalIgnoreCase) == 0;
        }
        private static string FormatYesNo(bool yes)
        {
            // Writes the exact spelling ParseTrueFalse accepts, so values read back unchanged.
            return yes ? "True" : "False";
        }
        #endregion
    }
}
