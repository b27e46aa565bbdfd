/*
 * Drives the meteorology, Seatrack and helideck limit screens through the shared store. Each test
 * builds the store from XML, shows the view through its controller, edits it and checks what Save
 * writes. The limit tests share Cap437Store, which holds day and night limits for two aircraft,
 * and EditPitchOfHeavyNight, which edits one grid cell in a shown form as a user would. They
 * expect an edited limit to be stored for its own row only, and a limit outside ±10 to make Save
 * fail and be marked on its row.
 */
using System.Linq;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation;
using Xunit;

namespace Taltezo.ClientConfiguration.Tests
{
    /// <summary>
    /// The meteorology, Seatrack unit and CAP437 limit screens on the configuration store, as the
    /// configuration utility shows and applies them, and the CAP437 limit range.
    /// </summary>
    [Collection("Configlib")]
    public class ScreenHelideckTests
    {
        [Fact]
        public void MeteorologyWindPeriodAndPressureOffsetChangedInTheViewAreStored()
        {
            // The period is stored as a name, "TwoMinutes", which the view is expected to show as
            // a TimeSpan of 2 minutes.
            using (ScreenStore store = new ScreenStore(
                "<context name=\"Sensors\"><context name=\"Meteorology\"><param name=\"WindObservationPeriod\" value=\"TwoMinutes\"/>" +
                "<param name=\"PressureMSLToHelideck\" value=\"1\"/><param name=\"PressureHelideckOffset\" value=\"0.5\"/></context></context>"))
            {
                MeteorologyView view = new MeteorologyView();
                MeteorologyController controller = new MeteorologyController(view, new MeteorologyModel());
                store.Show<MeteorologyView>(controller);
                Assert.Equal(System.TimeSpan.FromMinutes(2), view.WindObservationPeriod);
                Assert.Equal(0.5, view.PressureHelideckOffset);

                view.WindObservationPeriod = System.TimeSpan.FromMinutes(10);
                view.PressureHelideckOffset = 1.5;
                Assert.True(store.Save(controller));
                // A 10-minute span is expected back in the same naming, as "TenMinutes".
                Assert.Equal("TenMinutes", store.Stored("Sensors:Meteorology", "WindObservationPeriod"));
                Assert.Equal(1.5, double.Parse(store.Stored("Sensors:Meteorology", "PressureHelideckOffset"), System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        [Fact]
        public void SeatrackUnitRenamedInTheViewIsStoredInItsRange()
        {
            // Range 1 holds two units, serials 1001 and 1002, named A and B. Ranges 2 to 5 each
            // hold the placeholder "0000" with the name "NA".
            string ranges = "<param name=\"IDArray1\" value=\"1001 1002\"/><param name=\"NameArray1\" value=\"A B\"/>";
            for (int i = 2; i <= 5; i++)
                ranges += "<param name=\"IDArray" + i + "\" value=\"0000\"/><param name=\"NameArray" + i + "\" value=\"NA\"/>";
            using (ScreenStore store = new ScreenStore("<context name=\"Targets\"><context name=\"Seatrack\">" + ranges + "</context></context>"))
            {
                SeatrackView view = new SeatrackView();
                SeatrackController controller = new SeatrackController(new SeatrackModel(), view);
                store.Show<SeatrackView>(controller);
                // ElementAt(1) is the second mapping, the unit with serial 1002.
                SeatrackMapping second = view.SeatrackMappings.ElementAt(1);
                Assert.Equal(1002, second.SerialNumber);
                Assert.Equal("B", second.LogicalID);

                second.LogicalID = "B2";
                Assert.True(store.Save(controller));
                // StartsWith checks only the start of each list: the renamed unit in its place,
                // followed by the first placeholder entry.
                Assert.StartsWith("A B2 NA", store.Stored("Targets:Seatrack", "NameArray1"));
                Assert.StartsWith("1001 1002 0000", store.Stored("Targets:Seatrack", "IDArray1"));
            }
        }

        private static string Limits(string dayOrNight, string pitch)
        {
            // Only the pitch depends on the caller; roll 2, inclination 2.5 and heave rate 1 are
            // the same in every block.
            return "<context name=\"" + dayOrNight + "\"><param name=\"Pitch\" value=\"" + pitch + "\"/><param name=\"Roll\" value=\"2\"/>" +
                "<param name=\"Inclination\" value=\"2.5\"/><param name=\"HeaveRate\" value=\"1\"/></context>";
        }

        private const string Cap437Path = "OpLimits:CAP437:AircraftB:Night";

        private static ScreenStore Cap437Store()
        {
            // Both aircraft start with a day pitch of 3 and a night pitch of 2.
            return new ScreenStore("<context name=\"OpLimits\"><context name=\"CAP437\">" +
                "<context name=\"AircraftA\">" + Limits("Day", "3") + Limits("Night", "2") + "</context>" +
                "<context name=\"AircraftB\">" + Limits("Day", "3") + Limits("Night", "2") + "</context>" +
                "</context></context>");
        }

        /// <summary>The user edits a cell of the limits grid (row 3 is the heavy helicopter at night, column 2 its pitch).</summary>
        private static void EditPitchOfHeavyNight(Cap437OperationalLimitsView view, string text)
        {
            using (Form form = new Form())
            {
                // The view is placed in a shown form so the grid can enter edit mode.
                // BeginEdit(true) selects the cell text and EndEdit commits it.
                form.Controls.Add(view);
                form.Show();
                DataGridView grid = (DataGridView)view.Controls[0].Controls[0];
                grid.CurrentCell = grid[2, 3];
                Assert.True(grid.BeginEdit(true));
                grid.EditingControl.Text = text;
                Assert.True(grid.EndEdit());
                // The view is removed before the using block disposes the form, because disposing
                // a form disposes its child controls and the view is still saved afterwards.
                form.Controls.Remove(view);
            }
        }

        [Fact]
        public void Cap437PitchEditedInTheGridIsStoredForItsHelicopterAndTime()
        {
            using (ScreenStore store = Cap437Store())
            {
                Cap437OperationalLimitsView view = new Cap437OperationalLimitsView();
                Cap437OperationalLimitsController controller = new Cap437OperationalLimitsController(new Cap437OperationalLimitsModel(), view);
                store.Show<Cap437OperationalLimitsView>(controller);

                EditPitchOfHeavyNight(view, "4.5");
                Assert.True(store.Save(controller));
                // Limits are written with two decimals, so 4.5 becomes "4.50" and the untouched
                // day pitch "3" becomes "3.00".
                Assert.Equal("4.50", store.Stored(Cap437Path, "Pitch"));
                Assert.Equal("3.00", store.Stored("OpLimits:CAP437:AircraftB:Day", "Pitch"));
            }
        }

        [Fact]
        public void ACap437LimitBeyondTenDegreesIsMarkedOnItsRowAndNotStored()
        {
            using (ScreenStore store = Cap437Store())
            {
                Cap437OperationalLimitsView view = new Cap437OperationalLimitsView();
                Cap437OperationalLimitsController controller = new Cap437OperationalLimitsController(new Cap437OperationalLimitsModel(), view);
                store.Show<Cap437OperationalLimitsView>(controller);

                EditPitchOfHeavyNight(view, "12");
                // Save returns false and writes nothing, so the night pitch keeps its stored text
                // "2".
                Assert.False(store.Save(controller));
                Assert.Equal("2", store.Stored(Cap437Path, "Pitch"));
                DataGridView grid = (DataGridView)view.Controls[0].Controls[0];
                // The error is set on row 3, the edited aircraft B night row.
                Assert.Equal("Pitch for 'B Night' must be between 10 and -10", grid.Rows[3].ErrorText);
            }
        }
    }
}
