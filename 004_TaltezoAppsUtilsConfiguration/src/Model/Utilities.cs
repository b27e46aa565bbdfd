using System.Configuration;
using Taltezo.Services.Utils;
using Taltezo.Services.i18n;
using Taltezo.Apps.Utils.Configuration;

namespace Taltezo.Apps.Utils.Configuration.Model
{
    public static class Utilities
    {
        private const string SECTION_GROUP = "navEngineConfiguration";
        private const string DEFAULT_SECTION = "navEngineConfiguration/default";

        /// <summary>
        /// Retrieves configuration settings based on a product, which is used as a postfix for the section group.
        /// </summary>
        /// <param name="product">The product type</param>
        /// <returns>The matching configuration section</returns>
        public static NavEngineConfigurationSection GetSettings(TaltezoProduct product)
        {
            NavEngineConfigurationSection settings = null;
            // The section name is the group name plus the product's string form, formatted with a
            // fixed culture so the lookup does not depend on the machine locale.
            string sectionName = string.Format(
                ENFormat.FrameworkCulture,
                "{0}/{1}",
                SECTION_GROUP,
                TaltezoProductUtils.ToString(product, true));

            // ConfigurationUserLevel.None opens the executable's own config file, so per-user
            // config files are never consulted here.
            var cfg = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            if (cfg != null)
            {
                // The cast assumes the section is declared with this type; a section declared with
                // another handler type makes the cast throw.
                settings = (NavEngineConfigurationSection)cfg.GetSection(sectionName);
                if (settings == null)
                {
                    // Use default if product settings are not defined
                    settings = (NavEngineConfigurationSection)cfg.GetSection(DEFAULT_SECTION);
                }
            }

            // Null when neither the product section nor the default section exists.
            return settings;
        }
    }
}
