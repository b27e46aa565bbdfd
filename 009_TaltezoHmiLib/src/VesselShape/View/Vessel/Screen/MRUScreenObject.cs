/*
 * Shows MRU equipment as a rectangle in the side view and an ellipse in the top view, at sizes
 * scaled up from the view object. Size multiplies the view object's size by 110, and SizeOnBitmap
 * doubles that again. A view size of 0.5 therefore becomes 55 and then 110 on the bitmap. In
 * design mode both shapes are filled with the WindColour brush instead of the background brush.
 */
using System.Drawing;
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.View.Vessel.Screen
{
    public class MRUScreenObject : BaseEquipmentScreenObject
    {
        private const int SIZE_MULTIPLIER = 110;

        public MRUScreenObject(MRUViewObject viewObject) : base(viewObject)
        {
        }

        public override SizeF3D Size
        {
            get { return MultiplySize(ViewObject.Size, SIZE_MULTIPLIER); }
            protected set { /* ignored*/ }
        }

        /// <summary>
        /// The bitmap is drawn at twice Size, which is itself already scaled by SIZE_MULTIPLIER.
        /// </summary>
        protected override SizeF3D SizeOnBitmap
        {
            get { return MultiplySize(Size, 2); }
        }

        public override bool Selectable
        {
            get { return true; }
        }


        #region Drawing operations
        
        protected Brush BlueBrush
        {
            get { return UI.Drawing.CaldeviaBrushes.WindColour; }
        }

        protected override void DrawSideViewToBitmap(Graphics gSide, SizeF sideSize)
        {
            PointF o = new PointF(0, 0);
            Brush b = DesignMode ? BlueBrush : BackgroundBrush;
            
            // design time shows a "box" that expresses the actual size
            gSide.FillRectangle(b, o.X, o.Y, sideSize.Width, sideSize.Height);
            gSide.DrawRectangle(ForegroundPen, o.X, o.Y, sideSize.Width, sideSize.Height);

            if (DesignMode)
            {
                // The name is drawn below the rectangle, offset by a further 5% of its height, so
                // a 40-high side view puts the text at y = 42.
                gSide.DrawString(Name, UI.Drawing.CaldeviaFonts.SmallFont, TextBrush, 0, sideSize.Height + (sideSize.Height * 0.05f) ); 
            }
        }

        protected override void DrawTopViewToBitmap(Graphics gTop, SizeF topSize)
        {
            PointF o = new PointF(0, 0);
            Brush b = DesignMode ? BlueBrush : BackgroundBrush;

            // design time shows a sphere that expresses the actual size
            gTop.FillEllipse(b, o.X, o.Y, topSize.Width, topSize.Height);
            gTop.DrawEllipse(ForegroundPen, o.X, o.Y, topSize.Width, topSize.Height);
        }

        #endregion


        /// <summary>
        /// Works on the unscaled view object size. A non-NaN delta.X grows Length and Width
        /// together, keeping the top-view ellipse round, and delta.Z grows Height. A NaN component
        /// leaves its dimensions unchanged.
        /// </summary>
        public override void PerformSizing(PointF3D delta)
        {
            var size = ViewObject.Size;

            if (!float.IsNaN(delta.X))
            {
                size.Length += delta.X;
                size.Width += delta.X;
            }
            if (!float.IsNaN(delta.Z))
            {
                size.Height += delta.Z;
            }

            Size = size;
        }

        /// <summary>
        /// Scales all three dimensions by the same integer factor; NaN components stay NaN.
        /// </summary>
        private static SizeF3D MultiplySize(SizeF3D currentSize, int factor)
        {
            return new SizeF3D(currentSize.Length * factor, currentSize.Width * factor, currentSize.Height * factor);
        }
    }
}
