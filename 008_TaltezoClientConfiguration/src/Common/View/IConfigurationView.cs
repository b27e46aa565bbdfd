using System;

namespace Taltezo.ClientConfiguration.Common.View
{
    /// <summary>
    /// Defines the interface for configurator UI Configuration page.
    /// </summary>
    public interface IConfigurationView
    {
        /// <summary>
        /// Event raised when the user wants to save this configuration.
        /// </summary>
        event EventHandler Save;

        /// <summary>
        /// Flag to set may save possible.
        /// </summary>
        bool EnableSave { set; }
    }
}
