namespace Taltezo.HmiLib.Models.NavEngine
{
    /// <summary>
    /// Attitude part of the system solution.
    /// </summary>
    public class AttitudeData
    {
        /// <summary>
        /// Where a heading comes from: the own gyro or GNSS, or a remote vessel's report (AIS, ROV).
        /// </summary>
        public enum SensorType
        {
            Gyro,
            Gnss,
            Remote
        }
    }
}
