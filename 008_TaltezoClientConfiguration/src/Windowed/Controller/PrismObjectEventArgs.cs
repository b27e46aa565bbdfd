/*
 * PrismObjectEventArgs is an event payload that pairs an identifier with an arbitrary data object.
 * Handlers can read or set an access mode and an updated flag on it, so a single instance can
 * carry a request and its outcome back to the raiser.
 */
using System;

namespace Taltezo.ClientConfiguration.Windowed.Controller
{
    public class PrismObjectEventArgs : EventArgs
    {
        #region Types
        public enum Access
        {
            Read,
            Write,
            Delete,
        }
        #endregion

        #region Properties
      
        public object Data
        {
            get { return _data; }
            set { _data = value; }
        }

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public Access AccessMode
        {
            get { return _accessMode; }
            set { _accessMode = value; }
        }

		public bool Updated
		{
            get { return _updated; }
            set { _updated = value; }
		}
        #endregion

        #region Constructors
        /// <summary>
        /// Only the id and data are set here. AccessMode starts as Read, the enum's first value,
        /// and Updated starts as false until a handler assigns them.
        /// </summary>
        public PrismObjectEventArgs(string id, object data)
        {
            _id = id;
            _data = data;
        }
        #endregion

        #region Instance Variables
        private object _data;

        private string _id;

        private Access _accessMode;

        private bool _updated;
        #endregion
    }
}
