/*
 * Event data holding one DemoMode, set by the constructor and read-only to outside code.
 */
using System;
using Taltezo.Apps.MRC.Controller;

namespace Taltezo.Apps.MRC.View.ViewEventArgs
{
    public class DemoModeEventArgs : EventArgs
    {
        public DemoModeEventArgs (DemoMode mode)
        {
            this.Mode = mode;
        }
        public DemoMode Mode { get; private set; }
    }
}
