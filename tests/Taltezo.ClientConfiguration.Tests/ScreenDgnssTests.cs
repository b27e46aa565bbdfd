/*
 * Exercises two DGNSS-related pages over a seeded configuration store. One is the HP/XP/G2 page,
 * whose enable, system and primary-link choices map onto parameters of Sensors:DGNSS:HPXPG2. The
 * other is the interrogator page, whose list maps onto one context per interrogator under
 * Interrogators. Private controls are reached by reflection on their field names, so renaming a
 * field breaks these tests at run time rather than at compile time. The product set on each
 * controller decides which page it shows, and a product without the HP/XP/G2 page leaves those
 * parameters untouched on Save. Interrogators are edited both through view controls and directly
 * through the model's add and delete calls.
 */
using System;
using System.Globalization;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.ClientConfiguration.Windowed.View;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Common.Utility;
using Taltezo.Services.Configuration.Configlib;
using Taltezo.Services.Utils;
using Xunit;

namespace Taltezo.ClientConfiguration.Tests
{
    /// <summary>
    /// The HP/XP/G2 and interrogator pages of 004's page tree on the configuration store, as the
    /// configuration utility shows and applies them (ScreenStore).
    /// </summary>
    [Collection("Configlib")]
    public class ScreenDgnssTests
    {
        /// <summary>
        /// Shared seed: the HPXPG2 settings plus two DGNSS input links whose names the primary-link
        /// combo lists. The field is static readonly, so the string is built once, when the type is
        /// initialised.
        /// </summary>
        private static readonly string HpXpG2 =
            "<context name=\"Sensors\"><context name=\"DGNSS\"><context name=\"HPXPG2\"><param name=\"Enable\" value=\"3\"/>" +
            "<param name=\"UseSystems\" value=\"1\"/><param name=\"UseSolutionStatus\" value=\"0\"/><param name=\"ClockOrbMode0\" value=\"0\"/>" +
            "<param name=\"ClockOrbMode1\" value=\"0\"/><param name=\"PrimaryLink\" value=\"0\"/></context></context></context>" +
            "<context name=\"CommunicationInterface\"><context name=\"Input\">" + Link(1) + Link(2) + "</context></context>";

        /// <summary>
        /// Builds the input context DgnssLink{number} named "XP {number}"; Link(1) and Link(2) give
        /// the combo its two entries, "XP 1" and "XP 2".
        /// </summary>
        private static string Link(int number)
        {
            return "<context name=\"DgnssLink" + number + "\"><param name=\"Name\" value=\"XP " + number + "\"/><param name=\"PortSetup\" value=\"ttyr01 9600 n 8 1 rs-422\"/>" +
                "<param name=\"Enable\" value=\"1\"/><param name=\"Source\" value=\"1\"/><param name=\"Type\" value=\"3\"/><param name=\"UseDataType\" value=\"2\"/></context>";
        }

        /// <summary>
        /// Reads a private field of the view by name and casts it to CheckBox. A missing field
        /// makes GetField return null and GetValue throw, and a field of another type makes the
        /// cast throw InvalidCastException.
        /// </summary>
        private static CheckBox Check(Control view, string field)
        {
            return (CheckBox)view.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
        }

        [Fact]
        public void HpXpG2GlonassG2ExtendedAndPrimaryLinkChosenInTheViewAreStored()
        {
            // The view is placed on a Form, which is disposed together with the store when the
            // test ends.
            using (ScreenStore store = new ScreenStore(HpXpG2))
            using (Form form = new Form())
            {
                HpXpG2View view = new HpXpG2View();
                form.Controls.Add(view);
                HpXpG2Controller controller = new HpXpG2Controller(view, new HpXpG2Model());
                // The product is set before Show because the page chosen depends on it; this one
                // has the HP/XP/G2 page.
                controller.Product = TaltezoProduct.Seapath330;
                store.Show<HpXpG2View>(controller);
                // Stored Enable "3" shows as checked, and UseSystems "1" shows as GLONASS off.
                Assert.True(Check(view, "chkEnabled").Checked);
                Assert.False(Check(view, "chkGlonass").Checked);

                Check(view, "chkGlonass").Checked = true;
                Check(view, "chkG2Extended").Checked = true;
                ComboBox links = (ComboBox)typeof(HpXpG2View).GetField("cmbPrimaryLink", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
                // PrimaryLink "0" selects the first link, whose name is "XP 1".
                Assert.Equal("XP 1", links.Text);
                // Index 1 is "XP 2", which is expected to be stored as PrimaryLink "1".
                links.SelectedIndex = 1;
                Assert.True(store.Save(controller));
                Assert.Equal("1", store.Stored("Sensors:DGNSS:HPXPG2", "PrimaryLink"));
                // After the edits, UseSystems goes from 1 to 3 with GLONASS on, ClockOrbMode0 goes
                // from 0 to 10 with G2 extended, and Enable stays 3.
                Assert.Equal("3", store.Stored("Sensors:DGNSS:HPXPG2", "UseSystems"));
                Assert.Equal("10", store.Stored("Sensors:DGNSS:HPXPG2", "ClockOrbMode0"));
                Assert.Equal("3", store.Stored("Sensors:DGNSS:HPXPG2", "Enable"));
            }
        }

        [Fact]
        public void AProductWithoutHpXpG2GetsTheNotAvailablePageAndNothingIsStored()
        {
            using (ScreenStore store = new ScreenStore(HpXpG2))
            {
                HpXpG2View view = new HpXpG2View();
                HpXpG2Controller controller = new HpXpG2Controller(view, new HpXpG2Model());
                // MRC is expected to get NotAvailableView instead of the HP/XP/G2 page, so Show is
                // given that type.
                controller.Product = TaltezoProduct.MRC;
                store.Show<NotAvailableView>(controller);

                // GLONASS is switched on through the view's property, yet Save must report success
                // and leave UseSystems at its seeded "1".
                view.UseGlonass.Value = true;
                Assert.True(store.Save(controller));
                Assert.Equal("1", store.Stored("Sensors:DGNSS:HPXPG2", "UseSystems"));
            }
        }

        [Fact]
        public void AnInterrogatorsSerialAndDpIdChangedInTheViewAreStoredWhereItStands()
        {
            // Vessel geometry and an empty Sensors context are seeded alongside Interrogator1,
            // which has serial 1001, DPID 1 and one transponder with Id 12.
            using (ScreenStore store = new ScreenStore(
                "<context name=\"Vessel\"><context name=\"Geometry\"><param name=\"LOA\" value=\"78.5\"/><param name=\"Beam\" value=\"17.2\"/>" +
                "<param name=\"Height\" value=\"14.0\"/><param name=\"Shape\" value=\"Ship\"/><param name=\"ShapeFormat\" value=\"Basic\"/>" +
                "<param name=\"NavRef\" value=\"0.0 0.0 0.0\"/></context></context><context name=\"Sensors\"/>" +
                "<context name=\"Interrogators\"><context name=\"Interrogator1\"><param name=\"Name\" value=\"Interrogator 1\"/>" +
                "<param name=\"Location\" value=\"30.0 0.0 6.0\"/><param name=\"Size\" value=\"0.5 0.1 0.4\"/><param name=\"Orientation\" value=\"0\"/>" +
                "<param name=\"DPID\" value=\"1\"/><param name=\"Serial\" value=\"1001\"/><param name=\"IPAddress\" value=\"127.0.0.1\"/>" +
                "<context name=\"Transponder0\"><param name=\"Id\" value=\"12\"/><param name=\"RangeMin\" value=\"0\"/><param name=\"RangeMax\" value=\"500\"/></context>" +
                "</context></context>"))
            {
                InterrogatorView view = new InterrogatorView();
                // The product is given both to the model's constructor and to the controller.
                InterrogatorController controller = new InterrogatorController(new InterrogatorModel(TaltezoProduct.DPS232), view);
                controller.Product = TaltezoProduct.DPS232;
                store.Show<InterrogatorView>(controller);
                // _serial and _dpId are private fields of the view, read through reflection.
                Control serial = (Control)typeof(InterrogatorView).GetField("_serial", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
                Control dpId = (Control)typeof(InterrogatorView).GetField("_dpId", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
                Assert.Equal("1001", serial.Text);

                serial.Text = "2002";
                dpId.Text = "4";
                // Only the serial box has its Validated event raised, yet both new values are
                // expected in the store.
                typeof(Control).GetMethod("OnValidated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(serial, new object[] { EventArgs.Empty });
                Assert.True(store.Save(controller));
                Assert.Equal("2002", store.Stored("Interrogators:Interrogator1", "Serial"));
                Assert.Equal("4", store.Stored("Interrogators:Interrogator1", "DPID"));
                // The untouched Transponder0 child context must survive the save with its Id.
                Assert.Equal("12", store.Stored("Interrogators:Interrogator1:Transponder0", "Id"));
                string[] location = store.Stored("Interrogators:Interrogator1", "Location").Split(' ');
                // Equal with precision 3 compares after rounding to three decimals, so the stored
                // X of 30 and Z of 6 pass whatever number of decimals the store writes.
                Assert.Equal(30.0, double.Parse(location[0], CultureInfo.InvariantCulture), 3);
                Assert.Equal(6.0, double.Parse(location[2], CultureInfo.InvariantCulture), 3);
            }
        }

        [Fact]
        public void AnAddedInterrogatorIsStoredAndADeletedOnesEntryRemoved()
        {
            using (ScreenStore store = new ScreenStore(
                "<context name=\"Vessel\"><context name=\"Geometry\"><param name=\"LOA\" value=\"78.5\"/><param name=\"Beam\" value=\"17.2\"/>" +
                "<param name=\"Height\" value=\"14.0\"/><param name=\"Shape\" value=\"Ship\"/><param name=\"ShapeFormat\" value=\"Basic\"/>" +
                "<param name=\"NavRef\" value=\"0.0 0.0 0.0\"/></context></context><context name=\"Sensors\"/>" +
                "<context name=\"Interrogators\"><context name=\"Interrogator1\"><param name=\"Name\" value=\"Interrogator 1\"/>" +
                "<param name=\"Location\" value=\"30.0 0.0 6.0\"/><param name=\"Size\" value=\"0.5 0.1 0.4\"/><param name=\"Orientation\" value=\"0\"/>" +
                "<param name=\"DPID\" value=\"1\"/><param name=\"Serial\" value=\"1001\"/><param name=\"IPAddress\" value=\"127.0.0.1\"/></context></context>"))
            {
                // The model is kept so the test can change interrogators directly through it, as
                // the page's add and delete would.
                InterrogatorModel model = new InterrogatorModel(TaltezoProduct.DPS232);
                InterrogatorController controller = new InterrogatorController(model, new InterrogatorView());
                controller.Product = TaltezoProduct.DPS232;
                store.Show<InterrogatorView>(controller);

                // Both calls report true on success; the new interrogator 2 is given DPID 5 and
                // serial "2002", the values read back below.
                Assert.True(model.DeleteInterrogator(1));
                Assert.True(model.AddNewInterrogator(2, 5, "2002", "Interrogator 2", IPAddress.Parse("127.0.0.2"), 0f, new PointF3D(10f, 0f, 5f)));
                Assert.True(store.Save(controller));
                Assert.Equal("2002", store.Stored("Interrogators:Interrogator2", "Serial"));
                Assert.Equal("5", store.Stored("Interrogators:Interrogator2", "DPID"));
                // The deleted interrogator's context must be gone from under Interrogators, not
                // just emptied, so looking it up by name is expected to return null.
                Config config = ConfigWrapper.Instance;
                Assert.Null(config.GetContextByName("Interrogator1", config.GetContextByName("Interrogators", config.RootContext)));
            }
        }
    }
}
