/*
 * Steps through the parameters of one configuration context by index, asking the Config object for
 * 0, 1, 2 and on until it returns null. No list is built: both MoveNext and Current query the
 * configuration at the present index each time, so edits made during a walk are seen.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using Taltezo.Services.Configuration.Configlib;

namespace Taltezo.HmiLib.VesselShape.Common.Utility
{
    public class ConfigParamEnumerator : IEnumerator<ConfigParam>
    {
	    /// <summary>
	    /// Index of Current; -1 until MoveNext is first called.
	    /// </summary>
	    private int _index;

        private Config  _configuration;
        private ConfigContext _context;
        #region Constructor
        #region public ConfigParamEnumerator(ConfigContext context)
        /// <summary>
        /// Reads from the shared ConfigWrapper.Instance configuration.
        /// </summary>
        public ConfigParamEnumerator(ConfigContext context) : this(ConfigWrapper.Instance, context) { }
        #endregion
        #region public ConfigParamEnumerator(Config configuration, ConfigContext context)
        public ConfigParamEnumerator(Config configuration, ConfigContext context) {
            _index         = -1;
            _configuration = configuration;
            _context       = context;
        }
        #endregion
        #endregion
        #region Properties
        #region public ConfigParam Current { get; }        
        /// <summary>
        /// Every read runs a fresh lookup; before the first MoveNext it asks for index -1.
        /// </summary>
        public ConfigParam Current {
            get { return _configuration.GetParamByIndex(_index, _context); }
        }
        #endregion
        #endregion
        #region Methods
        #region Dispose
        /// <summary>
        /// No resources are held; disposing only suppresses finalization.
        /// </summary>
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #region private void Dispose(bool disposing)
        private void Dispose(bool disposing) {

        }
        #endregion
        #endregion
        #region object IEnumerator.Current { get; }
        object IEnumerator.Current {
            get { return _configuration.GetParamByIndex(_index, _context); }
        }
        #endregion
        #region public bool MoveNext()
        /// <summary>
        /// The walk stops at the first null, so a gap at index 2 hides any parameters after it.
        /// Further calls keep raising the index.
        /// </summary>
        public bool MoveNext() {
            _index++;
            // Get the next and check if it is not null;
            return (_configuration.GetParamByIndex(_index, _context) != null);
        }
        #endregion
#region public void Reset()
public void Reset() {
    // The next MoveNext starts again from index 0.
    _index = -1;
}
#endregion
#endregion
}
}
