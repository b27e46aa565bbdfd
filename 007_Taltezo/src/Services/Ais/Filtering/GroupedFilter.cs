using System.Collections;
using System.Net;
using Taltezo.Services.i18n;
using Taltezo.Services.Nmea;
using Taltezo.UI.Controls.AisFilters;

namespace Taltezo.Services.Ais.Filtering
{
    /// <summary>
    /// Base of the AIS filters. Filters of one group (the group order of FilterConfig.xml) pass a
    /// message when any of them passes it; the groups of a FilterSet must all pass it.
    /// </summary>
    public abstract class GroupedFilter : IAISFilter
    {
        private int group;

        public abstract bool TransmitSentences(NmeaSentence[] sentences, AisMessage message, IPAddress source);

        public int Group
        {
            get { return group; }
            set { group = value; }
        }

        /// <summary>
        /// Settings may be null when the filter has none configured.
        /// </summary>
        public abstract void SetConfiguration(IDictionary settings);

        /// <summary>
        /// Null for a filter with nothing to configure.
        /// </summary>
        public virtual IDictionary Configuration
        {
            get { return null; }
        }

        public virtual bool Configurable
        {
            get { return false; }
        }

        public abstract FilterControl EditorControl { get; }

        /// <summary>
        /// Reads a number written with ENFormat; gives def when the settings or the key are
        /// missing or the value does not parse.
        /// </summary>
        protected double GetDoubleSetting(IDictionary settings, string key, double def)
        {
            string str = (settings != null) ? settings[key] as string : null;
            if (str == null)
                return def;
            try
            {
                return ENFormat.StringToDouble(str);
            }
            catch
            {
                return def;
            }
        }

        /// <summary>
        /// Gives def when the settings or the key are missing or the value does not parse.
        /// </summary>
        protected int GetIntSetting(IDictionary settings, string key, int def)
        {
            string str = (settings != null) ? settings[key] as string : null;
            int val;
            if (str == null || !int.TryParse(str, out val))
                return def;
            return val;
        }
    }
}
