/*
 * Draws a moon pool into the top and side bitmaps the base screen object asks for, using the
 * base's background brush and foreground pen. The top view is a filled, outlined rectangle crossed
 * by both diagonals. The side view is a filled rectangle with only its left and right edges drawn.
 */
using System.Drawing;

namespace Taltezo.HmiLib.VesselShape.View.Vessel.Screen
{
    /// <summary>
    /// Draws a moon pool: the opening seen from above with its diagonals, and the shaft through
    /// the hull seen from the side.
    /// </summary>
    public class MoonPoolScreenObject : BaseEquipmentScreenObject
    {
        public MoonPoolScreenObject(MoonPool viewObject) : base(viewObject)
        {
        }

        public override bool Selectable
        {
            get { return true; }
        }

        protected override void DrawTopViewToBitmap(Graphics gTop, SizeF topSize)
        {
            // Taking one off width and height keeps the right and bottom edges inside the bitmap;
            // a 40×20 bitmap gets an outline from 0 to 39 and 0 to 19.
            RectangleF outline = new RectangleF(0, 0, topSize.Width - 1, topSize.Height - 1);
            gTop.FillRectangle(base.BackgroundBrush, outline);
            gTop.DrawRectangle(base.ForegroundPen, outline.X, outline.Y, outline.Width, outline.Height);
            // The two diagonals run corner to corner of the same outline, forming the cross.
            gTop.DrawLine(base.ForegroundPen, outline.Left, outline.Top, outline.Right, outline.Bottom);
            gTop.DrawLine(base.ForegroundPen, outline.Left, outline.Bottom, outline.Right, outline.Top);
        }

        protected override void DrawSideViewToBitmap(Graphics gSide, SizeF sideSize)
        {
            RectangleF outline = new RectangleF(0, 0, sideSize.Width - 1, sideSize.Height - 1);
            gSide.FillRectangle(base.BackgroundBrush, outline);
            // Only the vertical walls are drawn, so top and bottom stay open like a shaft.
            gSide.DrawLine(base.ForegroundPen, outline.Left, outline.Top, outline.Left, outline.Bottom);
            gSide.DrawLine(base.ForegroundPen, outline.Right, outline.Top, outline.Right, outline.Bottom);
        }
    }
}
