/*
 * Bundles one navigation solution: integrity, speed, attitude, satellite and sensor-status parts
 * are public fields. The constructor gives each of them a fresh instance, so none is null unless a
 * caller assigns null.
 */
using Taltezo.HmiLib.Models.DataEntities;


namespace Taltezo.HmiLib.Models.NavEngine
{
    /// <summary>
    /// Container object for the system solution data.
    /// </summary>
    public class SystemSolution
    {
        #region System Solution Data

        public PosIntegrityData IntegrityData;
        public SpeedData SpeedData;
        public AttitudeData AttitudeData;
        public SatelliteData SatelliteData;
        public SystemSensorStatus SensorStatus;

        #endregion

        #region Fields

        /// <summary>
        /// NaN until a time is stored; test with double.IsNaN, since NaN never equals itself.
        /// </summary>
        public double TimeTag = double.NaN;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public SystemSolution()
        {
            IntegrityData = new PosIntegrityData();
            SpeedData = new SpeedData();
            AttitudeData = new AttitudeData();
            SatelliteData = new SatelliteData();
            SensorStatus = new SystemSensorStatus();

        }

        #endregion
    }
}
