using System;

namespace Taltezo.ClientConfiguration.Windowed.Controller
{
    /// <summary>
    /// Type defining the model's statically defined SBAS systems.
    /// </summary>
    /// <remarks>
    /// NOTE this enum shall never be renumbered or moved around.
    /// Therefore, explicit numbers are used.
    /// </remarks>
    [Flags]
    public enum SbasSystem
    {
        /// <summary>
        /// Statically defined SBAS system disabled.
        /// </summary>
        None = 0x0000,

        /// <summary>
        /// Statically defined EGNOS SBAS system.
        /// </summary>
        EGNOS = 0x0001,

        /// <summary>
        /// Statically defined WAAS SBAS system.
        /// </summary>
        WAAS = 0x0002,

        /// <summary>
        /// Statically defined MSAS SBAS system.
        /// </summary>
        MSAS = 0x0004,

        /// <summary>
        /// Statically defined GAGAN SBAS system.
        /// </summary>
        GAGAN = 0x0008
    }
}
