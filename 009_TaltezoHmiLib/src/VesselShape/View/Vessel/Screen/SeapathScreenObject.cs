namespace Taltezo.HmiLib.VesselShape.View.Vessel.Screen
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    using Taltezo.HmiLib.VesselShape.Common;
    using Taltezo.HmiLib.VesselShape.View.Vessel;
    using Taltezo.UI.Drawing;

    /// <summary>
    /// Screen object for the motion-reference equipment icon. The drawn size is derived from the
    /// view object's size, so it is not set directly.
    /// </summary>
    [Serializable]
    public class SeapathScreenObject : BaseEquipmentScreenObject
    {
        /// <summary>
        /// Scales the view object size into screen units. For example, a view size of 1 x 1 x 1
        /// gives a Size of 110 x 110 x 110.
        /// </summary>
        private const int SIZE_MULTIPLIER = 110;

        /// <summary>
        /// The bitmap scale is larger than SIZE_MULTIPLIER, so the icon is rasterised at about
        /// twice the screen resolution. For example, 1 x 1 x 1 gives 210 x 210 x 210.
        /// </summary>
        private const int BITMAP_SIZE_MULTIPLIER = 210;

        #region Constructors

        public SeapathScreenObject(SeapathViewObject viewObject)
            : base(viewObject)
        {
        }

        #endregion Constructors

        #region Properties 

        /// <summary>
        /// Gets the size of the Seapath Equipment Icon.
        /// It is modified by the SIZE_MULTIPLIER.
        /// </summary>
        public override SizeF3D Size
        {
            // Recomputed on every read from ViewObject.Size, so a change to the view object shows
            // up without a refresh here.
            get { return MultiplySize(ViewObject.Size, SIZE_MULTIPLIER); }

            /* 
             * This is implemented to support the vessel editor default shape and 
             * hide values. However they are not editable and shouldn't be.
             */
            protected set { }
        }

        /// <summary>
        /// Gets the size on the bitmap surface.
        /// This is a larger bitmap multiplier than Size multiplier.
        /// </summary>
        protected override SizeF3D SizeOnBitmap
        {
            // Uses the same source size as Size, so the two values always stay in the 210:110
            // ratio.
            get { return MultiplySize(ViewObject.Size, BITMAP_SIZE_MULTIPLIER); }
        }

        public override bool Selectable
        {
            get { return true; }
        }

        protected Brush GrayBrush
        {
            get { return new SolidBrush(CaldeviaColours.GetColour(Color.DarkGray)); }
        }

        #endregion Properties 

        #region Method Overrides 

        /// <summary>
        /// The hexagon's side tips go past the bitmap width on both sides. With width 100 and slope
        /// 0.2, the corner x values run -30, 20, 80, 130, 80, 20.
        /// </summary>
        protected override void DrawSideViewToBitmap(Graphics gSide, SizeF sideSize)
        {
            PointF startPoint = new PointF(0, 0);
            // In design mode the icon is filled gray, so it stands out from live equipment.
            Brush drawBrush = DesignMode ? GrayBrush : BackgroundBrush;

            float slope = 0.2f;
            PointF[] outer = new PointF[]
                                 {
                                     new PointF(startPoint.X + (sideSize.Width * slope), startPoint.Y),          // Top left corner
                                     new PointF(sideSize.Width - (sideSize.Width * slope), startPoint.Y),        // Top right corner
                                     new PointF(sideSize.Width + (sideSize.Width / 2) - (sideSize.Width * slope), sideSize.Height / 2),   // Right corner 
                                     new PointF(sideSize.Width - (sideSize.Width * slope), sideSize.Height),         // Bottom right corner
                                     new PointF(startPoint.X + (sideSize.Width * slope), sideSize.Height),       // Bottom left corner
                                     new PointF(startPoint.X - (sideSize.Width / 2) + (sideSize.Width * slope), sideSize.Height / 2),// Left corner
                                 };

            /* Draw and fill outer Polygon */
            gSide.FillPolygon(drawBrush, outer);

            // The outline is drawn after the fill so the fill does not cover the edge.
            gSide.DrawPolygon(ForegroundPen, outer);

            /* Draw horisontal line */
            gSide.DrawLine(
                          ForegroundPen,
                          new PointF(startPoint.X + (sideSize.Width / 2) + (sideSize.Width * slope), sideSize.Height / 2), 
                          new PointF(sideSize.Width + (sideSize.Width / 2) - (sideSize.Width * slope), sideSize.Height / 2));

            /* Draw line to top tip*/
            gSide.DrawLine(
                ForegroundPen, 
                new PointF(startPoint.X + (sideSize.Width * slope), startPoint.Y), 
                new PointF(startPoint.X + (sideSize.Width / 2) + (sideSize.Width * slope), sideSize.Height / 2));


            /* Draw line to bottom tip */
            gSide.DrawLine(
                ForegroundPen, 
                new PointF(startPoint.X + (sideSize.Width / 2) + (sideSize.Width * slope), sideSize.Height / 2), 
                new PointF(startPoint.X + (sideSize.Width * slope), sideSize.Height));

            /* In design mode add text below the equipment */
            if (DesignMode)
            {
                // The label starts 5% of the height below the shape's bottom edge, so it sits
                // under the icon rather than on it.
                gSide.DrawString(Name, CaldeviaFonts.SmallFont, TextBrush, 0, sideSize.Height + (sideSize.Height * 0.05f));
            }
        }

        /// <summary>
        /// A flat hexagon with no slope inset. With width 100 the corner x values are 0, 100, 150,
        /// 100, 0, -50.
        /// </summary>
        protected override void DrawTopViewToBitmap(Graphics gTop, SizeF topSize)
        {
            PointF startPoint = new PointF(0, 0);
            Brush drawBrush = DesignMode ? GrayBrush : BackgroundBrush;

            /* 
             * 6 points to generate the Polygon.
             * 
             * Top left Corner / loop start
             * Top right corner
             * Right corner 
             * bottom right corner
             * bottom left corner
             * left corner
             */
            PointF[] outer = new PointF[]
                                 {
                                     new PointF(startPoint.X, startPoint.Y),          // Top left corner
                                     new PointF(topSize.Width, startPoint.Y),         // Top right corner
                                     new PointF(topSize.Width + (topSize.Width / 2), topSize.Height / 2),   // Right corner 
                                     new PointF(topSize.Width, topSize.Height),       // Bottom right corner
                                     new PointF(startPoint.X, topSize.Height),        // Bottom left corner
                                     new PointF(startPoint.X - (topSize.Width / 2), topSize.Height / 2),// Left corner
                                 };

            /* Draw and fill outer Polygon */
            gTop.FillPolygon(drawBrush, outer);
            // The outline is drawn after the fill so the edge stays visible.
            gTop.DrawPolygon(ForegroundPen, outer);
        }

        #endregion Method Overrides

        #region Operations 

        /// <summary>
        /// A NaN component means that axis is not being dragged, and it is skipped.
        /// </summary>
        public override void PerformSizing(PointF3D delta)
        {
            SizeF3D sizeTemp = ViewObject.Size;

            /* Resize the object */
            if (!float.IsNaN(delta.X))
            {
                // X changes both Length and Width by the same amount, so a square footprint stays
                // square. The Y component is never read.
                sizeTemp.Length += delta.X;
                sizeTemp.Width += delta.X;
            }

            if (!float.IsNaN(delta.Z))
            {
                // Z changes only the height.
                sizeTemp.Height += delta.Z;
            }

            /* Update to new size */
            Size = sizeTemp;
        }

        #endregion Operations

        #region Methods 

        /// <summary>
        /// Scales each axis by the same integer factor. For example, (2, 3, 4) with factor 110
        /// gives (220, 330, 440).
        /// </summary>
        private static SizeF3D MultiplySize(SizeF3D currentSize, int factor)
        {
            return new SizeF3D(
                currentSize.Length * factor,
                currentSize.Width * factor,
                currentSize.Height * factor);
        }

        #endregion Methods 
    }
}
