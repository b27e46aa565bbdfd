/*
 * Tests the interface screen, whose list holds each configured input or output; selecting an entry
 * shows that entry's detail control. Also tests the variable lookup used for the motion sensor
 * interfaces. Each screen test loads an XML fragment into the store and shows the view through its
 * controller, often inside a form so that list selection and detail controls work. It then edits
 * through the list or a named child control and checks the text Save writes for that interface.
 * Views are removed from their form before the form is disposed, so the controller can still save
 * them.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.ClientConfiguration.Windowed.View.Common;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation;
using Taltezo.Services.MRU;
using Xunit;

namespace Taltezo.ClientConfiguration.Tests
{
    /// <summary>The I/O interfaces screen on the configuration store, and the MRU5+ variable lookup its MRC interfaces load through.</summary>
    [Collection("Configlib")]
    public class ScreenInterfacesTests
    {
        /// <summary>
        /// One enabled telegram output and one monitoring point; the tests change Enable by text
        /// replacement on this string.
        /// </summary>
        private const string Telegram = "<context name=\"CommunicationInterface\"><context name=\"TelegramOutput\"><param name=\"Token\" value=\"0\"/>"
                + "<context name=\"TelegramOut1\"><param name=\"DisplayName\" value=\"Telegram 1\"/><param name=\"PortSetup\" value=\"ttyS0 9600 n 8 1 rs-232\"/>"
                + "<param name=\"Enable\" value=\"1\"/><param name=\"Output\" value=\"1\"/><param name=\"Interval\" value=\"1.0\"/>"
                + "<param name=\"NmeaMsg\" value=\"GGA\"/><param name=\"NmeaTalker\" value=\"GP\"/></context></context></context>"
                + "<context name=\"MonitoringPoints\"><context name=\"MP1\"><param name=\"Name\" value=\"Bridge\"/><param name=\"Location\" value=\"10.0 0.0 -15.0\"/></context></context>";

        [Fact]
        public void AnOutputSwitchedOnInTheListIsAChangeAndIsStoredEnabled()
        {
            using (ScreenStore store = new ScreenStore(Telegram.Replace("\"Enable\" value=\"1\"", "\"Enable\" value=\"0\"")))
            {
                CommunicationView view = new CommunicationView();
                CommunicationController controller = new CommunicationController(view, new CommunicationModel());
                store.Show<CommunicationView>(controller);
                bool changed = false;
                // The handler is attached after Show, so loading does not count as a change.
                controller.DataChanged += (sender, e) => changed = true;

                ((ListView)view.Controls.Find("interfaceList", true).Single()).Items[0].Checked = true;
                // Checking the list entry alone must raise DataChanged.
                Assert.True(changed);
                Assert.True(store.Save(controller));
                Assert.Equal("1", store.Stored("CommunicationInterface:TelegramOutput:TelegramOut1", "Enable"));
            }
        }

        [Fact]
        public void SwitchingOnARowAfterAnExcludedInterfaceEnablesThatRowsInterface()
        {
            // Adds a second, disabled output before the closing tags of the output group. The
            // replaced closing tags occur only once in Telegram, right after the first output.
            string twoOutputs = Telegram.Replace("\"Enable\" value=\"1\"", "\"Enable\" value=\"0\"").Replace("</context></context></context>",
                "</context><context name=\"TelegramOut2\"><param name=\"DisplayName\" value=\"Telegram 2\"/><param name=\"PortSetup\" value=\"ttyS1 9600 n 8 1 rs-232\"/>"
                + "<param name=\"Enable\" value=\"0\"/><param name=\"Output\" value=\"1\"/><param name=\"Interval\" value=\"1.0\"/>"
                + "<param name=\"NmeaMsg\" value=\"GGA\"/><param name=\"NmeaTalker\" value=\"GP\"/></context></context></context>");
            using (ScreenStore store = new ScreenStore(twoOutputs))
            {
                CommunicationView view = new CommunicationView();
                CommunicationController controller = new CommunicationController(view, new CommunicationModel());
                store.Show<CommunicationView>(controller);
                // Telegram 1 is excluded and the list is rebuilt before Telegram 2 is checked by
                // its text.
                view.InterfaceList.Single(item => item.DisplayName == "Telegram 1").Exclude = true;
                view.InitializeList(false);

                ListView list = (ListView)view.Controls.Find("interfaceList", true).Single();
                list.Items.Cast<ListViewItem>().Single(item => item.Text == "Telegram 2").Checked = true;
                Assert.True(store.Save(controller));
                // Only Telegram 2 must be enabled; Telegram 1 keeps its stored 0.
                Assert.Equal("1", store.Stored("CommunicationInterface:TelegramOutput:TelegramOut2", "Enable"));
                Assert.Equal("0", store.Stored("CommunicationInterface:TelegramOutput:TelegramOut1", "Enable"));
            }
        }

        [Fact]
        public void TelegramIntervalTypedForTheSelectedOutputIsStored()
        {
            using (ScreenStore store = new ScreenStore(Telegram))
            {
                CommunicationView view = new CommunicationView();
                CommunicationController controller = new CommunicationController(view, new CommunicationModel());
                store.Show<CommunicationView>(controller);

                ListView list = (ListView)view.Controls.Find("interfaceList", true).Single();
                using (Form form = new Form())
                {
                    form.Controls.Add(view);
                    form.Show();
                    list.Items.Cast<ListViewItem>().Single(item => item.Text == "Telegram 1").Selected = true;
                    // The telegram detail control is held in a private field, so it is read
                    // through reflection.
                    Control telegramOut = (Control)view.GetType().GetField("_telegramOutControl", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
                    // The interval is typed while Telegram 1 is selected, so it is expected to be
                    // stored on that output.
                    ScreenStore.TypeInto(telegramOut, "_intervalBox", "2.5");
                    form.Controls.Remove(view);
                }
                Assert.True(store.Save(controller));
                Assert.Equal("2.5", store.Stored("CommunicationInterface:TelegramOutput:TelegramOut1", "Interval"));
            }
        }

        /// <summary>
        /// A gyro input whose port setup has the parity letter "e", which the parity list is
        /// expected to show as "Even".
        /// </summary>
        private const string Gyro = "<context name=\"CommunicationInterface\"><context name=\"Input\"><context name=\"Gyro1\">"
                + "<param name=\"DisplayName\" value=\"Gyro 1\"/><param name=\"PortSetup\" value=\"async ttyS0 4800 e 7 2 rs-232\"/>"
                + "<param name=\"Enable\" value=\"1\"/><param name=\"Type\" value=\"1\"/></context></context></context>";

        /// <summary>The selected gyro input's serial settings, as the view shows them.</summary>
        private static SerialProperties ShowGyroSerial(ScreenStore store, Form form)
        {
            CommunicationView view = new CommunicationView();
            // The controller is created inline, because this helper never saves; it only returns
            // the selected gyro's serial settings.
            store.Show<CommunicationView>(new CommunicationController(view, new CommunicationModel()));
            form.Controls.Add(view);
            form.Show();
            ((ListView)view.Controls.Find("interfaceList", true).Single()).Items[0].Selected = true;
            // The cast throws if the named control is not a SerialProperties.
            return (SerialProperties)ScreenStore.Named(view, "_serialProperties");
        }

        [Fact]
        public void AnInputsStoredParityIsShownInTheParityList()
        {
            using (ScreenStore store = new ScreenStore(Gyro))
            using (Form form = new Form())
            {
                SerialProperties serial = ShowGyroSerial(store, form);
                ComboBox parity = (ComboBox)ScreenStore.Named(serial, "_parityBox");
                Assert.Equal("Even", parity.SelectedItem);
            }
        }

        [Fact]
        public void OpeningTheAdvancedSerialSettingsMakesRoomForThem()
        {
            using (ScreenStore store = new ScreenStore(Gyro))
            using (Form form = new Form())
            {
                SerialProperties serial = ShowGyroSerial(store, form);
                // Expanding the advanced group must make the serial control at least as tall as
                // the group's bottom edge; if it does not, the message shows both values.
                serial.grpAdvanced.Expanded = true;
                Assert.True(serial.Height >= serial.grpAdvanced.Bottom, serial.Height + " < " + serial.grpAdvanced.Bottom);
            }
        }

        /// <summary>
        /// A DGNSS input with a GGA output interval of 5.
        /// </summary>
        private const string Dgnss = "<context name=\"CommunicationInterface\"><context name=\"Input\"><context name=\"Dgnss1\">"
                + "<param name=\"DisplayName\" value=\"DGNSS 1\"/><param name=\"PortSetup\" value=\"async ttyS1 9600 n 8 1 rs-232\"/>"
                + "<param name=\"Enable\" value=\"1\"/><param name=\"Type\" value=\"1\"/><param name=\"GGAOutputInterval\" value=\"5\"/></context></context></context>";

        [Fact]
        public void UncheckingTheGgaIntervalOfADgnssInputStoresZero()
        {
            using (ScreenStore store = new ScreenStore(Dgnss))
            using (Form form = new Form())
            {
                CommunicationView view = new CommunicationView();
                CommunicationController controller = new CommunicationController(view, new CommunicationModel());
                store.Show<CommunicationView>(controller);
                form.Controls.Add(view);
                form.Show();
                ((ListView)view.Controls.Find("interfaceList", true).Single()).Items[0].Selected = true;
                // The DGNSS detail control is fetched by name; unchecking its interval box is
                // expected to store 0 in place of 5.
                Control dgnss = ScreenStore.Named(view, "_dgnssControl");
                ((CheckBox)ScreenStore.Named(dgnss, "chkGgaInterval")).Checked = false;
                // The view is removed before saving and before the form is disposed.
                form.Controls.Remove(view);
                Assert.True(store.Save(controller));
                Assert.Equal("0", store.Stored("CommunicationInterface:Input:Dgnss1", "GGAOutputInterval"));
            }
        }

        private const string Radio = "<context name=\"CommunicationInterface\"><context name=\"Input\"><context name=\"Radio1\">"
                + "<param name=\"DisplayName\" value=\"Radio 1\"/><param name=\"PortSetup\" value=\"async ttyS1 9600 n 8 1 rs-232\"/>"
                + "<param name=\"Enable\" value=\"1\"/><param name=\"Type\" value=\"1\"/><param name=\"Frequency\" value=\"457500000\"/></context></context></context>";

        [Fact]
        public void ClearingTheRadioLinkFrequencyInTheViewKeepsTheStoredFrequency()
        {
            using (ScreenStore store = new ScreenStore(Radio))
            using (Form form = new Form())
            {
                CommunicationView view = new CommunicationView();
                CommunicationController controller = new CommunicationController(view, new CommunicationModel());
                store.Show<CommunicationView>(controller);
                form.Controls.Add(view);
                form.Show();
                ((ListView)view.Controls.Find("interfaceList", true).Single()).Items[0].Selected = true;
                // Empty text is typed into the frequency box, and the stored 457500000 must
                // survive the save.
                ScreenStore.TypeInto(ScreenStore.Named(view, "_radioLinkControl"), "txtFrequency", "");
                form.Controls.Remove(view);
                Assert.True(store.Save(controller));
                Assert.Equal("457500000", store.Stored("CommunicationInterface:Input:Radio1", "Frequency"));
            }
        }

        [Fact]
        public void AVersion1VariableIdIsReadInTheMru5NumberingAndOneWithoutCounterpartIsUnknown()
        {
            bool remapped;
            // With true, an id from the older numbering is read in the base-variable numbering:
            // the roll id maps to the base roll id and remapped is set.
            Mru5pVariable roll = Mru5pLookup.GetVariable((ushort)MRU5Variables.Roll, true, out remapped);
            Assert.Equal((ushort)Mru5pBaseVariables.MRU5P_BV_ROLL, roll.Id);
            Assert.True(remapped);

            // Asking for the base roll id with false returns the same instance, and remapped is
            // not set.
            Assert.Same(roll, Mru5pLookup.GetVariable((ushort)Mru5pBaseVariables.MRU5P_BV_ROLL, false, out remapped));
            Assert.False(remapped);
            // An older id with no counterpart, and MaxId with false, both return null.
            Assert.Null(Mru5pLookup.GetVariable((ushort)MRU5Variables.MagR, true, out remapped));
            Assert.Null(Mru5pLookup.GetVariable(Mru5pLookup.MaxId, false, out remapped));
        }
    }
}
