/*
 * Opens each TalteDor screen against one SimulatedReceiver, shared through the "receiver"
 * collection by ScreenTests and ConnectDialogTests, so their tests run one at a time on the same
 * simulator and the same GPSDatabase singleton. For every test the constructor unmutes and resets
 * the simulator, takes a connection from Screen.Connection and records the receiver's settings as
 * the original configuration. A test shows a screen, sets cells or clicks buttons, then pumps the
 * message loop with Until or Wait.For until the screen, database or simulator reaches the expected
 * state. Many tests reset the simulator, or set a value back, at the end.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CommonCode;
using CustomControls;
using Xunit;

namespace TalteDor.Tests
{
    /// <summary>Each screen as the program opens it, on the program's TCP/IP connection to the simulated receiver.</summary>
    [Collection("receiver")]
    public class ScreenTests
    {
        /// <summary>
        /// The collection fixture: one simulator for both test classes.
        /// </summary>
        private readonly SimulatedReceiver sim;
        /// <summary>
        /// A singleton, so values written by one test are still there in the next.
        /// </summary>
        private readonly GPSDatabase db = GPSDatabase.Instance;
        private readonly SerialConnection connection;

        public ScreenTests(SimulatedReceiver sim)
        {
            this.sim = sim;
            // Some tests silence the simulator; each test starts with it sending again.
            sim.Server.Receiver.Silent = false;
            sim.Server.Receiver.Reset();
            connection = Screen.Connection(sim);
            // Recorded after the reset and the new connection.
            db.StoreOriginalReceiverConfig();
        }

        /// <summary>
        /// Throws if no row has the name. The tests read column 1, the value the receiver holds,
        /// and write column 2, the value a save sends.
        /// </summary>
        private static CustomItem Cell(PropertiesControlView grid, string row, int column)
        {
            return grid.Rows.First(r => r.Name == row).Items[column];
        }

        /// <summary>Lets the screens' timers run until the condition holds, at most 30 s.</summary>
        private static bool Until(Func<bool> condition)
        {
            // DoEvents runs this thread's pending messages and timer ticks before each check.
            // Several tests ignore the result and assert afterwards, so a failure shows the value
            // actually reached.
            return Wait.For(() => { Application.DoEvents(); return condition(); }, 30);
        }

        [Fact]
        public void LaunchPadRaisesTheScreenButtonsAndShowsTheCorrectionScreens()
        {
            var view = new LaunchPadControlView();
            bool opened = false;
            view.buttonSatelliteInfoClick += (s, e) => opened = true;
            using (Screen.Show(view, 0))
            {
                // The click must raise buttonSatelliteInfoClick to the handler above at once; the
                // beacon button only shows later.
                Screen.Click(Screen.Get<Control>(view, "buttonSatelliteInfo"));
                Assert.True(opened);
                Assert.True(Until(() => Screen.Get<Control>(view, "buttonBeaconInfo").Visible));
            }
        }

        [Fact]
        public void AboutShowsTheProgramVersion()
        {
            var view = new AboutControlView();
            // The failure message is the text the label shows.
            using (Screen.Show(view, 0))
                Assert.True(Until(() => view.labelPMVersion_Text.Contains(typeof(AboutControlView).Assembly.GetName().Version.ToString())), view.labelPMVersion_Text);
        }

        [Fact]
        public void HeadingInfoShowsTheReceiversHeading()
        {
            var view = new HeadingInfoControlView(connection);
            using (Screen.Show(view, 0))
            {
                // The simulated heading turns 3 degrees a second: all is checked at the same moment.
                double shown = 0;
                // The heading text has a trailing degree sign and is parsed with the invariant
                // culture; it must lie within 15° of the simulator's heading, and the database
                // pitch within 1° of its pitch.
                Assert.True(Until(() => db.DataVectorConfig.Heading == view.textBoxHeading_Text
                    && double.TryParse(view.textBoxHeading_Text.TrimEnd('°'), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out shown)
                    && Math.Abs(shown - sim.Server.Receiver.Heading) % 360 <= 15
                    && Math.Abs(db.DataVectorConfig.dPitch - sim.Server.Receiver.Pitch) <= 1
                    && db.DataVectorConfig.Pitch == view.textBoxPitch_Text), view.textBoxHeading_Text + " " + view.textBoxPitch_Text);
            }
        }

        [Fact]
        public void HeadingInfoShowsTheRateOfTurnInTheChosenUnit()
        {
            var view = new HeadingInfoControlView(connection);
            using (Screen.Show(view, 0))
            {
                // the simulated receiver turns 180 degrees a minute
                view.comboBoxROTUnits_SelectedIndex = 0;
                // Unit 0 is degrees a second: 180°/min gives 3.0°/s. The wait's result is dropped
                // so Assert.Equal reports the text shown.
                Until(() => view.textBoxROT_Text == "3.0°/s");
                Assert.Equal("3.0°/s", view.textBoxROT_Text);
                // Unit 1 is degrees a minute: the same turn reads 180.0°/min.
                view.comboBoxROTUnits_SelectedIndex = 1;
                Until(() => view.textBoxROT_Text == "180.0°/min");
                Assert.Equal("180.0°/min", view.textBoxROT_Text);
            }
        }

        [Fact]
        public void HeadingInfoRateOfTurnNeedleFollowsTheDialLabels()
        {
            var view = new HeadingInfoControlView(connection);
            using (Screen.Show(view, 0))
            {
                view.comboBoxROTUnits_SelectedIndex = 0;
                Assert.True(Until(() => view.textBoxROT_Text == "3.0°/s"));
                var panel = Screen.Get<Control>(view, "panelVectorDashboardROT");
                using (var bmp = new System.Drawing.Bitmap(panel.Width, panel.Height))
                using (var g = System.Drawing.Graphics.FromImage(bmp))
                {
                    // The panel is painted straight into the bitmap, so the check does not depend
                    // on the screen.
                    Screen.Call(panel, "OnPaint", new PaintEventArgs(g, panel.ClientRectangle));
                    // 3 °/s lies halfway between the labels 2 (45° right) and 4 (90° right): halfway out
                    // from the dial's centre (c, c) the needle, 67.5° right, passes (c + 0.46c, c - 0.19c).
                    int c = (panel.Height + (int)(panel.Height * 0.2)) / 2;
                    // Worked: 0.5·sin 67.5° ≈ 0.46 and 0.5·cos 67.5° ≈ 0.19. For a 100-pixel panel
                    // c = (100 + 20) / 2 = 60, so x = 60 + 27 = 87 and y = 60 − 11 = 49, the casts
                    // cutting 27.6 and 11.4.
                    int x = c + (int)(c * 0.46), y = c - (int)(c * 0.19);
                    // One pixel either side of y allows for the needle's line falling on the next
                    // row.
                    Assert.Contains(new[] { y - 1, y, y + 1 }, py => bmp.GetPixel(x, py).ToArgb() == System.Drawing.Color.Black.ToArgb());
                }
            }
        }

        [Fact]
        public void ReceiverInfoShowsTheReceiverIdentity()
        {
            db.DataRxConfig.Thisport = "";      // as a new connection starts (a demo run before sets PORTA)
            // Reads the receiver's settings again after the port was cleared, so the screen starts
            // from fresh values.
            connection.Configurator.ReQueryReceiverSettings();
            var view = new ReceiverInfoControlView();
            using (Screen.Show(view, 0))
            {
                Until(() => view.textBoxSerialNumber_Text == "12345678" && view.textBoxSoftwareVersion_Text.Contains("6.3Ac16") && view.textBoxPortA_Text != "N/A");
                Assert.Equal("12345678", view.textBoxSerialNumber_Text);
                Assert.Contains("6.3Ac16", view.textBoxSoftwareVersion_Text);
                Assert.Equal("Serial @ 19200", view.textBoxPortA_Text);     // the port of the simulator's $>JBAUD,19200,PORTA
                // The simulator reports only port A, so port B stays N/A.
                Assert.Equal("N/A", view.textBoxPortB_Text);
            }
        }

        [Fact]
        public void PositionInfoShowsThePosition()
        {
            var view = new PositionInfoControlView(connection);
            using (Screen.Show(view, 0))
            {
                var grid = Screen.Get<PropertiesControlView>(view, "propertiesControlView1");
                // Latitude in degrees, minutes and seconds, and reference station 133, both from
                // the simulator.
                Until(() => Cell(grid, "Latitude", 1).Text.StartsWith("51°") && Cell(grid, "ReferenceID", 1).Text == "133");
                Assert.StartsWith("51°", Cell(grid, "Latitude", 1).Text);
                Assert.Equal("133", Cell(grid, "ReferenceID", 1).Text);

                // Choosing DDD in the format column stores index 2 in the registry and turns the
                // latitude into decimal degrees at once.
                Cell(grid, "Latitude", 2).Text = "DDD";
                Assert.Equal(2, PM3.PocketMaxRegistryHandler.Instance.DMSTypeIndex);
                Assert.StartsWith("51.0", Cell(grid, "Latitude", 1).Text);
                // Set back to DMS, as the registry keeps the format for later tests.
                Cell(grid, "Latitude", 2).Text = "DMS";
            }
        }

        [Fact]
        public void SatellitesInfoShowsTheSatellitesAndTheirBars()
        {
            var view = new SatellitesInfoControlView(connection);
            using (Screen.Show(view, 0))
            {
                // Ten satellites tracked; the first three bars carry PRNs 2, 5 and 8.
                Until(() => view.textBoxGNSSTracked_Text == "10" && view.vGPSProgressBars.Take(3).Select(b => b.HeaderText).SequenceEqual(new[] { "2", "5", "8" }));
                Assert.Equal("10", view.textBoxGNSSTracked_Text);
                Assert.Equal(new[] { "2", "5", "8" }, view.vGPSProgressBars.Take(3).Select(b => b.HeaderText));
                Label number = Screen.Get<Label>(view.vGPSProgressBars[0], "labelHeader");
                // The PRN label is tall enough for its text.
                Assert.InRange(number.PreferredHeight, 1, number.Height);
            }
        }

        [Fact]
        public void SatellitesInfoHidesTheBarOfASatelliteNoLongerTracked()
        {
            var view = new SatellitesInfoControlView(connection);
            using (Screen.Show(view, 0))
            {
                // The tenth bar (index 9) must first be showing PRN 29.
                Until(() => view.vGPSProgressBars[9].Visible && view.vGPSProgressBars[9].HeaderText == "29");
                // Silenced and pumped, the simulator sends nothing more, so no new sentence fills
                // db.PRN again after the change below.
                sim.Server.Receiver.Silent = true;
                Screen.Pump(1.5);
                db.PRN[9] = 0;      // the tenth of the ten satellites drops out
                Until(() => !view.vGPSProgressBars[9].Visible);
                Assert.False(view.vGPSProgressBars[9].Visible);
                // Only the dropped satellite's bar is hidden; the ninth stays.
                Assert.True(view.vGPSProgressBars[8].Visible);
            }
        }

        [Fact]
        public void SBASInfoShowsTheSatellitesAndBitErrorRates()
        {
            var view = new SBASInfoControlView(connection);
            using (Screen.Show(view, 0))
            {
                int ber;
                // The first SBAS PRN is 135, and its bit error rate, parsed as an integer, must
                // lie between 10 and 30.
                Until(() => Screen.Get<TextBox>(view, "textBoxPRN1").Text == "135" && int.TryParse(view.labelPRN1_BER_Text, out ber) && ber >= 10 && ber <= 30);
                Assert.Equal("135", Screen.Get<TextBox>(view, "textBoxPRN1").Text);
                Assert.InRange(int.Parse(view.labelPRN1_BER_Text), 10, 30);
            }
        }

        [Fact]
        public void LBandInfoShowsTheServiceFrequency()
        {
            var view = new LBandInfoControlView();
            using (Screen.Show(view, 0))
            {
                // The L-band frequency in use, shown with four decimals.
                Until(() => Screen.Get<TextBox>(view, "textBoxOmnistarFreqUsed").Text == "1557.8450");
                Assert.Equal("1557.8450", Screen.Get<TextBox>(view, "textBoxOmnistarFreqUsed").Text);
            }
        }

        [Fact]
        public void LBandInfoNamesTheSpotBeamWhereTheDecimalSeparatorIsAComma()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Under de-DE the decimal separator is a comma; the spot beam must still be named.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                var view = new LBandInfoControlView();
                using (Screen.Show(view, 0))
                {
                    Until(() => view.textBoxSpotBeam_Text == "Eastern U.S. - MSV-E");
                    Assert.Equal("Eastern U.S. - MSV-E", view.textBoxSpotBeam_Text);
                }
            }
            finally
            {
                // Restored in finally, so later tests on this thread keep the culture they had.
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void BeaconInfoShowsTheBeacon()
        {
            var view = new BeaconInfoControlView();
            using (Screen.Show(view, 0))
            {
                var grid = Screen.Get<PropertiesControlView>(view, "propertiesControlView1");
                int painted = -1;
                // Records Value1 at the moment panelBars paints, so the test sees the value on the
                // drawn bar and not just the property; -1 means not yet painted.
                Screen.Get<Control>(Screen.Get<Control>(view, "verticalProgressBar1"), "panelBars").Paint += (s, e) => painted = view.verticalProgressBar1_Value1;
                Until(() => painted == 42 && grid.Rows.SelectMany(r => r.Items).Any(i => i.Text == "313.0"));
                Assert.Equal(42, painted);
                // The label shows the same 42, and some grid cell shows 313.0.
                Assert.Equal("42", Screen.Get<Label>(view, "labelSSValue").Text);
                Assert.Contains(grid.Rows.SelectMany(r => r.Items), i => i.Text == "313.0");
            }
        }

        [Fact]
        public void DGPSConfigListsStationsAndWritesTheDifferentialSource()
        {
            var view = new DGPSConfigControlView(connection);
            using (Screen.Show(view, 0.5))
            {
                // The first region and its first country list three stations.
                Screen.Get<ComboBox>(view, "comboBoxRegion").SelectedIndex = 0;
                Screen.Get<ComboBox>(view, "comboBoxCountry").SelectedIndex = 0;
                Assert.Equal(3, Screen.Get<ComboBox>(view, "comboBoxStation").Items.Count);

                var grid = Screen.Get<PropertiesControlView>(view, "propertiesControlView1");
                Cell(grid, "DiffSource", 2).Text = "BEACON";
                // OnSaveSettings is called as the screen's own save would call it.
                Screen.Call(view, "OnSaveSettings");
                Until(() => sim.Server.Receiver.Get("DIFF") == "BEACON");
                Assert.Equal("BEACON", sim.Server.Receiver.Get("DIFF"));
                // The database is checked after the simulator, with its own 30 s wait.
                Assert.True(Wait.For(() => db.DataRxConfig.DiffSource == "BEACON", 30));
            }
            // Put back by hand: this test does not reset the simulator.
            sim.Server.Receiver.Set("DIFF", "SBAS");
        }

        [Fact]
        public void TerminalSendsACommandAndShowsTheReply()
        {
            var view = new TerminalConfigControlView(connection);
            using (Screen.Show(view, 0.5))
            {
                // Cleared so the reply found below is this command's.
                db.ClearTerminalData();
                // $JI is answered with the simulator's serial number, 12345678.
                Screen.Get<ComboBox>(view, "comboBoxTerminalCommands").Text = "$JI";
                Screen.Click(Screen.Get<Button>(view, "buttonCommandSend"));
                Until(() => Screen.Get<TextBox>(view, "textBoxTerminal").Text.Contains("$>JI,12345678"));
                Assert.Contains("$>JI,12345678", Screen.Get<TextBox>(view, "textBoxTerminal").Text);
            }
        }

        [Fact]
        public void TerminalHotKeyIsKeptInTheRegistryAndSent()
        {
            var view = new TerminalConfigControlView(connection);
            using (Screen.Show(view, 0.5))
            {
                Screen.Get<TextBox>(view, "textBoxValue1Lvl1").Text = "$JATT,HBIAS";
                Screen.Get<TextBox>(view, "textBoxValue1Lvl1").Focus();
                // Leaving the box and the text change are raised by hand, as the user's typing and
                // leaving would raise them; the value then reaches the hot-key registry.
                Screen.Call(Screen.Get<TextBox>(view, "textBoxValue1Lvl1"), "OnLeave", EventArgs.Empty);
                Screen.Call(Screen.Get<TextBox>(view, "textBoxValue1Lvl1"), "OnTextChanged", EventArgs.Empty);
                Assert.Equal("$JATT,HBIAS", PM3.HotKeyRegistryHandler.Instance.HotKeyValue1Lvl1);
                db.ClearTerminalData();
                // The hot-key button sends the stored command; the simulator's answer starts
                // "$>JATT,HBIAS,".
                Screen.Click(Screen.Get<Button>(view, "button1Lvl1"));
                Until(() => db.TerminalData.Contains("$>JATT,HBIAS,"));
                Assert.Contains("$>JATT,HBIAS,", db.TerminalData);
            }
        }

        [Fact]
        public void MessagesConfigWritesAMessageRate()
        {
            var view = new MessagesConfigControlView(connection);
            using (Screen.Show(view, 0.5))
            {
                var grid = Screen.Get<PropertiesControlView>(view, "propertiesControlViewPortA");
                // ZDA on port A is set to 1, saved, and read off the simulator as a rate of 1.
                Cell(grid, "ZDA", 2).Text = "1";
                Screen.Call(view, "OnSaveSettings");
                Until(() => sim.Server.Receiver.Rate("GPZDA") == 1);
                Assert.Equal(1, sim.Server.Receiver.Rate("GPZDA"));
            }
        }

        [Fact]
        public void MessagesConfigKeepsASavedRateOfTheProgramsMessages()
        {
            var view = new MessagesConfigControlView(connection);
            using (Screen.Show(view, 0.5))
            {
                var grid = Screen.Get<PropertiesControlView>(view, "propertiesControlViewPortA");
                Cell(grid, "GGA", 2).Text = "5 Hz";     // one of the program's messages, from 1 Hz
                Screen.Call(view, "OnSaveSettings");
                // A fixed pump, then the rate is asserted at once.
                Screen.Pump(1);
                Assert.Equal(5, sim.Server.Receiver.Rate("GPGGA"));
            }
            Assert.Equal("5 Hz", db.OriginalConfigPortA.sGGARate);     // the Original the screen shows next
            // Reset, as GGA was left at 5 Hz.
            sim.Server.Receiver.Reset();
        }

        [Fact]
        public void MessagesConfigStartsFromTheReceiversRatesAndSaveKeepsThem()
        {
            sim.Server.Receiver.HandleCommand("$JASC,GPVTG,1,PORTA");    // the receiver already sends VTG
            // Read back and stored as the original, so both of the screen's columns start with VTG
            // on.
            connection.Configurator.ReQueryReceiverSettings();
            db.StoreOriginalReceiverConfig();
            var view = new MessagesConfigControlView(connection);
            using (Screen.Show(view, 0.5))
            {
                var grid = Screen.Get<PropertiesControlView>(view, "propertiesControlViewPortA");
                Until(() => Cell(grid, "VTG", 2).Text == "1 Hz");
                // Column 1 and column 2 both start at the receiver's 1 Hz.
                Assert.Equal("1 Hz", Cell(grid, "VTG", 1).Text);
                Assert.Equal("1 Hz", Cell(grid, "VTG", 2).Text);

                // the VTG row is selected and left (its rate list opens and closes), GLL is set to 5 s
                int vtg = grid.Rows.FindIndex(r => r.Name == "VTG");
                grid.listView1_Items[vtg].Selected = true;
                grid.listView1_Items[vtg].Selected = false;
                Cell(grid, "GLL", 2).Text = "5 sec";
                Screen.Call(view, "OnSaveSettings");
                Until(() => sim.Server.Receiver.Rate("GPGLL") > 0);
                // VTG's rate is still 1: opening and closing its rate list sent no other rate.
                Assert.Equal(1, sim.Server.Receiver.Rate("GPVTG"));
                Assert.Equal(1, sim.Server.Receiver.Rate("GPGLL"));     // 0.2 Hz, which the simulated receiver rounds up
                Until(() => Cell(grid, "GGA", 2).Text == "1 Hz");
                Assert.Equal("1 Hz", Cell(grid, "GGA", 2).Text);        // read back as sent once the save is done
            }
            // Reset turns VTG and GLL off again.
            sim.Server.Receiver.Reset();
        }

        [Fact]
        public void LoadConfigWritesTheFileToTheReceiver()
        {
            string file = Path.GetTempFileName();
            // A ; comment line, then two receiver commands with a WAIT,1S line between them.
            File.WriteAllLines(file, new[] { "; test profile", "$JAGE,600", "WAIT,1S", "$JMASK,12" });
            var view = new LoadConfigControlView(connection);
            // Start is given the file before the form is shown.
            view.Start(file);
            view.Show();
            // Waits for the last command's effect; AGE, sent before it, is then checked.
            Assert.True(Wait.For(() => { Application.DoEvents(); return sim.Server.Receiver.Get("MASK") == "12"; }, 30));
            Assert.Equal("600", sim.Server.Receiver.Get("AGE"));
            view.Close();
            File.Delete(file);
            // Reset undoes AGE and MASK.
            sim.Server.Receiver.Reset();
        }

        [Fact]
        public void ReceiverConfigSavesTheSettingsAsAParFile()
        {
            string file = Path.GetTempFileName();
            // Writes the configuration the database holds into a profile file of receiver
            // commands.
            db.WriteOutConfigToFile(file);
            string[] lines = File.ReadAllLines(file);
            Assert.Contains("$JATT,GYROAID,YES", lines);
            Assert.Contains("$JDIFF,SBAS", lines);
            File.Delete(file);
        }

        [Fact]
        public void HeadingConfigWritesHBiasAndReadsItBack()
        {
            var view = new HeadingConfigControlView(connection);
            using (Screen.Show(view, 0.5))
            {
                var grid = Screen.Get<PropertiesControlView>(view, "propertiesControlView1");
                Cell(grid, "HeadingBias", 2).Text = "1.5";
                Screen.Call(view, "OnSaveSettings");
                // The simulator holds 1.5, and the database then reads it back.
                Until(() => sim.Server.Receiver.Get("HBIAS") == "1.5");
                Assert.Equal("1.5", sim.Server.Receiver.Get("HBIAS"));
                Assert.True(Wait.For(() => db.DataVectorConfig.HBias == "1.5", 30));
            }
            sim.Server.Receiver.Reset();
        }

        [Fact]
        public void HeadingConfigStartStopOffersTheHBiasFromHeadingAndCog()
        {
            // HBIAS 7 on the simulator, read back before the screen opens.
            sim.Server.Receiver.Set("HBIAS", "7");
            connection.Configurator.ReQueryReceiverSettings();
            var view = new HeadingConfigControlView(connection);
            string offered = null;
            // A WinForms Timer ticks on this thread, also inside a modal box's own message loop;
            // its handler records each open modal box's title and closes the box with Yes.
            using (var answer = new Timer { Interval = 200 })
            using (Screen.Show(view, 0.5))
            {
                // the box asking to set the new HBIAS is answered Yes
                answer.Tick += (s, e) => { foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) { offered = box.Text; box.DialogResult = DialogResult.Yes; } };
                answer.Start();
                // Start, a pumped pause, then Stop, which asks whether to set HBIAS.
                Screen.Click(Screen.Get<Button>(view, "buttonStartStop"));
                Screen.Pump(3);
                Screen.Click(Screen.Get<Button>(view, "buttonStartStop"));
                Assert.Equal("Set HBIAS to COG", offered);
                // the simulated receiver's COG is its heading: the new HBIAS is the one it had
                Assert.True(Until(() => sim.Server.Receiver.Get("HBIAS") != "7"));
                // Within half a degree of the 7 set above.
                Assert.InRange(double.Parse(sim.Server.Receiver.Get("HBIAS"), System.Globalization.CultureInfo.InvariantCulture), 6.5, 7.5);
                // The time constant HTAU is also written, as 2.0.
                Assert.Equal("2.0", sim.Server.Receiver.Get("HTAU"));
            }
            sim.Server.Receiver.Reset();
        }

        [Fact]
        public void PositioningConfigWritesTheMaskAngle()
        {
            var view = new PositioningConfigControlView(connection);
            using (Screen.Show(view, 0.5))
            {
                var grid = Screen.Get<PropertiesControlView>(view, "propertiesControlView1");
                Cell(grid, "ElevationMask", 2).Text = "0";      // from 5; 0 is a mask like any other
                Screen.Call(view, "OnSaveSettings");
                Until(() => sim.Server.Receiver.Get("MASK") == "0");
                Assert.Equal("0", sim.Server.Receiver.Get("MASK"));
                // The database must follow the simulator.
                Assert.True(Wait.For(() => db.DataRxConfig.MaskAngle == "0", 30));
            }
            sim.Server.Receiver.Reset();
        }

        [Fact]
        public void PositioningConfigWritesAMaskPutBackToItsFirstValue()
        {
            var view = new PositioningConfigControlView(connection);
            using (Screen.Show(view, 0.5))
            {
                var grid = Screen.Get<PropertiesControlView>(view, "propertiesControlView1");
                // Saved once at 12 first.
                Cell(grid, "ElevationMask", 2).Text = "12";     // from 5
                Screen.Call(view, "OnSaveSettings");
                Until(() => sim.Server.Receiver.Get("MASK") == "12");
                Assert.True(Wait.For(() => db.DataRxConfig.MaskAngle == "12", 30));
                // Saving again must still send 5, although 5 is the value at connect.
                Cell(grid, "ElevationMask", 2).Text = "5";      // back to the mask read at connect
                Screen.Call(view, "OnSaveSettings");
                Until(() => sim.Server.Receiver.Get("MASK") == "5");
                Assert.Equal("5", sim.Server.Receiver.Get("MASK"));
            }
            sim.Server.Receiver.Reset();
        }

        /// <summary>Sets the mask on the positioning screen and saves it, as Yes on leaving the screen does.</summary>
        private void SaveMask(string mask)
        {
            // Each call opens a new positioning screen and waits for the database to hold the
            // mask.
            var view = new PositioningConfigControlView(connection);
            using (Screen.Show(view, 0.5))
            {
                Cell(Screen.Get<PropertiesControlView>(view, "propertiesControlView1"), "ElevationMask", 2).Text = mask;
                Screen.Call(view, "OnSaveSettings");
                Assert.True(Wait.For(() => db.DataRxConfig.MaskAngle == mask, 30));
            }
        }

        [Fact]
        public void PositioningConfigAsksWhenTheMaskDiffersFromTheSavedOne()
        {
            // The receiver now holds 12, while the value at connect was 5.
            SaveMask("12");     // from 5
            var view = new PositioningConfigControlView(connection);
            using (Screen.Show(view, 0.5))
            {
                var grid = Screen.Get<PropertiesControlView>(view, "propertiesControlView1");
                // Column 2 starts from what the receiver holds, so nothing is marked as changed.
                Assert.False(grid.ChangesToSave);                 // shows what the receiver holds
                Cell(grid, "ElevationMask", 2).Text = "5";      // back to the mask read at connect
                // 5 differs from the held 12, so it counts as a change even though it was the
                // value at connect.
                Assert.True(grid.ChangesToSave);
            }
            sim.Server.Receiver.Reset();
        }

        [Fact]
        public void PositioningConfigDiscardShowsTheSavedMaskAndALaterSaveKeepsIt()
        {
            SaveMask("12");
            var view = new PositioningConfigControlView(connection);
            using (Screen.Show(view, 0.5))
            {
                var grid = Screen.Get<PropertiesControlView>(view, "propertiesControlView1");
                Cell(grid, "ElevationMask", 2).Text = "20";
                // Discarding returns column 2 to the held 12.
                grid.DiscardChanges();                          // No on leaving
                Assert.Equal("12", Cell(grid, "ElevationMask", 2).Text);
            }
            var heading = new HeadingConfigControlView(connection);
            using (Screen.Show(heading, 0.5))
            {
                // A save from another screen must not carry the discarded 20 along.
                Cell(Screen.Get<PropertiesControlView>(heading, "propertiesControlView1"), "HeadingBias", 2).Text = "2.5";
                Screen.Call(heading, "OnSaveSettings");
                Until(() => sim.Server.Receiver.Get("HBIAS") == "2.5");
            }
            // MASK stayed at 12.
            Assert.Equal("12", sim.Server.Receiver.Get("MASK"));
            sim.Server.Receiver.Reset();
        }

        [Fact]
        public void SaveSettingsDisconnectRestoresTheOriginalSettings()
        {
            SaveMask("12");
            db.DataRxConfig.MaskAngle = "5";        // back to the mask read at connect, not saved
            var view = new SaveSettingsControlView(connection);
            // Shown as a form, not through Screen.Show, and pumped before the click.
            view.Show();
            Screen.Pump(0.3);
            Screen.Click(Screen.Get<Button>(view, "buttonDisconnect"));
            Until(() => sim.Server.Receiver.Get("MASK") == "5" && sim.Server.Receiver.Rate("GPGGA") == 1);
            // The dialog's result is Disconnect, the receiver has mask 5 and GGA at 1 Hz again,
            // and the stream is closed.
            Assert.Equal(FormDialogResult.Disconnect, view.FormDialogResult);
            Assert.Equal("5", sim.Server.Receiver.Get("MASK"));
            Assert.Equal(1, sim.Server.Receiver.Rate("GPGGA"));     // sent at 1 Hz at connect
            Assert.False(connection.Stream.IsOpen);
            view.Dispose();
        }

        [Fact]
        public void TerminalChangeIsShownAsHeldAndDisconnectRestoresIt()
        {
            var terminal = new TerminalConfigControlView(connection);
            using (Screen.Show(terminal, 0.5))
            {
                Screen.Get<ComboBox>(terminal, "comboBoxTerminalCommands").Text = "$JMASK,25";     // from 5
                // The command goes straight from the terminal, not through a settings screen.
                Screen.Click(Screen.Get<Button>(terminal, "buttonCommandSend"));
                Until(() => db.DataRxConfig.MaskAngle == "25");
                terminal.CloseControl();                        // Back
            }
            var positioning = new PositioningConfigControlView(connection);
            using (Screen.Show(positioning, 0.5))
            {
                var grid = Screen.Get<PropertiesControlView>(positioning, "propertiesControlView1");
                // The positioning screen shows 25 as held, with nothing to save.
                Assert.Equal("25", Cell(grid, "ElevationMask", 1).Text);
                Assert.False(grid.ChangesToSave);
            }
            var view = new SaveSettingsControlView(connection);
            view.Show();
            Screen.Pump(0.3);
            Screen.Click(Screen.Get<Button>(view, "buttonDisconnect"));
            // Disconnect still puts back the mask 5 from connect.
            Until(() => sim.Server.Receiver.Get("MASK") == "5");
            Assert.Equal("5", sim.Server.Receiver.Get("MASK"));
            view.Dispose();
        }

        [Fact]
        public void SaveSettingsSaveDisconnectKeepsTheMessagesOnAtConnect()
        {
            sim.Server.Receiver.HandleCommand("$JASC,GPGST,0,PORTA");   // off at connect
            connection.Configurator.QueryS320Settings(false, false);    // as the program connects: read, kept, its messages on
            db.StoreOriginalReceiverConfig();
            // Turns on the program's own messages, GST among them.
            connection.Configurator.SetupRequiredMessages(false);
            SaveMask("12");
            var view = new SaveSettingsControlView(connection);
            view.Show();
            Screen.Pump(0.3);
            // Save & Disconnect this time, not Disconnect.
            Screen.Click(Screen.Get<Button>(view, "buttonSaveDisconnect"));
            Until(() => sim.Server.Receiver.Rate("GPGGA") == 1);
            Assert.Equal(1, sim.Server.Receiver.Rate("GPGGA"));     // on at connect, left alone
            Assert.Equal(0, sim.Server.Receiver.Rate("GPGST"));     // one of the program's own, off at connect
            // The saved mask stays.
            Assert.Equal("12", sim.Server.Receiver.Get("MASK"));
            view.Dispose();
        }

        [Fact]
        public void ConnectionTimeoutIgnoreKeepsTheConnection()
        {
            sim.Server.Receiver.Silent = true;
            Assert.True(Until(() => connection.Stream.TimeSinceDataReceived.TotalSeconds >= 2.5));   // the dialog closes itself under 2 s
            var view = new ConnectionTimeoutControlView(connection);
            view.Show();
            Until(() => view.labelDataRx_Text.Contains("No data received for"));
            Assert.Contains("No data received for", view.labelDataRx_Text);
            Screen.Click(Screen.Get<Button>(view, "buttonIgnore"));
            // Ignore closes the dialog, sets IgnoreTimeout and keeps the stream open.
            Assert.Equal(FormDialogResult.Close, view.FormDialogResult);
            Assert.True(connection.Stream.IgnoreTimeout);
            Assert.True(connection.Stream.IsOpen);
            connection.Stream.IgnoreTimeout = false;
            view.Dispose();
        }
    }

    /// <summary>
    /// Shares the simulator with ScreenTests but makes no connection itself: the dialog under test
    /// opens its own, which each test closes.
    /// </summary>
    [Collection("receiver")]
    public class ConnectDialogTests
    {
        private readonly SimulatedReceiver sim;

        public ConnectDialogTests(SimulatedReceiver sim)
        {
            this.sim = sim;
            // A ScreenTests test may have left the simulator silent.
            sim.Server.Receiver.Silent = false;
        }

        [Fact]
        public void TcpSearchConnectsAndRemembersTheConnection()
        {
            // The view fills this list, passed by reference, with the CAN adapters it finds; it is
            // null until then.
            System.Collections.Generic.List<string> can = null;
            var view = new ConnectionControlView(ref can);
            view.Show();
            Wait.For(() => { Application.DoEvents(); return can != null && can.Contains("PCAN_USB 1 (51h)"); }, 30);
            Assert.Contains("PCAN_USB 1 (51h)", can);
            // Index 1 is the TCP/IP connection, aimed at the simulator's text port on this
            // machine.
            view.comboBoxConnectionType_SelectedIndex = 1;
            view.textBoxIP_Text = "127.0.0.1";
            view.textBoxPort_Text = sim.Server.TextPort.ToString();
            Screen.Click(Screen.Get<Button>(view, "buttonSearch"));
            // A successful search closes the dialog by itself within 20 s.
            Assert.True(Wait.For(() => { Application.DoEvents(); return view.FormDialogResult == FormDialogResult.Close; }, 20));
            // The port and the connection type are kept in the registry, and demo mode is off.
            Assert.Equal(sim.Server.TextPort.ToString(), PM3.PocketMaxRegistryHandler.Instance.SocketPort);
            Assert.Equal(1, PM3.PocketMaxRegistryHandler.Instance.ConnectionType);
            Assert.False(GPSDatabase.Instance.runningInDemoMode);
            view.SerialConnection.Stream.Close();
            view.Dispose();
        }

        /// <summary>
        /// Shows a new dialog and pumps briefly so it is ready for clicks; the caller disposes it.
        /// </summary>
        private static ConnectionControlView ShowDialog()
        {
            System.Collections.Generic.List<string> can = null;
            var view = new ConnectionControlView(ref can);
            view.Show();
            Screen.Pump(0.3);
            return view;
        }

        [Fact]
        public void TcpSearchWithoutAnAddressOrPortIsCancelled()
        {
            var view = ShowDialog();
            view.comboBoxConnectionType_SelectedIndex = 1;
            // An empty address and port, then a port that is not a number: both must cancel the
            // search.
            foreach (string[] target in new[] { new[] { "", "" }, new[] { "127.0.0.1", "port" } })
            {
                view.textBoxIP_Text = target[0];
                view.textBoxPort_Text = target[1];
                view.labelStatusLine1_Text = "";
                Screen.Click(Screen.Get<Button>(view, "buttonSearch"));
                Assert.True(Wait.For(() => { Application.DoEvents(); return view.labelStatusLine1_Text == "Search Cancelled."; }, 10), view.labelStatusLine1_Text);
                Assert.NotEqual("", view.labelStatusLine2_Text);
            }
            view.Dispose();
        }

        [Theory]
        [InlineData(null)]
        [InlineData("$>JSHOW")]     // a recording of a session: the demo data with the receiver's $>JSHOW answers as well
        [InlineData("no GGA")]      // the demo data's "$>" answers, then only its $GPRMC sentences
        public void DemoShowsTheDemoReceiversSettingsAsFound(string recording)
        {
            var view = ShowDialog();
            Screen.Click(Screen.Get<Button>(view, "buttonDemo"));
            string file = Path.GetTempFileName();
            // With null the built-in demo file is used as it is; otherwise a changed copy of it
            // goes into the temp file.
            if (recording != null)
            {
                string demo = new StreamReader(typeof(GPSFileStream).Assembly.GetManifestResourceStream(GPSFileStream.BuiltInDemoResource)).ReadToEnd();
                // "no GGA" keeps only lines starting "$>" or "$GPRMC"; the other variant adds
                // three $>JSHOW answers after the JBAUD answer.
                File.WriteAllText(file, recording == "no GGA" ? string.Join("\n", demo.Split('\n').Where(l => l.StartsWith("$>") || l.StartsWith("$GPRMC")))
                    : demo.Replace("$>JBAUD,19200,PORTA", "$>JBAUD,19200,PORTA\n$>JSHOW,ASC,GPGGA,1,PORTA\n$>JSHOW,ASC,GPHDT,1,PORTA\n$>JSHOW,ASC,GPGGA,1,PORTB"));
                // Browse... as its file dialog hands the chosen file on
                var browse = Screen.Get<EventHandler>(view, "comboBoxDemoFileOptionsSelectedIndexChanged");
                // The handler is detached so selecting index 1 opens no file dialog; the file name
                // is then written straight into the private ExternalDemoFileName field of the
                // handler's target.
                view.comboBoxDemoFileOptionsSelectedIndexChanged -= browse;
                view.comboBoxDemoFileOptions_SelectedIndex = 1;
                browse.Target.GetType().GetField("ExternalDemoFileName", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(browse.Target, file);
            }
            Screen.Click(Screen.Get<Button>(view, "buttonDemoFileOK"));
            // A positioning screen on the connection the demo opened.
            var screen = new PositioningConfigControlView(view.SerialConnection);
            using (Screen.Show(screen, 1.5))
            {
                var grid = Screen.Get<PropertiesControlView>(screen, "propertiesControlView1");
                Assert.Equal("5", grid.Rows.First(r => r.Name == "ElevationMask").Items[1].Text);     // the demo data's $>JMASK,5
                Assert.Equal("5", grid.Rows.First(r => r.Name == "RAIMHPR").Items[1].Text);   // $>JRAIM,5,10.000,1.000, after the $>JSHOW answers
                Assert.False(grid.ChangesToSave);       // leaving the screen asks nothing
            }
            // The temp file exists even when null left it unused, so it is deleted in every case.
            view.SerialConnection.Stream.Close();
            view.Dispose();
            File.Delete(file);
        }

        [Fact]
        public void DemoStartsTheBuiltInFile()
        {
            var view = ShowDialog();
            Screen.Click(Screen.Get<Button>(view, "buttonDemo"));
            // OK with no file chosen starts the built-in demo and closes the dialog.
            Screen.Click(Screen.Get<Button>(view, "buttonDemoFileOK"));
            Assert.Equal(FormDialogResult.Close, view.FormDialogResult);
            Assert.True(GPSDatabase.Instance.runningInDemoMode);
            // The serial number, as an integer, comes from the demo data.
            Assert.True(Wait.For(() => GPSDatabase.Instance.SerialNumber == 12345678, 30));
            view.SerialConnection.Stream.Close();
            view.Dispose();
        }
    }
}
