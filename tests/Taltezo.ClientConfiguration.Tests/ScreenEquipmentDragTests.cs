/*
 * Drives the vessel equipment and geometry pages over a store seeded with one helideck in slot
 * Equipment2 and one monitoring point. The drag test shows the page in a sized Form so the
 * editor's top view has real pixel dimensions. It then calls protected mouse handlers by
 * reflection to select the item and move it, and reads the saved location back as three
 * invariant-culture numbers. The delete test goes through the model and checks that the slot stays
 * as a context whose Type is Invalid. The geometry test only counts the items on the monitoring
 * point layer.
 */
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.VesselConfiguration.View;
using Taltezo.ClientConfiguration.Windowed.Controller;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.Services.Utils;
using Xunit;

namespace Taltezo.ClientConfiguration.Tests
{
    /// <summary>
    /// The vessel pages of 004's page tree over the store: an equipment item dragged with the mouse in the
    /// vessel editor is stored at its new place on Apply, a deleted one empties its slot (a DPS has a fixed number
    /// of equipment contexts, the most the page lets the user have), and the stored monitoring points are drawn.
    /// </summary>
    [Collection("Configlib")]
    public class ScreenEquipmentDragTests
    {
        /// <summary>
        /// Equipment2 is a helideck at (62, 0, -16), sized 17 by 17 by 1. Sensors is empty, so the
        /// helideck is the only item in the editor.
        /// </summary>
        private const string Vessel =
            "<context name=\"Vessel\"><context name=\"Geometry\"><param name=\"LOA\" value=\"78.5\"/><param name=\"Beam\" value=\"17.2\"/>" +
            "<param name=\"Height\" value=\"14.0\"/><param name=\"Shape\" value=\"Ship\"/><param name=\"ShapeFormat\" value=\"Basic\"/>" +
            "<param name=\"NavRef\" value=\"0.0 0.0 0.0\"/></context>" +
            "<context name=\"Equipment\"><context name=\"Equipment2\"><param name=\"Type\" value=\"Helideck\"/><param name=\"Name\" value=\"Helideck\"/>" +
            "<param name=\"Location\" value=\"62.0 0.0 -16.0\"/><param name=\"Size\" value=\"17.0 17.0 1.0\"/><param name=\"Orientation\" value=\"0\"/></context></context></context>" +
            "<context name=\"Sensors\"/>" +
            "<context name=\"MonitoringPoints\"><context name=\"MP1\"><param name=\"Name\" value=\"Bridge\"/><param name=\"Location\" value=\"10.0 0.0 -15.0\"/></context></context>";

        /// <summary>
        /// Calls a protected Control handler such as OnMouseDown by name, with a one-click event at
        /// (x, y) and no wheel delta, as if the mouse had done it.
        /// </summary>
        private static void Mouse(Control control, string handler, int x, int y, MouseButtons button)
        {
            typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(control, new object[] { new MouseEventArgs(button, 1, x, y, 0) });
        }

        [Fact]
        public void AnEquipmentItemDraggedInTheTopViewIsStoredAtItsNewLocation()
        {
            using (ScreenStore store = new ScreenStore(Vessel))
            using (Form form = new Form { ClientSize = new Size(1000, 700) })
            {
                VesselEquipmentView view = new VesselEquipmentView { Dock = DockStyle.Fill };
                VesselEquipmentController controller = new VesselEquipmentController(view, new VesselEquipmentModel(TaltezoProduct.DPS232));
                controller.Product = TaltezoProduct.DPS232;
                form.Controls.Add(view);
                form.Show();
                store.Show<VesselEquipmentView>(controller);

                // Searches the child controls recursively by name; Single throws unless exactly
                // one editor is found.
                VesselEditorView editor = view.Controls.Find("vesselShapeView", true).OfType<VesselEditorView>().Single();
                Control top = (Control)typeof(VesselEditorView).GetField("_vesselTopView", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(editor);
                // Item locations here are in the top view's drawn pixels, not metres, which is why
                // Y is checked against the view's height.
                PointF3D helideck = editor.Items.Single().Location;
                // drawn on the hull's centre line, inside the top view
                Assert.InRange(helideck.Y, 0f, top.Height);
                int x = (int)helideck.X + 20, y = (int)helideck.Y + 10;   // on the item, off its centre (the rotation handle)

                Mouse(top, "OnMouseDown", x, y, MouseButtons.Left);      // selects it
                Mouse(top, "OnMouseUp", x, y, MouseButtons.Left);
                Mouse(top, "OnMouseMove", x, y, MouseButtons.None);      // over its body: the move handle
                Mouse(top, "OnMouseDown", x, y, MouseButtons.Left);
                // Drags 80 px left and 16 px down.
                Mouse(top, "OnMouseMove", x - 80, y + 16, MouseButtons.Left);
                Mouse(top, "OnMouseUp", x - 80, y + 16, MouseButtons.Left);

                Assert.True(store.Save(controller));
                double[] stored = store.Stored("Vessel:Equipment:Equipment2", "Location").Split(' ').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                // Starting from a stored X of 62, moving 80 px aft must land between 45 and 60, a
                // move of 2 to 17 m, which allows for the drawing scale.
                Assert.InRange(stored[0], 45.0, 60.0);   // 80 px aft
                Assert.InRange(stored[1], 1.0, 4.0);     // 16 px down the drawn Y axis: to starboard
                // A top-view drag does not change height, so Z stays at -16.
                Assert.Equal(-16.0, stored[2], 3);
            }
        }

        [Fact]
        public void ADeletedEquipmentItemLeavesItsSlotFreeForANewOne()
        {
            using (ScreenStore store = new ScreenStore(Vessel))
            {
                VesselEquipmentModel model = new VesselEquipmentModel(TaltezoProduct.DPS232);
                VesselEquipmentController controller = new VesselEquipmentController(new VesselEquipmentView(), model);
                controller.Product = TaltezoProduct.DPS232;
                store.Show<VesselEquipmentView>(controller);

                // Deleting reports true, and the slot is then expected to stay in the store with
                // Type Invalid rather than be removed.
                Assert.True(model.DeleteEquipment(2));   // as the editor's delete button reports it
                Assert.True(store.Save(controller));
                Assert.Equal("Invalid", store.Stored("Vessel:Equipment:Equipment2", "Type"));
            }
        }

        [Fact]
        public void TheVesselGeometryPageDrawsTheStoredMonitoringPoints()
        {
            using (ScreenStore store = new ScreenStore(Vessel))
            {
                VesselGeometryView view = new VesselGeometryView();
                VesselGeometryController controller = new VesselGeometryController(view, new VesselGeometryModel(TaltezoProduct.DPS232));
                controller.Product = TaltezoProduct.DPS232;
                store.Show<VesselGeometryView>(controller);
                // The single MP1 in the store should give exactly one item on the monitoring point
                // layer.
                Assert.Single(view.GetSecondaryLayer("MonitoringPointLayer").Items);
            }
        }
    }
}
