/*
 * Event data that hands a handler the per-axis pixel-to-metre relation, fixed at construction, and
 * leaves ProximityLimit writable for the handler to set.
 */
using System;
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.View
{
    public class RecalculateProximityLimitEventArgs : EventArgs
    {
        public RecalculateProximityLimitEventArgs(SizeF3D pixelMeterRelation) : base()
        {
            PixelMeterRelation = pixelMeterRelation;
        }

        public SizeF3D PixelMeterRelation { get; private set; }

        public float ProximityLimit { get; set; }
    }
}
