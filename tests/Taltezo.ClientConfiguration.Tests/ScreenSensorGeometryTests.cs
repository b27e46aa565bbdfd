/*
 * Checks the sensors geometry model and page: which stored sensors become editor items, how a drag
 * in the top view reaches the Motion1 location on Save, and that a refused write makes SaveSensors
 * report false. The first test builds containers in memory and wraps the motion sensor in
 * LocationNotWritten. The second test runs the full page in a sized Form over a ScreenStore and
 * drives it with protected mouse handlers. Locations are stored as three space-separated numbers,
 * read back with the invariant culture.
 */
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.VesselConfiguration.View;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Utils;
using Xunit;

namespace Taltezo.ClientConfiguration.Tests
{
    /// <summary>
    /// The sensors page of 004's page tree (Vessel.SensorGeometry on the Sensors context) over a store laid out
    /// like the NavEngine stand-in's: it draws the motion sensors stored there (the GNSS antenna and the MRU have
    /// pages of their own), and a motion sensor dragged in the editor is stored at its new location on Apply.
    /// </summary>
    [Collection("Configlib")]
    public class ScreenSensorGeometryTests
    {
        /// <summary>
        /// GNSS, MRU and Interrogators sit under Sensors next to Motion1, yet the model is expected
        /// to list only Motion1, stored at (20, 2, 0.5).
        /// </summary>
        private const string Store =
            "<context name=\"Vessel\"><context name=\"Geometry\"><param name=\"LOA\" value=\"78.5\"/><param name=\"Beam\" value=\"17.2\"/>" +
            "<param name=\"Height\" value=\"14.0\"/><param name=\"Shape\" value=\"Ship\"/><param name=\"ShapeFormat\" value=\"Basic\"/>" +
            "<param name=\"NavRef\" value=\"0.0 0.0 0.0\"/></context><context name=\"Equipment\"/></context>" +
            "<context name=\"Sensors\"><context name=\"GNSS\"><context name=\"Geometry\"><param name=\"Location\" value=\"55.0 1.0 -24.0\"/></context></context>" +
            "<context name=\"MRU\"><context name=\"Geometry\"><param name=\"Location\" value=\"38.0 0.0 1.5\"/><param name=\"MountingAngles\" value=\"0 0 0\"/></context></context>" +
            "<context name=\"Motion1\"><param name=\"Enable\" value=\"1\"/><param name=\"Name\" value=\"MRU 1\"/><param name=\"Description\" value=\"MRU 1\"/>" +
            "<param name=\"Location\" value=\"20.0 2.0 0.5\"/></context>" +
            "<context name=\"Interrogators\"><context name=\"Interrogator1\"><param name=\"Location\" value=\"30.0 0.0 6.0\"/></context></context></context>" +
            "<context name=\"MonitoringPoints\"/>";

        /// <summary>
        /// Raises a protected mouse handler by name with one click at (x, y), as if the mouse had
        /// done it.
        /// </summary>
        private static void Mouse(Control control, string handler, int x, int y, MouseButtons button)
        {
            typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(control, new object[] { new MouseEventArgs(button, 1, x, y, 0) });
        }

        /// <summary>A sensor's container that takes every write but the location's.</summary>
        private sealed class LocationNotWritten : ConfigurationStorageContainer, IStorageContainer
        {
            /// <summary>
            /// Passes the identifier to the base container; only writes made through
            /// IStorageContainer are filtered.
            /// </summary>
            public LocationNotWritten(string identifier) : base(identifier) { }

            /// <summary>
            /// Listing IStorageContainer again on this class makes this explicit implementation the
            /// one used for calls through the interface. The &amp;&amp; stops at "Location" and
            /// returns false without writing, while every other name goes on to the base SetString.
            /// </summary>
            bool IStorageContainer.SetString(string identifier, string value)
            {
                return identifier != "Location" && SetString(identifier, value);
            }
        }

        [Fact]
        public void AMotionSensorWhoseLocationIsNotWrittenIsNotSaved()
        {
            // The containers are built in memory with no store, and the location is written in the
            // three-decimal form the test expects to read back.
            ConfigurationStorageContainer sensors = new ConfigurationStorageContainer("Sensors");
            LocationNotWritten motion = new LocationNotWritten("Motion1");
            motion.AddParameter(new ConfigurationParameter("Name", "MRU 1"));
            motion.AddParameter(new ConfigurationParameter("Description", "MRU 1"));
            motion.AddParameter(new ConfigurationParameter("Location", "20.000 2.000 0.500"));
            sensors.AddChildContainer(motion);
            SensorsGeometryModel model = new SensorsGeometryModel(TaltezoProduct.DPS232);
            Assert.True(model.LoadSensors(sensors, null));

            // Sensor 1 is moved from X 20 to X 10 with its name kept, so only Location differs on
            // save.
            Assert.True(model.UpdateSensor(1, new PointF3D(10f, 2f, 0.5f), "MRU 1"));     // moved, name kept
            // The refused Location write makes SaveSensors return false, and the container keeps
            // its original text.
            Assert.False(model.SaveSensors(sensors, null));
            Assert.Equal("20.000 2.000 0.500", motion.GetString("Location"));
        }

        [Fact]
        public void TheStoredMotionSensorIsDrawnAndStoredWhereItIsDragged()
        {
            using (ScreenStore store = new ScreenStore(Store))
            using (Form form = new Form { ClientSize = new Size(1000, 700) })
            {
                // The model is kept so its sensor list can be read after Show.
                SensorsGeometryModel model = new SensorsGeometryModel(TaltezoProduct.DPS232);
                SensorsGeometryView view = new SensorsGeometryView { Dock = DockStyle.Fill };
                SensorsGeometryController controller = new SensorsGeometryController(view, model);
                controller.Product = TaltezoProduct.DPS232;
                form.Controls.Add(view);
                form.Show();
                store.Show<SensorsGeometryView>(controller);

                // Single throws unless exactly one sensor is listed, so the GNSS, MRU and
                // interrogator contexts must not appear here.
                PointF3D stored = model.SensorList.Single().Location;
                Assert.Equal(new[] { 20f, 2f, 0.5f }, new[] { stored.X, stored.Y, stored.Z });
                VesselEditorView editor = view.Controls.Find("vesselShapeView", true).OfType<VesselEditorView>().Single();
                Control top = (Control)typeof(VesselEditorView).GetField("_vesselTopView", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(editor);
                // Other items may be drawn besides the motion sensor, so it is picked by its Name;
                // its location is in drawn pixels.
                PointF3D drawn = editor.Items.Single(item => item.Name == "MRU 1").Location;
                // The pixel coordinates are rounded so that the clicks land on the sensor's drawn
                // position.
                int x = (int)System.Math.Round(drawn.X), y = (int)System.Math.Round(drawn.Y);

                Mouse(top, "OnMouseDown", x, y, MouseButtons.Left);      // selects it
                Mouse(top, "OnMouseUp", x, y, MouseButtons.Left);
                Mouse(top, "OnMouseMove", x, y, MouseButtons.None);      // over its body: the move handle
                Mouse(top, "OnMouseDown", x, y, MouseButtons.Left);
                // Drags 80 px left with no vertical movement.
                Mouse(top, "OnMouseMove", x - 80, y, MouseButtons.Left);
                Mouse(top, "OnMouseUp", x - 80, y, MouseButtons.Left);

                Assert.True(store.Save(controller));
                double[] location = store.Stored("Sensors:Motion1", "Location").Split(' ').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                // Starting from X 20, moving 80 px aft must land between 5 and 15; Y 2 and Z 0.5
                // stay unchanged because the drag was horizontal.
                Assert.InRange(location[0], 5.0, 15.0);   // 80 px aft
                Assert.Equal(2.0, location[1], 3);
                Assert.Equal(0.5, location[2], 3);
            }
        }
    }
}
