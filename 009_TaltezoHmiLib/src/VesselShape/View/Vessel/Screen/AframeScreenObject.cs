/*
 * Draws the Aframe equipment for the top and side views. Each drawing override builds a polygon
 * scaled to the bitmap size it is given, fills it with the background brush and outlines it with
 * the foreground pen. The side view adds a dotted arc whose box and sweep come from
 * CalculateRotationBounds, and in design mode it writes the object's name below the shape.
 */
using System;
using System.Drawing;
using Taltezo.Services.Conversion;

namespace Taltezo.HmiLib.VesselShape.View.Vessel.Screen
{
    public class AframeScreenObject : BaseEquipmentScreenObject
    {
        public AframeScreenObject(Aframe viewObject) : base(viewObject)
        {
        }

        #region drawing

        /// <summary>
        /// The first seven points trace the outer outline, from top-left to the right tip at
        /// mid-height and back to bottom-left. The last seven trace it back up, inset by 1 to 2
        /// units, so the filled polygon is a thin band. For width 100 and height 50 the outer tip
        /// is (100, 25) and the inner tip is (98, 25).
        /// </summary>
        private static PointF[] CreateTopLayout(float width, float height)
        {
            PointF[] layout = new PointF[14];

            layout[0] = new PointF(0, 0);
            layout[1] = new PointF(width*0.4f, 0);
            layout[2] = new PointF(width*0.8f, height * 0.1f);
            layout[3] = new PointF(width, height * 0.5f); // half-way

            layout[4] = new PointF(width * 0.8f, height * 0.9f);
            layout[5] = new PointF(width * 0.4f, height);
            layout[6] = new PointF(0, height);

            // inner layout
            layout[7] = new PointF(0, height-2);
            layout[8] = new PointF((width * 0.4f)-1, height - 2);
            layout[9] = new PointF((width * 0.8f) - 2, height * 0.9f);

            layout[10] = new PointF(width - 2, height * 0.5f); // half-way

            layout[11] = new PointF((width * 0.8f) - 2, height * 0.1f);
            layout[12] = new PointF((width * 0.4f) - 1, 2);
            layout[13] = new PointF(0, 2);

            return layout;
        }

        /// <summary>
        /// Builds a bar 3 units wide, slanting from bottom-left to top-right: width 30 and height
        /// 60 give (0,60), (27,0), (30,0), (3,60).
        /// </summary>
        private static PointF[] CreateSideLayout(float width, float height)
        {
            PointF[] layout = new PointF[4];

            layout[0] = new PointF(0, height);
            layout[1] = new PointF(width - 3, 0);
            layout[2] = new PointF(width, 0);

            layout[3] = new PointF(3, height);

            return layout;
        }

        protected override void DrawTopViewToBitmap(Graphics gTop, SizeF topSize)
        {
            PointF[] layout = CreateTopLayout(topSize.Width, topSize.Height);
            gTop.FillPolygon(base.BackgroundBrush, layout);
            gTop.DrawPolygon(base.ForegroundPen, layout);
        }

        protected override void DrawSideViewToBitmap(Graphics gSide, SizeF sideSize)
        {
            PointF[] layout = CreateSideLayout(sideSize.Width, sideSize.Height);

            gSide.FillPolygon(base.BackgroundBrush, layout);
            gSide.DrawPolygon(base.ForegroundPen, layout);

            float sweepOffset;
            // The pen is cloned so the dotted style and width do not change the shared
            // ForegroundPen; the using block disposes the clone.
            using (var pen = (Pen)base.ForegroundPen.Clone())
            {
                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                pen.DashPattern = new float[2] { 5.0f, 6.5f };
                pen.Width = 1.0f;

                var bounds = CalculateRotationBounds(sideSize, out sweepOffset);

                // GDI+ angles run clockwise from the x-axis, so the arc starts at 200° and ends at
                // 270° plus the offset. For width 30 and height 40 it ends at 306.87°, which is
                // the top-right corner (30, 0) of the bar.
                gSide.DrawArc(pen, bounds, 200, 70 + sweepOffset);
            }
            
            if (DesignMode)
            {
                /* design operation draws the name of this object beneath the actual object during design mode */
                gSide.DrawString(Name, Taltezo.UI.Drawing.CaldeviaFonts.SmallFont, base.TextBrush, 0, sideSize.Height);
            }
        }

        #endregion

        public override bool Selectable
        {
            get { return true; }
        }
        
        /// <summary>
        /// r is the bitmap diagonal and the square of side 2r is centred on the bottom-left corner
        /// (0, height). The arc radius therefore reaches the opposite corner. For width 30 and
        /// height 40: r = 50, asin(0.6) gives 36.87°, and the bounds are (-50, -10, 100, 100).
        /// </summary>
        private static RectangleF CalculateRotationBounds(SizeF size, out float sweepOffset)
        {
            // place the arc on the top left corner of bow end. The arc is the heading rotation indicator
            float r = Convert.ToSingle(Math.Sqrt(
                    Math.Pow(size.Width, 2) + Math.Pow(size.Height, 2)
            ));

            double angle = Convert.ToSingle(Math.Asin(size.Width / r));
            sweepOffset = Convert.ToSingle(Units.RadToDeg(angle));

            PointF orig = new PointF(0, size.Height);
            RectangleF bounds = new RectangleF(orig.X - r, orig.Y - r, 2 * r, 2 * r);
            return bounds;
        }
    }
}
