/*
 * Draws up to four concentric alarm rings around a screen point, one for each positive radius of
 * the wrapped alarm circle; the blue ring also needs the static BlueRadiusActive switch on
 * AlarmCircle. The animation state decides which ring blinks: that colour's Off state hides its
 * ring, and its On state thickens the pen from 3 to 5. Rings are drawn in the order green, blue,
 * yellow, red, so later rings paint over earlier ones where they overlap.
 */
using Taltezo.HmiLib.Models.DataEntities;
using System.Drawing;
using System.Drawing.Drawing2D;
using Taltezo.UI.Drawing;


namespace Taltezo.MiroRo.Drawing
{
    public class GraphicsAlarmCircle
    {
        private AlarmCircle alarmcircle;

        #region Constructors

        public GraphicsAlarmCircle(AlarmCircle ac)
        {
            alarmcircle = ac;
        }

        #endregion

        public void Paint(LayerPaintContext context, PointF pt, AlarmCircleAnimationState state)
        {
            if (alarmcircle == null)
                return;

            float penSize = 3; // size of pen used in drawing circles

            if (alarmcircle.GreenRadius > 0)
            {
                // Example: in BlinkRedOn, green, blue and yellow use width 3 and red uses 5; in
                // BlinkRedOff red is skipped and the others draw at 3.
                penSize = (state == AlarmCircleAnimationState.BlinkGreenOn) ? 5 : 3;
                if (state != AlarmCircleAnimationState.BlinkGreenOff)
                {
                    PaintCircle(context, pt, CaldeviaColours.SafeBackground, alarmcircle.GreenRadius, penSize);
                }
            }

            if (AlarmCircle.BlueRadiusActive && alarmcircle.BlueRadius > 0)
            {
                penSize = (state == AlarmCircleAnimationState.BlinkBlueOn) ? 5 : 3;
                if (state != AlarmCircleAnimationState.BlinkBlueOff)
                {
                    PaintCircle(context, pt, CaldeviaColours.AttentionBackground, alarmcircle.BlueRadius, penSize);
                }
            }

            if (alarmcircle.YellowRadius > 0)
            {
                penSize = (state == AlarmCircleAnimationState.BlinkYellowOn) ? 5 : 3;
                if (state != AlarmCircleAnimationState.BlinkYellowOff)
                {
                    PaintCircle(context, pt, CaldeviaColours.CautionBackground, alarmcircle.YellowRadius, penSize);
                }
            }

            if (alarmcircle.RedRadius > 0)
            {
                penSize = ((state == AlarmCircleAnimationState.BlinkRedOn) ? 5 : 3);
                if (state != AlarmCircleAnimationState.BlinkRedOff)
                {
                    PaintCircle(context, pt, CaldeviaColours.UnsafeBackground, alarmcircle.RedRadius, penSize);
                }
            }
        }

        private void PaintCircle(LayerPaintContext context, PointF center, Color color, double radius, float penSize)
        {
            if (!(double.IsNaN(radius)) && radius > 0)
            {
                // The radius is scaled by each axis's pixel size and truncated to whole pixels,
                // e.g. radius 10 with pixel size 2.5 gives 25, so the ellipse box is 50 wide
                // around the centre.
                int xSize = (int)((radius) * context.PixelSizes.X);
                int ySize = (int)((radius) * context.PixelSizes.Y);
                if (center.X < -20000000 || center.Y < -20000000)
                    return;
                Pen pen = new Pen(color, penSize);
                RectangleF rect = new RectangleF(center.X - xSize, center.Y - ySize, xSize * 2, ySize * 2);

                // Draw the Circle
                context.Graphics.DrawEllipse(pen, rect);
                pen.Dispose();
            }
        }
    }
}
