/*
 * Always drawn as a symbol: the base Paint runs first, then a solid disc of the symbol's radius is
 * filled over the centre, covering the middle of any lost-target X.
 */
using System.Drawing;

namespace Taltezo.UI.Drawing
{
    public class WellheadImoShape : ImoShape
    {

        public override bool UseIMO(SizeF outline_size)
        {
            return true;
        }

        public override void  Paint(Graphics g, PointF pt, bool updateSymbolArea, bool drawLostIndicator)
        {
            base.Paint(g, pt, updateSymbolArea, drawLostIndicator);
            RectangleF bounds = new RectangleF(pt.X - this.Radius, pt.Y - this.Radius, this.Radius * 2, this.Radius * 2);
            g.FillEllipse(CaldeviaBrushes.ControlText, bounds);
        }
    }
}
