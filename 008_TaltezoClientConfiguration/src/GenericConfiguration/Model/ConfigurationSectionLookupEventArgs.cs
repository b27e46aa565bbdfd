/*
 * Wraps one ConfigurationSection, set once in the constructor and exposed through a read-only
 * property, so handlers of a section lookup receive the section but cannot replace it.
 */
using System;
using System.Configuration;

namespace Taltezo.ClientConfiguration.GenericConfiguration.Model
{
    /// <summary>
    /// Event args for requests to find configuration sections.
    /// </summary>
    public class ConfigurationSectionLookupEventArgs : EventArgs
    {
        private ConfigurationSection configurationSection;
        /// <summary>
        /// The section is stored as given, including null; nothing here checks it.
        /// </summary>
        public ConfigurationSectionLookupEventArgs(ConfigurationSection configurationSection)
        {
            this.configurationSection = configurationSection;
        }
        public ConfigurationSection ConfigurationSection
        {
            get
            {
                return this.configurationSection;
            }
        }
    }
}
