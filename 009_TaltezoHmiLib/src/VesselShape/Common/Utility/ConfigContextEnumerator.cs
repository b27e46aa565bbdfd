/*
 * Walks the child contexts of one configuration context by asking the Config object for position
 * 0, 1, 2 and on until it returns null. Nothing is cached: MoveNext and Current each query the
 * configuration at the present position, so changes made to the configuration during a walk show
 * up in it.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using Taltezo.Services.Configuration.Configlib;

namespace Taltezo.HmiLib.VesselShape.Common.Utility
{
    public class ConfigContextEnumerator : IEnumerator<ConfigContext>
    {
	    /// <summary>
	    /// Position of Current; -1 until the first MoveNext.
	    /// </summary>
	    private int _index;

        private Config  _configuration;
        private ConfigContext _context;
        #region Constructor
        #region public ConfigContextEnumerator(ConfigContext context)
        /// <summary>
        /// Uses the shared ConfigWrapper.Instance configuration.
        /// </summary>
        public ConfigContextEnumerator(ConfigContext context) : this(ConfigWrapper.Instance, context) { }
        #endregion
        #region public ConfigContextEnumerator(Config configuration, ConfigContext context)
        public ConfigContextEnumerator(Config configuration, ConfigContext context) {
            _index         = -1;
            _configuration = configuration;
            _context       = context;
        }
        #endregion
        #endregion
        #region Properties
        #region public ConfigContext Current { get; }        
        /// <summary>
        /// Queried afresh on every read; before the first MoveNext it asks for index -1.
        /// </summary>
        public ConfigContext Current {
            get { return _configuration.GetContextByIndex(_index, _context); }
        }
        #endregion
        #endregion
        #region Methods
        #region Dispose
        /// <summary>
        /// Holds no resources, so disposing only suppresses finalization.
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
            get { return _configuration.GetContextByIndex(_index, _context); }
        }
        #endregion
        #region public bool MoveNext()
        /// <summary>
        /// The first null ends the walk, so a null at index 3 yields three contexts even if index 4
        /// would return one. Calls past the end keep advancing the index.
        /// </summary>
        public bool MoveNext() {
            _index++;
            // Get the next and check if it is not null;
            return (_configuration.GetContextByIndex(_index, _context) != null);
        }
        #endregion

        #region public void Reset()
        public void Reset() {
            // The next MoveNext asks for index 0 again.
            _index = -1;
        }
        #endregion
        #endregion
    }
}
