/*
 * Draws AIS target symbols and keeps the pens and brushes they use in one lazily created shared
 * instance. PaintVesselTarget and PaintOwnVessel convert the vessel reference point to screen
 * coordinates. They build one rotation matrix from heading, falling back to COG, and pass it to
 * the outline, COG vector and heading helpers so that those shapes turn with the symbol. Track
 * plots and predicted paths are drawn from converted positions without rotation. Each paint method
 * returns the symbol's bounding rectangle, and the pens and brushes are read through the
 * properties at paint time, so replacing one affects every later paint.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Taltezo.Services.Ais;
using Taltezo.Services.GeoLib;
using Taltezo.Services.Conversion;

namespace Taltezo.UI.Drawing
{
    /// <summary>
    /// This class holds the common brushes and pens 
    /// and provides methods to paint all target symbols.
    /// </summary>
    public class AisSymbols
    {
        /// <summary>
        /// The two default vessel sizes are used in place of real dimensions when either dimension
        /// is zero. They are scaled by context.PixelSizes just as real dimensions are.
        /// </summary>
        const int DefaultVesselWidth = 20;
        const int DefaultVesselLength = 50;
        /// <summary>
        /// The symbol triangle reaches 12 pixels above and below the reference point and is 14
        /// pixels wide at its base.
        /// </summary>
        const int SymbolHalfHeight = 12;
        const int SymbolHalfWidth = 7;
        const int OwnSymbolHalfWidth = 12;
        const int OwnBeamHalfLength = 24;
        const int OwnHeadingLength = 48;

        #region Private fields

        Pen p_cogvector;
        Pen p_select;
        Pen p_lost;
        Pen p_outline;
        Brush b_outline;
        Pen p_trackpen;
        Pen p_predict;

        Brush b_symbol = Brushes.White;
        Brush b_selected_symbol = Brushes.Yellow;
        Pen p_symbol = Pens.Black;
        Pen p_own = Pens.Black;
        Brush b_marked = Brushes.LightGreen;

        #endregion

        #region Singleton

        /// <summary>
        /// The constructor is private, so instances come only from Symbols. The COG vector, outline
        /// and prediction pens use alpha 128, making them half transparent.
        /// </summary>
        AisSymbols()
        {
            p_lost = new Pen(Color.Black, 2);
            p_cogvector = new Pen(Color.FromArgb(128, Color.Black), 2);
            p_cogvector.DashStyle = DashStyle.Dash;
            p_select = new Pen(Color.Black, 1.5f);
            p_own = new Pen(Color.Black, 2);
            p_outline = new Pen(Color.FromArgb(128, Color.Black));
            b_outline = new SolidBrush(Color.FromArgb(128, Color.Black));
            p_trackpen = new Pen(Color.Black);
            p_predict = new Pen(Color.FromArgb(128, Color.Blue), 2);
            p_predict.DashStyle = DashStyle.Dash;
        }

        static AisSymbols symbols;

        /// <summary>
        /// The instance is created on first read and shared by every caller, so a setter changes
        /// the drawing everywhere.
        /// </summary>
        public static AisSymbols Symbols
        {
            get
            {
                if (symbols == null)
                {
                    symbols = new AisSymbols();
                }
                return symbols;
            }
        }
        #endregion

        #region Pens and brushes

        public Pen TrackPen
        {
            get { return p_trackpen; }
            // A different pen replaces the current one and the old pen is disposed, so it must not
            // be used after it is replaced. Assigning the same pen again keeps it.
            set 
            { 
                if (value == null)
                {
                    throw new ArgumentException("Pen for track plot cannot be null");
                }
                if (value != p_trackpen)
                {
                    p_trackpen.Dispose();
                }
                p_trackpen = value;
            }
        }

        public Brush SymbolBrush
        {
            get { return b_symbol; }
            set { 
                if (value == null){
                    throw new ArgumentException("Brush for symbol cannot be null");
                }
                // The initial value is the shared Brushes.White, which is a system brush and is
                // not disposed.
                if (value != b_symbol && b_symbol != Brushes.White) {
                    b_symbol.Dispose();
                }
                b_symbol = value; 
            }
        }

        /// <summary>
        /// This setter and the ones below only swap the reference and dispose nothing, so the
        /// caller still owns any replaced object.
        /// </summary>
        public Pen SymbolPen
        {
            get { return p_symbol; }
            set { 
                if (value == null){
                    throw new ArgumentException("Pen for symbol cannot be null");
                }
                p_symbol = value; 
            }
        }

        public Pen OwnSymbolPen
        {
            get { return p_own; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentException("Pen for own symbol cannot be null");
                }
                p_own = value;
            }
        }

        public Pen LostPen
        {
            get { return p_lost; }
            set { 
                if (value == null){
                    throw new ArgumentException("Pen for lost indicator cannot be null");
                }
                p_lost = value; 
            }
        }

        public Pen CogVectorPen
        {
            get { return p_cogvector; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentException("COG vector pen cannot be null");
                }
                p_cogvector = value;
            }
        }

        public Pen SelectedPen
        {
            get { return p_select; }
            set { 
                if (value == null){
                    throw new ArgumentException("Select pen cannot be null");
                }
                p_select = value;
            }
        }

        public Pen OutlinePen
        {
            get { return p_outline; }
            set { 
                if (value == null){
                    throw new ArgumentException("Outline pen cannot be null");
                }
                p_outline = value; 
            }
        }

        public Brush OutlineBrush
        {
            get { return b_outline; }
            set {
                if (value == null)
                {
                    throw new ArgumentException("Outline brush cannot be null");
                }
                b_outline = value;
            }
        }

        public Brush SelectedSymbolBrush
        {
            get { return b_selected_symbol; }
            set { 
                if (value == null){
                    throw new ArgumentException("Selected symbol brush cannot be null");
                }
                b_selected_symbol = value; 
            }
        }

        public Brush MarkedSymbolBrush
        {
            get { return b_marked; }
            set {
                if (value == null)
                {
                    throw new ArgumentException("Marked symbol brush cannot be null");
                }
                b_marked = value; 
            }
        }

        #endregion

        #region Paint methods

        /// <summary>
        /// Draws an X whose arms reach 12 pixels each way, which covers a 24 by 24 square centred
        /// on the point.
        /// </summary>
        void DrawLostTarget(Graphics g, PointF center)
        {
            g.DrawLine(this.LostPen, new PointF(center.X - SymbolHalfHeight, center.Y - SymbolHalfHeight),
                new PointF(center.X + SymbolHalfHeight, center.Y + SymbolHalfHeight));
            g.DrawLine(this.LostPen, new PointF(center.X + SymbolHalfHeight, center.Y - SymbolHalfHeight),
                new PointF(center.X - SymbolHalfHeight, center.Y + SymbolHalfHeight));
        }

        /// <summary>
        /// Gives the axis-aligned min/max box of the points. The callers pass the three rotated
        /// triangle corners, so a rotated symbol gets a wider box.
        /// </summary>
        RectangleF GetBoundingRectangle(PointF[] pts)
        {
            float left = float.MaxValue;
            float right = float.MinValue;
            float top = float.MaxValue;
            float bottom = float.MinValue;

            foreach (PointF pt in pts)
            {
                if (left > pt.X)
                    left = pt.X;
                if (right < pt.X)
                    right = pt.X;
                if (top > pt.Y)
                    top = pt.Y;
                if (bottom < pt.Y)
                    bottom = pt.Y;
            }
            return new RectangleF(new PointF(left, top), new SizeF(right - left, bottom - top));
        }

        void DrawSelectionRectangle(Graphics g, RectangleF rect)
        {
            // Inflate the rectangle with two pixels for 1.5 pixel select pen
            // (Drawing lines with pen pixel in the center of the line)
            rect.Inflate(2, 2); 
            
            // Only corner brackets are drawn, each 6 pixels along the vertical side and 3 pixels
            // along the horizontal side.
            g.DrawLines(this.SelectedPen, new PointF[] { new PointF(rect.Left, rect.Top + 6), new PointF(rect.Left, rect.Top), new PointF(rect.Left + 3, rect.Top) });
            g.DrawLines(this.SelectedPen, new PointF[] { new PointF(rect.Right - 3, rect.Top), new PointF(rect.Right, rect.Top), new PointF(rect.Right, rect.Top + 6) });
            g.DrawLines(this.SelectedPen, new PointF[] { new PointF(rect.Left, rect.Bottom - 6), new PointF(rect.Left, rect.Bottom), new PointF(rect.Left + 3, rect.Bottom) });
            g.DrawLines(this.SelectedPen, new PointF[] { new PointF(rect.Right - 3, rect.Bottom), new PointF(rect.Right, rect.Bottom), new PointF(rect.Right, rect.Bottom - 6) });
        }

        /// <summary>
        /// Paints the symbol for a vessel target.
        /// </summary>
        /// <param name="context">The painting context to paint on.</param>
        /// <param name="vi">The vessel information object for the target to paint.</param>
        /// <param name="tparams">The target parameters of the vessel to paint.</param>
        /// <returns>The bounding rectangle of the target symbol.</returns>
        public RectangleF PaintVesselTarget(LayerPaintContext context, VesselInformation vi, TargetParameters tparams)
        {
            PointF refpt = context.PositionToPoint(vi.ReferencePoint);

            // Coordinates of the vessel target symbol
            PointF[] mmspts = new PointF[] { 
				new PointF(refpt.X, refpt.Y - SymbolHalfHeight), 
				new PointF(refpt.X + SymbolHalfWidth, refpt.Y + SymbolHalfHeight),
				new PointF(refpt.X - SymbolHalfWidth, refpt.Y + SymbolHalfHeight)
			 };

            // Coordinates of the heading marker
            PointF[] headingpts = new PointF[] { 
				new PointF(refpt.X, refpt.Y - SymbolHalfHeight),
				new PointF(refpt.X + 3, refpt.Y),
				new PointF(refpt.X - 3, refpt.Y)
			};

            // The dangerous-goods body is the lower trapezoid of the triangle, from the heading
            // marker's base down to the triangle's base.
            PointF[] dgsymbolpts = new PointF[]{
                new PointF(refpt.X + 3, refpt.Y),
                new PointF(refpt.X - 3, refpt.Y),
                new PointF(refpt.X - SymbolHalfWidth, refpt.Y + SymbolHalfHeight),
                new PointF(refpt.X + SymbolHalfWidth, refpt.Y + SymbolHalfHeight)
            };

            double heading = vi.HDG;
            if (Double.IsNaN(vi.HDG))
            {
                heading = vi.COG;
            }

            Matrix m = new Matrix();
            // Heading is in radians. Because screen Y points down, a positive angle turns the apex
            // clockwise, so a heading of 90° points the symbol right.
            m.RotateAt((float)Units.RadToDeg(heading), refpt);
            m.TransformPoints(mmspts);
            m.TransformPoints(headingpts);
            m.TransformPoints(dgsymbolpts);

            // The outline is drawn before the symbol so that the symbol stays on top. Lost targets
            // get no outline.
            if (tparams.Outline && !tparams.Lost)
            {
                refpt = DrawOutline(context, vi, refpt, m);
            }
			
			// The bounds come from the triangle only, so the outline, track and vectors may extend
			// past the returned rectangle.
			RectangleF boundsrect = GetBoundingRectangle(mmspts);
			if (tparams.Selected) {
				DrawSelectionRectangle(context.Graphics, boundsrect);
			}

            DrawTrackPlot(context, vi, tparams, refpt);

            Brush symbol_brush = null;
            if (vi.UseVesselColors)
            {
                if (!vi.VesselColor.IsEmpty)
                {
                    symbol_brush = new SolidBrush(vi.VesselColor);
                }
            }
            // Brush priority is selected, then marked, then the vessel's own colour (only when
            // enabled and not empty), then the default symbol brush.
            Brush brush = tparams.Selected ? this.SelectedSymbolBrush : (tparams.Marked ? this.MarkedSymbolBrush : (symbol_brush != null ? symbol_brush : this.SymbolBrush));
            if (tparams.Opaque)
            {
                // The colour is read through a pen built from the brush, and its alpha is
                // quartered: 255 becomes 63.
                Color c = new Pen(brush).Color;
                Color c2 = Color.FromArgb(c.A / 4, c.R, c.G, c.B);
                brush = new SolidBrush(c2);
            }
            // With dangerous-goods colouring the body is filled and the heading marker is filled
            // red. The outline below always strokes the full triangle.
            if (vi.UseDgColors && vi.DangerousGoods)
            {
                context.Graphics.FillPolygon(brush, dgsymbolpts);
                context.Graphics.FillPolygon(new SolidBrush(Color.Red), headingpts);
            }
            else
            {
                context.Graphics.FillPolygon(brush, mmspts);
            }
            context.Graphics.DrawPolygon(this.SymbolPen, mmspts);

            // Vectors need an activated, non-lost target. Path prediction replaces the COG vector,
            // and the heading line is drawn in either case.
            if (tparams.Activated && !tparams.Lost)
            {
                if (tparams.PathPrediction)
                {
                    DrawPredictedPath(context, vi);
                }
                else if (tparams.CogVector)
                {
                    refpt = DrawCogVector(context, vi, tparams, refpt, heading, m);
                }

                refpt = DrawHeading(context, vi, refpt, m);
            }
            // Predicted positions are drawn whatever the activation or lost state.
            if (vi.PredictAtPts != null)
            {
                DrawPredictedPosAt(context, vi);
            }

            if (tparams.Lost)
            {
                DrawLostTarget(context.Graphics, refpt);
            }
            // The matrix is disposed only after every helper has used it.
            m.Dispose();
            return boundsrect;
        }

        private void DrawTrackPlot(LayerPaintContext context, VesselInformation vi, TargetParameters tparams, PointF refpt)
        {
            // A track needs at least two stored points. The current reference point is appended as
            // the last point so that the line reaches the symbol.
            if (tparams.TrackPlot && vi.Track != null && vi.Track.Length > 1)
            {
                PointF[] tr = new PointF[vi.Track.Length + 1];
                int i;
                for (i = 0; i < vi.Track.Length; i++)
                {
                    tr[i] = context.PositionToPoint(vi.Track[i]);
                }
                tr[tr.Length - 1] = refpt;
					
				// A temporary dotted pen copies the track brush and doubles its width for selected
				// targets, for example 1 becomes 2.
				Pen selpen = new Pen(this.TrackPen.Brush, tparams.Selected ? this.TrackPen.Width*2 : this.TrackPen.Width);
				selpen.DashStyle = DashStyle.Dot;
				
				context.Graphics.DrawLines(selpen, tr);
				selpen.Dispose();
                if (tparams.TrackPlotPositions)
                {
                    foreach (PointF pt in tr)
                    {
                        // Four-pixel circles mark every point, including the appended reference
                        // point.
                        context.Graphics.DrawEllipse(this.TrackPen, new RectangleF(pt.X-2, pt.Y-2, 4, 4));
                    }
                }
            }
        }

        /// <summary>
        /// Moves the ship shape to the reference point with m2 first, then rotates it about that
        /// point with m. Applying them in the other order would rotate the shape about the wrong
        /// place. The reference point is returned unchanged.
        /// </summary>
        PointF DrawOutline(LayerPaintContext context, VesselInformation vi, PointF refpt, Matrix m)
        {
            Matrix m2 = new Matrix();
            bool fill = false;

            m2.Translate(refpt.X, refpt.Y);
            PointF[] outline = null;
            SizeF outlineSize = SizeF.Empty;
            // When either dimension is zero, a default-size shape is shifted up by half its
            // returned height and only stroked.
            if (vi.Dimensions.Width == 0 || vi.Dimensions.Length == 0)
            {
                outline = Shapes.GetShape(SymbolShape.Ship,
                        context.PixelSizes.X * DefaultVesselWidth,
                        context.PixelSizes.Y * DefaultVesselLength, ref outlineSize);
                m2.Translate(0, -outlineSize.Height / 2);
                fill = false;
            }
            else
            {
                outline = Shapes.GetShape(SymbolShape.Ship,
                    context.PixelSizes.X * vi.Dimensions.Width,
                    context.PixelSizes.Y * vi.Dimensions.Length, ref outlineSize);
                // With known dimensions, the offsets from C, Width and A place the reference point
                // inside the hull. With PixelSizes.X of 1, Width 10 and C 3, the X shift is
                // -3+5=2. The hull is then filled.
                m2.Translate(-context.PixelSizes.X * vi.Dimensions.C + context.PixelSizes.X * vi.Dimensions.Width / 2.0f,
                    -context.PixelSizes.Y * vi.Dimensions.A);
                fill = true;
            }
            m2.TransformPoints(outline);
            m.TransformPoints(outline);

            GraphicsPath gp = new GraphicsPath();
            gp.AddLines(outline);
            gp.CloseFigure();

            if (fill)
            {
                context.Graphics.FillPath(this.OutlineBrush, gp);
            }
            else
            {
                context.Graphics.DrawPath(this.OutlinePen, gp);
            }
            gp.Dispose();
            m2.Dispose();
            return refpt;
        }

        /// <summary>
        /// The vector starts pointing up and is rotated by the heading already in m plus COG minus
        /// heading, which gives a net rotation of COG. For heading 90° and COG 120°, 30° is added.
        /// </summary>
        PointF DrawCogVector(LayerPaintContext context, VesselInformation vi, TargetParameters tparams, PointF refpt, double heading, Matrix m)
        {
            PointF[] cogvector = new PointF[] { refpt, new PointF(refpt.X, refpt.Y - tparams.CogVectorLength) };
            m.RotateAt(Convert.ToSingle(Units.RadToDeg(vi.COG)) - Convert.ToSingle(Units.RadToDeg(heading)), refpt);
            m.TransformPoints(cogvector);
            context.Graphics.DrawLine(this.CogVectorPen, cogvector[0], cogvector[1]);
            // The extra rotation is reversed so that m again holds only the heading for
            // DrawHeading and the outline points that follow.
            m.RotateAt(-(float)Units.RadToDeg(vi.COG) + (float)Units.RadToDeg(heading), refpt);
            return refpt;
        }

        /// <summary>
        /// The heading line runs from the apex (12 pixels up) to 60 pixels up. When ROT is nonzero
        /// and not NaN, a 7-pixel tick is added at the far end, to the right for positive ROT and
        /// to the left for negative. At refpt (100,100) with positive ROT, the unrotated tick runs
        /// from (100,40) to (107,40).
        /// </summary>
        PointF DrawHeading(LayerPaintContext context, VesselInformation vi, PointF refpt, Matrix m)
        {
            PointF[] headingline;
            if (!Double.IsNaN(vi.ROT) && vi.ROT != 0)
            {
                headingline = new PointF[4];
                if (vi.ROT > 0)
                {
                    headingline[2] = (new PointF(refpt.X, refpt.Y - SymbolHalfHeight * 5));
                    headingline[3] = (new PointF(refpt.X + SymbolHalfWidth, refpt.Y - SymbolHalfHeight * 5));
                }
                else
                {
                    headingline[2] = (new PointF(refpt.X, refpt.Y - SymbolHalfHeight * 5));
                    headingline[3] = (new PointF(refpt.X - SymbolHalfWidth, refpt.Y - SymbolHalfHeight * 5));
                }
            }
            else
            {
                headingline = new PointF[2];
            }

            headingline[0] = (new PointF(refpt.X, refpt.Y - SymbolHalfHeight));
            headingline[1] = (new PointF(refpt.X, refpt.Y - SymbolHalfHeight * 5));
            m.TransformPoints(headingline);
            context.Graphics.DrawLine(this.SymbolPen, headingline[0], headingline[1]);
            if (headingline.Length > 2)
            {
                context.Graphics.DrawLine(this.SymbolPen, headingline[2], headingline[3]);
            }
            return refpt;
        }

        /// <summary>
        /// The path is drawn with the COG vector pen and only when it has two or more points.
        /// </summary>
        private void DrawPredictedPath(LayerPaintContext context, VesselInformation vi)
        {
            Geog[] path = vi.PredictedPath;
            PointF[] pts = new PointF[path.Length];
            for (int i = 0; i < pts.Length; i++)
            {
                pts[i] = context.PositionToPoint(path[i]);
            }
            if (pts.Length > 1)
            {
                context.Graphics.DrawLines(this.CogVectorPen, pts);
            }
        }

        /// <summary>
        /// This uses the prediction pen field directly (dashed, half-transparent blue) because no
        /// property exposes it. Fewer than two points draws nothing.
        /// </summary>
        private void DrawPredictedPosAt(LayerPaintContext context, VesselInformation vi)
        {
            PointF[] pts = new PointF[vi.PredictAtPts.Count];
            for (int i = 0; i < pts.Length; i++)
            {
                pts[i] = context.PositionToPoint(vi.PredictAtPts[i]);
            }
            if (pts.Length > 1)
            {
                context.Graphics.DrawLines(p_predict, pts);
            }
        }

        /// <summary>
        /// Paints own vessel target.
        /// </summary>
        /// <param name="context">The painting context to paint on.</param>
        /// <param name="vi">The own-vessel information object.</param>
        /// <param name="tparams">The target parameters for the own vessel to paint.</param>
        /// <returns>The bounding rectangle of the own vessel symbol.</returns>
        public RectangleF PaintOwnVessel(LayerPaintContext context, VesselInformation vi, TargetParameters tparams)
        {
            PointF refpt = context.PositionToPoint(vi.ReferencePoint);
            double heading = vi.HDG;
            if (Double.IsNaN(vi.HDG))
            {
                heading = vi.COG;
            }
            
            Matrix m = new Matrix();
            m.RotateAt((float)Units.RadToDeg(heading), refpt);

            if (tparams.Outline && !tparams.Lost)
            {
                refpt = DrawOutline(context, vi, refpt, m);
            }

            // The own vessel is a 24 by 24 circle centred on the reference point. It does not
            // depend on heading, so selection and bounds use the same square.
            RectangleF boundsrect = new RectangleF(refpt.X - OwnSymbolHalfWidth, refpt.Y - OwnSymbolHalfWidth, 2*OwnSymbolHalfWidth, 2*OwnSymbolHalfWidth);
			if (tparams.Selected) {
				DrawSelectionRectangle(context.Graphics, boundsrect);
			}

            DrawTrackPlot(context, vi,  tparams, refpt);
			
			// The fill always uses the symbol brush. Selected and marked brushes do not apply to
			// the own vessel.
			context.Graphics.FillEllipse(this.SymbolBrush, boundsrect);
            context.Graphics.DrawEllipse(this.OwnSymbolPen, boundsrect);
			
			RectangleF smallboundsrect = boundsrect;
			// The inner ring is inset 6 pixels on each side, which gives a 12 by 12 circle.
			smallboundsrect.Inflate(-6,-6);
            context.Graphics.DrawEllipse(this.OwnSymbolPen, smallboundsrect);

            // A lost own vessel gets only the cross. The heading line, beam line and vectors are
            // skipped.
            if (tparams.Lost)
            {
                DrawLostTarget(context.Graphics, refpt);
            }
            else
            {
                // The heading line reaches the farther of 48 pixels or the bow distance A. With
                // refpt.Y 200 and A scaled to 80, the end point is min(152,120)=120, so the line
                // reaches the bow.
                int headingline = (int)(refpt.Y - vi.Dimensions.A * context.PixelSizes.Y);
                PointF[] headingdata = new PointF[] {
					new PointF(refpt.X, Math.Min(refpt.Y - OwnHeadingLength, headingline)), 
                    new PointF(refpt.X, refpt.Y)
                };
                m.TransformPoints(headingdata);
                context.Graphics.DrawLine(this.OwnSymbolPen, headingdata[0], headingdata[1]);

                // The beam line extends at least 24 pixels each side, and further to the D
                // distance on the left or the C distance on the right when those are larger.
                int beamleftline = (int)(refpt.X - context.PixelSizes.X * vi.Dimensions.D);
                int beamrightline = (int)(refpt.X + context.PixelSizes.X * vi.Dimensions.C);
                PointF[] beamdata = new PointF[] {
					new PointF(Math.Min(refpt.X - OwnBeamHalfLength, beamleftline), refpt.Y),
					new PointF(Math.Max(refpt.X + OwnBeamHalfLength, beamrightline), refpt.Y)
                };
                m.TransformPoints(beamdata);
                context.Graphics.DrawLine(this.OwnSymbolPen, beamdata[0], beamdata[1]);

                // No heading line or predicted positions are drawn for the own vessel. Only a
                // predicted path or a COG vector is drawn, and only when the vessel is activated.
                if (tparams.Activated)
                {
                    if (tparams.PathPrediction)
                    {
                        DrawPredictedPath(context, vi);
                    }
                    else if (tparams.CogVector)
                    {
                        refpt = DrawCogVector(context, vi, tparams, refpt, heading, m);
                    }
                }
            }
            m.Dispose();
            return boundsrect;
        }
        #endregion

    }
}
