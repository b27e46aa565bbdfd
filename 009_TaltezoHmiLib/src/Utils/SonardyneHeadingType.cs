namespace Taltezo.HmiLib.Utils
{
    /// <summary>
    /// Heading type
    /// </summary>
    public enum SonardyneHeadingType
    {
        /// <summary>
        /// Unknown is zero; the other members name the heading reference.
        /// </summary>
        Unknown,
        /// <summary>
        /// Grid heading, reference location on earth surface
        /// </summary>
        Grid,
        /// <summary>
        /// True heading, north rotated to same meridian as destination
        /// </summary>
        True,
        /// <summary>
        /// Magnetic Heading, north based on magnetic meridian
        /// </summary>
        Magnetic
    }
}
