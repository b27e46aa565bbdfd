using System;

namespace Taltezo.HmiLib.Models.NavEngine
{
    /// <summary>
    /// Defines the navigation equipment that the navigation engine is deemed to be using
    /// </summary>
    [Flags]
    public enum NavEquipment
    {
        /// <summary>
        /// None of the equipment are used
        /// </summary>
        None = 0x0,
        /// <summary>
        /// Primary GNSS receiver is used
        /// </summary>
        GNSS_Rx1 = 0x1,
        /// <summary>
        /// Secondary GNSS receiver is used
        /// </summary>
        GNSS_Rx2 = 0x2,
        /// <summary>
        /// Inertial motion unit is deemed to be in use
        /// </summary>
        IMU = 0x4,
        /// <summary>
        /// Equipment sets for system types are alias values, so DPS and Seadiff equal GNSS_Rx1 and
        /// print under one name.
        /// </summary>
        DPS = GNSS_Rx1,
        Seadiff = GNSS_Rx1,
        /// <summary>
        /// Seapath = 0x1 | 0x2 | 0x4 = 0x7.
        /// </summary>
        Seapath = GNSS_Rx1 | GNSS_Rx2 | IMU,
        DPS4D = GNSS_Rx1 | IMU
    }
}
