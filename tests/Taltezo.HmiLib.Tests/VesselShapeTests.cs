using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Linq;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Drawing;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.HmiLib.VesselShape.View.MonitoringPoint;
using Taltezo.HmiLib.VesselShape.View.MonitoringPoint.Screen;
using Taltezo.Services.Sensors;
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

        [Fact]
        public void EquipmentSortsByViewDepthWhenSomeHasNoDepth()
        {
            // 20 points at depth 1 or 2, every third with no depth (NaN), sorted as the editors
            // sort equipment before drawing it: nearest first, those without depth last.
            float[] expected = Enumerable.Repeat(2f, 6).Concat(Enumerable.Repeat(1f, 7)).Concat(Enumerable.Repeat(float.NaN, 7)).ToArray();
            foreach (IVesselProjection projection in new IVesselProjection[] { new VesselTopProjection(), new VesselSideProjection() })
            {
                List<PointF3D> points = Enumerable.Range(0, 20).Select(i => i % 3 == 0 ? new PointF3D(i, float.NaN, float.NaN) : new PointF3D(i, i % 3, i % 3)).ToList();
                points.Sort(projection.ViewDepthComparer);
                Assert.Equal(expected, points.Select(p => projection is VesselTopProjection ? p.Z : p.Y).ToArray());
            }
        }

        [Fact]
        public void SensorMovesByTheDeltaWhenTheHostSetsNoPixelConversion()
        {
            // Without conversions pixels and metres are the same: a sensor at (10, 4, 2) moved 5 along x.
            SensorViewObject sensor = new SensorViewObject(1, SensorType.Mru, IMUType.MRU_5, "MRU 1", "MRU1") { Location = new PointF3D(10, 4, 2) };
            SensorScreenObject screenObject = new SensorScreenObject(sensor);
            screenObject.PerformMove(new PointF3D(5, float.NaN, float.NaN));
            Assert.Equal(new PointF3D(15, 4, 2), sensor.Location);
        }

        [Fact]
        public void SizingHandlesAreGrabbedWhereTheyAreDrawn()
        {
            // A 40 x 20 x 10 pixel box around (100, 50, 30). Draw centres the handles on the
            // corners of the outline grown by the 3 pixel margin: x 77 and 123, y 37 and 63, z 22 and 38.
            SelectionBox box = new SelectionBox(null, new PointF3D(100, 50, 30), new SizeF3D(40, 20, 10));
            box.SupportsSizing = true;
            SelectionBoxActions entered = SelectionBoxActions.None;
            box.SelectionHandleEnter += (sender, e) => entered = e.Action;
            var handles = new Dictionary<SelectionBoxActions, PointF3D>
            {
                { SelectionBoxActions.SizeTopLeft, new PointF3D(77, 37, 0) },
                { SelectionBoxActions.SizeTopRight, new PointF3D(123, 37, 0) },
                { SelectionBoxActions.SizeLowerLeft, new PointF3D(77, 63, 0) },
                { SelectionBoxActions.SizeLowerRight, new PointF3D(123, float.NaN, 38) },
            };
            foreach (var handle in handles)
            {
                entered = SelectionBoxActions.None;
                box.MouseOver(handle.Value);
                Assert.Equal(handle.Key, entered);
            }
        }
    }
}
