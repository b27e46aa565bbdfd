/*
 * Carries one opacity value, set at construction and read-only afterwards, to handlers of an
 * opacity-change event.
 */
using Taltezo.HmiLib.VesselShape.Common;
using System;

namespace Taltezo.HmiLib.VesselShape.Common
{
    public class VesselShapeOpacityChangedEventArgs : EventArgs
    {
        private float _opacity;

        public VesselShapeOpacityChangedEventArgs(float opacity) 
        {
            _opacity = opacity;
        }

        public float Opacity
        {
            get { return _opacity; }
        }
    }
}
