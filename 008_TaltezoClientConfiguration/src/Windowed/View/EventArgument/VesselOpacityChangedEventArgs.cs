/*
 * Signals a new vessel opacity as a float, stored without any range check.
 */
using System;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class VesselOpacityChangedEventArgs : EventArgs
    {
        public VesselOpacityChangedEventArgs(float opacity)
        {
            Opacity = opacity;
        }

        public float Opacity { get; private set; }
    }
}
