/*
 * Drives the monitoring point page against two kinds of store. One is a fragment built here, with
 * vessel geometry and eight MP slots of which only MP1 has a real name and location. The other is
 * the configuration file found under stubs/NavEngine. The grid and tool-strip tests host the view
 * in a shown 1000×700 form, since they use the grid's editing control, the mouse handlers and the
 * top view's cursor coordinates. Several steps reach non-public members by reflection
 * (OnMouseMove, OnMouseDown, _monitoringPoints, OnMonitoringPointMeasurementsChanged), so renaming
 * those members breaks these tests at run time, not at compile time.
 */
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.Controller;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation;
using Taltezo.ClientConfiguration.Windowed.Model;
using Taltezo.ClientConfiguration.Windowed.View;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.Services.Utils;
using System.Xml.Linq;
using Xunit;

namespace Taltezo.ClientConfiguration.Tests
{
    /// <summary>
    /// The monitoring points page of 004's page tree (MonitoringPoints.Geometry) over a store with the eight
    /// monitoring point slots of a DPS: a coordinate typed into the grid and a point added with the tool strip
    /// (where the coordinates beside the cursor said) are stored on Apply; the R+ page of the NavEngine stand-in's
    /// store shows the remote monitoring point stored there (by its key in the page's list); on a VMS the
    /// thresholds dialog takes the variable and statistic chosen in its grid's drop-down lists.
    /// </summary>
    [Collection("Configlib")]
    public class ScreenMonitoringPointTests
    {
        /// <summary>
        /// MP1 is Bridge at 10, 0, -15. MP2 to MP8 carry the name "MP" at the origin, and the add
        /// test expects its new point in MP2.
        /// </summary>
        private static string Store()
        {
            string points = "<context name=\"MP1\"><param name=\"Name\" value=\"Bridge\"/><param name=\"Location\" value=\"10.0 0.0 -15.0\"/></context>";
            // n runs from 2 to 8, giving seven contexts, so with MP1 the store holds eight slots.
            for (int n = 2; n <= 8; n++)
                points += "<context name=\"MP" + n + "\"><param name=\"Name\" value=\"MP\"/><param name=\"Location\" value=\"0.000 0.000 0.000\"/></context>";
            return "<context name=\"Vessel\"><context name=\"Geometry\"><param name=\"LOA\" value=\"78.5\"/><param name=\"Beam\" value=\"17.2\"/>" +
                "<param name=\"Height\" value=\"14.0\"/><param name=\"Shape\" value=\"Ship\"/><param name=\"ShapeFormat\" value=\"Basic\"/>" +
                "<param name=\"NavRef\" value=\"0.0 0.0 0.0\"/></context><context name=\"Equipment\"/></context>" +
                "<context name=\"Sensors\"/><context name=\"MonitoringPoints\">" + points + "</context>";
        }

        /// <summary>The NavEngine stand-in's store (stubs/NavEngine/configuration.xml).</summary>
        private static string StandIn()
        {
            // Climbs from the test's base directory until an ancestor holds
            // stubs/NavEngine/configuration.xml. If none does, Parent becomes null and the next
            // FullName access throws.
            DirectoryInfo folder = new DirectoryInfo(System.AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(folder.FullName, "stubs", "NavEngine", "configuration.xml")))
                folder = folder.Parent;
            // Only the root's child elements are concatenated, so the store gets top-level
            // contexts just like the fragments built in code. XElement writes self-closing params
            // with " />", which is the spacing the Replace calls in the thresholds test match.
            return string.Concat(XDocument.Load(Path.Combine(folder.FullName, "stubs", "NavEngine", "configuration.xml")).Root.Elements());
        }

        /// <summary>
        /// Sets the product, then docks the view in the form and shows it, all before the store
        /// shows the view. The thresholds test repeats the same order inline because it needs a
        /// different product.
        /// </summary>
        private static MonitoringPointController Show(ScreenStore store, Form form, out MonitoringPointView view)
        {
            view = new MonitoringPointView { Dock = DockStyle.Fill };
            MonitoringPointController controller = new MonitoringPointController(view, new MonitoringPointModel());
            controller.Product = TaltezoProduct.DPS232;
            form.Controls.Add(view);
            form.Show();
            store.Show<MonitoringPointView>(controller);
            return controller;
        }

        [Fact]
        public void AHeightTypedIntoTheGridIsStored()
        {
            using (ScreenStore store = new ScreenStore(Store()))
            using (Form form = new Form { ClientSize = new Size(1000, 700) })
            {
                MonitoringPointView view;
                MonitoringPointController controller = Show(store, form, out view);
                DataGridView grid = (DataGridView)view.Controls.Find("monitoringPointGrid", true)[0];

                // BeginEdit(true) selects the cell's whole text, so the typed "-5" replaces the Z
                // value instead of being added to it.
                grid.CurrentCell = grid.Rows[0].Cells["mpPositionZColumn"];
                Assert.True(grid.BeginEdit(true));
                grid.EditingControl.Text = "-5";
                Assert.True(grid.EndEdit());

                Assert.True(store.Save(controller));
                // Only Z changes from -15 to -5, and the whole location is rewritten with four
                // decimals, although the fragment stored one.
                Assert.Equal("10.0000 0.0000 -5.0000", store.Stored("MonitoringPoints:MP1", "Location"));
            }
        }

        [Fact]
        public void APointAddedWithTheToolStripIsStoredInAFreeSlotWhereTheCursorCoordinatesSaid()
        {
            using (ScreenStore store = new ScreenStore(Store()))
            using (Form form = new Form { ClientSize = new Size(1000, 700) })
            {
                MonitoringPointView view;
                MonitoringPointController controller = Show(store, form, out view);
                Control top = view.Controls.Find("_vesselTopView", true)[0];
                ToolStrip tools = (ToolStrip)view.Controls.Find("_toolStripMonitoringPointConfiguration", true)[0];

                // Clicking _addMP puts the top view into adding mode. The next mouse-down on the
                // top view then places a point.
                tools.Items["_addMP"].PerformClick();
                MouseEventArgs at = new MouseEventArgs(MouseButtons.Left, 1, 400, 120, 0);
                // OnMouseMove is protected, so it is invoked by reflection at (400, 120). The same
                // event args are reused for the mouse-down, so the point is placed where the move
                // was reported.
                typeof(Control).GetMethod("OnMouseMove", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(top, new object[] { at });
                // VesselCoords is read between the move and the click, giving the coordinates the
                // view reported for the cursor.
                PointF3D shown = (PointF3D)top.GetType().GetProperty("VesselCoords").GetValue(top, null);
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(top, new object[] { at });

                Assert.True(store.Save(controller));
                // The new point took the first slot after MP1 and was named after it.
                Assert.Equal("MP2", store.Stored("MonitoringPoints:MP2", "Name"));
                // The stored text uses '.' as its decimal separator, hence the invariant culture.
                // X and Y are compared to one decimal place; Z is not compared.
                float[] stored = store.Stored("MonitoringPoints:MP2", "Location").Split(' ').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                Assert.Equal(shown.X, stored[0], 1);
                Assert.Equal(shown.Y, stored[1], 1);
            }
        }

        /// <summary>
        /// No form is needed here, because only the combo box's Text is read after the store shows
        /// the page for a DPS232R.
        /// </summary>
        [Fact]
        public void TheRPlusPageOfTheStandInShowsItsStoredRemoteMonitoringPoint()
        {
            using (ScreenStore store = new ScreenStore(StandIn()))
            {
                RPlusView view = new RPlusView();
                RPlusController controller = new RPlusController(view, new RPlusModel());
                controller.Product = TaltezoProduct.DPS232R;
                store.Show<RPlusView>(controller);
                Assert.Equal("Bridge", view.Controls.Find("combMP", true)[0].Text);
            }
        }

        /// <summary>
        /// If either Replace text is not found, Replace returns the store unchanged without any
        /// error, and the test runs without the added params.
        /// </summary>
        [Fact]
        public void TheThresholdsDialogTakesTheVariableAndStatisticChosenInItsLists()
        {
            // the stand-in's MRU in use (a port set up) as the sensor of its Bridge monitoring point
            string store = StandIn().Replace("<param name=\"Annotation\" value=\"MRU 1\" />", "<param name=\"Annotation\" value=\"MRU 1\" /><param name=\"PortSetup\" value=\"ttyr00\" />")
                .Replace("<param name=\"Location\" value=\"10.0000 0.0000 -15.0000\" />", "<param name=\"Location\" value=\"10.0000 0.0000 -15.0000\" /><param name=\"Device\" value=\"MRU\" />");
            using (ScreenStore screens = new ScreenStore(store))
            using (Form form = new Form { ClientSize = new Size(1000, 700) })
            {
                MonitoringPointView view = new MonitoringPointView { Dock = DockStyle.Fill };
                MonitoringPointController controller = new MonitoringPointController(view, new MonitoringPointModel());
                // VMM200 differs from the Show helper's DPS232, which is why the setup is written
                // out here.
                controller.Product = TaltezoProduct.VMM200;
                form.Controls.Add(view);
                form.Show();
                screens.Show<MonitoringPointView>(controller);
                // The private point dictionary is keyed by int. Single throws unless exactly one
                // point is named Bridge.
                var points = (System.Collections.Generic.IDictionary<int, Taltezo.HmiLib.VesselShape.View.MonitoringPoint.IMonitoringPointViewObject>)
                    typeof(MonitoringPointView).GetField("_monitoringPoints", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
                var bridge = points.Values.Single(p => p.Name == "Bridge");

                using (var dialog = new Taltezo.ClientConfiguration.Windowed.View.VMS.MPThresholdDialog(bridge, 9, false))
                {
                    dialog.Show();
                    DataGridView grid = dialog.Controls.OfType<DataGridView>().Single();
                    // Mono's drop-down cells keep the text of the entry chosen
                    dialog.Controls.OfType<DataGridView>().Single().Rows.Add("Roll", "Max", "2.5", "5");
                    // The OK button is found by its text. Its click must leave DialogResult set to
                    // OK.
                    dialog.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                }
                // The accepted row becomes the only measurement on the point's attachment. Its
                // last cell, 5, is the alarm value, and 2.5 comes back below as Warning.
                var measurement = ((Taltezo.ClientConfiguration.Windowed.View.VMS.MonitoringPointAttachmentViewObject)bridge.Attachment).Measurements.Single();
                Assert.Equal("Roll", measurement.Variable.Name);
                Assert.Equal(Taltezo.Services.Statistics.StatisticType.Max, measurement.ValueType);
                Assert.Equal(5.0, measurement.AlarmValue, 3);

                // the view hands the accepted thresholds on; Apply stores them as a new context of the point
                typeof(MonitoringPointView).GetMethod("OnMonitoringPointMeasurementsChanged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view,
                    new object[] { new Taltezo.HmiLib.VesselShape.View.MonitoringPointAttachmentChangedEventArgs(bridge.Id, bridge.Attachment) });
                Assert.True(screens.Save(controller));
                // The thresholds go into a new context under MP1 named "MOP." plus the
                // measurement's ID.
                Assert.Equal("Max", screens.Stored("MonitoringPoints:MP1:MOP." + measurement.ID, "ThresholdType"));
                // The stored warning is parsed with the invariant culture and compared to three
                // decimal places.
                Assert.Equal(2.5, double.Parse(screens.Stored("MonitoringPoints:MP1:MOP." + measurement.ID, "Warning"), System.Globalization.CultureInfo.InvariantCulture), 3);
            }
        }
    }
}
