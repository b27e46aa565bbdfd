namespace Taltezo.ClientConfiguration.Windowed.Controller
{
    /// <summary>
    /// Type defining the model mode for SBAS.
    /// </summary>
    /// <remarks>
    /// NOTE this enum shall never be renumbered or moved around.
    /// </remarks>
    public enum SbasMode
    {
        /// <summary>
        /// Sbas mode disabled.
        /// </summary>
        Disabled,

        /// <summary>
        /// Sbas mode automatic.
        /// </summary>
        Automatic,

        /// <summary>
        /// Sbas mode uses a statically defined SBAS system.
        /// </summary>
        Manual
    }
}
