/*
 * Tests the measurements screen on a store fragment with one motion sensor, its geometry name, one
 * location, and a Measurements context holding a statistics window and two OV slots. Only OV1 is
 * enabled, and it is the only one the view lists. Pressing the add button gives a measurement that
 * ends up stored in OV2 with Enable 1. A new statistics window typed into its box passes the
 * controller's error check and is stored on Save.
 */
using System.Linq;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation;
using Xunit;

namespace Taltezo.ClientConfiguration.Tests
{
    /// <summary>
    /// The VMS measurements screen on the configuration store, with the sensors and locations of its
    /// external nodes, as the configuration utility shows and applies it.
    /// </summary>
    [Collection("Configlib")]
    public class ScreenMeasurementsTests
    {
        /// <summary>
        /// Builds one OVn context with fixed sensor, location, type and limit params; only the
        /// index and Enable vary. For example, Measurement(2, 0) yields context OV2 with Enable
        /// "0", the slot that the add fills.
        /// </summary>
        private static string Measurement(int index, int enable)
        {
            return "<context name=\"OV" + index + "\"><param name=\"Enable\" value=\"" + enable + "\"/><param name=\"SensorIndex\" value=\"0\"/>" +
                "<param name=\"LocationIndex\" value=\"0\"/><param name=\"SensorType\" value=\"1\"/><param name=\"Type\" value=\"1\"/>" +
                "<param name=\"ValueType\" value=\"7\"/><param name=\"WarningLimitMin\" value=\"-5\"/><param name=\"WarningLimitMax\" value=\"5\"/>" +
                "<param name=\"AlarmLimitMin\" value=\"-10\"/><param name=\"AlarmLimitMax\" value=\"10\"/></context>";
        }

        [Fact]
        public void AMeasurementAddedInTheViewTakesTheFreeSlotAndIsStoredWithTheStatisticsWindow()
        {
            using (ScreenStore store = new ScreenStore(
                "<context name=\"Sensors\"><context name=\"Motion1\"><param name=\"Enable\" value=\"1\"/></context></context>" +
                "<context name=\"SensorGeometry\"><context name=\"Motion1\"><param name=\"Name\" value=\"MRU 1\"/></context></context>" +
                "<context name=\"Locations\"><context name=\"Location1\"><param name=\"Name\" value=\"Bridge\"/>" +
                "<param name=\"Location\" value=\"10.0 0.0 -15.0\"/><param name=\"Enable\" value=\"1\"/></context></context>" +
                "<context name=\"Measurements\"><param name=\"StatisticsWindow\" value=\"1200\"/>" + Measurement(1, 1) + Measurement(2, 0) + "</context>"))
            {
                MeasurementsView view = new MeasurementsView();
                MeasurementsController controller = new MeasurementsController(new MeasurementsModel(), view);
                store.Show<MeasurementsView>(controller);
                // OV2 is present in the store but, with Enable 0, is left out of the list.
                Assert.Equal(new[] { "OV1" }, view.Measurements.Select(m => m.OvIndex));
                Assert.Equal(1200, view.StatisticsWindow.Value);

                // The view is hosted in a shown form because Button.PerformClick raises Click only
                // when the button can be selected, which needs it visible on a shown form.
                using (Form form = new Form())
                {
                    form.Controls.Add(view);
                    form.Show();
                    ((Button)view.Controls.Find("btnAdd", true)[0]).PerformClick();
                    // The view is taken off the form before the using block disposes the form,
                    // since disposing a form also disposes the controls it contains.
                    form.Controls.Remove(view);
                }
                ScreenStore.TypeInto(view, "txtStatisticsWindow", "600");
                string message;
                // CheckForErrors returns true when it finds a problem. Its message becomes the
                // assertion's failure text.
                Assert.False(controller.CheckForErrors(out message), message);
                Assert.True(store.Save(controller));
                // OV2's Enable went from "0" to "1", so the added measurement took that slot.
                Assert.Equal("1", store.Stored("Measurements:OV2", "Enable"));
                Assert.Equal("600", store.Stored("Measurements", "StatisticsWindow"));
            }
        }
    }
}
