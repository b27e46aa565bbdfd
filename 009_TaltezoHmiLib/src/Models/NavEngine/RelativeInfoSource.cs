namespace Taltezo.HmiLib.Models.NavEngine
{
    /// <summary>
    /// Enumerates different sources of relative information
    /// </summary>
    public enum RelativeInfoSource
    {
        /// <summary>
        /// undefined
        /// </summary>
        Undefined,
        /// <summary>
        /// Carrier phase information from raw GNSS measurement received from
        /// UHF radio link - e.g. Seatrack
        /// </summary>
        UHFRadio,
        /// <summary>
        /// Carrier phase information from raw GNSS measurement received from
        /// the MBR receiver
        /// </summary>
        MBR,
        /// <summary>
        /// Relative and raw-range information from the AIS
        /// Transponder
        /// </summary>
        AISTransponder
    }
}
