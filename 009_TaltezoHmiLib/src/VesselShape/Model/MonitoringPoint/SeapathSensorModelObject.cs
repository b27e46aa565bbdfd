/*
 * Describes a Seapath monitoring-point sensor whose data set is fixed to the full MRU set. Its
 * Load adds an IMU type to the shared sensor loading.
 */
using System;
using Taltezo.Services.MRU;
using Taltezo.Services.Sensors;
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.Model.MonitoringPoint
{
    public class SeapathSensorModelObject : BaseSensorModelObject
    {
        public SeapathSensorModelObject(string contextName) : base(contextName)
        {
            
        }

        public override SensorType SensorType
        {
            get { return(Taltezo.Services.Sensors.SensorType.Seapath); }
        }

        /// <summary>
        /// The getter always returns the text of MRUDataSet.All, and the setter discards any value.
        /// </summary>
        public override string DataSet
        {
            get { return Taltezo.Services.MRU.MRUDataSet.All.ToString(); }
            set {}
        }

        #region IStorageContainerData Members

        /// <summary>
        /// Runs the base load first and reads Type only if that succeeds, so a failed base load
        /// leaves MruType untouched.
        /// </summary>
        public override bool Load(IStorageContainer container, IReferencePointTranslator translator)
        {
            bool success = false;
            if (base.Load(container, translator))
            {
                string typeString = container.GetString("Type", "MRU_5", out success);
                // Parsing ignores case. Enum.Parse throws if the text matches no IMUType member,
                // for example a misspelt Type entry.
                this.MruType = (IMUType)Enum.Parse(typeof(IMUType), typeString, true);

                // Overwrites the GetString flag, so the result is true whenever the base load
                // succeeded, whether or not Type was present.
                success = true;
            }

            return success;
        }

        #endregion
    }
}
