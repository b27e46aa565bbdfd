/*
 * Presents the parameters of one configuration context as an enumerable sequence. It holds only
 * the configuration and the context, and each GetEnumerator call builds a new
 * ConfigParamEnumerator over them, so every foreach gets an enumerator of its own.
 */
using System.Collections;
using System.Collections.Generic;

using Taltezo.Services.Configuration.Configlib;

namespace Taltezo.HmiLib.VesselShape.Common.Utility
{
    /// <summary>
    /// The parameters of one context, walked by a ConfigParamEnumerator.
    /// </summary>
    public class ConfigParamCollection : IEnumerable<ConfigParam>
    {
        private readonly Config _configuration;
        private readonly ConfigContext _context;

        /// <summary>
        /// Uses ConfigWrapper.Instance as the configuration to read from.
        /// </summary>
        public ConfigParamCollection(ConfigContext context) : this(ConfigWrapper.Instance, context) { }

        public ConfigParamCollection(Config configuration, ConfigContext context)
        {
            _configuration = configuration;
            _context = context;
        }

        public IEnumerator<ConfigParam> GetEnumerator()
        {
            return new ConfigParamEnumerator(_configuration, _context);
        }

        /// <summary>
        /// The non-generic form returns the generic enumerator.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
