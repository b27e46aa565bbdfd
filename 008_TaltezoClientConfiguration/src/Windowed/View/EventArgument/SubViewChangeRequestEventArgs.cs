using System;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    /// <summary>
    /// EventArgs that identify the sub-view that is requested to be displayed.
    /// </summary>
    public class SubViewChangeRequestEventArgs : EventArgs
    {
        
        private string _identifier;

        /// <summary>
        /// Constructor takes symbolic name as argument that identifies the sub-view that is requested displayed.
        /// </summary>
        /// <param name="identifier"></param>
        public SubViewChangeRequestEventArgs(string identifier)
        {
            // The identifier is stored as given, with no check, so a null stays null.
            _identifier = identifier;
        }

        /// <summary>
        /// Can be used by a handler of this event to cancel the changing of sub-view. 
        /// </summary>
        public bool Cancel
        {
            // This starts as false. A handler sets it to true to ask that the sub-view change be
            // cancelled.
            get;
            set;
        }

        public string Identifier
        {
            get { return _identifier; }
        }
    }
}
