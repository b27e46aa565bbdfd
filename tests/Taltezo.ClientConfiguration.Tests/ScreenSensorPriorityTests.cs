/*
 * Builds a store with an empty priority context and Day and Night limits for two aircraft, shows
 * the sensor priority page through ScreenStore, edits one cell as a user would, and then applies.
 * Save runs PrepareForSave and then writes the whole mapping back, so Stored reads the result from
 * the store itself.
 */
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation;
using Xunit;

namespace Taltezo.ClientConfiguration.Tests
{
    /// <summary>
    /// The sensor priority screen on the configuration store, over the helideck limit contexts its
    /// model asks for as external nodes, as the configuration utility shows and applies it.
    /// </summary>
    [Collection("Configlib")]
    public class ScreenSensorPriorityTests
    {
        /// <summary>
        /// One limit context, named by dayOrNight, holding a single Pitch parameter of "3", which
        /// is read back after the save.
        /// </summary>
        private static string Limits(string dayOrNight)
        {
            return "<context name=\"" + dayOrNight + "\"><param name=\"Pitch\" value=\"3\"/></context>";
        }

        [Fact]
        public void SensorPriorityShowsItsRowsAndAPriorityEditedInTheGridReachesTheModel()
        {
            using (ScreenStore store = new ScreenStore("<context name=\"Sensors\"><context name=\"Priority\"/></context>" +
                "<context name=\"OpLimits\"><context name=\"CAP437\"><context name=\"AircraftA\">" + Limits("Day") + Limits("Night") + "</context>" +
                "<context name=\"AircraftB\">" + Limits("Day") + Limits("Night") + "</context></context></context>"))
            {
                SensorPriorityModel model = new SensorPriorityModel();
                SensorPriorityView view = new SensorPriorityView();
                SensorPriorityController controller = new SensorPriorityController(model, view);
                store.Show<SensorPriorityView>(controller);
                // The grid is reached by position, as the first child of the view's first child,
                // so a change to the view's layout breaks this cast.
                DataGridView grid = (DataGridView)view.Controls[0].Controls[0];
                Assert.Equal(4, grid.Rows.Count);

                // The view is put on a shown form so the grid has a window and can open its
                // editing control.
                using (Form form = new Form())
                {
                    form.Controls.Add(view);
                    form.Show();
                    grid.CurrentCell = grid[0, 1];
                    Assert.True(grid.BeginEdit(true));
                    grid.EditingControl.Text = "2";
                    Assert.True(grid.EndEdit());
                    // The view is taken off before the form is disposed, because disposing a form
                    // also disposes its child controls.
                    form.Controls.Remove(view);
                }
                // Cell [0, 1] is the first column of the second row, so the edit lands on the
                // model's item at index 1.
                Assert.Equal(2, model.SensorPriorityList.Value[1].SensorPriorityIndex);
                Assert.True(store.Save(controller));
                Assert.Equal("3", store.Stored("OpLimits:CAP437:AircraftA:Day", "Pitch"));
            }
        }
    }
}
