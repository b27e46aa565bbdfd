using System.Drawing;
using System.Drawing.Drawing2D;
using Taltezo.UI.Drawing;

namespace Taltezo.HmiLib.Views.Controls
{
    /// <summary>
    /// A four-pointed compass rose centred on Location, Size across; each point has a light and a
    /// dark half, and N, E, S and W may be written beyond the points.
    /// </summary>
    public class CompassRoseShape
    {
        public CompassRoseShape()
        {
            LightColour = CaldeviaColourTypes.Selected;
            DarkColour = CaldeviaColourTypes.Default;
        }

        public PointF Location { get; set; }

        public float Size { get; set; }

        public CaldeviaColourTypes LightColour { get; set; }

        public CaldeviaColourTypes DarkColour { get; set; }

        public bool ShowLabels { get; set; }

        public void DrawShape(Graphics g)
        {
            if (Size <= 0)
                return;

            float radius = Size / 2;
            float waist = radius * 0.2f;
            // Labels take the outer fifth of the radius when shown.
            float point = ShowLabels ? radius * 0.75f : radius;
            SmoothingMode smoothing = g.SmoothingMode;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (Brush light = new SolidBrush(CaldeviaColours.GetColour(LightColour)))
            using (Brush dark = new SolidBrush(CaldeviaColours.GetColour(DarkColour)))
            using (Pen outline = new Pen(CaldeviaColours.GetColour(DarkColour)))
            using (Font font = new Font(FontFamily.GenericSansSerif, System.Math.Max(1f, radius * 0.2f), GraphicsUnit.Pixel))
            using (StringFormat centred = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                string[] labels = { "N", "E", "S", "W" };
                for (int i = 0; i < 4; i++)
                {
                    // Unit vectors of the point (N, E, S, W on screen) and of its left side.
                    float dx = i == 1 ? 1 : i == 3 ? -1 : 0;
                    float dy = i == 0 ? -1 : i == 2 ? 1 : 0;
                    PointF tip = new PointF(Location.X + dx * point, Location.Y + dy * point);
                    PointF left = new PointF(Location.X + dy * waist, Location.Y - dx * waist);
                    PointF right = new PointF(Location.X - dy * waist, Location.Y + dx * waist);
                    g.FillPolygon(light, new[] { Location, left, tip });
                    g.FillPolygon(dark, new[] { Location, tip, right });
                    g.DrawPolygon(outline, new[] { left, tip, right, Location });
                    if (ShowLabels)
                        g.DrawString(labels[i], font, dark, new PointF(Location.X + dx * radius * 0.88f, Location.Y + dy * radius * 0.88f), centred);
                }
            }
            g.SmoothingMode = smoothing;
        }
    }
}
