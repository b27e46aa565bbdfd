/*
 * Draws a circle of radius 8 filled in the submerged colour, with an optional lost-target X, and
 * records its bounds and ellipse hit region.
 */
using System.Drawing;

namespace Taltezo.UI.Drawing
{
   public class TransponderImoShape : ImoShape
    {

        public TransponderImoShape()
        {
            this.Radius = 8f;
        }

        public override void  Paint(Graphics g, PointF pt, bool updateSymbolArea, bool drawLostIndicator)
        {
            RectangleF bounds = new RectangleF(pt.X - this.Radius, pt.Y - this.Radius, this.Radius * 2, this.Radius * 2);

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            Pen pen = new Pen(CaldeviaColours.ControlText, 1.8f);
            g.FillEllipse(CaldeviaBrushes.SubmergedColour, bounds);
            g.DrawEllipse(pen, bounds);

           // Rectangle.Round rounds each value, unlike the truncating casts in the base class; pt
           // (50.6,50.6) gives (43,43,16,16).
           this.ClientRectangle = Rectangle.Round(bounds);

            if (updateSymbolArea)
            {
                UpdateSymbolArea(bounds, true);
            }
            if (drawLostIndicator && this.TargetLost)
            {
                Pen delPen = new Pen(CaldeviaColours.AlarmColour, 3);
                // The X spans a square of side 3*radius, which is 24 at radius 8.
                RectangleF delBounds = new RectangleF(pt.X - this.Radius * 1.5f, pt.Y - this.Radius * 1.5f, this.Radius * 3, this.Radius * 3);
                g.DrawLine(delPen, delBounds.X, delBounds.Y, delBounds.X + delBounds.Width, delBounds.Y + delBounds.Height);
                g.DrawLine(delPen, delBounds.X + delBounds.Width, delBounds.Y, delBounds.X, delBounds.Y + delBounds.Height);
                delPen.Dispose();
            }
            pen.Dispose();
        }
    }
}
