/*
 * A Windows Forms panel that draws a position-error diagram: a circle whose radius stands for
 * MaxEpe, concentric tick rings labelled in metres or feet, and an error ellipse given by minor
 * and major half axes and a major-axis direction, filled in a colour chosen by the PVT sensor
 * status. Property setters store the value and call Redraw. In Immediate mode that repaints at
 * once, or, between BeginUpdate and EndUpdate, queues one repaint for EndUpdate; in Interval mode
 * only TriggerRedraw repaints. OnPaintBackground draws the shadowed circle and OnPaint draws the
 * ellipse, ticks and labels over it, both sized from the square EllipseClientRectangle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using Taltezo.Services.AppFramework;
using Taltezo.Services.Conversion;
using Taltezo.Services.i18n;
using Taltezo.UI.Controls;
using Taltezo.UI.Controls.Common;
using Taltezo.UI.Drawing;

namespace Taltezo.HmiLib.Views.Controls
{
    public class ErrorEllipsis : CaldeviaPanel, IRedrawModeSupport
    {
        private delegate void UpdateMethodDelegate();
        
        /// <summary>
        /// Holds repaints deferred while Updating is set; each distinct delegate appears at most
        /// once, and EndUpdate empties the list.
        /// </summary>
        private List<UpdateMethodDelegate> _suspendedUpdates;

        /// <summary>
        /// NaN in any of the three ellipse fields means no ellipse is drawn.
        /// </summary>
        private float _minHalfAxis = Single.NaN;
        private float _majHalfAxis = Single.NaN;
        private float _dirMajAxis = Single.NaN;
        /// <summary>
        /// The error value at the outer circle's radius; MinEllAxis, the smallest half axis
        /// allowed, is 1/50 of it.
        /// </summary>
        private float _maxEpe = 1;
        private int _epeResolution = 5;
        private bool _drawTicks = true;

        private SensorStatus _pvtStatus = SensorStatus.Unknown;

        public ErrorEllipsis()
            : base()
        {
            // User painting with double buffering avoids flicker, and ResizeRedraw repaints on
            // every resize because all geometry follows the client size.
            SetStyle( ControlStyles.UserPaint 
                      | ControlStyles.ResizeRedraw 
                      | ControlStyles.AllPaintingInWmPaint 
                      | ControlStyles.OptimizedDoubleBuffer, true );
            _suspendedUpdates = new List<UpdateMethodDelegate>();
            RedrawMode = ControlRedrawMode.Immediate;
            DrawEdge = false;
        }

        private RectangleF GetEllipsis(PointF center, float scale, float radius)
        {
            // Square bounding a circle of radius * scale around center; e.g. center (100, 100),
            // scale 50 and radius 1 give (50, 50, 100, 100).
            return new RectangleF(center.X - scale * radius, center.Y - scale * radius, scale * radius * 2, scale * radius * 2);
        }

        public void Redraw()
        {
            Refresh();
        }

        public override void Refresh()
        {
            // In Interval mode this does nothing, so repaints come only through TriggerRedraw.
            if (RedrawMode == ControlRedrawMode.Immediate)
            {
                if (Updating)
                {
                    // Inside an update block the repaint is queued instead; the queue ignores
                    // duplicates, so many property changes cost one repaint at EndUpdate.
                    QueueUpdateMethod(Refresh);
                    return;
                }
                base.Refresh();
            }
        }



        public void TriggerRedraw()
        {
            if (RedrawMode == ControlRedrawMode.Interval)
            {
                base.Refresh();
            }
        }

        /// <summary>
        /// Blocks do not nest: a second BeginUpdate changes nothing, and the first EndUpdate ends
        /// the block.
        /// </summary>
        public void BeginUpdate()
        {
            if (!Updating)
            {
                Updating = true;
            }
        }

        public void EndUpdate()
        {
            if (Updating)
            {
                // Updating is cleared before replaying so that the queued Refresh repaints instead
                // of queueing itself again.
                Updating = false;
                foreach (UpdateMethodDelegate method in _suspendedUpdates)
                {
                    method();
                }
                _suspendedUpdates.Clear();
            }
        }

        private float MinEllAxis
        {
            get { return _maxEpe / 50f; }
        }

        private bool Updating { get; set; }

        private void QueueUpdateMethod(UpdateMethodDelegate updateMethod)
        {
            // Delegate equality compares target and method, so a new delegate for the same Refresh
            // method counts as a duplicate.
            if (_suspendedUpdates.FirstOrDefault(candidate => candidate == updateMethod) == null)
            {
                _suspendedUpdates.Add(updateMethod);
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            e.Graphics.Clear(CaldeviaColours.WindowBackground);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;

            // Shadow, fill and outline belong to the background pass, and OnPaint draws the
            // ellipse and ticks over them; the shadow width is 1.5% of the diameter, e.g. 3 pixels
            // for a 200-pixel circle.
            RectangleF evBounds = EllipseClientRectangle;
            Taltezo.UI.Controls.Common.Common.DrawCircularShadow(e.Graphics, evBounds, evBounds.Width * 0.015f);
            e.Graphics.FillEllipse(CaldeviaBrushes.WindowBackground, evBounds);
            e.Graphics.DrawEllipse(CaldeviaPens.DarkDarkLine, evBounds);
            
        }

        /// <summary>
        /// Produces a 4-pixel tick centred on the intersection: vertical ticks cross the horizontal
        /// axis and horizontal ticks cross the vertical axis.
        /// </summary>
        private void CalculateTick(PointF intersection, bool vertical, out PointF start, out PointF end)
        {
            start = PointF.Empty;
            end = PointF.Empty;

            if (vertical)
            {
                start.X = intersection.X;
                start.Y = intersection.Y - 2;

                end.X = intersection.X;
                end.Y = intersection.Y + 2;
            }else
            {
                start.X = intersection.X - 2;
                start.Y = intersection.Y;

                end.X = intersection.X + 2;
                end.Y = intersection.Y;
            }
        }


        /// <summary>
        /// Draws a text where the specified point is the upper left corner.
        /// </summary>
        private void DrawDiagramLabel(Graphics g, PointF upperLeftLocation, string text)
        {
            g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            // Font size in points is 2% of the diameter, e.g. 4 for a 200-pixel circle, and a new
            // Font is created and disposed for each label; the ClearType hint set above stays on
            // the Graphics until OnPaint ends its container.
            Font labelFont = ScaleFont(CaldeviaFonts.SmallFont, Diameter * 0.02f);
            PointF transPoint = new PointF(upperLeftLocation.X, upperLeftLocation.Y);
            g.DrawString(text, labelFont, CaldeviaBrushes.DarkDarkLine, transPoint);
            labelFont.Dispose();
        }


        private static Font ScaleFont( Font baseFont, float size)
        {
            return new Font( baseFont.FontFamily, size);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // The container saves the Graphics state, so the hints and transforms set below are
            // undone by EndContainer.
            GraphicsContainer cnt = g.BeginContainer();
            g.SmoothingMode = SmoothingMode.AntiAlias;

            g.TextRenderingHint = TextRenderingHint.AntiAlias;

            RectangleF ellipseSpace = EllipseClientRectangle;

            // Pixels per error unit, so that the outer circle's radius equals MaxEpe. Example: a
            // 200-pixel circle with MaxEpe 1 gives 100, so a major half axis of 0.5 reaches 50
            // pixels from the centre.
            float scale = ellipseSpace.Width / (2 * _maxEpe);

            PointF center = new PointF(ellipseSpace.Left + ellipseSpace.Width / 2,
                                            ellipseSpace.Top + ellipseSpace.Height / 2);

            if (!Single.IsNaN(_minHalfAxis) && !Single.IsNaN(_majHalfAxis) && !Single.IsNaN(_dirMajAxis))
            {
                // Draw ellipse of best fit
                // first we say the box has width 2*semi-maj-axis, height 2* semi-minor-axis
                // with center at the origin (center)
                //
                RectangleF el = new RectangleF();
                // The rectangle is centred on the origin, so after the translation it turns about
                // the circle's centre. GDI+ angles turn clockwise on screen, so rotating by
                // MajorAxisDir - 90 degrees points the major axis up for a direction of 0 and
                // right for 90.
                el.X = -(float)(scale * _majHalfAxis);
                el.Y = -(float)(scale * _minHalfAxis);
                el.Width = (float)(scale * _majHalfAxis * 2);
                el.Height = (float)(scale * _minHalfAxis * 2);

                // Set the origin of the coordinates to the center of the panel
                g.TranslateTransform(center.X, center.Y);

                // Rotate the coordinates so that x axis points to direction of major half axis
                g.RotateTransform(_dirMajAxis - 90);

                // Draw the ellipse shape
                e.Graphics.FillEllipse(EllipsisBrush, el);
                g.DrawEllipse(CaldeviaPens.DarkDarkLine, el);

                // Reset the transformation
                e.Graphics.ResetTransform();
            }

            if(_drawTicks)
            {
                // Labels are stored largest first, with index Length - i holding tick i. Example:
                // MaxEpe 1 and resolution 5 give tickDist 0.2 and labels 1.0 with unit, 0.8, 0.6,
                // 0.4, 0.2; only the outermost label carries the unit.
                string[] tickLabels = new string[_epeResolution];
                double tickDist = _maxEpe / _epeResolution;
                // Unit and values follow the framework culture's short-distance unit: for feet the
                // metre value is converted with M2ft, and otherwise metres are kept.
                string errorUnit = (ENFormat.FrameworkCulture.Units.ShortDistance == DistanceUnit.Feet ? Distance.Unit(DistanceUnit.Feet) : Distance.Unit(DistanceUnit.Meters));
                for (int i = 1; i <= _epeResolution; i++)
                {
                    // the value we want
                    double val = tickDist * i;

                    // the value converted to correct unit depending on currently selected culture...
                    double convVal = ENFormat.FrameworkCulture.Units.ShortDistance == DistanceUnit.Feet ? Units.M2ft(val) : val;
                    
                    if (i == _epeResolution)
                    {
                        tickLabels[tickLabels.Length - i] = string.Format(ENFormat.FrameworkCulture, "{0:0.0} [{1}]", convVal, errorUnit);
                        continue;
                    }

                    tickLabels[tickLabels.Length - i] = string.Format(ENFormat.FrameworkCulture, "{0:0.0}", convVal);
                }

                // Label along the top of the ellipse
                PointF locationTopLabel = new PointF(ellipseSpace.Left + ellipseSpace.Width / 2, ellipseSpace.Top);

                // tickLabels[0], the largest value, goes at the top of the outer circle with its
                // upper-left corner on the vertical axis.
                DrawDiagramLabel(g, locationTopLabel, tickLabels[0]);

                RectangleF cutterBand = ellipseSpace;
                // Each pass shrinks the band by radius / resolution on every side. Example: a
                // 200-pixel circle with resolution 5 shrinks by 20 per pass, giving rings of
                // radius 80, 60, 40 and 20 labelled 0.8 to 0.2, with no ring at the centre.
                float inflateWidth = (ellipseSpace.Width / (_epeResolution * 2));

                float extraEllW = (ellipseSpace.X + ellipseSpace.Width / 2);
                float extraEllH = (ellipseSpace.Y + ellipseSpace.Height / 2);

                PointF start = PointF.Empty, end = PointF.Empty;

                // The loop makes resolution - 1 passes, so the labels used are tickLabels[1] to
                // tickLabels[resolution - 1], all inside the array.
                int maxCntr = _epeResolution - 1;
                for (int i = 0; i < maxCntr; i++)
                {
                    cutterBand.Inflate(-inflateWidth, -inflateWidth);
                    CalculateTick(new PointF(extraEllW, cutterBand.Top), false, out start, out end);
                    g.DrawLine(CaldeviaPens.DarkDarkLine, start, end);

                    CalculateTick(new PointF(cutterBand.Right, extraEllH), true, out start, out end);
                    g.DrawLine(CaldeviaPens.DarkDarkLine, start, end);

                    CalculateTick(new PointF(extraEllW, cutterBand.Bottom), false, out start, out end);
                    g.DrawLine(CaldeviaPens.DarkDarkLine, start, end);

                    CalculateTick(new PointF(cutterBand.Left, extraEllH), true, out start, out end);
                    g.DrawLine(CaldeviaPens.DarkDarkLine, start, end);

                    // Labels above the crosshairs in the ellipse
                    PointF topLabelUpperLeft = new PointF(cutterBand.Left + cutterBand.Width / 2, cutterBand.Top);
                    DrawDiagramLabel(g, topLabelUpperLeft, tickLabels[1 + i]);

                }

                // The full crosshair through the centre is drawn after the ticks.
                g.DrawLine(CaldeviaPens.DarkDarkLine, new PointF(extraEllW, ellipseSpace.Top), new PointF(extraEllW, ellipseSpace.Bottom));
                g.DrawLine(CaldeviaPens.DarkDarkLine, new PointF(ellipseSpace.Left, extraEllH), new PointF(ellipseSpace.Right, extraEllH));

            }
            g.EndContainer(cnt);
        }

        public SensorStatus PVTSensorStatus
        {
            get
            {
                return  _pvtStatus;
            }
            set
            {
                // Only a real change repaints, since the ellipse fill depends on this status.
                if (_pvtStatus != value)
                {
                    _pvtStatus = value;
                    Redraw();
                }
            }
        }

        public bool DrawTicks
        {
            get { return _drawTicks; }
            set
            {
                if (_drawTicks != value)
                {
                    _drawTicks = value;
                    Redraw();
                }
            }
        }

        [DefaultValue(Single.NaN)]
        public float MinorHalfAxis
        {
            get
            {
                return _minHalfAxis;
            }
            set
            {
                float val = Single.NaN;
                if(!Double.IsNaN(value) )
                {
                    // Values are clamped to [MaxEpe / 50, MaxEpe] when set; with MaxEpe 1, 3
                    // becomes 1 and 0.001 becomes 0.02, while NaN passes through to hide the
                    // ellipse. A later change of MaxEpe does not re-clamp stored axes.
                    val = Math.Min(value, _maxEpe);
                    if (val < MinEllAxis)
                    {
                        val = MinEllAxis;
                    }
                }
                // NaN never equals NaN, so assigning NaN while already NaN still counts as a
                // change and repaints.
                if( _minHalfAxis != val )
                {
                    _minHalfAxis = val;
                    Redraw();
                }
            }
        }

        [DefaultValue(Single.NaN)]
        public float MajorHalfAxis
        {
            get { return _majHalfAxis; }
            set
            {
                float val = Single.NaN;

                if (!Double.IsNaN(value))
                {
                    // Same clamping to [MaxEpe / 50, MaxEpe] as MinorHalfAxis.
                    val = Math.Min(value, _maxEpe);

                    if (val < MinEllAxis)
                    {
                        val = MinEllAxis;
                    }
                }

                if( _majHalfAxis != val )
                {
                    _majHalfAxis = val;
                    Redraw();
                }
            }
        }

        [DefaultValue(Single.NaN)]
        public float MajorAxisDir
        {
            get { return _dirMajAxis; }
            set
            {
                // Stored unclamped in degrees; OnPaint rotates by this value minus 90.
                if( _dirMajAxis != value )
                {
                    _dirMajAxis = value;
                    Redraw();
                }
            }
        }

        public float Diameter
        {
            get
            {
                Rectangle clnt = ClientRectangle;
                // 97.4% of the smaller client side, which leaves a margin around the circle.
                return Math.Min(clnt.Height * 0.974f, (ClientRectangle.Width * 0.974f));
            }
        }

        public ControlRedrawMode RedrawMode { get; set; }

        private RectangleF EllipseClientRectangle
        {
            get
            {
                float ellD = Diameter;

                Rectangle clnt = ClientRectangle;

                // Square with side Diameter, centred in the client area; e.g. a 300 by 200 client
                // gives side 194.8 at (52.6, 2.6).
                RectangleF ellipseRect = new RectangleF((clnt.Width - ellD) / 2
                                                       , (ClientRectangle.Height - ellD) / 2, ellD, ellD);

                return ellipseRect;
            } 
        }


        public float MaxEpe
        {
            get { return _maxEpe; }
            set
            {
                // Repaints on every assignment, even of an unchanged value, and also changes the
                // MinEllAxis floor applied to later axis assignments.
                _maxEpe = value;
                Redraw();
            }
        }



        public int EpeResolution
        {
            get { return _epeResolution; }
            set
            {
                // Sets how many tick labels there are and gives resolution - 1 inner rings; it
                // repaints on every assignment.
                _epeResolution = value;
                Redraw();
            }
        }

        public void Reset()
        {
            // Clears the ellipse without calling Redraw, so it vanishes on the next repaint.
            _minHalfAxis = Single.NaN;
            _majHalfAxis = Single.NaN;
            _dirMajAxis = Single.NaN;
        }

        private Brush EllipsisBrush
        {
            get
            {
                // Normal and Reduced choose the safe and caution fills; Unknown, the initial
                // status, and any other value choose the unsafe fill.
                switch (PVTSensorStatus)
                {
                    case SensorStatus.Normal: return CaldeviaBrushes.SafeBackground;
                    case SensorStatus.Reduced: return CaldeviaBrushes.CautionBackground;
                    default: return CaldeviaBrushes.UnsafeBackground;
                }

            }
        }
    }
}
