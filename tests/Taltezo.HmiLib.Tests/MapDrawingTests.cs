using System.Drawing;
using Taltezo.HmiLib.Models.DataEntities;
using Taltezo.MiroRo.Drawing;
using Taltezo.Services.Conversion;
using Taltezo.Services.GeoLib;
using Taltezo.UI.Drawing;
using Xunit;

namespace Taltezo.HmiLib.Tests
{
    /// <summary>Alarm circles and monitoring points painted on a map layer (a bitmap).</summary>
    public class MapDrawingTests
    {
        private static readonly Geog Here = new Geog(1.0, 0.1, 0.0);

        private static bool Is(Bitmap bmp, int x, int y, Color colour)
        {
            return bmp.GetPixel(x, y).ToArgb() == colour.ToArgb();
        }

        [Fact]
        public void AlarmCircleRingsAreScaledToTheMapAndTheBlinkingOneGoesOff()
        {
            var circle = new GraphicsAlarmCircle(new AlarmCircle { GreenRadius = 200, RedRadius = 100 });
            using (var bmp = new Bitmap(200, 200))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // Here is drawn at (100, 100) at 0.2 px a metre, so the 200 m ring lies at x = 140
                // and the 100 m ring at y = 80.
                var context = new LayerPaintContext(g, Here, new PointF(100, 100), new PointF(0.2f, 0.2f));
                PointF at = context.PositionToPoint(Here);
                g.Clear(Color.White);
                circle.Paint(context, at, AlarmCircleAnimationState.BlinkNone);
                Assert.True(Is(bmp, 140, 100, CaldeviaColours.SafeBackground));     // 200 m at 0.2 px/m
                Assert.True(Is(bmp, 100, 80, CaldeviaColours.UnsafeBackground));    // 100 m
                // The centre stays white: the circles are drawn as rings, not filled discs.
                Assert.True(Is(bmp, 100, 100, Color.White));

                g.Clear(Color.White);
                // With the red ring blinked off, only the green ring is drawn.
                circle.Paint(context, at, AlarmCircleAnimationState.BlinkRedOff);
                Assert.True(Is(bmp, 140, 100, CaldeviaColours.SafeBackground));
                Assert.True(Is(bmp, 100, 80, Color.White));
            }
        }

        [Fact]
        public void MonitoringPointIsPaintedWithItsLabelAndHitWhereItWasPainted()
        {
            using (var point = new GraphicsMonitoringPoint(new MonitoringPoint(MonitoringPointID.Antenna, "GNSS 1", new Cart(0, 0, 0))))
            using (var bmp = new Bitmap(200, 200))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                // One pixel a metre.
                var context = new LayerPaintContext(g, Here, new PointF(100, 100), new PointF(1, 1));
                // Painted at (100, 50), not at the context centre; hit tests follow where it was
                // painted.
                point.Paint(context, new PointF(100, 50), false, true, 0.0);
                Assert.True(point.PointInsideRegion(new Point(102, 52)));
                Assert.False(point.PointInsideRegion(new Point(100, 100)));
                Assert.True(Is(bmp, 103, 50, CaldeviaColours.GetColour(CaldeviaColourTypes.DarkDarkLine)));
                Assert.False(Is(bmp, 75, 72, Color.White));                         // label below left at heading 0
                // The matching spot to the right stays blank.
                Assert.True(Is(bmp, 125, 72, Color.White));
            }
        }
    }
}
