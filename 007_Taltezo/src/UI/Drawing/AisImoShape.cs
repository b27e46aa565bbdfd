/*
 * Draws a target as a triangle, 14 wide and 24 tall, centred on the point and turned to the
 * heading, with speed, selection and lost-target marks. With no heading, the triangle turns to the
 * course, or points up if that is unknown too, and no heading line is drawn.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Taltezo.UI.Drawing
{
    public class AisImoShape : ImoShape
    {

        private const int SymbolHalfHeight = 12;
        private const int SymbolHalfWidth = 7;

        public override void Paint(Graphics g, PointF pt, bool updateSymbolArea, bool drawLostIndicator)
        {
            PointF[] pts = new PointF[3];
            pts[0] = new PointF(pt.X, pt.Y-SymbolHalfHeight);

            pts[1] = new PointF(pt.X + SymbolHalfWidth, pt.Y + SymbolHalfHeight);
            pts[2] = new PointF(pt.X - SymbolHalfWidth, pt.Y + SymbolHalfHeight);

            Boolean drawCOG = true;
            if (Single.IsNaN(this.Heading))
            {
                // With no heading, the course (or 0) stands in for Heading while this paint runs.
                // Heading is set back to unknown once the symbol is drawn.
                this.Heading = Single.IsNaN(this.SpeedVectorAngle) ? 0 : this.SpeedVectorAngle;
                drawCOG = false;
            }

            Matrix m = new Matrix();
            m.RotateAt((float)Taltezo.Services.Conversion.Units.RadToDeg(this.Heading), pt);

            // Rotates the corners in place, so the fill, the outline and the hit path all use the
            // turned triangle.
            m.TransformPoints(pts);

            if (drawCOG)
            {
                PaintHeadingIndicator(g, pt, true);
            }

            PaintSpeedIndicator(g, pt);
            PointF[] tria = pts;

            g.FillPolygon(CaldeviaBrushes.LightBackground, tria);
            g.DrawPolygon(CaldeviaPens.ControlText, tria);

            if (this.Selected)
            {
                PaintSelectedIndicator(g, pt);
            }
            
            if (drawLostIndicator && this.TargetLost)
            {
                PaintLostTarget(g, pt);
            }

            if (!drawCOG)
            {
                this.Heading = Single.NaN;
            }

            m.Dispose();

            byte[] pointTypes = new byte[tria.Length];
            for (int i = 0; i < pointTypes.Length; i++)
            {
                pointTypes[i] = (byte)PathPointType.Line;
            }

            // This fixed 30 by 30 square replaces the larger square that PaintSelectedIndicator
            // stored above.
            this.ClientRectangle = new Rectangle((int)pt.X - 15, (int)pt.Y - 15, 30, 30);

            // When this is false and the shape is selected, the hit region stays the selection
            // square.
            if (updateSymbolArea)
            {
                UpdateSymbolArea(new GraphicsPath(tria,pointTypes));
            }
        }

        private void PaintLostTarget(Graphics g, PointF pt)
        {
            Pen delPen = new Pen(CaldeviaColours.ControlText, 2);

            // Draws one 35-unit line through the point at Heading plus 120 degrees. With heading
            // 0, dx is 15.16 and dy is -8.75, so the ends are (pt.X-15.16, pt.Y-8.75) and
            // (pt.X+15.16, pt.Y+8.75).
            float dx = (float)((double)17.5 * Math.Sin(this.Heading + Services.Conversion.Units.DegToRad(120)));
            float dy = (float)((double)17.5 * Math.Cos(this.Heading + Services.Conversion.Units.DegToRad(120)));
            g.DrawLine(delPen, new PointF(pt.X - dx, pt.Y + dy), new PointF(pt.X + dx, pt.Y - dy));
            delPen.Dispose();
        }
    }
}
