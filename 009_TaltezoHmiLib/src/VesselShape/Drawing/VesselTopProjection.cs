/*
 * Draws a top-down XY view onto a GDI+ Graphics: vessel shapes, configuration items, reference
 * points with axis arrows, the cursor, a position label and a centre line. UpdateBackground stores
 * the client and view rectangles. Later draw calls read them for font size, pen width, axis length
 * and line extents, so it has to run before drawing. Until it runs, both rectangles are empty and
 * GetFontSize returns 0. Z plays no part in placement, and points whose X or Y is NaN are skipped.
 * ViewDepthComparer orders points by Z, highest first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.UI.Drawing;


namespace Taltezo.HmiLib.VesselShape.Drawing
{
	/// <summary>
	/// Draws vessel items in the top view projection.
	/// </summary>
	public class VesselTopProjection : IVesselProjection
	{
		/// <summary>
		/// These are font sizes as a fraction of the smaller client dimension, used by GetFontSize:
		/// with a 600x400 client, 0.05 gives 20 and 0.08 gives 32.
		/// </summary>
		private const float SMALL_LABEL_RATIO = 0.05f;
		private const float BIG_LABEL_RATIO = 0.08f;
		/// <summary>
		/// Sorts points by Z from high to low. NaN Z sorts last, and equal Z values (or two NaN
		/// Z values) compare as 0.
		/// </summary>
		private class VesselTopComparer : System.Collections.Generic.IComparer<PointF3D>
		{
			public int Compare(PointF3D x, PointF3D y)
			{
				// With x.Z NaN and y.Z 3, true.CompareTo(false) is 1, so x sorts after y.
				if ((double.IsNaN(x.Z)) || (double.IsNaN(y.Z)))
					return double.IsNaN(x.Z).CompareTo(double.IsNaN(y.Z));
				if (x.Z > y.Z)
					return -1;
				if (x.Z < y.Z)
					return 1;
				else
					return 0;
			}

		}
		/// <summary>
		/// The client rectangle scales fonts and the arrow pen; the view rectangle sets the extent
		/// of the dotted, cursor and centre lines and the axis length.
		/// </summary>
		private RectangleF _clientSize;
		private RectangleF _viewSize;

		private VesselTopComparer _viewDepthComparer;

		public VesselTopProjection()
		{
			_viewDepthComparer = new VesselTopComparer();
		}

		#region IVesselProjection Members

		public IComparer<PointF3D> ViewDepthComparer
		{
			get { return (IComparer<PointF3D>) _viewDepthComparer; }
		}

		public void DrawReferencePoint(PointF3D location, string name, RefPointOrientation orientation, Graphics g)
		{
			if (!IsValidPoint(location))
				return;

			// These antialias settings stay on the caller's Graphics after the method returns.
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

			using (Pen linePen = (Pen)CaldeviaPens.DarkDarkLine.Clone())
			{
				// The arrow pen width follows the client width: a client 500 wide gives 2.
				linePen.Width = _clientSize.Width * 0.004f;
				linePen.EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
				using (Pen pen = new Pen(CaldeviaColours.LabelText))
				{
					pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
					pen.DashPattern = new float[] { 5f, 6.5f };
					pen.Width = 1.0f;
					g.DrawLine(pen, location.X, 0.0f, location.X, _viewSize.Height);
				}

				using (Font font = new Font(CaldeviaFonts.TinyFont.FontFamily, this.GetFontSize(SMALL_LABEL_RATIO)))
				{
					SizeF labelSize = g.MeasureString(name, font);
					labelSize.Width += 5;

					// With X orientation 0, the label ends 5 units left of the point, because the
					// measured width was widened by 5; otherwise it starts 5 units to the right.
					g.DrawString(name, font, CaldeviaBrushes.DarkDarkLine, (int)orientation.X == 0 ? location.X - labelSize.Width : location.X + 5, location.Y);
				}

				using (StringFormat stringFormat = new StringFormat())
				{
					stringFormat.Alignment = StringAlignment.Near;
					stringFormat.LineAlignment = StringAlignment.Center;

					using (Font font = new Font(CaldeviaFonts.SmallFont.Name, this.GetFontSize(BIG_LABEL_RATIO)))
					{
						// Axis length is 10% of the smallest view dimension
						float axisLength = Math.Min(_viewSize.Width, _viewSize.Height) * 0.1f;
						// The axis box is a square with side axisLength; a 800x600 view gives 60.
						// It lies to the right of the point when X orientation is 0 and to the
						// left otherwise. It reaches toward larger Y when Y is Negative and toward
						// smaller Y otherwise.
						RectangleF axisRectangle = new RectangleF((int)orientation.X == 0 ? location.X : location.X - axisLength, orientation.Y == Common.AxisOrientation.Negative ? location.Y : location.Y - axisLength, axisLength, axisLength);
						// The box is trimmed at the view bottom: a bottom at 650 in a view ending
						// at 600 loses 50 of height.
						if (orientation.Y == AxisOrientation.Negative && axisRectangle.Bottom > _viewSize.Bottom)
						{
							axisRectangle.Height -= axisRectangle.Bottom - _viewSize.Bottom;
						}

						// Each branch draws two arrowed lines from the corner at the point, so the
						// ArrowAnchor caps land at the far ends where the X and Y labels go.
						if ((int)orientation.X == 0)						
						{
							if ((int)orientation.Y == 0)
							{
								g.DrawLine(linePen, axisRectangle.Left, axisRectangle.Bottom, axisRectangle.Right, axisRectangle.Bottom);
								g.DrawString("X", font, CaldeviaBrushes.ValueColour, axisRectangle.Right, axisRectangle.Bottom, stringFormat);
								g.DrawLine(linePen, axisRectangle.Left, axisRectangle.Bottom, axisRectangle.Left, axisRectangle.Top);
								// The StringFormat is shared, so alignment is changed only after
								// the X label has been drawn with Near/Center.
								stringFormat.Alignment = StringAlignment.Center;
								stringFormat.LineAlignment = StringAlignment.Far;
								g.DrawString("Y", font, CaldeviaBrushes.ValueColour, axisRectangle.Left, axisRectangle.Top, stringFormat);						
							}
							else
							{
								g.DrawLine(linePen, axisRectangle.Left, axisRectangle.Top, axisRectangle.Right, axisRectangle.Top);
								g.DrawString("X", font, CaldeviaBrushes.ValueColour, axisRectangle.Right, axisRectangle.Top, stringFormat);
								g.DrawLine(linePen, axisRectangle.Left, axisRectangle.Top, axisRectangle.Left, axisRectangle.Bottom);
								stringFormat.Alignment = StringAlignment.Center;
								stringFormat.LineAlignment = StringAlignment.Near;
								g.DrawString("Y", font, CaldeviaBrushes.ValueColour, axisRectangle.Left, axisRectangle.Bottom, stringFormat);						
							}
						}
						else
						{
							if ((int)orientation.Y == 0)
							{
								g.DrawLine(linePen, axisRectangle.Right, axisRectangle.Bottom, axisRectangle.Left, axisRectangle.Bottom);
								// Far alignment ends the X label at the left edge, placing it
								// beyond the arrow tip.
								stringFormat.Alignment = StringAlignment.Far;
								g.DrawString("X", font, CaldeviaBrushes.ValueColour, axisRectangle.Left, axisRectangle.Bottom, stringFormat);
								g.DrawLine(linePen, axisRectangle.Right, axisRectangle.Bottom, axisRectangle.Right, axisRectangle.Top);
								stringFormat.Alignment = StringAlignment.Center;
								stringFormat.LineAlignment = StringAlignment.Far;
								g.DrawString("Y", font, CaldeviaBrushes.ValueColour, axisRectangle.Right, axisRectangle.Top, stringFormat);						
							}
							else
							{
								g.DrawLine(linePen, axisRectangle.Right, axisRectangle.Top, axisRectangle.Left, axisRectangle.Top);
								stringFormat.Alignment = StringAlignment.Far;
								g.DrawString("X", font, CaldeviaBrushes.ValueColour, axisRectangle.Left, axisRectangle.Top, stringFormat);
								g.DrawLine(linePen, axisRectangle.Right, axisRectangle.Top, axisRectangle.Right, axisRectangle.Bottom);
								stringFormat.Alignment = StringAlignment.Center;
								stringFormat.LineAlignment = StringAlignment.Near;
								g.DrawString("Y", font, CaldeviaBrushes.ValueColour, axisRectangle.Right, axisRectangle.Bottom, stringFormat);						
							}
						}
					}
				}
			}
		}


		public void DrawVessel(IVesselShapeImplementation shape, Graphics g)
		{
			if (!IsValidPoint(shape.Location))
				return;

			// Inside the container, Paint draws in coordinates whose origin is the shape Location;
			// EndContainer restores the earlier graphics state.
			System.Drawing.Drawing2D.GraphicsContainer container = g.BeginContainer();
			System.Drawing.Drawing2D.Matrix translateMatrix = new System.Drawing.Drawing2D.Matrix();
			translateMatrix.Translate(shape.Location.X, shape.Location.Y);
			g.Transform = translateMatrix;
			shape.Paint(ViewMode.Top, g);
			translateMatrix.Reset();
			g.EndContainer(container);
		}

		public void DrawConfigurationScreenItem(IConfigurationScreenObject item, Graphics g)
		{
            PointF3D itemLocation = item.Location;

			if (!IsValidPoint(itemLocation))
				return;

			System.Drawing.Drawing2D.GraphicsContainer container = g.BeginContainer();
			g.TranslateTransform(itemLocation.X, itemLocation.Y);
			item.Paint(ViewMode.Top, g);
			g.EndContainer(container);
		}


		/// <summary>
		/// The _location must be the mouse down coordinate
		/// </summary>
		/// <param name="g">Graphics parameter</param>
		public void DrawCursor (PointF3D location, Graphics g, string label)
		{
			if (!IsValidPoint(location))
				return;

			// The crosshair spans the full view width and height through the point.
			g.DrawLine(CaldeviaPens.AlarmColour, 0, location.Y, this._viewSize.Width, location.Y);
			g.DrawLine(CaldeviaPens.AlarmColour, location.X, 0, location.X, this._viewSize.Height);
			if (!string.IsNullOrEmpty(label))
			{
				StringFormat stringFormat = new StringFormat();
				stringFormat.LineAlignment = StringAlignment.Near;
				stringFormat.Alignment = StringAlignment.Near;
		
				g.DrawString(label, CaldeviaFonts.SmallFont, CaldeviaBrushes.AlarmColour, location.X, location.Y, stringFormat);
			}
		}

        public void DrawCursorPositionLabel(PointF3D location, PointF3D cursorPosition, Graphics g)
        {
            if (!ValidCursorPosition(cursorPosition))
                return;

            // The position is rounded to 2 decimals and then formatted with 1 decimal in invariant
            // culture, so X 3.14159 shows as "3.1" with a dot separator.
            string posText = string.Format(System.Globalization.CultureInfo.InvariantCulture, "X: {0:#0.0}, Y: {1:#0.0}", Math.Round(cursorPosition.X,2), Math.Round(cursorPosition.Y,2));
            g.DrawString(posText, CaldeviaFonts.SmallFont, CaldeviaBrushes.ValueColour, location.X, location.Y);
        }
		
		/// <summary>
		/// Draws the center line.
		/// </summary>
		/// <param name="centerLine">Center line</param>
		/// <param name="keel">Keel line</param>
		/// <param name="g">Graphics parameter</param>
		public void DrawMeasureLines(float centerLine, float keel, Graphics g)
		{
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

			using (Font font = new Font(CaldeviaFonts.SmallFont.Name, this.GetFontSize(BIG_LABEL_RATIO)))
			{
				using (Pen pen = new Pen(CaldeviaColours.LabelText))
				{
					pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
					pen.DashPattern = new float[] { 5f, 6.5f };
					pen.Width = 1.0f;
					
					// A NaN centre line draws nothing.
					if (!float.IsNaN(centerLine))
					{
						// The trailing space in the measured text leaves a gap of one space
						// between the "CL" label and the right view edge.
						SizeF labelSize = g.MeasureString("CL ", font);

						g.DrawString("CL", font, CaldeviaBrushes.DarkDarkLine, this._viewSize.Width - labelSize.Width, centerLine);
						g.DrawLine(pen, 0.0f, centerLine, this._viewSize.Width, centerLine);
					}
				}
			}
		}

		public void UpdateBackground(BoxF viewBounds, BoxF clientBounds)
		{ 
			// Only the XY planes of the boxes are kept; their Z extent is dropped.
			_clientSize = clientBounds.XYPlane;
			_viewSize = viewBounds.XYPlane;
		}

		#endregion
		public PointF3D Point2dToPoint3d(PointF point)
		{
			// A top view has no depth, so Z is NaN, which ViewDepthComparer sorts last.
			return new PointF3D(point.X, point.Y, float.NaN);
		}

		public bool BoundsContainsPoint(Region3D bounds, PointF3D point)
		{
			// The test uses only X and Y; Z has no effect.
			return bounds.XYPlane.IsVisible(point.X, point.Y);
		}

		private static bool IsValidPoint(PointF3D point)
		{
			return !(float.IsNaN(point.X) || float.IsNaN(point.Y));
		}

		private float GetFontSize(float ratio)
		{
			// Take the smallest dimension as reference, to scale the font.
			float referenceSize = Math.Min(_clientSize.Height, _clientSize.Width);

			// Font size is ratio times the smaller client side: a 400x300 client with ratio 0.08
			// gives 24.
			return referenceSize * ratio; 
		}

		private static bool ValidCursorPosition(PointF3D position)
		{
			return !(float.IsNaN(position.X) || float.IsNaN(position.Y));
		}
	}
}
