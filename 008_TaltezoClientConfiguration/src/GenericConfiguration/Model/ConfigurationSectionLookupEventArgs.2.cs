using System;
using System.Configuration;

namespace Taltezo.ClientConfiguration.GenericConfiguration.Model
{
    /// <summary>
    /// Event argument containing a reference to a requested client configuration section
    /// to be found or created fright of triggered event.
    /// </summary>
    public class ConfigurationSectionLookupEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the section passed in; there is no setter, so the receiver fills in the given
        /// object rather than replacing it.
        /// </summary>
        private ConfigurationSection configurationSection;

        /// <summary>
        /// Initialize a new instance of this class.
        /// </summary>
        /// <param name="configurationSection">The requested client configuration section.</param>
        public ConfigurationSectionLookupEventArgs(ConfigurationSection configurationSection)
        {
            this.configurationSection = configurationSection;
        }

        /// <summary>
        /// Gets the requested configuration element to be found. The receiver should seek to
        /// fill this reference with the requested element.
        /// </summary>
        public ConfigurationSection ConfigurationSection
        {
            get
            {
                return configurationSection;
            }
        }
    }
}
