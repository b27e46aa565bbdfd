/*
 * Exposes five optional string attributes of a configuration section as typed properties, each
 * reading and writing the ConfigurationSection base indexer under the same key as its attribute
 * name. An attribute left out of the config file reads back as an empty string through its
 * declared default.
 */
using System.Configuration;

namespace Taltezo.Apps.Utils.Configuration
{
    public class NavEngineConfigurationSection : ConfigurationSection
    {
        /// <summary>
        /// The attribute name here and the indexer key in both accessors must be identical for the
        /// property to bind to this attribute.
        /// </summary>
        [ConfigurationProperty("username", DefaultValue = "", IsRequired=false)]
        public string Username
        {
            get { return (string)base["username"]; }
            set { base["username"] = value; }
        }

        [ConfigurationProperty("password", DefaultValue = "", IsRequired = false)]
        public string Password
        {
            get { return (string)base["password"]; }
            set { base["password"] = value; }
        }

        /// <summary>
        /// The three remote directory settings follow the same pattern, so an unset directory
        /// yields an empty string rather than null.
        /// </summary>
        [ConfigurationProperty("remoteHistoryDirectory", DefaultValue = "", IsRequired = false)]
        public string RemoteHistoryDirectory
        {
            get { return (string)base["remoteHistoryDirectory"]; }
            set { base["remoteHistoryDirectory"] = value; }
        }

        [ConfigurationProperty("remoteFileDirectory", DefaultValue = "", IsRequired = false)]
        public string RemoteFileDirectory
        {
            get { return (string)base["remoteFileDirectory"]; }
            set { base["remoteFileDirectory"] = value; }
        }

        [ConfigurationProperty("remoteMiscDirectory", DefaultValue = "", IsRequired = false)]
        public string RemoteMiscDirectory
        {
            get { return (string)base["remoteMiscDirectory"]; }
            set { base["remoteMiscDirectory"] = value; }
        }
    }
}
