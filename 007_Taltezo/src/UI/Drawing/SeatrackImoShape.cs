/*
 * Draws the base symbol with a cross through its centre, each arm 2*radius long. Headings are
 * ignored, so no heading line is drawn, and UseIMO always returns true.
 */
using System.Drawing;

namespace Taltezo.UI.Drawing
{
    public class SeatrackImoShape : ImoShape
    {
        public SeatrackImoShape()
        {
            this.IgnoreHeading = true;
        }

        public override bool UseIMO(SizeF outline_size)
        {
            return true;
        }

        public override void Paint(Graphics g, PointF pt, bool updateSymbolArea, bool drawLostIndicator)
        {
             base.Paint(g, pt, updateSymbolArea, drawLostIndicator);

            Pen pen = new Pen(CaldeviaColours.ControlText, 1.8f);

            g.DrawLine(pen, pt.X - this.Radius, pt.Y, pt.X + this.Radius, pt.Y);
            g.DrawLine(pen, pt.X, pt.Y - this.Radius, pt.X, pt.Y + this.Radius);

            pen.Dispose();
        }
    }
}
