/*
 * Event data passing a per-axis pixel-to-metre relation and the vessel model origin, both fixed at
 * construction, with VesselBounds left writable so a handler can supply the resulting box.
 */
using System;
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.View
{
    public class RecalculateVesselBoundsEventArgs : EventArgs
    {
        public RecalculateVesselBoundsEventArgs(SizeF3D pixelMeterRelation, PointF3D modelOrigo ) : base()
        {
            PixelMeterRelation = pixelMeterRelation;
            VesselModelOrigo = modelOrigo;
        }


        public SizeF3D PixelMeterRelation {get; private set; }
        public PointF3D VesselModelOrigo { get; private set; }

        public BoxF VesselBounds { get; set; }
    }
}
