using System;

namespace Taltezo.HmiLib.Models.DataEntities
{
    /// <summary>
    /// Interface describing an AIS ID
    /// </summary>
    /// <example>
    /// If the AIS ID is a MMSI, the 1st-significant bits of this class is a AIS MMSI
    /// represented as 'TargetId'. 
    /// OBS: When using the AIS Inmarsat connection, the 1st-significant bit of 'DeviceId'
    /// indicates if the received status is invalid and should be ignored before further
    /// processed.
    /// </example>
    public interface ITargetId : IEquatable<ITargetId>, IComparable<ITargetId>
    {
        /// <summary>
        /// Reference Point ID
        /// </summary>
        uint Id { get; }

        /// <summary>
        /// Indicate if this is a valid ID
        /// </summary>
        bool IsValid { get; }
    }
}
