/*
 * Draws vessel items in the side view by mapping a 3D point's X to screen X and its Z to screen Y,
 * dropping Y. UpdateBackground must run before drawing, because the full-width and full-height
 * lines use the stored view size and the label fonts use the client size. Each draw method returns
 * without drawing when a point's X or Z is NaN. Vessels and configuration items are painted by
 * themselves inside a graphics container translated to their location. ViewDepthComparer gives
 * callers a depth order by Y.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.UI.Drawing;

namespace Taltezo.HmiLib.VesselShape.Drawing
{
	/// <summary>
	/// Draws vessel items in the side view projection: screen X is the vessel's X, screen Y its Z.
	/// </summary>
	public class VesselSideProjection : IVesselProjection
	{
		/// <summary>
		/// The font size is the client's smaller side times the ratio. For example, an 800×600
		/// client gives 30 for small labels and 48 for big ones.
		/// </summary>
		private const float SMALL_LABEL_RATIO = 0.05f;
		private const float BIG_LABEL_RATIO = 0.08f;

		/// <summary>
		/// Sorts points by Y from high to low (the starboard side is nearest); NaN Y sorts last.
		/// </summary>
		private class VesselSideComparer : IComparer<PointF3D>
		{
			public int Compare(PointF3D x, PointF3D y)
			{
				// false.CompareTo(true) is -1, so a point with a real Y comes before one with a
				// NaN Y. Two NaN values compare equal.
				if (float.IsNaN(x.Y) || float.IsNaN(y.Y))
					return float.IsNaN(x.Y).CompareTo(float.IsNaN(y.Y));
				// A higher Y comes first. For example, Y = 5 sorts before Y = 2.
				if (x.Y > y.Y)
					return -1;
				return x.Y < y.Y ? 1 : 0;
			}
		}

		/// <summary>
		/// Both sizes are the XZ planes stored by UpdateBackground, and they stay empty until it is
		/// called.
		/// </summary>
		private RectangleF _clientSize;
		private RectangleF _viewSize;
		private readonly VesselSideComparer _viewDepthComparer = new VesselSideComparer();

		public IComparer<PointF3D> ViewDepthComparer
		{
			get { return _viewDepthComparer; }
		}

		public void DrawReferencePoint(PointF3D location, string name, RefPointOrientation orientation, Graphics g)
		{
			if (!IsValidPoint(location))
				return;

			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			using (Pen pen = new Pen(CaldeviaColours.LabelText))
			{
				pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
				// The pen draws 5 units on and 6.5 off.
				pen.DashPattern = new float[] { 5f, 6.5f };
				// A vertical dotted line runs through the point's X over the whole view height.
				g.DrawLine(pen, location.X, 0.0f, location.X, _viewSize.Height);
			}
			using (Font font = new Font(CaldeviaFonts.TinyFont.FontFamily, GetFontSize(SMALL_LABEL_RATIO)))
			{
				SizeF labelSize = g.MeasureString(name, font);
				// The label goes to the left of the line when orientation.X, cast to int, is 0,
				// and to the right otherwise, with a gap of 5. For example, a label 40 wide at X =
				// 200 starts at 155 on the left or at 205 on the right.
				g.DrawString(name, font, CaldeviaBrushes.DarkDarkLine, (int)orientation.X == 0 ? location.X - labelSize.Width - 5 : location.X + 5, location.Z);
			}
		}

		public void DrawVessel(IVesselShapeImplementation shape, Graphics g)
		{
			if (!IsValidPoint(shape.Location))
				return;

			// The container confines the translation, so the shape paints relative to its own
			// location and later drawing is not shifted.
			System.Drawing.Drawing2D.GraphicsContainer container = g.BeginContainer();
			g.TranslateTransform(shape.Location.X, shape.Location.Z);
			shape.Paint(ViewMode.Side, g);
			g.EndContainer(container);
		}

		public void DrawConfigurationScreenItem(IConfigurationScreenObject item, Graphics g)
		{
			PointF3D itemLocation = item.Location;
			if (!IsValidPoint(itemLocation))
				return;

			System.Drawing.Drawing2D.GraphicsContainer container = g.BeginContainer();
			g.TranslateTransform(itemLocation.X, itemLocation.Z);
			item.Paint(ViewMode.Side, g);
			g.EndContainer(container);
		}

		public void DrawCursor(PointF3D location, Graphics g, string label)
		{
			if (!IsValidPoint(location))
				return;

			// Full-view crosshair lines go through the cursor: horizontal at its Z and vertical at
			// its X.
			g.DrawLine(CaldeviaPens.AlarmColour, 0, location.Z, _viewSize.Width, location.Z);
			g.DrawLine(CaldeviaPens.AlarmColour, location.X, 0, location.X, _viewSize.Height);
			if (!string.IsNullOrEmpty(label))
			{
				g.DrawString(label, CaldeviaFonts.SmallFont, CaldeviaBrushes.AlarmColour, location.X, location.Z);
			}
		}

		public void DrawCursorPositionLabel(PointF3D location, PointF3D cursorPosition, Graphics g)
		{
			if (float.IsNaN(cursorPosition.X) || float.IsNaN(cursorPosition.Z))
				return;

			// Invariant culture keeps '.' as the decimal separator. The values are rounded to two
			// places and then shown with one, so 12.345 appears as 12.3.
			string posText = string.Format(System.Globalization.CultureInfo.InvariantCulture, "X: {0:#0.0}, Z: {1:#0.0}", Math.Round(cursorPosition.X, 2), Math.Round(cursorPosition.Z, 2));
			g.DrawString(posText, CaldeviaFonts.SmallFont, CaldeviaBrushes.ValueColour, location.X, location.Z);
		}

		/// <summary>
		/// Draws the keel line (the side view has no center line).
		/// </summary>
		public void DrawMeasureLines(float centerLine, float keel, Graphics g)
		{
			// centerLine is not used in this view. Only a NaN keel skips the drawing.
			if (float.IsNaN(keel))
				return;

			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			using (Font font = new Font(CaldeviaFonts.SmallFont.Name, GetFontSize(BIG_LABEL_RATIO)))
			using (Pen pen = new Pen(CaldeviaColours.LabelText))
			{
				pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
				pen.DashPattern = new float[] { 5f, 6.5f };
				// The trailing space in the measured text keeps the drawn "BL" one space in from
				// the right edge.
				SizeF labelSize = g.MeasureString("BL ", font);
				g.DrawString("BL", font, CaldeviaBrushes.DarkDarkLine, _viewSize.Width - labelSize.Width, keel);
				g.DrawLine(pen, 0.0f, keel, _viewSize.Width, keel);
			}
		}

		public void UpdateBackground(BoxF viewBounds, BoxF clientBounds)
		{
			_clientSize = clientBounds.XZPlane;
			_viewSize = viewBounds.XZPlane;
		}

		public PointF3D Point2dToPoint3d(PointF point)
		{
			// Depth is unknown from a screen point, so Y is NaN, and ViewDepthComparer sorts such
			// points last.
			return new PointF3D(point.X, float.NaN, point.Y);
		}

		public bool BoundsContainsPoint(Region3D bounds, PointF3D point)
		{
			// The hit test looks only at the XZ plane of the region.
			return bounds.XZPlane.IsVisible(point.X, point.Z);
		}

		private static bool IsValidPoint(PointF3D point)
		{
			return !(float.IsNaN(point.X) || float.IsNaN(point.Z));
		}

		private float GetFontSize(float ratio)
		{
			return Math.Min(_clientSize.Height, _clientSize.Width) * ratio;
		}
	}
}
