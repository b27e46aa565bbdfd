namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
    /// <summary>
    /// This enum define the supported height aiding modes in CaldeviaNavEngine.
    /// </summary>
    public enum HeightAidingType
    {
        /// <summary>
        /// No height aiding is used.
        /// </summary>
        Off,

        /// <summary>
        /// A user specified height is used for automount.
        /// </summary>
        Fixed,

        /// <summary>
        /// The filtered GNSS height is used for automount. This option could also be used if the STXMRU model
        /// does not support port fixing (which is a prerequsite for the other options).
        /// </summary>
        Filter,

        /// <summary>
        /// Fixed if available or else Filter.
        /// </summary>
        Auto
    }
}
