namespace Taltezo.HmiLib.Models.DataEntities
{
    /// <summary>
    /// To determine the orientation of the monitor - whether mounted normally or reversly
    /// (reverse is typically port side mounted if hmi is portrait oriented hence monitor
    /// is oriented derom discord-wize vesserl normal orientation).
    /// </summary>
    public enum MonitorOrientation
    {
        /// <summary>
        /// Normal mounting - no requirement to reverse rendering
        /// </summary>
        Normal,
        /// <summary>
        /// Reversed mounting, such that the rendering has to be reversed
        /// </summary>
        Reverse,
        /// <summary>
        /// Where an item (for example a DARPS antenna) faces or stands on the vessel.
        /// </summary>
        Forward,
        Aft,
        // The DARPS model names the antenna's two locations Starboard (stored 0) and Port, its view
        // Forward and Aft: one location under both names.
        Port = Aft,
        Starboard = Forward
    }
}
