/*
 * Draws a base target symbol and records the screen area it covers: a circle, an own-ship filled
 * ring or no body, chosen by symbol type, plus lost, selection, heading and speed marks. Each
 * Paint writes ClientRectangle and, through UpdateSymbolArea, replaces ClientRegion, so both
 * describe the last paint. Angles are radians measured clockwise from screen up, because points
 * are offset by (sin, -cos). Subclasses override Paint and UseIMO and reuse the protected paint
 * helpers. The class owns ClientRegion and frees it in Dispose.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace Taltezo.UI.Drawing
{
    public class ImoShape : IDisposable
    {
        /// <summary>
        /// Scales the outer ring and the selection square against radius; at radius 7 they reach
        /// 12.95 from the centre.
        /// </summary>
        private const float factor = 1.85f;
        private float radius = 7f;
        private ImoSymbolType symboltype;
        private bool showhdg = false;
        /// <summary>
        /// NaN means an unknown heading; it makes UseIMO true and keeps the heading line out of
        /// Paint.
        /// </summary>
        private float heading = Single.NaN;
        /// <summary>
        /// Speed vector length in drawing units, with cog as its angle in radians; NaN in either
        /// one drops the speed line.
        /// </summary>
        private float sog = Single.NaN;
        private float cog = Single.NaN;
        private bool showbeam = true;
        private float rot = Single.NaN;
        private bool _disposed = false;
        private Rectangle clientRectangle = new Rectangle();
        /// <summary>
        /// Starts empty in the constructor; each UpdateSymbolArea disposes it and puts a new one in
        /// its place.
        /// </summary>
        private Region clientRegion = new Region();

        public ImoShape()
        {
            clientRegion.MakeEmpty();
            IgnoreHeading = false;
        }

        /// <summary>
        /// On the finalizer path, Dispose(false) only marks the object disposed and leaves the
        /// region alone.
        /// </summary>
        ~ImoShape()
        {
            Dispose(false);
        }

        public bool IgnoreHeading { get; set; }

        public enum ImoSymbolType
        {
            Normal,
            OwnShip,
            Near,
            Ais
        }

        public ImoSymbolType SymbolType
        {
            set { symboltype = value; }
            get { return symboltype; }
        }

        public bool Selected { get; set; }

        public bool TargetLost { get; set; }

        public Rectangle ClientRectangle
        {
            get { return clientRectangle; }
            protected set { this.clientRectangle = value; }
        }


        /// <summary>
        /// The returned Region is disposed at the next symbol-area update, so callers should not
        /// keep it across paints.
        /// </summary>
        public Region ClientRegion
        {
            get { return clientRegion; }
        }

        /// <summary>
        /// True when the heading is unknown and not ignored, or when the outline's larger side is
        /// below the symbol diameter. At radius 7, an outline of 10 by 12 gives 12 &lt; 14, so this
        /// is true even with a known heading.
        /// </summary>
        public virtual Boolean UseIMO(System.Drawing.SizeF outline_size)
        {
            return (!IgnoreHeading && float.IsNaN(this.heading)) || Math.Max(outline_size.Height, outline_size.Width) < (this.radius * 2);
        }

        /// <summary>
        /// IgnoreHeading overrides the stored flag, so setting true has no effect while headings
        /// are ignored.
        /// </summary>
        public virtual bool DrawHeadingIndicator
        {
            get
            {
                if (IgnoreHeading)
                {
                    return false;
                }

                return this.showhdg;
            }
            set { this.showhdg = value; }
        }

        public float Radius
        {
            set { this.radius = value; }
            get { return this.radius; }
        }

        public float Heading
        {
            set { this.heading = value; }
            get { return this.heading; }
        }

        public float SpeedVectorLength
        {
            set { this.sog = value; }
            get { return this.sog; }
        }

        public float SpeedVectorAngle
        {
            set { this.cog = value; }
            get { return this.cog; }
        }

        public bool ShowBeam
        {
            set { this.showbeam = value; }
        }

        public float ROT
        {
            set { this.rot = value; }
            get { return this.rot; }
        }

        /// <summary>
        /// Chooses by the symboltype field. Only Near gets SelectedTargetColour; Ais and any other
        /// value keep the LightBackground default.
        /// </summary>
        protected virtual Brush GetFillBrush(ImoSymbolType symbolType)
        {
            Brush retval = CaldeviaBrushes.LightBackground;

            switch (this.symboltype)
            {
                case ImoSymbolType.Normal:
                    retval = CaldeviaBrushes.LightBackground;
                    break;

                case ImoSymbolType.Near:
                    retval = CaldeviaBrushes.SelectedTargetColour;
                    break;

                case ImoSymbolType.OwnShip:
                    retval = CaldeviaBrushes.LightBackground;
                    break;
            }
            return retval;
        }
        
        public virtual void Paint(Graphics g, PointF pt, bool updateSymbolArea, bool drawLostIndicator)
        {
            // Square of side 2*radius centred on pt; at radius 7 and pt (50,50) it is
            // (43,43,14,14).
            RectangleF bounds = new RectangleF(pt.X - this.radius, pt.Y - this.radius, this.radius * 2, this.radius * 2);

            g.SmoothingMode = SmoothingMode.HighQuality;
            Pen pen = new Pen(CaldeviaColours.ControlText, 1.8f);

            // The Ais type matches no branch, so the base draws no body for it and leaves
            // ClientRectangle and the region unchanged.
            if (this.symboltype == ImoSymbolType.Normal)
            {
                g.FillEllipse(GetFillBrush(this.symboltype), bounds);             
                g.DrawEllipse(pen, bounds);

                this.clientRectangle = new Rectangle((int)bounds.X, (int)bounds.Y, (int)bounds.Width, (int)bounds.Height);
                if (updateSymbolArea)
                {
                    UpdateSymbolArea(bounds, true);
                }
            }
            else if (this.symboltype == ImoSymbolType.Near)
            {
                g.FillEllipse(GetFillBrush(this.symboltype), bounds);
                g.DrawEllipse(pen, bounds);

                this.clientRectangle = new Rectangle((int)bounds.X, (int)bounds.Y, (int)bounds.Width, (int)bounds.Height);

                if (updateSymbolArea)
                {
                    UpdateSymbolArea(bounds, true);
                }
            }
            else if (this.symboltype == ImoSymbolType.OwnShip)
            {
                // Only this outer ring, of radius radius*factor, is filled; then both outlines are
                // drawn, leaving an inner circle inside a filled disc.
                RectangleF areaBounds = new RectangleF(pt.X - this.radius * ImoShape.factor, pt.Y - this.radius * ImoShape.factor, this.radius * ImoShape.factor * 2, this.radius * ImoShape.factor * 2);

                g.FillEllipse(GetFillBrush(this.symboltype), areaBounds);
                g.DrawEllipse(pen, bounds);
                g.DrawEllipse(pen, areaBounds);

                // The (int) casts truncate; at radius 7 and pt (50,50) the ring gives
                // (37,37,25,25).
                this.clientRectangle = new Rectangle((int)areaBounds.X, (int)areaBounds.Y, (int)areaBounds.Width, (int)areaBounds.Height);

                if (updateSymbolArea)
                {
                    UpdateSymbolArea(areaBounds, true);
                }
            }
            // The X spans a square of side 3*radius, so its arms reach past the circle.
            if (drawLostIndicator && this.TargetLost)
            {

                Pen delPen = new Pen(CaldeviaColours.AlarmColour, 3);
                RectangleF delBounds = new RectangleF(pt.X - this.radius * 1.5f, pt.Y - this.radius * 1.5f, this.radius * 3, this.radius * 3);
                g.DrawLine(delPen, delBounds.X, delBounds.Y, delBounds.X + delBounds.Width, delBounds.Y + delBounds.Height);
                g.DrawLine(delPen, delBounds.X + delBounds.Width, delBounds.Y, delBounds.X, delBounds.Y + delBounds.Height);
                delPen.Dispose();
            }

            // Selection comes after the body, so its square replaces the ClientRectangle and
            // region set above, even when updateSymbolArea is false.
            if (this.Selected)
            {
                PaintSelectedIndicator(g, pt);
            }
        
            // The heading check keeps the line from being drawn with a NaN angle. paintROT is
            // false, so the base never draws the rate-of-turn tick, and speed is shown only
            // alongside the heading.
            if (this.DrawHeadingIndicator && !Single.IsNaN(this.heading))
            {
                PaintHeadingIndicator(g, pt, false);
                PaintSpeedIndicator(g, pt);
            }
            
            pen.Dispose();
        }

        /// <summary>
        /// Draws corner brackets on the square of side 2*radius*factor, each arm radius*factor/2
        /// long; at radius 7 that is a 25.9 square with 6.475 arms. Each corner gets one horizontal
        /// and one vertical arm pointing inward.
        /// </summary>
        protected void PaintSelectedIndicator(Graphics g, PointF pt)
        {
            RectangleF bounds = new RectangleF(pt.X - this.radius, pt.Y - this.radius, this.radius * 2, this.radius * 2);

            RectangleF areaBounds = bounds;

            areaBounds.X = pt.X - this.radius * ImoShape.factor;
            areaBounds.Y = pt.Y - this.radius * ImoShape.factor;
            areaBounds.Width = this.radius * ImoShape.factor * 2;
            areaBounds.Height = this.radius * ImoShape.factor * 2;

            float segm = this.radius * ImoShape.factor / 2;

            PointF p1 = new PointF();
            PointF p2 = new PointF();

            Pen indicatorPen = new Pen(CaldeviaColours.ControlText, 1.8f);

            p1.X = areaBounds.X;
            p1.Y = areaBounds.Y;

            p2.X = p1.X + segm;
            p2.Y = p1.Y;

            g.DrawLine(indicatorPen, p1, p2);

            p2.X = p1.X;
            p2.Y = p1.Y + segm;

            g.DrawLine(indicatorPen, p1, p2);

            p1.X = areaBounds.X + areaBounds.Width;
            p1.Y = areaBounds.Y;


            p2.X = p1.X - segm;
            p2.Y = p1.Y;

            g.DrawLine(indicatorPen, p1, p2);

            p2.X = p1.X;
            p2.Y = p1.Y + segm;

            g.DrawLine(indicatorPen, p1, p2);

            p1.X = areaBounds.X + areaBounds.Width;
            p1.Y = areaBounds.Y + areaBounds.Height;


            p2.X = p1.X - segm;
            p2.Y = p1.Y;

            g.DrawLine(indicatorPen, p1, p2);

            p2.X = p1.X;
            p2.Y = p1.Y - segm;

            g.DrawLine(indicatorPen, p1, p2);

            p1.X = areaBounds.X;
            p1.Y = areaBounds.Y + areaBounds.Height;

            p2.X = p1.X + segm;
            p2.Y = p1.Y;

            g.DrawLine(indicatorPen, p1, p2);

            p2.X = p1.X;
            p2.Y = p1.Y - segm;

            g.DrawLine(indicatorPen, p1, p2);

            this.clientRectangle = new Rectangle((int)areaBounds.X, (int)areaBounds.Y, (int)areaBounds.Width, (int)areaBounds.Height);

            indicatorPen.Dispose();

            // Always stores the selection square as a rectangle region, whatever the caller's
            // updateSymbolArea flag.
            UpdateSymbolArea(areaBounds, false);
        }
        
        /// <summary>
        /// The line runs HeadingLength (5*radius, 35 at radius 7) from the centre along the
        /// heading.
        /// </summary>
        protected void PaintHeadingIndicator(Graphics g, PointF pt, bool paintROT)
        {
            Pen pen = new Pen(CaldeviaColours.ControlText, 1.2f);
            float dx = (float)(this.HeadingLength * Math.Sin(this.heading));
            float dy = (float)(this.HeadingLength * Math.Cos(this.heading));

            PointF pt1 = new PointF(pt.X + dx, pt.Y - dy);

            g.DrawLine(pen, pt, pt1);

            // With beam on, own ship gets two cross lines of radius*factor*1.2 (15.54 at radius 7)
            // at heading minus and plus 90 degrees; the rate-of-turn tick is then not drawn.
            if (this.showbeam && this.symboltype == ImoSymbolType.OwnShip)
            {
                float beamlength = this.radius * ImoShape.factor * 1.2f;
                dx = (float)(beamlength * Math.Sin(this.heading - Math.PI / 2));
                dy = (float)(beamlength * Math.Cos(this.heading - Math.PI / 2));

                g.DrawLine(pen, pt, new PointF(pt.X + dx, pt.Y - dy));

                dx = (float)(beamlength * Math.Sin(this.heading + Math.PI / 2));
                dy = (float)(beamlength * Math.Cos(this.heading + Math.PI / 2));

                g.DrawLine(pen, pt, new PointF(pt.X + dx, pt.Y - dy));
            }
            else if (paintROT && !Single.IsNaN(this.ROT))
            {
                if (this.ROT > 0)
                {
                    dx = (float)(7 * Math.Sin(this.heading + Math.PI / 2));
                    dy = (float)(7 * Math.Cos(this.heading + Math.PI / 2));
                    g.DrawLine(pen, pt1, new PointF(pt1.X + dx, pt1.Y - dy));
                }
                else if (this.ROT < 0)
                {
                    dx = (float)(7 * Math.Sin(this.heading - Math.PI / 2));
                    dy = (float)(7 * Math.Cos(this.heading - Math.PI / 2));
                    g.DrawLine(pen, pt1, new PointF(pt1.X + dx, pt1.Y - dy));
                }
            }

            pen.Dispose();
        }

        protected void PaintSpeedIndicator(Graphics g, PointF pt)
        {
            Pen speedPen = new Pen(CaldeviaColours.ControlText, 1.8f);
            float dx = (float)(this.HeadingLength * Math.Sin(this.heading));
            float dy = (float)(this.HeadingLength * Math.Cos(this.heading));
            // Needs both values known and a length above 0.1. The dashed line is sog units long at
            // angle cog, so sog 20 with cog 0 ends at (pt.X, pt.Y-20).
            if (!Single.IsNaN(sog) && !Single.IsNaN(cog) && sog > 0.1)
            {//add speedvector
                speedPen.DashStyle = DashStyle.Dash;
                dx = (float)(sog * Math.Sin(cog));
                dy = (float)(sog * Math.Cos(cog));

                g.DrawLine(speedPen, pt, new PointF(pt.X + dx, pt.Y - dy));
            }

            speedPen.Dispose();
        }

        /// <summary>
        /// Disposes the old region first. The ellipse path is only needed to build the new region,
        /// so it is disposed right after.
        /// </summary>
        protected void UpdateSymbolArea(RectangleF bounds, bool isEllipse)
        {
            this.clientRegion.Dispose();

            if (isEllipse)
            {
                GraphicsPath path = new GraphicsPath();
                path.AddEllipse(bounds);

                this.clientRegion = new Region(path);
                path.Dispose();
                return;
            }
            this.clientRegion = new Region(bounds);
        }

        /// <summary>
        /// Builds the region from the caller's path; the path stays owned by the caller.
        /// </summary>
        protected void UpdateSymbolArea(GraphicsPath path)
        {
            this.clientRegion.Dispose();
            this.clientRegion = new Region(path);
        }

        private float HeadingLength
        {
            get { return this.radius * 5; }
        }

        /// <summary>
        /// The _disposed flag turns repeat calls into no-ops. Only the disposing call frees the
        /// region, since a finalizer must not touch other managed objects.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                if (disposing)
                {
                    this.clientRegion.Dispose();
                }

                this._disposed = true;
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Suppresses the finalizer once the region has been released here.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

       #endregion
    }
}
