using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using Taltezo.UI.Drawing;

namespace Taltezo.UI.Controls.Common
{
    /// <summary>
    /// Common methods available to all controls.
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// Draw a shaded rectangle.
        /// </summary>
        /// <param name="g">Graphics object to draw in.</param>
        /// <param name="r">Rectangle to draw.</param>
        /// <param name="offset">Width a of border to be shaded.</param>
        /// <param name="cornerRadius">Radius of rounded corners (if any).</param>
        public static void DrawRectangularShadow(Graphics g, RectangleF r, float offset, float cornerRadius)
        {
            GraphicsPath path = new GraphicsPath();

            // cornerRadius is passed as each arc's width and height, so it acts as the corner
            // diameter; a negative value returns before anything is drawn.
            if (cornerRadius > 0f)
            {
                // draw rounded corners
                path.AddArc(r.Left, r.Top, cornerRadius, cornerRadius, 180, 90);
                path.AddArc(r.Right - cornerRadius, r.Top, cornerRadius, cornerRadius, 270, 90);
                path.AddArc(r.Right - cornerRadius, r.Bottom - cornerRadius, cornerRadius, cornerRadius, 0, 90);
                path.AddArc(r.Left, r.Bottom - cornerRadius, cornerRadius, cornerRadius, 90, 90);
                path.CloseAllFigures();
            }
            else
                if (cornerRadius == 0f)
                {
                    // no rounded corners
                    path.AddRectangle(r);
                }
                else
                    // cornerRadius < 0, ignore
                    return;

            Matrix transformMatrix = new Matrix();
            transformMatrix.Translate(offset, offset);
            // Shifts the shadow right and down by offset relative to r.
            path.Transform(transformMatrix);

            ColorBlend cb = new ColorBlend(3);
            // Position 0 is the path boundary and 1 the centre point: nearly transparent
            // background at the edge, grey from 10% inward, black at the centre.
            cb.Positions = new float[] { 0, .1f, 1 };
            cb.Colors = new Color[] { 
                Color.FromArgb(16, CaldeviaColours.WindowBackground), 
                CaldeviaColours.GetColour(Color.FromArgb(95, 95, 95)), 
                CaldeviaColours.GetColour(Color.Black) };
            PathGradientBrush brush = new PathGradientBrush(path);
            brush.InterpolationColors = cb;
            // Taken from the untranslated r, half the short side in from the right end (wide) or
            // bottom end (tall). Example: r at origin, 100×20, gives (90, 10).
            if (r.Width >= r.Height)
                brush.CenterPoint = new PointF((r.Right - (r.Height / 2)), r.Top + (r.Height / 2));
            else
                brush.CenterPoint = new PointF((r.Right - (r.Width / 2)), r.Bottom - (r.Width / 2));

            g.FillPath(brush, path);
            path.Dispose();
            brush.Dispose();
            transformMatrix.Dispose();
        }

        /// <summary>
        /// Draw a circle with gradient.
        /// </summary>
        /// <param name="g">Graphics object to draw in.</param>
        /// <param name="r">Rectangle in which the circle represents its circumscribed circle.</param>
        /// <param name="offset">Width of gradiated border.</param>
        public static void DrawCircularShadow(Graphics g, RectangleF r, float offset)
        {
            DrawCircularShadow(g, r, CaldeviaColours.WindowBackground, offset);
        }

        /// <summary>
        /// Draw a circle with gradient.
        /// </summary>
        /// <param name="g">Graphics object to draw in.</param>
        /// <param name="r">Rectangle in which the circle represents its circumscribed circle.</param>
        /// <param name="baseColour">Colour of shaded border.</param>
        /// <param name="offset">Width of gradiated border.</param>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults")]
        public static void DrawCircularShadow(Graphics g, RectangleF r, Color baseColour, float offset)
        {
            GraphicsPath path = new GraphicsPath();
            //shrink rectangle to fit fully within boundaries:
            RectangleF tmp = r;
            // Net effect of these three steps: same top-left, size grown by offset. Example: r
            // (10,10,100,100) with offset 8 gives (10,10,108,108).
            tmp.Inflate(offset / 2, offset / 2);
            tmp.Offset(-offset / 2, -offset / 2);
            //move rectangle to leave room for gradient:
            tmp.Offset(offset, offset);
            path.AddEllipse(tmp);

            ColorBlend cb = new ColorBlend(3);
            cb.Positions = new float[] { 0, .07f, 1 };
            cb.Colors = new Color[] { 
                Color.FromArgb(16, baseColour),
                CaldeviaColours.GetColour(Color.FromArgb(95, 95, 95)), 
                CaldeviaColours.GetColour(Color.Black) };
            PathGradientBrush brush = new PathGradientBrush(path);
            brush.InterpolationColors = cb;
            // Width is fixed at 40 whatever offset is; only a 40 px band centred on the outline is
            // painted, half of it outside tmp.
            Pen pen = new Pen(brush, 40f);
            g.DrawEllipse(pen, tmp);

            path.Dispose();
            pen.Dispose();
            brush.Dispose();
        }

        /// <summary>
        /// Draw a ring divided into equally sized parts, alternatively using color1 and color2.
        /// </summary>
        /// <param name="g">Graphics object to draw in.</param>
        /// <param name="r">Rectangle in which the circle represents its circumscribed circle.</param>
        /// <param name="numSectors">Number of sectors to divide ring in.</param>
        /// <param name="width">Width of ring.</param>
        /// <param name="color1">One of two colours to used to colour the sectors.</param>
        /// <param name="color2">One of two colours to used to colour the sectors.</param>
        /// <param name="centerColor">Colour of center circle.</param>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults")]
        public static void DrawAngleIndicators(Graphics g, RectangleF r, int numSectors, float width, Color color1, Color color2, Color centerColor)
        {
            float diameter = 0.0f;

            // Validate input:
            if (r.Width != r.Height)
                return;
            else
                diameter = r.Width;
            // Odd counts draw nothing; an even count keeps the first and last sectors in different
            // colours at the 0/360 seam.
            if (numSectors / 2 != numSectors / 2.0)
                return;
            // Width equal to the diameter skips the inner circle and leaves the whole pie showing.
            if (width < 0 || width > diameter)
                return;

            // Draw sectors:
            float angle = 360f / numSectors;
            bool useColor1 = true;
            SolidBrush brush1 = new SolidBrush(color1);
            SolidBrush brush2 = new SolidBrush(color2);
            // Example: 12 sectors give 30° each, alternating from color1 at 0°, measured clockwise
            // from the positive x-axis.
            for (float angleStart = 0; angleStart < 360; angleStart += angle)
            {
                if (useColor1)
                {
                    g.FillPie(brush1, r.Left, r.Top, r.Width, r.Height, angleStart, angle);
                    useColor1 = false;
                }
                else
                {
                    g.FillPie(brush2, r.Left, r.Top, r.Width, r.Height, angleStart, angle);
                    useColor1 = true;
                }
            }
            brush1.Dispose();
            brush2.Dispose();

            // Draw sectors dividers:
            for (float angleStart = 0; angleStart < 360; angleStart += angle)
                g.DrawPie(CaldeviaPens.DarkDarkLine, r, angleStart, angle);

            // Draw inner circle:
            if (width < diameter)
            {
                // Painted after the dividers so the centre covers their inner ends; the outline is
                // then drawn on top.
                SolidBrush centerBrush = new SolidBrush(centerColor);
                g.FillEllipse(centerBrush, r.X + width, r.Y + width, r.Width - 2 * width, r.Height - 2 * width);
                centerBrush.Dispose();
                g.DrawEllipse(CaldeviaPens.DarkDarkLine, r.X + width, r.Y + width, r.Width - 2 * width, r.Height - 2 * width);
            }
        }

        /// <summary>
        /// Adjust the shade of the color passed as input. Value between -255 and 255. Use
        /// negative values to make the color darker and positive values to brighten it.
        /// </summary>
        /// <param name="color">Color to Adjust.</param>
        /// <param name="factor">Factor for adjust of color.</param>
        /// <returns>Adjusted color.</returns>
        public static Color AdjustColor(Color color, int factor)
        {
            if (factor < 0)
            {
                // Darkening pulls each channel toward 0 in proportion to its value: R 200 with −51
                // gives 200 − 40 = 160, and −255 gives 0. Alpha is kept.
                int r = color.R + (int)Math.Round(factor * (color.R / 255.0));
                int g = color.G + (int)Math.Round(factor * (color.G / 255.0));
                int b = color.B + (int)Math.Round(factor * (color.B / 255.0));
                color = Color.FromArgb(color.A, r, g, b);
            }
            else 
            {
                // Brightening pushes each channel toward 255 in proportion to its headroom: R 200
                // with 51 gives 211, and 255 gives 255. Factor 0 returns the same channels. Beyond
                // ±255 a channel can leave 0–255, and Color.FromArgb throws ArgumentException.
                int r = color.R + (int)Math.Round(factor * ((255 - color.R) / 255.0));
                int g = color.G + (int)Math.Round(factor * ((255 - color.G) / 255.0));
                int b = color.B + (int)Math.Round(factor * ((255 - color.B) / 255.0));
                color = Color.FromArgb(color.A, r, g, b);
            }
            return color;
        }
    }
}
