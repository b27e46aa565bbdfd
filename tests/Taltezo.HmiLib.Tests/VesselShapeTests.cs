using System.Drawing;
using System.IO;
using System.Text;
using System.Linq;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Drawing;
using Xunit;

namespace Taltezo.HmiLib.Tests
{
    public class VesselShapeTests
    {
        [Fact]
        public void BasicShipIsOutlinedInItsScreenBoundsAndPaintedWithItsProximityZone()
        {
            BasicVesselShapeImplementation ship = (BasicVesselShapeImplementation)new BasicVesselShapeSpecification().CreateImplementation();
            ship.VesselWorldSize = new SizeF3D(100, 20, 10);
            ship.VesselScreenBounds = new BoxF(10, 20, 0, 200, 40, 20);
            ship.ProximityLimit = 8;

            PointF[] top = ship.Region(ViewMode.Top);
            Assert.True(top.Length >= 3);
            // The outline fills the 200 x 40 pixels the 100 x 20 m ship is given.
            Assert.InRange(top.Max(p => p.X) - top.Min(p => p.X), 198.0f, 202.0f);
            Assert.InRange(top.Max(p => p.Y) - top.Min(p => p.Y), 38.0f, 42.0f);

            using (Bitmap bitmap = new Bitmap(260, 100))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                ship.Paint(ViewMode.Top, g);
                // Along the middle line the hull is filled, and the proximity zone reaches about
                // 8 pixels beyond the 200 pixel hull.
                int middleY = (int)((top.Max(p => p.Y) - top.Min(p => p.Y)) / 2);
                int[] painted = Enumerable.Range(0, bitmap.Width).Where(x => bitmap.GetPixel(x, middleY).ToArgb() != Color.White.ToArgb()).ToArray();
                Assert.NotEmpty(painted);
                Assert.InRange(painted.Max() - painted.Min(), 204, 220);
            }
        }

        [Fact]
        public void TextOutlineGivesTheVesselItsSizeAndShape()
        {
            // A 50 x 10 x 5 m barge: a box seen from above, a raked bow seen from the side.
            string outline = "VSHAPE 1\n50 10 5\nTOP 4\n-25 -5\n25 -5\n25 5\n-25 5\n" +
                             "SIDE 4\n-25 0\n20 0\n25 -5\n-25 -5\nEND\n";
            MemorySource source = new MemorySource(new MemoryStream(Encoding.ASCII.GetBytes(outline)), false);
            IVesselShapeImplementation barge = new TextBasedVesselShapeSpecification(source).CreateImplementation();

            Assert.True(barge.DefinesVesselWorldSize);
            Assert.Equal(new SizeF3D(50, 10, 5), barge.VesselWorldSize);
            barge.VesselScreenBounds = new BoxF(0, 0, 0, 100, 20, 10);
            PointF[] top = barge.Region(ViewMode.Top);
            Assert.Equal(4, top.Length);
            Assert.Equal(100f, top.Max(p => p.X) - top.Min(p => p.X), 2);
            Assert.Equal(20f, top.Max(p => p.Y) - top.Min(p => p.Y), 2);
        }
    }
}
