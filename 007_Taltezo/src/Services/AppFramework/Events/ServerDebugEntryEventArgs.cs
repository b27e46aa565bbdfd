namespace Taltezo.Services.AppFramework.Events
{
    using System;

    /// <summary>
    /// Event arguments used for reporting a server debug entry.
    /// </summary>
    public class ServerDebugEntryEventArgs : EventArgs
    {
        /// <summary>
        /// Set only by the constructor and never null-checked, so every handler sees the same
        /// entry, possibly null.
        /// </summary>
        private IServerDebugEntry _entry;

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="entry">The entry that has been reported</param>
        public ServerDebugEntryEventArgs(IServerDebugEntry entry)
        {
            _entry = entry;
        }

        /// <summary>
        /// Gets the debug entry associated with this event
        /// </summary>
        public IServerDebugEntry Entry { get { return _entry; } }
    }
}
