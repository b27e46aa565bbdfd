/*
 * Exercises four configuration screens (logging, pressure validation, METAR location and HCA
 * operational limits) against a ScreenStore seeded with an XML fragment of nested contexts and
 * params. Each test builds a model, a view and a controller, and has the store show the view from
 * the stored values. It checks what the view displays, changes the view, saves through the
 * controller and reads the stored string back by its colon-separated context path. Each test
 * creates its own store in a using block, so no test sees another's saved values.
 */
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation;
using Xunit;

namespace Taltezo.ClientConfiguration.Tests
{
    /// <summary>
    /// The logging, meteorological data, METAR location and HCA limit screens on the configuration store,
    /// as the configuration utility shows and applies them.
    /// </summary>
    [Collection("Configlib")]
    public class ScreenLoggingAndLimitsTests
    {
        /// <summary>
        /// The stored strings False and 24 appear in the view as a bool and an int. After the edit,
        /// Save writes them back as the strings "True" and "48".
        /// </summary>
        [Fact]
        public void LoggingSwitchedOnWithItsHistoryInTheViewIsStored()
        {
            using (ScreenStore store = new ScreenStore(
                "<context name=\"Logging\"><param name=\"LoggingEnabled\" value=\"False\"/><param name=\"LogHistoryHours\" value=\"24\"/></context>"))
            {
                LoggingView view = new LoggingView();
                LoggingController controller = new LoggingController(new LoggingModel(), view);
                store.Show<LoggingView>(controller);
                Assert.False(view.LoggingEnabled);
                Assert.Equal(24, view.LogHistoryHours);

                view.LoggingEnabled = true;
                view.LogHistoryHours = 48;
                // Save is asserted true before the read-back, so a rejected apply fails here
                // rather than at the string comparisons below.
                Assert.True(store.Save(controller));
                Assert.Equal("True", store.Stored("Logging", "LoggingEnabled"));
                Assert.Equal("48", store.Stored("Logging", "LogHistoryHours"));
            }
        }

        /// <summary>
        /// With logging stored as True, the enable checkbox stays usable while the history box is
        /// disabled. Both controls are looked up by name through ScreenStore.Named, so renaming
        /// them in the view breaks this test.
        /// </summary>
        [Fact]
        public void StoredLoggingCanBeSwitchedOffWhileItsHistoryIsLocked()
        {
            using (ScreenStore store = new ScreenStore(
                "<context name=\"Logging\"><param name=\"LoggingEnabled\" value=\"True\"/><param name=\"LogHistoryHours\" value=\"24\"/></context>"))
            {
                LoggingView view = new LoggingView();
                store.Show<LoggingView>(new LoggingController(new LoggingModel(), view));
                Assert.True(ScreenStore.Named(view, "chkLoggingEnabled").Enabled);
                Assert.False(ScreenStore.Named(view, "numHistoryHours").Enabled);
            }
        }

        /// <summary>
        /// The stored "0" shows as an unchecked option, and a checked one is stored as "1". Compare
        /// the logging screen, which writes "True" for its switch.
        /// </summary>
        [Fact]
        public void PressureValidationSwitchedOnInTheViewIsStoredAsOne()
        {
            // ComparePressure sits two contexts deep, so it is read back below with the path
            // "Processing:MeteoData".
            using (ScreenStore store = new ScreenStore(
                "<context name=\"Processing\"><context name=\"MeteoData\"><param name=\"ComparePressure\" value=\"0\"/></context></context>"))
            {
                PressureToggleView view = new PressureToggleView();
                PressureToggleController controller = new PressureToggleController(new PressureToggleModel(), view);
                store.Show<PressureToggleView>(controller);
                Assert.False(view.UsePressureValidation);

                view.UsePressureValidation = true;
                Assert.True(store.Save(controller));
                Assert.Equal("1", store.Stored("Processing:MeteoData", "ComparePressure"));
            }
        }

        /// <summary>
        /// Three nested contexts hold the location code, which is addressed as
        /// "Sensors:Meteorology:Metar" in the read-backs.
        /// </summary>
        private const string Metar =
            "<context name=\"Sensors\"><context name=\"Meteorology\"><context name=\"Metar\">" +
            "<param name=\"MetarLocationCode\" value=\"ENBR\"/></context></context></context>";

        [Fact]
        public void MetarLocationTypedInTheViewIsStoredAndAClearedOneIsStoredAsZzzz()
        {
            using (ScreenStore store = new ScreenStore(Metar))
            {
                MetarLocationView view = new MetarLocationView();
                MetarLocationController controller = new MetarLocationController(new MetarLocationModel(), view);
                store.Show<MetarLocationView>(controller);
                Assert.Equal("ENBR", view.MetarLocation);

                view.MetarLocation = "ENZV";
                Assert.True(store.Save(controller));
                Assert.Equal("ENZV", store.Stored("Sensors:Meteorology:Metar", "MetarLocationCode"));

                // The second Save reuses the same store and controller and overwrites the first.
                // An empty location is not stored as empty; the assertion expects ZZZZ in its
                // place.
                view.MetarLocation = "";
                Assert.True(store.Save(controller));
                Assert.Equal("ZZZZ", store.Stored("Sensors:Meteorology:Metar", "MetarLocationCode"));
            }
        }

        /// <summary>
        /// The HCA context in this fragment holds no params, so the twelve rows and their cell
        /// values are not read from the store.
        /// </summary>
        [Fact]
        public void HcaLimitsShowTheTwelveCategoryRows()
        {
            using (ScreenStore store = new ScreenStore("<context name=\"OpLimits\"><context name=\"HCA\"/></context>"))
            {
                HcaOperationalLimitsView view = new HcaOperationalLimitsView();
                HcaOperationalLimitsController controller = new HcaOperationalLimitsController(new HcaOperationalLimitsModel(), view);
                store.Show<HcaOperationalLimitsView>(controller);

                // The grid is reached by position, as the first child of the view's first child.
                // Any change to the view's control nesting makes this cast fail.
                DataGridView grid = (DataGridView)view.Controls[0].Controls[0];
                Assert.Equal(12, grid.Rows.Count);
                // Index 11 is the last of the twelve rows. The cells are compared as objects, so
                // they must hold these exact strings: a numeric 1.5 would not equal "1.5".
                Assert.Equal(new object[] { "Vessel 3", "Medium", "Night", "1.5", "1.5", "2.0", "0.5" }, Row(grid.Rows[11]));
                // Saving an untouched grid must still succeed.
                Assert.True(store.Save(controller));
            }
        }

        /// <summary>
        /// Copies a row's cell values in column order, so that a whole row can be checked with one
        /// Assert.Equal.
        /// </summary>
        private static object[] Row(DataGridViewRow row)
        {
            object[] values = new object[row.Cells.Count];
            for (int i = 0; i < values.Length; i++)
                values[i] = row.Cells[i].Value;
            return values;
        }
    }
}
