using System.Collections.Generic;
using System.Drawing;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.View;

namespace Taltezo.HmiLib.VesselShape.Drawing {
	/// <summary>
	/// This interface is a strategy object, specifying how the aspects of vessel and equipment drawing (found in DrawableExtensions and ConfigurationItemExtensions) are mapped to a two dimensional screen coordinate system
	/// and further (if necessary) onto a physical screen/device.
	/// </summary>
	public interface IVesselProjection {
		/// <summary>
		/// Depth order depends on the projection, so sort points with this comparer rather than by
		/// a fixed axis.
		/// </summary>
		IComparer<PointF3D> ViewDepthComparer { get; }

		/// <summary>
		/// Draws a reference point using this projection
		/// </summary>
		/// <param name="location">Location of the reference point</param>
		/// <param name="name">The reference point identifier (currently DH, DP and DT)</param>
		/// <param name="orientation">The reference points indication orientation</param>
		/// <param name="g">Graphics object in which to draw</param>
		void DrawReferencePoint(PointF3D location, string name, RefPointOrientation orientation, Graphics g);
		/// <summary>
		/// Draws a custom vessel shape using this projection
		/// </summary>
		/// <param name="shape">The shape to be drawn</param>
		/// <param name="g">Graphics object in which to draw</param>
		void DrawVessel(IVesselShapeImplementation shape, Graphics g);
		/// <summary>
		/// Draws a configuration item (monitoring point, arrow or any type of sensor) using this projection
		/// </summary>
		/// <param name="item">The shape to be drawn</param>
		/// <param name="g">Graphics object in which to draw</param>
		void DrawConfigurationScreenItem(IConfigurationScreenObject item, Graphics g);
		/// <summary>
		/// Draws a cursor on the screen, wherever the nearest cache position is at a given cursor position
		/// </summary>
		/// <param name="location">The cursor position</param>
		/// <param name="g">Graphics object in which to draw</param>
		/// <param name="label">Label string to use for the cursor handle.</param>
		void DrawCursor(PointF3D location, Graphics g, string label);
		void DrawCursorPositionLabel(PointF3D location, PointF3D cursorPosition, Graphics g);
		/// <summary>
		/// Takes the same center line and keel values that IVesselSpecification exposes as
		/// CenterLine and Keel.
		/// </summary>
		void DrawMeasureLines(float centerLine, float keel, Graphics g);
		/// <summary>
		/// Updates the cached background that appears behind the vessel shape.
		/// </summary>
		/// <param name="viewBounds">Maximum size of the vessel and all it's equipment</param>
		/// <param name="clientBounds">Size of the physical screen area</param>
		void UpdateBackground(BoxF viewBounds, BoxF clientBounds);
		/// <param name="point">A point in the screen coordinate system</param>
		/// <returns>A point in physical vessel shape space</returns>
		PointF3D Point2dToPoint3d(PointF point);
		/// <param name="bounds">A bounding box in physical vessel shape space</param>
		/// <param name="point">A point in the screen coordinate system</param>
		/// <returns>True if the screen point is within the 3d bounding box, False otherwise</returns>
		bool BoundsContainsPoint(Region3D bounds, PointF3D point);
	}
}
