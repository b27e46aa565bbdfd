/*
 * Draws a bar gauge whose filled length is BarValue as a fraction of BarMaxValue. The gauge lies
 * horizontally when the control is wider than it is tall, otherwise vertically. OnPaint shrinks
 * the client area and draws a framed background with a shadow and an inner "mid" strip. It then
 * fits the bar inside that strip and adds evenly spaced segment lines. Colours are palette keys
 * resolved through CaldeviaColours at each paint. Property setters reject out-of-range values and
 * repaint on change. The control subscribes to a static palette-change event in its constructor
 * and unsubscribes in Dispose.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Taltezo.UI.Controls.Common;
using Taltezo.UI.Drawing;

namespace Taltezo.HmiLib.Views.Controls
{
	public class BarMeter : Control
	{
		/// <summary>
		/// Offsets handed to Common.AdjustColor to derive the bar's edge and highlight shades from
		/// the base bar colour.
		/// </summary>
		const int LIGHT_EDGE_ADJUSTMENT = 100;
		const int DARK_EDGE_ADJUSTMENT = -10;
		const int BRIGHTEST_ADJUSTMENT = 30;
		const int BRIGHTER_ADJUSTMENT = 10;

		CaldeviaColourTypes _barColour = CaldeviaColourTypes.BarColor;
		CaldeviaColourTypes _diagramColour = CaldeviaColourTypes.MainColor;
		CaldeviaColourTypes _backgroundColour = CaldeviaColourTypes.MainColor;

		int _segmentCount = 10;
		double _barMaxValue = 10;
		/// <summary>
		/// NaN marks a value above the maximum; no bar is drawn while it holds.
		/// </summary>
		double _barValue;
		double _barWidthRelation = 0.6;
		double _diagramWidthRelation = 0.5;
		bool _showSegments = true;

		public BarMeter()
		{
			// All painting happens in OnPaint with double buffering to avoid flicker. ResizeRedraw
			// is needed because every rectangle is derived from the current size.
			SetStyle(ControlStyles.UserPaint
				| ControlStyles.ResizeRedraw
				| ControlStyles.AllPaintingInWmPaint
				| ControlStyles.OptimizedDoubleBuffer, true);
			// The event is static, so it keeps a reference to this control until Dispose removes
			// the handler.
			CaldeviaColours.SystemColoursChanged += OnSystemColoursChanged;
		}

		private void OnSystemColoursChanged(object sender, EventArgs e)
		{
			// Only BackColor is set here; the palette colours are looked up again at each paint.
			BackColor = CaldeviaColours.GetColour(CaldeviaColourTypes.ControlColor);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				CaldeviaColours.SystemColoursChanged -= OnSystemColoursChanged;
			base.Dispose(disposing);
		}

		[DefaultValue(CaldeviaColourTypes.BarColor)]
		[Category("Appearance")]
		public CaldeviaColourTypes BarColour
		{
			get { return _barColour; }
			set
			{
				_barColour = value;
				Refresh();
			}
		}

		[DefaultValue(10)]
		[Category("Layout")]
		public int SegmentCount
		{
			get { return _segmentCount; }
			set
			{
				// Zero or negative counts are ignored, which keeps the division in DrawSegments
				// away from zero.
				if (value > 0)
				{
					_segmentCount = value;
					Refresh();
				}
			}
		}

		[DefaultValue(true)]
		[Category("Layout")]
		public bool ShowSegments
		{
			get
			{
				return _showSegments;
			}

			set
			{
				if (_showSegments != value)
				{
					_showSegments = value;
					Refresh();
				}
			}
		}

		[Category("Appearance")]
		[DefaultValue(CaldeviaColourTypes.MainColor)]
		public CaldeviaColourTypes DiagramColour
		{
			get
			{
				return _diagramColour;
			}
			set
			{
				_diagramColour = value;
				Refresh();
			}
		}

		[Category("Appearance")]
		[DefaultValue(CaldeviaColourTypes.MainColor)]
		public CaldeviaColourTypes BackgroundColour
		{
			get
			{
				return _backgroundColour;
			}
			set
			{
				_backgroundColour = value;
				Refresh();
			}
		}

		[Category("Layout")]
		[DefaultValue(10.0)]
		public double BarMaxValue
		{
			get { return _barMaxValue; }
			set
			{
				// A NaN maximum is stored without a repaint. Otherwise the new maximum must be
				// positive and not below the current value. For example, with BarValue 8, setting
				// 5 is ignored.
				if (double.IsNaN(value))
				{
					_barMaxValue = value;
				}
				else
					if (double.IsNaN(BarValue) || (value > 0.0 && value >= BarValue))
					{
						_barMaxValue = value;
						Refresh();
					}
			}
		}

		[DefaultValue(0.0)]
		public double BarValue
		{
			get { return _barValue; }
			set
			{
				double v = value;
				// A value above the maximum becomes NaN, which hides the bar. Negative values are
				// ignored. Because NaN never equals itself, every out-of-range set passes the
				// change test and repaints.
				if (v > BarMaxValue)
					v = double.NaN;
				if (v != _barValue && (v >= 0.0 || double.IsNaN(v)))
				{
					_barValue = v;
					Refresh();
				}
			}
		}

		[Category("Layout")]
		[DefaultValue(0.5)]
		public double DiagramWidthRelation
		{
			get
			{
				return _diagramWidthRelation;
			}

			set
			{
				// Accepts only the range (0, 1]; other values leave the old relation in place.
				if (value > 0.0 && value <= 1.0)
				{
					_diagramWidthRelation = value;
					Refresh();
				}
			}
		}

		[Category("Layout")]
		[DefaultValue(0.6)]
		public double BarWidthRelation
		{
			get
			{
				return _barWidthRelation;
			}

			set
			{
				if (value > 0.0 && value <= 1.0)
				{
					_barWidthRelation = value;
					Refresh();
				}
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			RectangleF originalBounds, midRectangle;
			originalBounds = new RectangleF(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width, ClientRectangle.Height);
			// The 1-pixel inset keeps the outer frame lines inside the client area.
			originalBounds.Inflate(-1, -1);
			DrawBackground(e.Graphics, originalBounds, out midRectangle);
			RectangleF barRectangle = CalculateBarRectangle(midRectangle);
			DrawBar(e.Graphics, barRectangle);
			DrawSegments(e.Graphics, midRectangle);
		}

		private RectangleF CalculateBarRectangle(RectangleF bounds)
		{
			// One more pixel of inset keeps the bar off the mid rectangle's border line.
			bounds.Inflate(-1, -1);
			if (Double.IsNaN(BarValue))
				return new RectangleF(0, 0, 0, 0);
			// Example: value 4, max 10 gives 0.4. A 200×20 mid rectangle becomes 198×18 after the
			// inset. The bar is then 79.2 long and 10.8 thick, offset 3.6 from the top. In the
			// vertical branch the bar starts at the top edge and grows downward.
			double barMaxRelation = BarValue / BarMaxValue;
			RectangleF newRectangle;
			if (bounds.Width > bounds.Height)
			{
				float barWidth = (float)(bounds.Width * barMaxRelation);
				float barHeight = (float)(bounds.Height * BarWidthRelation);
				float barOffsetY = (bounds.Height - barHeight) / 2;
				newRectangle = new RectangleF(bounds.Left,
					bounds.Top + barOffsetY,
					barWidth,
					barHeight);
			}
			else
			{
				float barWidth = (float)(bounds.Width * BarWidthRelation);
				float barOffsetX = (bounds.Width - barWidth) / 2;
				float barHeight = (float)(bounds.Height * barMaxRelation);
				newRectangle = new RectangleF(bounds.Left + barOffsetX,
					bounds.Top,
					barWidth,
					barHeight);
			}
			return newRectangle;
		}

		private void DrawBackground(Graphics g, RectangleF bounds, out RectangleF midRectangle)
		{
			RectangleF originalBounds = bounds;
			// The 6-pixel inset leaves room around the frame for the shadow.
			originalBounds.Inflate(-6, -6);
			midRectangle = CalculateMidRectangle(originalBounds);
			Pen pen = new Pen(CaldeviaColours.GetColour(DiagramColour), 1);
			SolidBrush backGroundBrush = new SolidBrush(CaldeviaColours.GetColour(BackgroundColour));
			// Both size arguments are 1% of the mid width, so the shadow scales with the control.
			Common.DrawRectangularShadow(g, originalBounds, midRectangle.Width * 0.01f, midRectangle.Width * 0.01f);

			g.FillRectangle(backGroundBrush, originalBounds);
			g.DrawRectangle(pen, originalBounds.X, originalBounds.Y, originalBounds.Width, originalBounds.Height);
			g.DrawRectangle(pen, midRectangle.X, midRectangle.Y, midRectangle.Width, midRectangle.Height);

			pen.Dispose();
			backGroundBrush.Dispose();
		}

		private RectangleF CalculateMidRectangle(RectangleF bounds)
		{
			RectangleF newRectangle;
			// The mid strip spans the full long side and DiagramWidthRelation of the short side,
			// centred. For example, a height of 100 at 0.5 gives a 50-high strip starting 25 down.
			if (bounds.Width > bounds.Height)
			{
				float midHeigth = (float)(bounds.Height * DiagramWidthRelation);
				float offsetHeigth = (bounds.Height - midHeigth) / 2;

				newRectangle = new RectangleF(bounds.Left,
					bounds.Top + offsetHeigth,
					bounds.Width,
					midHeigth);
			}
			else
			{
				float midWidth = (float)(bounds.Width * DiagramWidthRelation);
				float offsetWidth = (bounds.Width - midWidth) / 2;
				newRectangle = new RectangleF(bounds.Left + offsetWidth,
					bounds.Top,
					midWidth,
					bounds.Height);
			}
			return newRectangle;
		}

		private void DrawSegments(Graphics g, RectangleF bounds)
		{
			if (ShowSegments)
			{
				using (Pen pen = new Pen(CaldeviaColours.GetColour(DiagramColour), 1))
				{
					// Lines are spaced along the width. With width 100 and 10 segments, lines fall
					// at offsets 10 through 100, so the last lies on the right edge and none on
					// the left.
					float segmentLength = bounds.Width / SegmentCount;
					PointF start = new PointF(bounds.Left, bounds.Top);
					PointF end = new PointF(bounds.Left, bounds.Bottom);
					for (int i = 0; i < SegmentCount; i++)
					{
						start.X += segmentLength;
						end.X += segmentLength;
						g.DrawLine(pen, start, end);
					}
				}
			}
		}

		private void DrawBar(Graphics g, RectangleF bounds)
		{
			RectangleF barRect = bounds;
			// The zero rectangle returned for NaN, or a zero value, skips all bar drawing.
			if (barRect.Width > 0.0f && barRect.Height > 0.0f)
			{
				// The edge is 3% of the bar's thinner side. The bar is inset once for the bevel
				// and brightRect twice for the highlight bands.
				float orgWidth = Math.Min(barRect.Width, barRect.Height);
				float edgewidth = orgWidth * 0.03f;
				RectangleF bar = barRect;
				bar.Inflate(-edgewidth, -edgewidth);
				RectangleF brightRect = bar;
				brightRect.Inflate(-edgewidth, -edgewidth);

				Color barBaseColor = CaldeviaColours.GetColour(BarColour);
				Color light = Common.AdjustColor(barBaseColor, LIGHT_EDGE_ADJUSTMENT);
				Color dark = Common.AdjustColor(barBaseColor, DARK_EDGE_ADJUSTMENT);
				Color brightest = Common.AdjustColor(barBaseColor, BRIGHTEST_ADJUSTMENT);
				Color bright = Common.AdjustColor(barBaseColor, BRIGHTER_ADJUSTMENT);

				// The outer and inner gradients run in opposite directions, which gives the bar a
				// bevelled edge.
				LinearGradientBrush darkBrush = new LinearGradientBrush(barRect, light, dark, 45f);

				LinearGradientBrush lightBrush = new LinearGradientBrush(bar, dark, light, 45f);

				g.FillRectangle(darkBrush, barRect);
				g.FillRectangle(lightBrush, bar);

				RectangleF topRectangle;
				RectangleF midRectangle;
				RectangleF barRectangle;
				// The highlight is split across the bar's thickness: a quarter in the brightest
				// shade, a quarter brighter, and a half in the base colour.
				if (barRect.Width >= barRect.Height)
				{
					topRectangle = new RectangleF(brightRect.Left,
												  brightRect.Top,
												  brightRect.Width,
												  brightRect.Height / 4f);
					midRectangle = new RectangleF(brightRect.Left,
												  topRectangle.Bottom,
												  brightRect.Width,
												  brightRect.Height / 4f);
					barRectangle = new RectangleF(brightRect.Left,
												  midRectangle.Bottom,
												  brightRect.Width,
												  brightRect.Height / 2f);

				}
				else
				{
					topRectangle = new RectangleF(brightRect.Left,
												  brightRect.Top,
												  brightRect.Width / 4f,
												  brightRect.Height);
					midRectangle = new RectangleF(topRectangle.Right,
												  brightRect.Top,
												  brightRect.Width / 4f,
												  brightRect.Height);
					barRectangle = new RectangleF(midRectangle.Right,
												  brightRect.Top,
												  brightRect.Width / 2f,
												  brightRect.Height);

				}
				SolidBrush brightestBrush = new SolidBrush(brightest);
				SolidBrush brighterBrush = new SolidBrush(bright);
				SolidBrush shadeBrush = new SolidBrush(barBaseColor);
				g.FillRectangle(brightestBrush, topRectangle);
				g.FillRectangle(brighterBrush, midRectangle);
				g.FillRectangle(shadeBrush, barRectangle);
				brightestBrush.Dispose();
				brighterBrush.Dispose();
				shadeBrush.Dispose();
				darkBrush.Dispose();
				lightBrush.Dispose();
			}
		}
	}
}
