/*
 * Asks for the application to be locked or unlocked; the flag is fixed at creation, with true
 * meaning lock.
 */
using System;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class RequestLockEventArgs : EventArgs
    {
        private readonly bool _lockApplication;

        public RequestLockEventArgs(bool lockApplication)
        {
            _lockApplication = lockApplication;
        }

        public bool LockApplication
        {
            get { return _lockApplication; }
        }
    }
}
