using System;

namespace Taltezo.HmiLib.Models.DataEntities
{
    /// <summary>
    /// Define reference station status codes
    /// </summary>
    [Flags]
    public enum ReferenceStationStatus : int
    {
        /// <summary>
        /// Flags, so one status can be both used and forced, for example 0x1 | 0x4 = 0x5.
        /// </summary>
        STATUS_NONE = 0x0
        ,STATUS_USED = 0x1
        ,STATUS_DISABLED = 0x2
        ,STATUS_FORCED = 0x4
    }
}
