/*
 * Draws a sensor as a cross through the origin with a smaller rectangle inset inside its area, in
 * both the top and side views, and writes its name in the side view; placement, size and selection
 * handling come from BaseConfigurationScreenObject.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Taltezo.HmiLib.ICD.Alarms;
using System.Windows.Forms;
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.View.MonitoringPoint.Screen
{
    public class SensorScreenObject : BaseConfigurationScreenObject, ISensorScreenObject
    {
        private static readonly Color FOREGROUND_COLOUR = Color.FromArgb(255, 153, 0);

        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="viewObject">The view object this screen object uses.</param>
        public SensorScreenObject(ISensorViewObject viewObject)
            :
            base(viewObject)
        {
            
        }

        protected override void DrawTopViewToBitmap(Graphics gTop, SizeF topSize)
        {
            Pen pen = new Pen(Taltezo.UI.Drawing.CaldeviaColours.GetColour(FOREGROUND_COLOUR));
            gTop.SmoothingMode = SmoothingMode.AntiAlias;
            gTop.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            RectangleF bounds = new RectangleF(-topSize.Width / 2f, -topSize.Height / 2f, topSize.Width, topSize.Height);
                
            RectangleF innerBounds = bounds;
            // The inset is 30% of the width on every side, so a 20x20 area gives an 8x8 inner
            // rectangle at (-4, -4); Rectangle.Round then snaps it to whole pixels.
            float borderSize = topSize.Width * 0.30f;
            innerBounds.Inflate(-borderSize , -borderSize);

            gTop.DrawRectangle(pen, Rectangle.Round(innerBounds));
            // The two lines cross at the origin, the centre of the bounds, and span the full width
            // and height.
            gTop.DrawLine(pen, bounds.Left, 0, bounds.Right, 0);
            gTop.DrawLine(pen, 0, bounds.Top, 0, bounds.Bottom);

            pen.Dispose();
        }

        protected override void DrawSideViewToBitmap(Graphics gSide, SizeF sideSize)
        {
            Pen pen = new Pen(Taltezo.UI.Drawing.CaldeviaColours.GetColour(FOREGROUND_COLOUR));
            gSide.SmoothingMode = SmoothingMode.AntiAlias;
            gSide.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            RectangleF bounds = new RectangleF(-sideSize.Width / 2f, -sideSize.Height / 2f, sideSize.Width, sideSize.Height);
            
            RectangleF innerBounds = bounds;
            // As in the top view, the inset is taken from the width for both axes.
            float borderSize = sideSize.Width * 0.30f;
            innerBounds.Inflate(-borderSize, -borderSize);

            gSide.DrawRectangle(pen, Rectangle.Round(innerBounds));
            gSide.DrawLine(pen, bounds.Left, 0, bounds.Right, 0);
            gSide.DrawLine(pen, 0, bounds.Top, 0, bounds.Bottom);

            // The name is written starting a quarter of the width right of and a quarter of the
            // height below the origin, inside the lower-right quarter.
            gSide.DrawString(Name, Taltezo.UI.Drawing.CaldeviaFonts.SmallFont, Brushes.Black, bounds.Width / 4f, bounds.Height / 4f);
            
            pen.Dispose();
        }
    }
}
