using System;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    /// <summary>
    /// Lets a handler veto a sub-view switch by setting Cancel, which starts false.
    /// </summary>
    public class SubViewChangeRequestEventArgs : EventArgs
    {
        private string _identifier;

        /// <summary>
        /// Constructor of <see cref="SubViewChangeRequestEventArgs"/>.
        /// </summary>
        public SubViewChangeRequestEventArgs(string identifier)
        {
            _identifier = identifier;
        }

        /// <summary>
        /// Details of view to change to
        /// </summary>
        public string Identifier { get { return _identifier; } }
 
        /// <summary>
        /// Gets or sets whether change should be cancelled
        /// </summary>
        public bool Cancel { get; set; }


    }
}
