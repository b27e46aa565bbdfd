using System;

namespace Taltezo.HmiLib.Models.NavEngine
{
    /// <summary>
    /// Solutions computed by the navigation engine from one or more of the
    /// sensor inputs
    /// </summary>
    [Flags]
    public enum PositionSolution : int
    {
        /// <summary>
        /// No Navigation solution exists
        /// </summary>
        None = 0,
        /// <summary>
        /// Absolute GNSS solution
        /// </summary>
        GNSS = 0x1,
        /// <summary>
        /// Position from an IMU (or other) sensor
        /// </summary>
        IMU = 0x2,
        /// <summary>
        /// Correction data received
        /// </summary>
        CORR = 0x4,
       /// <summary>
        /// Position from an IMU (or other) sensor adjusted by GNSS 
        ///  data 
        /// </summary>
        GNSS_IMU = GNSS ^ IMU,
        /// <summary>
        /// GNSS solution aided by dGNSS correction data
        /// </summary>
        DGNSS = GNSS ^ CORR,
        /// <summary>
        /// Position from iNS(or other) sensor and adjusted by
        /// GNSS and correction sensors 
        /// </summary>
        DGNSS_IMU = GNSS_IMU | DGNSS
   }
}
