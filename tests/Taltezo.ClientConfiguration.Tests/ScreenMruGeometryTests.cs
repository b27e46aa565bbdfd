/*
 * Tests the MRU geometry page on the configuration file under stubs/NavEngine, with the model
 * built for TaltezoProduct.Unknown and the controller's Product set to Seapath330. The six text
 * boxes are private fields, read by reflection. Values go in through ScreenStore.TypeInto, and the
 * controller's rejection is read as the error text on the box. Accepted values are stored as
 * space-separated Location and MountingAngles strings. A rejected location leaves the stored
 * Location exactly as the file had it.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Taltezo.ClientConfiguration.Windowed.Controller;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation;
using Taltezo.Services.Utils;
using Xunit;

namespace Taltezo.ClientConfiguration.Tests
{
    /// <summary>
    /// The MRU geometry page of 004's page tree (Sensors.MRU.Geometry) over the NavEngine stand-in's store, for a
    /// product with an MRU (the stand-in's own, DPS232, has none): it shows the stored location and mounting
    /// angles, stores what is typed on Apply, and marks a location or angle its controller rejects.
    /// </summary>
    [Collection("Configlib")]
    public class ScreenMruGeometryTests
    {
        /// <summary>The NavEngine stand-in's store (stubs/NavEngine/configuration.xml), whose MRU stands at 38.0 0.0 1.5.</summary>
        private static ScreenStore StandIn()
        {
            // Finds the file by the same upward search as the monitoring point tests and wraps its
            // top-level contexts in a new store.
            DirectoryInfo folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(folder.FullName, "stubs", "NavEngine", "configuration.xml")))
                folder = folder.Parent;
            return new ScreenStore(string.Concat(XDocument.Load(Path.Combine(folder.FullName, "stubs", "NavEngine", "configuration.xml")).Root.Elements()));
        }

        /// <summary>
        /// Show&lt;T&gt; hands the shown view back typed. The controller comes out through the out
        /// parameter so that the test can save through it.
        /// </summary>
        private static MRUGeometryView Show(ScreenStore store, out MRUGeometryController controller)
        {
            MRUGeometryView view = new MRUGeometryView();
            controller = new MRUGeometryController(view, new MRUGeometryModel(TaltezoProduct.Unknown));
            controller.Product = TaltezoProduct.Seapath330;
            return store.Show<MRUGeometryView>(controller);
        }

        /// <summary>
        /// Reads the text of the six boxes in the order X, Y, Z, roll, pitch, yaw, the order the
        /// expected arrays use.
        /// </summary>
        private static string[] Boxes(MRUGeometryView view)
        {
            return new[] { "mruPosX", "mruPosY", "mruPosZ", "mountAngRoll", "mountAngPitch", "mountAngYaw" }
                .Select(box => ((System.Windows.Forms.Control)typeof(MRUGeometryView).GetField(box, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(view)).Text).ToArray();
        }

        [Fact]
        public void TheStoredLocationAndMountingAnglesAreShownAndWhatIsTypedIsStored()
        {
            using (ScreenStore store = StandIn())
            {
                MRUGeometryController controller;
                MRUGeometryView view = Show(store, out controller);
                // The file's "38.0 0.0 1.5" is shown with three decimals in each box.
                Assert.Equal(new[] { "38.000", "0.000", "1.500", "0.000", "0.000", "0.000" }, Boxes(view));

                ScreenStore.TypeInto(view, "mruPosX", "40.25");
                ScreenStore.TypeInto(view, "mountAngRoll", "2.5");
                Assert.True(store.Save(controller));
                // Only X changed. The saved Location is rewritten with three decimals, unlike the
                // file's one-decimal text.
                Assert.Equal("40.250 0.000 1.500", store.Stored("Sensors:MRU:Geometry", "Location"));
                // The angles are parsed and compared as numbers, so their stored decimal format is
                // not fixed by this test.
                Assert.Equal(new[] { 2.5, 0.0, 0.0 }, store.Stored("Sensors:MRU:Geometry", "MountingAngles").Split(' ').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray());
            }
        }

        /// <summary>
        /// Each value lies just past an axis limit: 500.5 for X, 200.5 for Y, 100.5 for Z. Save
        /// still returns true, and the Location keeps the file's one-decimal text, so no new
        /// location was written.
        /// </summary>
        [Theory]
        [InlineData("mruPosX", "500.5", "X coordinate out of range.")]
        [InlineData("mruPosY", "200.5", "Y coordinate out of range.")]
        [InlineData("mruPosZ", "100.5", "Z coordinate out of range.")]
        public void ALocationBeyondTheAxisRangeIsMarkedAndNotStored(string box, string text, string error)
        {
            using (ScreenStore store = StandIn())
            {
                MRUGeometryController controller;
                MRUGeometryView view = Show(store, out controller);

                ScreenStore.TypeInto(view, box, text);
                Assert.Equal(error, ScreenStore.ErrorOf(view, box));
                Assert.True(store.Save(controller));
                Assert.Equal("38.0 0.0 1.5", store.Stored("Sensors:MRU:Geometry", "Location"));
            }
        }

        /// <summary>
        /// The message for 150.5 concerns the arm length, not the X range that 500.5 breaks.
        /// </summary>
        [Fact]
        public void AnArmOfMoreThan150FromTheNavigationReferencePointIsMarked()
        {
            using (ScreenStore store = StandIn())
            {
                MRUGeometryController controller;
                MRUGeometryView view = Show(store, out controller);

                ScreenStore.TypeInto(view, "mruPosX", "150.5");
                Assert.Equal("Arm from NRP to MRU cannot exceed 150.0m", ScreenStore.ErrorOf(view, "mruPosX"));
            }
        }

        /// <summary>
        /// A yaw of 30 is 30 degrees from the base mounting, past the ±20 allowed.
        /// </summary>
        [Fact]
        public void AMountingAngleMoreThan20DegreesFromItsBaseMountingIsMarked()
        {
            using (ScreenStore store = StandIn())
            {
                MRUGeometryController controller;
                MRUGeometryView view = Show(store, out controller);

                ScreenStore.TypeInto(view, "mountAngYaw", "30");
                Assert.Equal("Angle shouldn't exceed +-20 degrees compared to base mounting", ScreenStore.ErrorOf(view, "mountAngYaw"));
            }
        }

        /// <summary>
        /// A yaw of 180.5 gets the [-180, 180] message rather than the ±20 one.
        /// </summary>
        [Fact]
        public void AMountingAngleBeyond180DegreesIsMarked()
        {
            using (ScreenStore store = StandIn())
            {
                MRUGeometryController controller;
                MRUGeometryView view = Show(store, out controller);

                ScreenStore.TypeInto(view, "mountAngYaw", "180.5");
                Assert.Equal("Angle should be in the range [-180, 180]", ScreenStore.ErrorOf(view, "mountAngYaw"));
            }
        }
    }
}
