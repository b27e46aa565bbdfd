/*
 * Draws a compass dial with cardinal letters, intercardinal letters and degree numbers every 15°,
 * and marks the heading with two triangles. The heading is given in radians, and NaN means no
 * heading. The dial face and all its labels are rendered once into a bitmap at zero heading. Each
 * paint then draws that bitmap, rotated by the heading when HeadUp is set. Shadows and indicators
 * are drawn on top, and the outside corners and the central circle are then covered with the
 * window background. OnResize computes all geometry, places three child labels in the centre and
 * discards the bitmap. OnPaint and the color or orientation setters rebuild the bitmap lazily.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Taltezo.Services.Conversion;
using Taltezo.UI.Controls;
using Taltezo.UI.Controls.Common;
using Taltezo.UI.Drawing;

namespace Taltezo.HmiLib.Views.Controls
{
    /// <summary>
    /// This is a custom control displaying compass headings. The control
    /// is scalable, anti-aliased and colored using Taltezo dynamic colours.
    /// </summary>
    public class HeadingControl : Control, ICaldeviaAnimate
    {
        const float NORTH_SCALE = 1.22f; // 1.22 is chosen because the 'N' letter fits within the guide ring
        /// <summary>
        /// Half a degree in radians (π/360 ≈ 0.00873), compared against radian headings in
        /// IsVisibleChange to suppress repaints for changes too small to see.
        /// </summary>
        private const double ANGLE_THRESHOLD = Math.PI / 360;

        /// <summary>
        /// Square dial bounds, centred in the control and inset by 20 px per side. Empty until the
        /// first OnResize; every other rectangle and the indicator vertices derive from it.
        /// </summary>
        private RectangleF _clientRectangle;
        /// <summary>
        /// Circle whose top-centre is the anchor point for every dial label before rotation.
        /// </summary>
        private RectangleF _textCircle;
        /// <summary>
        /// Central area that holds the status, value and unit labels. Its top edge also sets where
        /// the lower indicator sits.
        /// </summary>
        private RectangleF _centerCircle;

        private bool _headUp;
        private CaldeviaColourTypes _dialColour; // Colour of compass dial
        private CaldeviaColourTypes _indicatorColour; // Colour of the dial indicator(s)

        /// <summary>
        /// Vertex coordinates are relative to the dial's top-centre (x = 0 is the centre line, y =
        /// 0 the dial top). PaintIndicators translates them into place.
        /// </summary>
        private PointF[] _upperIndicator; // List of vertices for upper (within dial) indicator
        private PointF[] _lowerIndicator; // List of vertices for heading indicator just below the dial

        /// <summary>
        /// Base font size for the dial labels and the width of the label ring. Starts at 18, then
        /// OnResize sets it to 10% of the dial width.
        /// </summary>
        private float _tickFontSize = 18;
        private CaldeviaFillLabel _lblStatus;
        private HeadingLabel _lblValue;
        private CaldeviaFillLabel _lblUnit;

        /// <summary>
        /// Dial face and labels pre-rendered at zero heading, sized to the whole client area. Null
        /// means it must be rebuilt on the next paint.
        /// </summary>
        private Bitmap _dialCache;

        /// <summary>
        /// Last visibly different heading in radians. NaN hides the indicators and leaves the dial
        /// unrotated.
        /// </summary>
        private double _heading = double.NaN;

        private int _headingLabelDecimals = 1;

        /// <summary>
        /// Initializes a new instance of <see cref="HeadingControl"/>
        /// </summary>
        public HeadingControl()
        {
            // ResizeRedraw repaints on every size change, and double buffering avoids flicker when
            // the dial is redrawn each time the heading changes.
            SetStyle(ControlStyles.ResizeRedraw |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer, true);

            _dialColour = CaldeviaColourTypes.WindowBackground;
            _indicatorColour = CaldeviaColourTypes.DarkLine;

            _clientRectangle = RectangleF.Empty;

            // The status label sits above the heading value and the unit label below it. Their
            // bounds are set only in CalculateLabelLocations.
            _lblStatus = new CaldeviaFillLabel();
            _lblStatus.FillRatio = 1.3f;
            _lblStatus.FontColour = CaldeviaColourTypes.MediumBackground;
            _lblStatus.FontType = CaldeviaFontTypes.Normal;
            _lblStatus.Name = "lblValue";
            _lblStatus.ScaleHeightOnly = true;
            _lblStatus.Text = string.Empty;
            _lblStatus.TextAlign = ContentAlignment.MiddleCenter;

            Controls.Add(_lblStatus);

            _lblValue = new HeadingLabel();
            _lblValue.FillRatio = 1.3f;
            _lblValue.FontColour = CaldeviaColourTypes.DarkLine;
            _lblValue.FontType = CaldeviaFontTypes.Normal;
            _lblValue.Name = "lblValue";
            _lblValue.Heading = double.NaN;
            _lblValue.TextAlign = ContentAlignment.BottomCenter;

            Controls.Add(_lblValue);

            _lblUnit = new CaldeviaFillLabel();
            _lblUnit.FillRatio = 1.3f;
            _lblUnit.FontColour = CaldeviaColourTypes.MediumBackground;
            _lblUnit.FontType = CaldeviaFontTypes.Normal;
            _lblUnit.Name = "lblUnit";
            _lblUnit.ScaleHeightOnly = true;
            _lblUnit.Text = "deg";
            _lblUnit.TextAlign = ContentAlignment.MiddleCenter;

            Controls.Add(_lblUnit);

            // Subscribes to a static event, so the handler is removed again in Dispose to let the
            // control be released.
            CaldeviaColours.SystemColoursChanged += OnSystemColoursChanged;
        }

        /// <summary>
        /// Gets or sets whether the compass is oriented with the heading at the
        /// top (in this case the compass points rotate) or oriented with North
        /// up (in this case the indicators rotate).
        /// </summary>
        [DefaultValue(false)]
        [Description("Compass is oriented with the heading")]
        public bool HeadUp
        {
            get
            {
                return _headUp;
            }
            set
            {
                // The cache is discarded because PaintLabels chooses the north letter's brush from
                // HeadUp, and that letter is baked into the bitmap.
                if (value != _headUp)
                {
                    _headUp = value;
                    InvalidateCache();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the colour of the compass dial
        /// </summary>
        [Description("Colour of compass dial")]
        [DefaultValue(CaldeviaColourTypes.WindowBackground)]
        public CaldeviaColourTypes DialColor
        {
            get
            {
                return _dialColour;
            }
            set
            {
                if (_dialColour != value)
                {
                    // The dial fill colour is baked into the cached bitmap, so the cache must be
                    // rebuilt, not just repainted.
                    _dialColour = value;
                    InvalidateCache();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the colour of the indicators
        /// </summary>
        [DefaultValue(CaldeviaColourTypes.DarkLine)]
        [Description("Colour of indicator arrows")]
        public CaldeviaColourTypes IndicatorColor
        {
            get
            {
                return _indicatorColour;
            }
            set
            {
                if (_indicatorColour != value)
                {
                    // Indicators are drawn fresh on each paint and are never cached, so a plain
                    // repaint is enough.
                    _indicatorColour = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the heading
        /// </summary>
        [Description("Indicated heading")]
        [DefaultValue(double.NaN)]
        public double Heading
        {
            get
            {
                return _heading;
            }
            set
            {
                // The label always receives the new value. The stored heading, and with it the
                // getter and the dial, only update when the change is visible. Example: stored
                // 1.000 rad, new 1.005 rad differs by 0.005 < 0.00873, so the label shows 1.005
                // while the dial and getter keep 1.000. NaN to NaN also enters this branch,
                // because NaN != NaN is true, but IsVisibleChange rejects it.
                if (_heading != value)
                {
                    _lblValue.Heading = value;

                    if (IsVisibleChange(value, _heading))
                    {
                        _heading = value;
                        Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the heading label
        /// </summary>
        [Description("Heading label colour")]
        [DefaultValue(CaldeviaColourTypes.DarkLine)]
        public CaldeviaColourTypes HeadingColour
        {
            get
            {
                return _lblValue.FontColour;
            }
            set
            {
                _lblValue.FontColour = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of decimals in the heading label
        /// </summary>
        [Description("The number of decimals in the heading label")]
        [DefaultValue(1)]
        public int HeadingLabelDecimals
        {
            get
            {
                return _headingLabelDecimals;
            }
            set
            {
                if (_headingLabelDecimals != value)
                {
                    // Zero is accepted and shows the heading without a fractional part. Only
                    // negative values throw.
                    if (value >= 0)
                    {
                        _headingLabelDecimals = value;
                        _lblValue.HeadingLabelDecimals = _headingLabelDecimals;
                    }
                    else
                        throw new ArgumentOutOfRangeException("Number of decimals must be larger than 0");
                }
            }
        }

        /// <summary>
        /// Gets or sets the status label
        /// </summary>
        [Description("Status label")]
        [DefaultValue("")]
        public string Status
        {
            get
            {
                return _lblStatus.Text;
            }
            set
            {
                _lblStatus.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the status label colour
        /// </summary>
        [Description("Status label colour")]
        [DefaultValue(CaldeviaColourTypes.MediumBackground)]
        public CaldeviaColourTypes StatusColour
        {
            get
            {
                return _lblStatus.FontColour;
            }
            set
            {
                _lblStatus.FontColour = value;
            }
        }

        /// <summary>
        /// Clears the whole client area, including the parts outside the square dial, which OnPaint
        /// never covers.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // Make sure the control is empty when painting, even if too small to cover the control
            pevent.Graphics.Clear(CaldeviaColours.WindowBackground);
        }

        /// <summary>
        /// Paint order matters: rotated dial image, edge shadow, inner shadow, indicators, then the
        /// centre circle and the outer ring in background colour, and finally the outline. Later
        /// steps cover what earlier ones spill outside their areas.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Color dialShadowColour = CaldeviaColours.GetColour(Color.Black);

            Color dialColor = CaldeviaColours.GetColour(DialColor);

            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            using (var roundBorder = new GraphicsPath())
            {
                // Scales shadows with the dial. Example: dial width 160 gives 2.4 px.
                float shadowRadius = _clientRectangle.Width * 0.015f;
                
                RectangleF shadowRect = _clientRectangle;
                // The path holds a square 3.5 shadow radii larger than the dial plus the dial
                // ellipse. With GraphicsPath's default alternate fill, filling it paints only the
                // band between them. This hides anything drawn outside the circle, such as corners
                // of the rotated dial image or the edge shadow.
                shadowRect.Inflate(shadowRadius * 3.5f, shadowRadius * 3.5f);
                roundBorder.AddRectangle(shadowRect);
                roundBorder.AddEllipse(_clientRectangle);

                // The bitmap is built lazily here, after any resize or color change has set it to
                // null.
                if (_dialCache == null)
                    UpdateDialCache(dialColor);

                PaintDialFromCache(e.Graphics, Heading);

                using (var clipPath = new GraphicsPath())
                {
                    // A larger circle shifted down-right, with a dark rim that fades to
                    // transparent 4% of the way to its centre. Its edge touches the dial edge
                    // toward the upper left and lies outside it toward the lower right, where the
                    // later ring fill hides it.
                    RectangleF clip = FindOffsetRectangle(_clientRectangle, shadowRadius * 1.9f);
                    clipPath.AddEllipse(clip);
                    ColorBlend clipColourBlend = new ColorBlend(3);
                    // In a path gradient, position 0 is the path boundary and 1 its centre point.
                    // Only the outer 4% gets the 120-alpha shadow colour.
                    clipColourBlend.Positions = new float[] { 0, 0.04f, 1 };
                    clipColourBlend.Colors = new Color[] { Color.FromArgb(120, dialShadowColour), Color.Transparent, Color.Transparent };
                    using (PathGradientBrush clipBrush = new PathGradientBrush(clipPath))
                    {
                        clipBrush.InterpolationColors = clipColourBlend;
                        e.Graphics.FillEllipse(clipBrush, clip);
                    }
                }


                // Clip away the central part, so scaling does not influence the central part
                RectangleF inner = _clientRectangle;

                // Uses the same 1.7 × tick size inset as _centerCircle in OnResize, so this inner
                // circle matches the label area.
                float tickOffset = _tickFontSize * 1.7f;
                inner.Inflate(-tickOffset, -tickOffset);

                Common.DrawCircularShadow(e.Graphics, inner, dialColor, shadowRadius);

                // Indicators are drawn before the centre fill, so any part reaching inside the
                // centre circle is covered by it.
                PaintIndicators(e.Graphics);
                
                // Blanks the centre so the child labels sit on a plain background, and masks the
                // area outside the dial with the ring path.
                e.Graphics.FillEllipse(CaldeviaBrushes.WindowBackground, inner);
                e.Graphics.FillPath(CaldeviaBrushes.WindowBackground, roundBorder);

                using (Pen outlinePen = new Pen(CaldeviaColours.DarkDarkLine, 2))
                    e.Graphics.DrawEllipse(outlinePen, _clientRectangle);
            }

        }

        /// <summary>
        /// Renders the static dial face once: background, dial ellipse and all labels, always at
        /// heading 0. Rotation for HeadUp is applied when the bitmap is drawn, not here. The old
        /// bitmap must already be disposed through InvalidateCache before this replaces it.
        /// </summary>
        private void UpdateDialCache(Color dialColour)
        {
            _dialCache = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
            using (Graphics dialgraph = Graphics.FromImage(_dialCache))
            {
                dialgraph.SmoothingMode = SmoothingMode.AntiAlias;
                dialgraph.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                dialgraph.Clear(CaldeviaColours.WindowBackground); // fill the whole cache with the window background
                // Paint dial background
                using (SolidBrush b = new SolidBrush(dialColour))
                {
                    // The bitmap shares the control's coordinates, so the dial lands at
                    // _clientRectangle exactly as if painted directly.
                    dialgraph.FillEllipse(b, _clientRectangle);
                    // paint labels
                    PaintLabels(dialgraph, 0);
                }
            }
        }

        /// <summary>
        /// Draws the cached dial. In HeadUp mode with a valid heading, it first rotates the image
        /// about the control's centre. That point equals the dial centre because _clientRectangle
        /// is centred in the client area. The container restores the caller's transform afterwards.
        /// </summary>
        private void PaintDialFromCache(Graphics g, double heading)
        {
            GraphicsContainer gc = g.BeginContainer();
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            if (HeadUp)
            {
                if (!double.IsNaN(heading))
                {
                    using (Matrix m = new Matrix())
                    {
                        var center = new PointF(ClientRectangle.Left + ClientRectangle.Width / 2f,
                            ClientRectangle.Top + ClientRectangle.Height / 2f);
                        // The rotation is negative so the heading direction comes to the top.
                        // Example: heading π/2 rad (90°) rotates the dial −90°, bringing the E
                        // label to the top.
                        m.RotateAt(-Convert.ToSingle(Units.RadToDeg(heading)), center);
                        g.Transform = m;
                    }
                }
            }
            // Drawn unscaled because the bitmap is already client-sized.
            g.DrawImageUnscaled(_dialCache, ClientRectangle);

            g.EndContainer(gc);            
        }

        /// <summary>
        /// Draws both triangles when a heading exists. In North-up mode they rotate by the heading
        /// around the dial centre. In HeadUp mode they stay at the top while the dial turns
        /// underneath.
        /// </summary>
        private void PaintIndicators(Graphics g)
        {
            if (!double.IsNaN(Heading))
            {
                GraphicsContainer gc = g.BeginContainer();
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

                using (Matrix m = new Matrix())
                {
                    // Moves the origin to the dial's top-centre, where the triangle vertices are
                    // defined.
                    m.Translate(_clientRectangle.Left + _clientRectangle.Width / 2, _clientRectangle.Top); // this is to come to pure top

                    // Headings are in radians but Matrix.RotateAt takes degrees. In HeadUp mode
                    // the angle is 0 because PaintDialFromCache turns the dial instead.
                    float angle = (HeadUp) ? 0 : Convert.ToSingle(Units.RadToDeg(Heading));
                    var center = new PointF(_clientRectangle.Left + _clientRectangle.Width / 2f,
                        _clientRectangle.Top + _clientRectangle.Height / 2f);
                    // Appended so the rotation happens after the translation. The triangles first
                    // move to the dial top, then swing around the dial centre.
                    m.RotateAt(angle, center, MatrixOrder.Append);
                    g.Transform = m;

                    using (var indicatorBrush = new SolidBrush(CaldeviaColours.GetColour(IndicatorColor)))
                    {
                        g.FillPolygon(indicatorBrush, _upperIndicator);
                        g.FillPolygon(indicatorBrush, _lowerIndicator);
                    }
                }

                g.EndContainer(gc);
            }
        }

        /// <summary>
        /// Paints every dial label by rotating the graphics around the dial centre and drawing at a
        /// single top anchor point. The extra rotation applies only in HeadUp mode with a non-NaN
        /// heading. UpdateDialCache passes 0, so the cache is always unrotated.
        /// </summary>
        private void PaintLabels(Graphics g, double heading)
        {
            GraphicsContainer gc = g.BeginContainer();
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            // Center point of inside coordinate system
            PointF rotationPoint = new PointF(_clientRectangle.Left + _clientRectangle.Width / 2, _clientRectangle.Top + _clientRectangle.Height / 2);
            // Top-centre of the text circle. Each label is drawn here after the canvas is rotated
            // to that label's bearing.
            PointF basePoint = new PointF(_textCircle.Left + _textCircle.Width / 2, _textCircle.Top);


            if (HeadUp && !double.IsNaN(heading))
            {
                using (Matrix m = new Matrix())
                {
                    m.RotateAt(-Convert.ToSingle(Units.RadToDeg(heading)), rotationPoint);
                    g.Transform = m;
                }
            }

            // In HeadUp mode, N gets a distinct brush so north stays recognisable as the dial
            // turns. Otherwise it matches the other letters.
            Brush northColour = (HeadUp) ? CaldeviaBrushes.ValueColour : CaldeviaBrushes.LightBackground;
            PaintMajorLabels(g, rotationPoint, basePoint, northColour, CaldeviaBrushes.LightBackground);
            PaintMinorLabels(g, rotationPoint, basePoint, CaldeviaBrushes.LightBackground);
            // With start angles 15, 30, 60 and 75, each call adds the three quarter-turns.
            // Together they cover every multiple of 15° except the multiples of 45°, where the
            // letters already sit. For example, 15 gives 15, 105, 195 and 285.
            PaintValueLabels(g, rotationPoint, basePoint, 15, CaldeviaBrushes.WindowBackground);

            PaintValueLabels(g, rotationPoint, basePoint, 30, CaldeviaBrushes.WindowBackground);
            PaintValueLabels(g, rotationPoint, basePoint, 60, CaldeviaBrushes.WindowBackground);
            PaintValueLabels(g, rotationPoint, basePoint, 75, CaldeviaBrushes.WindowBackground);

            g.EndContainer(gc);
        }

        /// <summary>
        /// Draws N at the anchor without rotation, then E, S and W after rotating 90°, 180° and
        /// 270° about the centre. The letters therefore stay upright relative to the ring.
        /// </summary>
        private void PaintMajorLabels(Graphics g, PointF rotationPoint, PointF basePoint, Brush northBrush, Brush fontBrush)
        {
            GraphicsContainer gc = g.BeginContainer();
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            // Create string alignment
            StringFormat sf = StringFormat.GenericTypographic;
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            using (Matrix m = new Matrix())
            {
                // N is drawn before any transform is set, using the container's starting
                // transform. That transform carries the HeadUp rotation from PaintLabels, if any.
                using (Font northFont = CaldeviaFonts.GetScaledFont(CaldeviaFonts.SmallFont, _tickFontSize * NORTH_SCALE))
                {
                    g.DrawString("N", northFont, northBrush, basePoint, sf);
                }

                using (Font otherFont = CaldeviaFonts.GetScaledFont(CaldeviaFonts.SmallFont, _tickFontSize))
                {
                    // Reset matrix
                    m.Reset();
                    // Rotate matrix 90 to the right
                    m.RotateAt(90, rotationPoint);
                    g.Transform = m;
                    // Write East
                    g.DrawString("E", otherFont, fontBrush, basePoint, sf);

                    // Reset matrix
                    m.Reset();
                    // Rotate matrix 180 to the right
                    m.RotateAt(180, rotationPoint);
                    g.Transform = m;
                    // Write South
                    g.DrawString("S", otherFont, fontBrush, basePoint, sf);

                    // Reset matrix
                    m.Reset();
                    // Rotate matrix 270 to the right
                    m.RotateAt(270, rotationPoint);
                    g.Transform = m;
                    // Write West
                    g.DrawString("W", otherFont, fontBrush, basePoint, sf);
                }
            }

            g.EndContainer(gc);
        }

        /// <summary>
        /// Draws the four intercardinal letters at 45° steps, in a font half the size of the
        /// cardinal letters.
        /// </summary>
        private void PaintMinorLabels(Graphics g, PointF rotationPoint, PointF basePoint, Brush fontBrush)
        {
            GraphicsContainer gc = g.BeginContainer();
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            // Create string alignment
            StringFormat sf = StringFormat.GenericTypographic;
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            using (Matrix m = new Matrix())
            {
                using (Font otherFont = CaldeviaFonts.GetScaledFont(CaldeviaFonts.SmallFont, _tickFontSize / 2))
                {
                    // Reset matrix
                    m.Reset();
                    // Rotate matrix 45 to the right
                    m.RotateAt(45, rotationPoint);
                    g.Transform = m;
                    // Write North-East
                    g.DrawString("NE", otherFont, fontBrush, basePoint, sf);

                    m.Reset();
                    // Rotate matrix 135 to the right
                    m.RotateAt(135, rotationPoint);
                    g.Transform = m;
                    // Write South-East
                    g.DrawString("SE", otherFont, fontBrush, basePoint, sf);

                    m.Reset();
                    // Rotate matrix 225 to the right
                    m.RotateAt(225, rotationPoint);
                    g.Transform = m;
                    // Write South-West
                    g.DrawString("SW", otherFont, fontBrush, basePoint, sf);

                    m.Reset();
                    // Rotate matrix 315 to the right
                    m.RotateAt(315, rotationPoint);
                    g.Transform = m;
                    // Write North-West
                    g.DrawString("NW", otherFont, fontBrush, basePoint, sf);
                }
            }

            g.EndContainer(gc);
        }

        /// <summary>
        /// Draws four numeric labels a quarter turn apart, starting at startAngle. The font is a
        /// third of the tick size, which fits three-digit values between the letters.
        /// </summary>
        private void PaintValueLabels(Graphics g, PointF rotationPoint, PointF basePoint, float startAngle, Brush fontBrush)
        {
            GraphicsContainer gc = g.BeginContainer();
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            // Create string alignment
            StringFormat sf = StringFormat.GenericTypographic;
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            using (Matrix m = new Matrix())
            {
                using (Font otherFont = CaldeviaFonts.GetScaledFont(CaldeviaFonts.SmallFont, _tickFontSize / 3))
                {
                    // Reset matrix
                    m.Reset();
                    // Rotate matrix to the start angle
                    m.RotateAt(startAngle, rotationPoint);
                    g.Transform = m;
                    // Write angle value
                    g.DrawString(AngleToString(startAngle, 0), otherFont, fontBrush, basePoint, sf);

                    m.Reset();
                    // Rotate matrix 90 past the start angle
                    m.RotateAt(90 + startAngle, rotationPoint);
                    g.Transform = m;
                    // Write angle value
                    g.DrawString(AngleToString(startAngle, 90), otherFont, fontBrush, basePoint, sf);

                    m.Reset();
                    // Rotate matrix 180 past the start angle
                    m.RotateAt(180 + startAngle, rotationPoint);
                    g.Transform = m;
                    // Write angle value
                    g.DrawString(AngleToString(startAngle, 180), otherFont, fontBrush, basePoint, sf);

                    m.Reset();
                    // Rotate matrix 270 past the start angle
                    m.RotateAt(270 + startAngle, rotationPoint);
                    g.Transform = m;
                    // Write angle value
                    g.DrawString(AngleToString(startAngle, 270), otherFont, fontBrush, basePoint, sf);
                }
            }

            g.EndContainer(gc);
        }

        /// <summary>
        /// Works in degrees, then converts to radians for Angle.FormatAngle. Example: angle 15 with
        /// offset 90 formats 105° as π·105/180 rad.
        /// </summary>
        private static string AngleToString(float angle, float offset)
        {
            return Angle.FormatAngle(Units.DegToRad(angle + offset), 0);
        }

        /// <summary>
        /// Recomputes all geometry from the client size. Example with 300×200: side 200 gives a
        /// square at (50, 0), inset to (70, 20, 160×160). The tick size is then 16, the text circle
        /// is 132.48 wide, and the centre circle is inset by 27.2.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Calculate graph side length
            int side = Math.Min(ClientSize.Width, ClientSize.Height);

            // Set new graph rectangle and center it at the sides that are not covered
            _clientRectangle = new RectangleF(ClientRectangle.X + (ClientSize.Width - side) / 2f, 
                ClientRectangle.Y + (ClientSize.Height - side) / 2f, side, side);

            // Leaves 20 px around the dial for the outline and outer shadow.
            _clientRectangle.Inflate(-20, -20);


            // All label fonts and the ring width scale from this value, so the dial looks the same
            // at any size.
            _tickFontSize = _clientRectangle.Width * .1f;

            _textCircle = _clientRectangle;
            _textCircle.Inflate(-_clientRectangle.Width * 0.086f, -_clientRectangle.Height * 0.086f);

            _centerCircle = _clientRectangle;

            // Must match the inset used for the inner circle in OnPaint, so the labels fit inside
            // the blanked centre.
            float centerOffset = _tickFontSize * 1.7f;
            _centerCircle.Inflate(-centerOffset, -centerOffset);

            CalculateLabelLocations();

            // Create triangle indicators
            float length = _clientRectangle.Width * 0.05f;

            float half = length / 2;
            // Height of an equilateral triangle with side `length`. Example: length 8 gives about
            // 6.93.
            float upheight = Convert.ToSingle(Math.Sin(Math.PI / 3) * length);
            // Distance from the dial top to the centre circle's top. The lower triangle's base
            // sits at this depth.
            float downheight = _centerCircle.Top - _clientRectangle.Top;

            // Base along the dial's top edge with the apex pointing inward.
            _upperIndicator = new PointF[] {
                new PointF(-half, 0),
                new PointF(0,  upheight),
                new PointF(half, 0)
            };

            // Base on the centre circle's edge with the apex pointing outward, toward the upper
            // triangle.
            _lowerIndicator = new PointF[]
                {
                    new PointF(-half, downheight),
                    new PointF(0, -upheight + downheight),
                    new PointF(half, downheight)
                };

            // The cached bitmap matches the old client size and geometry, so it has to be
            // discarded.
            InvalidateCache();
        }

        /// <summary>
        /// Splits the centre circle into three stacked bands for the child labels. Status takes the
        /// top 20%, the value 60% and the unit the bottom 20%.
        /// </summary>
        void CalculateLabelLocations()
        {
            // Adjust the value clip, so no labels do overlap
            RectangleF labelOval = _centerCircle;
            // Shrinks the area to 70% of the centre circle's width and height so the rectangular
            // labels stay inside the round opening. Example: 105.6 becomes 73.92.
            labelOval.Inflate(-labelOval.Width * 0.15f, -labelOval.Height * 0.15f); // inflate parameters are exact, used only for distance on inside of circle.

            RectangleF statusLabelRect = new RectangleF(labelOval.X, labelOval.Y, labelOval.Width, labelOval.Height * .2f);
            RectangleF valueLabelRect = new RectangleF(labelOval.X, statusLabelRect.Bottom, labelOval.Width, labelOval.Height * .6f);
            RectangleF unitLabelRect = new RectangleF(labelOval.X, valueLabelRect.Bottom, labelOval.Width, labelOval.Height * .2f);

            _lblStatus.Bounds = Rectangle.Round(statusLabelRect);

            // The value label is widened by 10% of its width on each side, to 120% of the oval
            // width, leaving room for the heading digits.
            valueLabelRect.Inflate(valueLabelRect.Width * .1f, 0);
            _lblValue.Bounds = Rectangle.Round(valueLabelRect);

            _lblUnit.Bounds = Rectangle.Round(unitLabelRect);
        }

        /// <summary>
        /// Disposes and nulls the bitmap. The next OnPaint rebuilds it. Calling this when there is
        /// no bitmap does nothing.
        /// </summary>
        private void InvalidateCache()
        {
            if (_dialCache != null)
            {
                _dialCache.Dispose();
                _dialCache = null;
            }
        }
        /// <summary>
        /// When disposing, this also unhooks the static color event and disposes the child labels
        /// and any cached bitmap.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                // Without this, the static event would keep a reference to the control and call
                // back into it.
                CaldeviaColours.SystemColoursChanged -= OnSystemColoursChanged;
                _lblStatus.Dispose();
                _lblValue.Dispose();
                _lblUnit.Dispose();
                if (_dialCache != null) _dialCache.Dispose();
            }
        }

        /// <summary>
        /// Returns a square bounding a circle whose radius grows by |radiusOffset|. Its centre is
        /// shifted by radiusOffset along the 45° diagonal, down-right for positive values.
        /// </summary>
        private static RectangleF FindOffsetRectangle(RectangleF originalRectangle, float radiusOffset)
        {
            PointF originalRectangleCenter = new PointF(originalRectangle.Left + originalRectangle.Width / 2, originalRectangle.Top + originalRectangle.Height / 2);
            float newSize = originalRectangle.Width / 2 + Math.Abs(radiusOffset);

            // cos 45° and sin 45° split the offset evenly. Example: offset 4.56 moves the centre
            // about 3.22 px right and 3.22 px down.
            double xOffset = Math.Cos(Math.PI / 4) * radiusOffset;
            double yOffset = Math.Sin(Math.PI / 4) * radiusOffset;

            return new RectangleF(originalRectangleCenter.X + (float)xOffset - newSize, 
                originalRectangleCenter.Y + (float)yOffset - newSize, newSize * 2, newSize * 2);
        }

        /// <summary>
        /// Returns true when the heading appears or disappears (NaN to number or back), or moves by
        /// at least half a degree.
        /// </summary>
        private static bool IsVisibleChange(double newHeading, double oldHeading)
        {
            if (double.IsNaN(newHeading) && !double.IsNaN(oldHeading)) return true;
            if (!double.IsNaN(newHeading) && double.IsNaN(oldHeading)) return true;
            // Any comparison against NaN is false, so NaN to NaN returns false here.
            if (Math.Abs(newHeading - oldHeading) >= ANGLE_THRESHOLD) return true;
            return false;
        }

        /// <summary>
        /// Rebuilds only an existing cache. When none exists, the next paint builds one with the
        /// new colors anyway.
        /// </summary>
        private void OnSystemColoursChanged(object sender, EventArgs e)
        {
            if (_dialCache != null)
            {
                InvalidateCache();
                Invalidate();
            }
        }

        #region ICaldeviaAnimate

        /// <summary>
        /// Only the heading label takes part in animation. The dial itself repaints through the
        /// Heading setter.
        /// </summary>
        public void Animate()
        {
            _lblValue.Animate();
        }

        public void ForceDisplay()
        {
            _lblValue.ForceDisplay();
        }

        #endregion
        /// <summary>
        /// Child label that draws the heading with the first three characters in a large font and
        /// the rest in a half-size font. The two parts are aligned on a shared baseline.
        /// </summary>
        private class HeadingLabel : CaldeviaLabel
        {
            double _heading;
            float _ratio;
            Font _mainFont;
            Font _smallFont;
            int _headingLabelDecimals = 1;
            /// <summary>
            /// Format passed to Angle.FormatHeading, kept in sync with _headingLabelDecimals by its
            /// setter.
            /// </summary>
            string _headingFormat = "000.0";
            public HeadingLabel()
            {
                SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            }

            public double Heading
            {
                get
                {
                    return _heading;
                }
                set
                {
                    // Repaints on any change, with no threshold, so the numeric display follows
                    // even changes too small to move the dial.
                    if (_heading != value)
                    {
                        _heading = value;
                        Invalidate();
                    }
                }
            }

            /// <summary>
            /// Gets or sets the number of decimals in the heading label
            /// </summary>
            [Description("The number of decimals in the heading label")]
            [DefaultValue(1)]
            public int HeadingLabelDecimals
            {
                get
                {
                    return _headingLabelDecimals;
                }
                set
                {
                    if (_headingLabelDecimals != value)
                    {
                        if (value >= 0)
                        {
                            _headingLabelDecimals = value;
                            // Example: 0 gives "000", 2 gives "000.00".
                            if (value == 0)
                                _headingFormat = "000";
                            else
                                _headingFormat = "000." + new string('0', value);
                            Invalidate();
                        }
                        else
                            throw new ArgumentOutOfRangeException("Number of decimals must be larger than 0");
                    }
                }
            }

            public float FillRatio
            {
                get
                {
                    return _ratio;
                }
                set
                {
                    if (_ratio != value)
                    {
                        _ratio = value;
                        Invalidate();
                    }
                }
            }


            /// <summary>
            /// With decimals, the two parts get separate rectangles that meet at one boundary. The
            /// main part is right-aligned and the small part left-aligned, so they sit flush.
            /// Without decimals, the whole string is centred. The fonts come from CheckFont, which
            /// must have run through a resize first.
            /// </summary>
            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                string headingString = Angle.FormatHeading(_heading, _headingFormat);
                string mainString = string.Empty;
                string smallString = string.Empty;
                StringFormat sf = StringFormat.GenericTypographic;
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Near;
                sf.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.NoWrap | StringFormatFlags.LineLimit;
                sf.Trimming = StringTrimming.EllipsisWord;

                using (SolidBrush fontBrush = new SolidBrush(CaldeviaColours.GetColour(base.FontColour)))
                {
                    if (HeadingLabelDecimals > 0)
                    {
                        // The first three characters get the large font and everything after them
                        // the small font.
                        mainString = headingString.Substring(0, 3);
                        smallString = headingString.Substring(3);
                        SizeF mainStringSize = e.Graphics.MeasureString(mainString, _mainFont, ClientSize, sf);
                        SizeF smallStringSize = e.Graphics.MeasureString(smallString, _smallFont, ClientSize, sf);

                        float totalWidth = mainStringSize.Width + smallStringSize.Width;
                        // Converts the font family's descent from design units to pixels (descent
                        // / em height × size). Because the small font is half the size, its
                        // descent is half as well. Example: a main descent of 8 px gives 4 px,
                        // lifting the small text by 4 px.
                        float mainDecent = Convert.ToSingle(_mainFont.FontFamily.GetCellDescent(FontStyle.Regular)) / _mainFont.FontFamily.GetEmHeight(FontStyle.Regular) * _mainFont.Size;
                        float smallDecent = Convert.ToSingle(_smallFont.FontFamily.GetCellDescent(FontStyle.Regular)) / _smallFont.FontFamily.GetEmHeight(FontStyle.Regular) * _smallFont.Size;
                        float smallDecentOffset = mainDecent - smallDecent; //Decent not correct used in measurestring, so add it here
                        RectangleF mainStringRect = RectangleF.Empty;
                        RectangleF smallStringRect = RectangleF.Empty;
                        // Adds 3% extra height so glyphs are not clipped at the rectangle edges.
                        mainStringSize.Height = mainStringSize.Height * 1.03f;
                        smallStringSize.Height = smallStringSize.Height * 1.03f;
                        // When both parts together are too wide, the control width is split in
                        // proportion to their measured widths. No descent offset is applied here.
                        if (totalWidth > ClientRectangle.Width)
                        {
                            mainStringRect = new RectangleF(ClientRectangle.Left, ClientRectangle.Top + (ClientRectangle.Height - mainStringSize.Height) / 2,
                                ClientRectangle.Width * (mainStringSize.Width / totalWidth), mainStringSize.Height);

                            smallStringRect = new RectangleF(mainStringRect.Right, mainStringRect.Bottom - smallStringSize.Height,
                                ClientRectangle.Width - mainStringRect.Width, smallStringSize.Height);
                        }
                        else
                        {
                            // Centres the combined width horizontally and the main part
                            // vertically. The small part shares the main part's bottom, raised by
                            // the descent difference to line up the baselines.
                            mainStringRect = new RectangleF(ClientRectangle.Left + (ClientRectangle.Width - totalWidth) / 2, ClientRectangle.Top + (ClientRectangle.Height - mainStringSize.Height) / 2,
                                mainStringSize.Width, mainStringSize.Height);

                            smallStringRect = new RectangleF(mainStringRect.Right, mainStringRect.Bottom - (smallStringSize.Height + smallDecentOffset),
                                smallStringSize.Width, smallStringSize.Height);
                        }

                        // Far alignment pushes the main text against its right edge, which is
                        // exactly where the small part begins.
                        sf.Alignment = StringAlignment.Far;

                        e.Graphics.DrawString(mainString, _mainFont, fontBrush, mainStringRect, sf);

                        sf.Alignment = StringAlignment.Near;
                        e.Graphics.DrawString(smallString, _smallFont, fontBrush, smallStringRect, sf);
                    }
                    else
                    {
                        // Uses the label's full client area, centred, because there is no
                        // fractional part to place separately.
                        mainString = headingString;
                        sf.Alignment = StringAlignment.Center;
                        e.Graphics.DrawString(headingString, _mainFont, fontBrush, ClientRectangle, sf);
                    }
                }
            }

            protected override void OnResize(EventArgs e)
            {
                base.OnResize(e);
                CheckFont();
            }

            protected override void Dispose(bool disposing)
            {
                base.Dispose(disposing);
                if (disposing)
                {
                    if (_mainFont != null)
                        _mainFont.Dispose();
                    if (_smallFont != null)
                        _smallFont.Dispose();
                }
            }

            /// <summary>
            /// Rebuilds both fonts from the label height and FillRatio. It only runs on resize, so
            /// a changed FillRatio applies at the next resize. Nothing is replaced while the
            /// computed size is not positive.
            /// </summary>
            private void CheckFont()
            {
                Font baseFont = CaldeviaFonts.GetFont(base.FontType);
                // Example: height 52 with ratio 1.3 gives a 40 px main font and a 20 px small
                // font.
                float size = this.Height / _ratio;
                if (size > 0)
                {
                    if (_mainFont != null)
                        _mainFont.Dispose();

                    _mainFont = new Font(baseFont.FontFamily, size, FontStyle.Regular, GraphicsUnit.Pixel);
                    if (_smallFont != null)
                        _smallFont.Dispose();
                    _smallFont = new Font(baseFont.FontFamily, size / 2, FontStyle.Regular, GraphicsUnit.Pixel);
                }

            }
        }
    }
}
