/*
 * Shows the DARPS screen over a configuration store seeded from an XML fragment, then checks both
 * directions: stored parameters reach the view's properties, and values set in the view reach the
 * store when Save runs. Each test builds the view, a fresh model and the controller over them,
 * shows the page through ScreenStore, edits it, saves it and reads back with Stored, which takes a
 * colon-separated context path and a parameter name. The second test drives the identifier box
 * through its text and its Validated event, and checks that an out-of-range value is flagged while
 * the stored one is kept.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation;
using Xunit;

namespace Taltezo.ClientConfiguration.Tests
{
    /// <summary>
    /// The DARPS screen on the configuration store with its external nodes (monitoring points,
    /// anchor points, bridge wing display), as the configuration utility shows and applies it.
    /// </summary>
    [Collection("Configlib")]
    public class ScreenDarpsTests
    {
        [Fact]
        public void DarpsListsTheStoredMonitoringPointsAndStoresItsIdentifierAnchorPointAndAntennaLocation()
        {
            // The store holds one DARPS context with identifier 101, anchor point 2 set to
            // monitoring point 1, the bridge wing display enabled and Location 0, plus two
            // monitoring points, MP1 and MP2.
            using (ScreenStore store = new ScreenStore(
                "<context name=\"Sensors\"><context name=\"DARPS\"><param name=\"OwnDarpsID\" value=\"101\"/>" +
                "<param name=\"MonitoringPoint\" value=\"1\"/><param name=\"Number\" value=\"1\"/><param name=\"Location\" value=\"0\"/>" +
                "<context name=\"AnchorPoints\"><param name=\"MonitoringPoint1\" value=\"1\"/><param name=\"MonitoringPoint2\" value=\"1\"/></context>" +
                "<context name=\"BridgeWingDisplay\"><param name=\"Enabled\" value=\"1\"/></context></context></context>" +
                "<context name=\"MonitoringPoints\"><context name=\"MP1\"><param name=\"Name\" value=\"Bridge\"/><param name=\"Location\" value=\"10.0 0.0 -15.0\"/></context>" +
                "<context name=\"MP2\"><param name=\"Name\" value=\"Helideck\"/><param name=\"Location\" value=\"-30.0 0.0 -12.0\"/></context></context>"))
            {
                DarpsView view = new DarpsView();
                DarpsController controller = new DarpsController(new DarpsModel(), view);
                store.Show<DarpsView>(controller);
                // The list comes from the Name parameters of the MonitoringPoints contexts, in
                // MP1, MP2 order.
                Assert.Equal(new[] { "Bridge", "Helideck" }, view.MonitoringPoints.Values);
                Assert.Equal(1, view.AnchorPoint2.Value);
                Assert.True(view.EnableBridgeWingDisplay.Value);
                // Stored Location "0" is shown as Forward, and setting Aft below is expected to
                // store "1".
                Assert.Equal(Taltezo.HmiLib.Models.DataEntities.MonitorOrientation.Forward, view.AntennaLocation.Value);

                view.Identifier.Value = 102;
                view.AnchorPoint2.Value = 2;
                view.AntennaLocation.Value = Taltezo.HmiLib.Models.DataEntities.MonitorOrientation.Aft;
                Assert.True(store.Save(controller));
                string message;
                // False means no errors were found; the returned message becomes the assertion's
                // failure text, so a failure shows what the controller reported.
                Assert.False(controller.CheckForErrors(out message), message);
                Assert.Equal("102", store.Stored("Sensors:DARPS", "OwnDarpsID"));
                Assert.Equal("2", store.Stored("Sensors:DARPS:AnchorPoints", "MonitoringPoint2"));
                Assert.Equal("1", store.Stored("Sensors:DARPS", "Location"));
            }
        }

        [Fact]
        public void AnIdentifierAbove65535StaysMarkedWhenLeftAndIsNotStored()
        {
            using (ScreenStore store = new ScreenStore(
                "<context name=\"Sensors\"><context name=\"DARPS\"><param name=\"OwnDarpsID\" value=\"101\"/>" +
                "<param name=\"MonitoringPoint\" value=\"1\"/><param name=\"Number\" value=\"1\"/><param name=\"Location\" value=\"0\"/></context></context>" +
                "<context name=\"MonitoringPoints\"><context name=\"MP1\"><param name=\"Name\" value=\"Bridge\"/><param name=\"Location\" value=\"10.0 0.0 -15.0\"/></context></context>"))
            {
                DarpsView view = new DarpsView();
                DarpsController controller = new DarpsController(new DarpsModel(), view);
                store.Show<DarpsView>(controller);

                // 70000 is above the 65535 limit, so validation should flag it.
                ScreenStore.TypeInto(view, "txtIdentifier", "70000");
                Control box = ScreenStore.Named(view, "txtIdentifier");
                // OnValidated is protected on Control, so reflection raises the Validated event
                // directly, as leaving the box would, without any change of focus.
                typeof(Control).GetMethod("OnValidated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { EventArgs.Empty });
                // The error provider is a private field of the view; GetField returns null if the
                // field is renamed, and GetValue then throws.
                ErrorProvider provider = (ErrorProvider)typeof(DarpsView).GetField("idErrorProvider", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
                Assert.Equal("DARPS identifier cannot exceed 65535", provider.GetError(box));
                // Save still reports success, but the flagged value is not written, so the store
                // keeps 101.
                Assert.True(store.Save(controller));
                Assert.Equal("101", store.Stored("Sensors:DARPS", "OwnDarpsID"));
            }
        }
    }
}
