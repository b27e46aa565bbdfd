/*
 * A WinForms meter that paints a rounded, shaded track, then a bar filled in proportion to
 * BarValue between MinValue and BarMaxValue, then optional segment lines, all using Caldevia
 * colours. Property setters call Invalidate on a change, so each change leads to a repaint.
 * OnPaint fits a centred diagram rectangle into the client area and draws the layers in a fixed
 * order, so later shadows, highlights, strokes and segments lie over the bar. The control
 * subscribes to the static SystemColoursChanged event in its constructor and unsubscribes in
 * Dispose.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Taltezo.UI.Drawing;

namespace Taltezo.HmiLib.Views.Controls
{
    public class BarMeterVistaStyle : Control
    {
        private CaldeviaColourTypes _diagramColour;
        private CaldeviaColourTypes _backgroundColour;
        private int _segmentCount = 10;
        private bool _showSegments = true;
        private double _barWidthRelation = 0.6;
        private double _diagramWidthRelation = 0.5;
        private double _barValue = 0;
        private double _barMinValue = 0;
        private double _barMaxValue = 100;
        private CaldeviaColourTypes _barColor = CaldeviaColourTypes.Cyan;

        public BarMeterVistaStyle()
        {
            // User painting with double buffering lets OnPaint draw every layer without flicker,
            // and ResizeRedraw repaints the whole control on resize.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // The static event keeps this control referenced until Dispose removes the handler.
            // Removal works because a new delegate to the same method and target compares equal.
            CaldeviaColours.SystemColoursChanged += new EventHandler(OnSystemColoursChanged);
        }

        private void OnSystemColoursChanged(object sender, EventArgs e)
        {
            // Only BackColor is reset here. Every other colour is looked up through
            // CaldeviaColours at paint time, so it follows the new mode on the next repaint.
            BackColor = CaldeviaColours.GetColour(CaldeviaColourTypes.transparent);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                CaldeviaColours.SystemColoursChanged -= new EventHandler(OnSystemColoursChanged);
            }
            base.Dispose(disposing);
        }

        [Category("Layout")]
        [DefaultValue(10)]
        public int SegmentCount
        {
            get { return _segmentCount; }
            set
            {
                // Zero, negative or unchanged counts are ignored. This keeps SegmentCount above
                // zero for the division in DrawSegments.
                if ((value > 0) && (value != _segmentCount))
                {
                    _segmentCount = value;
                    Invalidate();
                }
            }
        }

        [DefaultValue(true)]
        [Category("Layout")]
        public bool ShowSegments
        {
            get { return _showSegments; }
            set
            {
                if (_showSegments != value)
                {
                    _showSegments = value;
                    Invalidate();
                }
            }
        }

        [Category("Appearance")]
        [DefaultValue(CaldeviaColourTypes.Black)]
        public CaldeviaColourTypes DiagramColour
        {
            get { return _diagramColour; }
            set
            {
                if (_diagramColour != value)
                {
                    _diagramColour = value;
                    Invalidate();
                }
            }
        }

        [Category("Appearance")]
        [DefaultValue(CaldeviaColourTypes.Black)]
        public CaldeviaColourTypes BackgroundColour
        {
            get { return _backgroundColour; }
            set
            {
                if (_backgroundColour != value)
                {
                    _backgroundColour = value;
                    Invalidate();
                }
            }
        }


        
        /// <summary>
        /// Gets or sets the value that is displayed on the progress bar.
        /// </summary>
        [Description("The value that is displayed on the progress bar.")]
        [Category("Value")]
        [DefaultValue(0)]
        public double BarValue
        {
            set
            {
                // A value outside MinValue..BarMaxValue is dropped without error, and the previous
                // value stays.
                if (value <= BarMaxValue && value >= MinValue) 
                {
                    _barValue = value;
                    Invalidate(); 
                }
            }
            get
            {
                return _barValue;
            }
        }

        /// <summary>
        /// Gets or sets the upper bound of the BarValue property.
        /// </summary>
        [Category("Value")]
        [Description("The maximum value for the Value property.")]
        [DefaultValue(100)]
        public double BarMaxValue
        {
            set 
            { 
                // The new maximum is stored first. This lets the BarValue setter below accept the
                // clamped value.
                _barMaxValue = value;
                if (BarValue > BarMaxValue)
                    BarValue = BarMaxValue;
                Invalidate(); 
            }
            get
            {
                return _barMaxValue;
            }
        }

        [Description("The minimum value for the Value property.")]
        [DefaultValue(0)]
        [Category("Value")]
        public double MinValue
        {
            set
            {
                // The new minimum is stored first, and BarValue is then raised to it if it falls
                // below.
                _barMinValue = value;
                if (BarValue < MinValue)
                    BarValue = MinValue;
                Invalidate();
            }
            get
            {
                return _barMinValue;
            }
        }


        [DefaultValue(0.5)]
        [Category("Layout")]
        public double DiagramWidthRelation
        {
            get { return _diagramWidthRelation; }
            set
            {
                // Values outside the range (0, 1] are ignored.
                if ((value > 0) && (value <= 1))
                {
                    _diagramWidthRelation = value;
                    Invalidate();
                }
            }
        }

        [Category("Layout")]
        [DefaultValue(0.6)]
        public double BarWidthRelation
        {
            get { return _barWidthRelation; }
            set
            {
                if ((value > 0) && (value <= 1))
                {
                    _barWidthRelation = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the color for the bar.
        /// </summary>
        [Category("Bar")]
        [DefaultValue(CaldeviaColourTypes.Cyan)]
        [Description("The color for the bar.")]
        public CaldeviaColourTypes BarColour
        {
            get { return _barColor; }
            // Unlike the other setters, this one invalidates even when the colour is unchanged.
            set { _barColor = value; Invalidate(); }
        }


        
        /// <summary>
        /// SeaShell adjusted by colour mode: -10 in DayBright, -80 in Dusk, -150 in Night. Any other
        /// mode uses it unchanged.
        /// </summary>
        private Color AdjustedWhite
        {
            get
            {
                switch (CaldeviaColours.ColourMode)
                {
                    case ColourMode.DayBright:
                        return Taltezo.UI.Controls.Common.Common.AdjustColor(Color.SeaShell, -10);
                    case ColourMode.Dusk:
                        return Taltezo.UI.Controls.Common.Common.AdjustColor(Color.SeaShell, -80);
                    case ColourMode.Night:
                        return Taltezo.UI.Controls.Common.Common.AdjustColor(Color.SeaShell, -150);
                }
                return Color.SeaShell;
            }
        }


        private void DrawBackground(Graphics g, RectangleF bounds)
        {
            RectangleF tmp = bounds;
            // Shrinking by 1 keeps the right and bottom edges of the path inside the drawing area.
            tmp.Width -= 1f;
            tmp.Height -= 1f;
            GraphicsPath path = RoundRect(tmp, 2, 2, 2, 2);
            SolidBrush bkg = new SolidBrush(CaldeviaColours.GetColour(BackgroundColour));
            g.FillPath(bkg, path);
            bkg.Dispose();
        }

        private void DrawBackgroundShadows(Graphics g, RectangleF bounds)
        {
            // The left inner shadow is a 10-px band fading from 30-alpha black to transparent. It
            // is shifted 1 px left after the brush is built, so the band starts slightly inside
            // the gradient.
            RectangleF rectLeft = new RectangleF(bounds.X + 2f, bounds.Y + 2f, 10, bounds.Height - 5f);
            LinearGradientBrush shadowBrushLeft = new LinearGradientBrush(rectLeft, Color.FromArgb(30, 0, 0, 0), Color.Transparent, LinearGradientMode.Horizontal);
            rectLeft.X -= 1f;
            g.FillRectangle(shadowBrushLeft, rectLeft);

            // The right inner shadow is a 10-px band ending 2 px from the right edge, darkening
            // toward the edge.
            RectangleF rectRight = new RectangleF(bounds.X + (bounds.Width - 12f), bounds.Y + 2f, 10, bounds.Height - 5f);
            LinearGradientBrush shadowBrushRight = new LinearGradientBrush(rectRight, Color.Transparent, Color.FromArgb(20, 0, 0, 0), LinearGradientMode.Horizontal);
            g.FillRectangle(shadowBrushRight, rectRight);
        }

        private void DrawBar(Graphics g, RectangleF bounds)
        {
            RectangleF rect = new RectangleF(bounds.X + 1f, bounds.Y + 2f, bounds.Width - 3f, bounds.Height - 3f);
                                             
            // The width is replaced by the value's share of the full bounds width. For example,
            // min 0, max 100, value 25 and bounds width 200 give 50 px.
            rect.Width = (float)((BarValue - MinValue) * 1.0 / (BarMaxValue - MinValue) * bounds.Width);

            using (SolidBrush brush = new SolidBrush(CaldeviaColours.GetColour(BarColour)))
            {
                g.FillRectangle(brush, rect);
            }
        }

        private void DrawBarShadows(Graphics g, RectangleF bounds)
        {
            // The 15-px band at the bar's left end takes its colours from InterpolationColors:
            // transparent, then darkest at 20% across, then transparent. The AdjustedWhite end
            // colours are overridden.
            RectangleF rectLeft = new RectangleF(bounds.X + 1f, bounds.Y + 2f, 15, bounds.Height - 3f);
            LinearGradientBrush shadowBrushLeft = new LinearGradientBrush(rectLeft, AdjustedWhite, AdjustedWhite, LinearGradientMode.Horizontal);
            ColorBlend blendLeft = new ColorBlend(3);
            blendLeft.Colors = new Color[] { Color.Transparent, Color.FromArgb(40, 0, 0, 0), Color.Transparent };
            blendLeft.Positions = new float[] { 0f, 0.2f, 1f };
            shadowBrushLeft.InterpolationColors = blendLeft;
            
            rectLeft.X -= 1f;
            g.FillRectangle(shadowBrushLeft, rectLeft);

            RectangleF rectRight = new RectangleF(bounds.X + (bounds.Width - 3f), bounds.Y + 2f, 15, bounds.Height - 3f);
            // X is the bar length from DrawBar minus 14. For a 50-px bar the band covers 36 to 51,
            // and its darkest point at 80% falls near the bar's tip.
            rectRight.X = (float)((BarValue - MinValue) * 1.0 / (BarMaxValue - MinValue) * bounds.Width) - 14.0f;

            LinearGradientBrush shadowBrushRight = new LinearGradientBrush(rectRight, Color.Black, Color.Black, LinearGradientMode.Horizontal);
            ColorBlend blendRight = new ColorBlend(3);
            blendRight.Colors = new Color[] { Color.Transparent, Color.FromArgb(40, 0, 0, 0), Color.Transparent };
            blendRight.Positions = new float[] { 0f, 0.8f, 1f };
            shadowBrushRight.InterpolationColors = blendRight;
            g.FillRectangle(shadowBrushRight, rectRight);
        }

        private void DrawHighlight(Graphics g, RectangleF bounds)
        {
            // The top highlight covers the upper 10% with only its top corners rounded. The clip
            // keeps the gradient inside that path.
            RectangleF highlight = new RectangleF(bounds.X + 1f, bounds.Y + 1f, bounds.Width - 1f, bounds.Height * 0.1f);
            GraphicsPath pathHightlight = RoundRect(highlight, 2, 2, 0, 0);
            g.SetClip(pathHightlight);
            LinearGradientBrush highlightBrush = new LinearGradientBrush(highlight, AdjustedWhite, Color.FromArgb(128, AdjustedWhite), LinearGradientMode.Vertical);
            g.FillPath(highlightBrush, pathHightlight);
            g.ResetClip();

            // The bottom glow is a band 10% of the height, ending 2 px above the bottom, with only
            // its bottom corners rounded.
            RectangleF bottomlight = new RectangleF(bounds.X + 1f, bounds.Y + (bounds.Height - bounds.Height * 0.1f - 2), bounds.Width - 1f, bounds.Height * 0.1f);
            GraphicsPath pathBottomlight = RoundRect(bottomlight, 0, 0, 2, 2);
            g.SetClip(pathBottomlight);
            LinearGradientBrush bottomlightBrush = new LinearGradientBrush(bottomlight, Color.Transparent, Color.FromArgb(100, AdjustedWhite), LinearGradientMode.Vertical);
            g.FillPath(bottomlightBrush, pathBottomlight);
            g.ResetClip();
        }

        private void DrawInnerStroke(Graphics g, RectangleF bounds)
        {
            RectangleF tmp = bounds;
            tmp.X += 1f;
            tmp.Y += 1f;
            tmp.Width -= 3f;
            tmp.Height -= 3f;
            GraphicsPath path = RoundRect(tmp, 2, 2, 2, 2);

            // The inner stroke is a semi-transparent light outline inset 1 px from the track edge.
            g.DrawPath(new Pen(Color.FromArgb(100, AdjustedWhite)), path);

        }

        private void DrawOuterStroke(Graphics g, RectangleF bounds)
        {
            RectangleF tmp = bounds;
            tmp.Width -= 1f;
            tmp.Height -= 1f;

            GraphicsPath path = RoundRect(tmp, 2, 2, 2, 2);
            // The grey border goes through CaldeviaColours.GetColour, so it is adjusted for the
            // current colour mode.
            g.DrawPath(new Pen(CaldeviaColours.GetColour(Color.FromArgb(178, 178, 178))), path);
        }

        private void DrawSegments(Graphics g, RectangleF bounds)
        {
            if (ShowSegments)
            {
                RectangleF rect = bounds;
                rect.Width -= 1f;
                rect.Height -= 1f;

                using (Pen segmentPen = new Pen(CaldeviaColours.GetColour(DiagramColour), 1))
                {
                    // A line is drawn at each segment boundary, including the right edge. For a
                    // width of 100 and 10 segments, lines fall at 10, 20 and so on up to 100.
                    float w = rect.Width / SegmentCount;
                    PointF top = new PointF(rect.Left, rect.Top);
                    PointF bottom = new PointF(rect.Left, rect.Bottom);

                    for (int i = 0; i < SegmentCount; i++)
                    {
                        top.X += w;
                        bottom.X += w;
                        g.DrawLine(segmentPen, top, bottom);
                    }
                }
            }
        }
        /// <summary>
        /// The radii r1 to r4 apply clockwise from the top-left corner. Each corner is a Bezier
        /// whose control points sit at the corner itself, and a radius of 0 gives a square corner.
        /// The final line ends at the first curve's start.
        /// </summary>
        private GraphicsPath RoundRect(RectangleF r, float r1, float r2, float r3, float r4)
        {
            float x = r.X;
            float y = r.Y;
            float w = r.Width;
            float h = r.Height;
            GraphicsPath path = new GraphicsPath();
            path.AddBezier(x, y + r1, x, y, x + r1, y, x + r1, y);
            path.AddLine(x + r1, y, x + w - r2, y);
            path.AddBezier(x + w - r2, y, x + w, y, x + w, y + r2, x + w, y + r2);
            path.AddLine(x + w, y + r2, x + w, y + h - r3);
            path.AddBezier(x + w, y + h - r3, x + w, y + h, x + w - r3, y + h, x + w - r3, y + h);
            path.AddLine(x + w - r3, y + h, x + r4, y + h);
            path.AddBezier(x + r4, y + h, x, y + h, x, y + h - r4, x, y + h - r4);
            path.AddLine(x, y + h - r4, x, y + r1);
            return path;
        }

        private RectangleF CalculateDiagramRectangle(RectangleF bounds)
        {
            RectangleF rect;
            // A horizontal layout scales the height by DiagramWidthRelation and centres it
            // vertically. For example, 200x40 at 0.5 gives a 200x20 rectangle starting 10 px down.
            if (bounds.Width > bounds.Height)
            {
                float h = (float)(bounds.Height * DiagramWidthRelation);
                float offset = (bounds.Height - h) / 2.0f;
                rect = new RectangleF(bounds.Left, bounds.Top + offset, bounds.Width, h);
            }
            else
            {
                // A layout that is not wider than tall scales the width instead and centres it
                // horizontally.
                float w = (float)(bounds.Width * DiagramWidthRelation);
                float offset = (bounds.Width - w) / 2.0f;
                rect = new RectangleF(bounds.Left + offset, bounds.Top, w, bounds.Width);
            }

            return rect;
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            // ClientRectangle converts implicitly to a RectangleF here.
            RectangleF bounds = CalculateDiagramRectangle(ClientRectangle);
            pe.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            pe.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;

            // The draw order sets the stacking. The track comes first, then the bar over it, then
            // shadows, highlights and strokes over the bar, and finally the segment lines on top.
            DrawBackground(pe.Graphics, bounds);

            DrawBackgroundShadows(pe.Graphics, bounds);

            DrawBar(pe.Graphics, bounds);


            DrawBarShadows(pe.Graphics, bounds);

            DrawHighlight(pe.Graphics, bounds);

            DrawInnerStroke(pe.Graphics, bounds);


            DrawOuterStroke(pe.Graphics, bounds);

            DrawSegments(pe.Graphics, bounds);
        }
    }
}
