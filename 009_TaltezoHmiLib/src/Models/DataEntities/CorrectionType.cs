namespace Taltezo.HmiLib.Models.DataEntities
{
    /// <summary>
    /// Correction types usedd by DrametixMode
    /// </summary>
    public enum CorrectionType
    {
        /// <summary>
        /// None
        /// </summary>
        None =0,
        /// <summary>
        /// GPS
        /// </summary>
        GPS = 0x10,
        /// <summary>
        /// GLONASS
        /// </summary>
        GLONASS = 0x20,
        /// <summary>
        /// GEO
        /// </summary>
        GEO = 0x40,
        /// <summary>
        /// L1
        /// </summary>
        L1 = 0x01,
        /// <summary>
        /// L2
        /// </summary>
        L2 = 0x02,
        /// <summary>
        /// L3
        /// </summary>
        L3 = 0x04,
    }
}
