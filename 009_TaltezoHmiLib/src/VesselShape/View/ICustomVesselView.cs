/*
 * Paints a vessel shape on a Graphics surface and declares events that ask for the vessel, cache,
 * reference point and proximity limit layouts to be recalculated. Callers push state in through
 * UpdateVesselSpecification, UpdateReferencePoint, UpdateProximityLimit and AddEquipmentObject.
 * The view exposes the resulting bounds, size, anchor point and model origo.
 */
using System;
using System.Drawing;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.View.Vessel.Screen;

namespace Taltezo.HmiLib.VesselShape.View {
	public interface ICustomVesselView : IDisposable {
		event EventHandler<RecalculateVesselBoundsEventArgs> VesselScreenLayoutRecalculate;
		event EventHandler<ReferencePointLayoutEventArgs> ReferencePointScreenLayoutRecalculate;
		event EventHandler<RecalculateProximityLimitEventArgs> ProximityLimitRecalculate;
		event EventHandler<RecalculateVesselBoundsEventArgs> VesselCacheLayoutRecalculate;
		PointF[] VesselBounds { get; }
		SizeF VesselSize { get; }
		PointF3D ReferencePoint { get; }
		/// <summary>
		/// Write-only: the view receives a delegate that maps a location and size in meters to a
		/// pixel box.
		/// </summary>
		ConfigurationDelegates.PixelConversion ConvertItemMetersToPixels { set; }
		SizeF3D PixelToMeterRelation { set; }
		bool UseCache { get; set; }
		Color VesselForegroundColour { get; set; }
		Color VesselBackgroundColour { get; set; }
		PointF AnchorPoint { get; }
		PointF3D VesselModelOrigo { get; }
		bool PaintLostIndicator { get; set; }
		void Paint(Graphics g);
		void AddEquipmentObject(IEquipmentScreenObject equipment);
		void UpdateVesselSpecification(float loa, float beam, float depth, IVesselShapeSpecification vesselShape);
		void UpdateReferencePoint(PointF3D referencePoint);
		void UpdateProximityLimit(float proximityLimit);
    void Clear();
	}
}
