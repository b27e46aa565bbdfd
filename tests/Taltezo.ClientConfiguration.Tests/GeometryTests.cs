using Taltezo.HmiLib.VesselShape.Common;
using Xunit;

namespace Taltezo.ClientConfiguration.Tests
{
    /// <summary>
    /// The conversions the vessel and monitoring point controllers hand their views: a location and size in metres
    /// on the vessel to pixels on the drawn vessel, and back.
    /// </summary>
    public class GeometryTests
    {
        [Fact]
        public void MetresGoToPixelsOnTheDrawnVesselScaleAndComeBackWithNegativeAxesFlipped()
        {
            SizeF3D vessel = new SizeF3D(100f, 20f, 10f);          // metres
            SizeF3D drawn = new SizeF3D(400f, 80f, 40f);           // pixels: 4 px a metre
            PointF3D screenReference = new PointF3D(50f, 40f, 20f);
            RefPointOrientation orientation = new RefPointOrientation(AxisOrientation.Postive, AxisOrientation.Negative, AxisOrientation.Postive);
            PointF3D location = new PointF3D(10f, 5f, -2f);

            PointF3D pixels = ConfigurationCalculation.VesselToScreen(screenReference, orientation, location, vessel, drawn);
            Assert.Equal(90f, pixels.X, 3);   // 50 + 10 m * 4
            Assert.Equal(20f, pixels.Y, 3);   // 40 - 5 m * 4: the Y axis points the other way
            Assert.Equal(12f, pixels.Z, 3);   // 20 - 2 m * 4

            PointF3D back = ConfigurationCalculation.ScreenToVessel(screenReference, orientation, pixels, vessel, drawn);
            Assert.Equal(location.X, back.X, 3);
            Assert.Equal(location.Y, back.Y, 3);
            Assert.Equal(location.Z, back.Z, 3);

            SizeF3D size = ConfigurationCalculation.VesselToScreen(new SizeF3D(2f, 1f, 0.5f), vessel, drawn);
            Assert.Equal(8f, size.Length, 3);
            Assert.Equal(4f, size.Width, 3);
            Assert.Equal(2f, size.Height, 3);
            SizeF3D sizeBack = ConfigurationCalculation.ScreenToVessel(size, vessel, drawn);
            Assert.Equal(2f, sizeBack.Length, 3);
            Assert.Equal(1f, sizeBack.Width, 3);
            Assert.Equal(0.5f, sizeBack.Height, 3);
        }
    }
}
