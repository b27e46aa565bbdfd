/*
 * Draws a target that, with an unknown heading, falls back to the inherited transponder circle at
 * radius 8. With a heading, it draws a five-sided outline at radius 5, turned to the heading and
 * filled in the submerged colour, with an optional lost-target X. Its client rectangle is the
 * bounding box of the rotated corners, and its hit region is the polygon path.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
namespace Taltezo.UI.Drawing
{
    public class RovImoShape : TransponderImoShape
    {
        public RovImoShape()
        {
            this.Radius = 5f;
        }

        public override void Paint(Graphics g, PointF pt, bool updateSymbolArea, bool drawLostIndicator)
        {
            // The radius is 8 only while the heading is unknown; a paint with a known heading
            // sets it back to 5.
            if (Double.IsNaN(this.Heading))
            {
                //no heading then draw like transponder
                this.Radius = 8f;
                base.Paint(g, pt, updateSymbolArea, drawLostIndicator);
                return;
            }
            this.Radius = 5f;

            // At radius 5 the corners are (x-5,y-6.25), (x,y-10), (x+5,y-6.25), (x+5,y+10) and
            // (x-5,y+10): a 10 by 20 shape, pointed end up before rotation.
            float sizeY = this.Radius * 2f;

            PointF[] pts = new PointF[5];
            pts[0] = new PointF(pt.X - this.Radius, pt.Y - (sizeY - this.Radius * 0.75f));
            pts[1] = new PointF(pt.X, pt.Y - this.Radius * 2);
            pts[2] = new PointF(pt.X + this.Radius, pt.Y - (sizeY - this.Radius * 0.75f));
            pts[3] = new PointF(pt.X + this.Radius, pt.Y + sizeY);
            pts[4] = new PointF(pt.X - this.Radius, pt.Y + sizeY);

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            using (GraphicsPath path = new GraphicsPath())
            using (Matrix m = new Matrix())
            {
                m.RotateAt(System.Convert.ToSingle(Services.Conversion.Units.RadToDeg(this.Heading)), pt);
                m.TransformPoints(pts);

                path.AddPolygon(pts);

                using (Pen pen = new Pen(CaldeviaColours.ControlText, 1.8f))
                {
                    g.FillPath(CaldeviaBrushes.SubmergedColour, path);
                    g.DrawPath(pen, path);

                    // Uses the rotated corners, so the rectangle follows the turned shape.
                    this.UpdateClientRectangle(pts);

                    if (updateSymbolArea)
                    {
                        // The region is built from the path here, inside the using block, before
                        // the path is disposed.
                        UpdateSymbolArea(path);
                    }
                    if (drawLostIndicator && this.TargetLost)
                    {
                        Pen delPen = new Pen(CaldeviaColours.AlarmColour, 3);
                        // The X spans a square of side 5*radius, which is 25 at radius 5.
                        RectangleF delBounds = new RectangleF(pt.X - this.Radius * 2.5f, pt.Y - this.Radius * 2.5f, this.Radius * 5, this.Radius * 5);
                        g.DrawLine(delPen, delBounds.X, delBounds.Y, delBounds.X + delBounds.Width, delBounds.Y + delBounds.Height);
                        g.DrawLine(delPen, delBounds.X + delBounds.Width, delBounds.Y, delBounds.X, delBounds.Y + delBounds.Height);
                        delPen.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Truncates each coordinate with (int) before the min/max test. With heading 0 and pt
        /// (100,100), the result is (95,90,10,20).
        /// </summary>
        private void UpdateClientRectangle(PointF[] pts)
        {
            int minX = int.MaxValue;
            int minY = int.MaxValue;
            int maxX = int.MinValue;
            int maxY = int.MinValue;

            foreach (var pt1 in pts)
            {
                if (minX > (int)pt1.X)
                {
                    minX = (int)pt1.X;
                }
                if (maxX < (int)pt1.X)
                {
                    maxX = (int)pt1.X;
                }

                if (minY > (int)pt1.Y)
                {
                    minY = (int)pt1.Y;
                }
                if (maxY < (int)pt1.Y)
                {
                    maxY = (int)pt1.Y;
                }
            }
            this.ClientRectangle = new Rectangle(minX, minY, maxX - minX, maxY - minY);
        }
    }
}
