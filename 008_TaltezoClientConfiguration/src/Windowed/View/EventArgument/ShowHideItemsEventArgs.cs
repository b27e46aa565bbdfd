/*
 * Carries one fixed flag saying whether items should be shown (true) or hidden (false).
 */
using System;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class ShowHideItemsEventArgs : EventArgs
    {
        private readonly bool _show;

        public ShowHideItemsEventArgs(bool show)
        {
            _show = show;
        }

        public bool Show
        {
            get { return _show; }
        }
    }
}
