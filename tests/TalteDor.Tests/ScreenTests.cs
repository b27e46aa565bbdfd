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
        private readonly SimulatedReceiver sim;
        private readonly GPSDatabase db = GPSDatabase.Instance;
        private readonly SerialConnection connection;

        public ScreenTests(SimulatedReceiver sim)
        {
            this.sim = sim;
            sim.Server.Receiver.Silent = false;
            sim.Server.Receiver.Reset();
            connection = Screen.Connection(sim);
            db.StoreOriginalReceiverConfig();
        }

        private static CustomItem Cell(PropertiesControlView grid, string row, int column)
        {
            return grid.Rows.First(r => r.Name == row).Items[column];
        }

        [Fact]
        public void LaunchPadRaisesTheScreenButtonsAndShowsTheCorrectionScreens()
        {
            var view = new LaunchPadControlView();
            bool opened = false;
            view.buttonSatelliteInfoClick += (s, e) => opened = true;
            using (Screen.Show(view, 0.2))
            {
                Screen.Click(Screen.Get<Control>(view, "buttonSatelliteInfo"));
                Assert.True(opened);
                Assert.True(Screen.Get<Control>(view, "buttonBeaconInfo").Visible);
            }
        }

        [Fact]
        public void AboutShowsTheProgramVersion()
        {
            var view = new AboutControlView();
            using (Screen.Show(view, 0.2))
                Assert.Contains(typeof(AboutControlView).Assembly.GetName().Version.ToString(), view.labelPMVersion_Text);
        }

        [Fact]
        public void HeadingInfoShowsTheReceiversHeading()
        {
            var view = new HeadingInfoControlView(connection);
            using (Screen.Show(view, 2.5))
            {
                Assert.Equal(db.DataVectorConfig.Heading, view.textBoxHeading_Text);
                double shown = double.Parse(view.textBoxHeading_Text.TrimEnd('°'), System.Globalization.CultureInfo.InvariantCulture);
                Assert.InRange(Math.Abs(shown - sim.Server.Receiver.Heading) % 360, 0, 15);
                Assert.InRange(db.DataVectorConfig.dPitch, sim.Server.Receiver.Pitch - 1, sim.Server.Receiver.Pitch + 1);
                Assert.Equal(db.DataVectorConfig.Pitch, view.textBoxPitch_Text);
            }
        }

        [Fact]
        public void ReceiverInfoShowsTheReceiverIdentity()
        {
            var view = new ReceiverInfoControlView();
            using (Screen.Show(view, 0.2))
            {
                Assert.Equal("12345678", view.textBoxSerialNumber_Text);
                Assert.Contains("6.3Ac16", view.textBoxSoftwareVersion_Text);
            }
        }

        [Fact]
        public void PositionInfoShowsThePosition()
        {
            var view = new PositionInfoControlView(connection);
            using (Screen.Show(view, 1.5))
            {
                var grid = Screen.Get<PropertiesControlView>(view, "propertiesControlView1");
                Assert.StartsWith("51°", Cell(grid, "Latitude", 1).Text);
                Assert.Equal("133", Cell(grid, "ReferenceID", 1).Text);

                Cell(grid, "Latitude", 2).Text = "DDD";
                Assert.Equal(2, PM3.PocketMaxRegistryHandler.Instance.DMSTypeIndex);
                Assert.StartsWith("51.0", Cell(grid, "Latitude", 1).Text);
                Cell(grid, "Latitude", 2).Text = "DMS";
            }
        }

        [Fact]
        public void SatellitesInfoShowsTheSatellitesAndTheirBars()
        {
            var view = new SatellitesInfoControlView(connection);
            using (Screen.Show(view, 2.5))
            {
                Assert.Equal("10", view.textBoxGNSSTracked_Text);
                Assert.Equal(new[] { "2", "5", "8" }, view.vGPSProgressBars.Take(3).Select(b => b.HeaderText));
            }
        }

        [Fact]
        public void SBASInfoShowsTheSatellitesAndBitErrorRates()
        {
            var view = new SBASInfoControlView(connection);
            using (Screen.Show(view, 2.5))
            {
                Assert.Equal("135", Screen.Get<TextBox>(view, "textBoxPRN1").Text);
                Assert.InRange(int.Parse(view.labelPRN1_BER_Text), 10, 30);
            }
        }

        [Fact]
        public void LBandInfoShowsTheServiceFrequency()
        {
            var view = new LBandInfoControlView();
            using (Screen.Show(view, 2.5))
                Assert.Equal("1557.8450", Screen.Get<TextBox>(view, "textBoxOmnistarFreqUsed").Text);
        }

        [Fact]
        public void BeaconInfoShowsTheBeacon()
        {
            var view = new BeaconInfoControlView();
            using (Screen.Show(view, 2.5))
            {
                Assert.Equal(42, view.verticalProgressBar1_Value1);
                var grid = Screen.Get<PropertiesControlView>(view, "propertiesControlView1");
                Assert.Contains(grid.Rows.SelectMany(r => r.Items), i => i.Text == "313.0");
            }
        }

        [Fact]
        public void DGPSConfigListsStationsAndWritesTheDifferentialSource()
        {
            var view = new DGPSConfigControlView(connection);
            using (Screen.Show(view, 0.5))
            {
                Screen.Get<ComboBox>(view, "comboBoxRegion").SelectedIndex = 0;
                Screen.Get<ComboBox>(view, "comboBoxCountry").SelectedIndex = 0;
                Assert.Equal(3, Screen.Get<ComboBox>(view, "comboBoxStation").Items.Count);

                var grid = Screen.Get<PropertiesControlView>(view, "propertiesControlView1");
                Cell(grid, "DiffSource", 2).Text = "BEACON";
                Screen.Call(view, "OnSaveSettings");
                Assert.Equal("BEACON", sim.Server.Receiver.Get("DIFF"));
                Assert.True(Wait.For(() => db.DataRxConfig.DiffSource == "BEACON", 5));
            }
            sim.Server.Receiver.Set("DIFF", "SBAS");
        }

        [Fact]
        public void TerminalSendsACommandAndShowsTheReply()
        {
            var view = new TerminalConfigControlView(connection);
            using (Screen.Show(view, 0.5))
            {
                db.ClearTerminalData();
                Screen.Get<ComboBox>(view, "comboBoxTerminalCommands").Text = "$JI";
                Screen.Click(Screen.Get<Button>(view, "buttonCommandSend"));
                Screen.Pump(1.5);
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
                Screen.Call(Screen.Get<TextBox>(view, "textBoxValue1Lvl1"), "OnLeave", EventArgs.Empty);
                Screen.Call(Screen.Get<TextBox>(view, "textBoxValue1Lvl1"), "OnTextChanged", EventArgs.Empty);
                Assert.Equal("$JATT,HBIAS", PM3.HotKeyRegistryHandler.Instance.HotKeyValue1Lvl1);
                db.ClearTerminalData();
                Screen.Click(Screen.Get<Button>(view, "button1Lvl1"));
                Screen.Pump(1.5);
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
                Cell(grid, "ZDA", 2).Text = "1";
                Screen.Call(view, "OnSaveSettings");
                Assert.Equal(1, sim.Server.Receiver.Rate("GPZDA"));
            }
        }

        [Fact]
        public void LoadConfigWritesTheFileToTheReceiver()
        {
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, new[] { "; test profile", "$JAGE,600", "WAIT,1S", "$JMASK,12" });
            var view = new LoadConfigControlView(connection);
            view.Start(file);
            view.Show();
            Assert.True(Wait.For(() => { Application.DoEvents(); return sim.Server.Receiver.Get("MASK") == "12"; }, 15));
            Assert.Equal("600", sim.Server.Receiver.Get("AGE"));
            view.Close();
            File.Delete(file);
            sim.Server.Receiver.Reset();
        }

        [Fact]
        public void ReceiverConfigSavesTheSettingsAsAParFile()
        {
            string file = Path.GetTempFileName();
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
                Assert.Equal("1.5", sim.Server.Receiver.Get("HBIAS"));
                Assert.True(Wait.For(() => db.DataVectorConfig.HBias == "1.5", 5));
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
                Cell(grid, "ElevationMask", 2).Text = "10";
                Screen.Call(view, "OnSaveSettings");
                Assert.Equal("10", sim.Server.Receiver.Get("MASK"));
                Assert.True(Wait.For(() => db.DataRxConfig.MaskAngle == "10", 5));
            }
            sim.Server.Receiver.Reset();
        }

        [Fact]
        public void SaveSettingsDisconnectRestoresTheOriginalSettings()
        {
            sim.Server.Receiver.Set("HBIAS", "3.0");
            db.DataVectorConfig.HBias = "3.0";
            var view = new SaveSettingsControlView(connection);
            view.Show();
            Screen.Pump(0.3);
            Screen.Click(Screen.Get<Button>(view, "buttonDisconnect"));
            Screen.Pump(0.5);
            Assert.Equal(FormDialogResult.Disconnect, view.FormDialogResult);
            Assert.Equal("0.000", sim.Server.Receiver.Get("HBIAS"));
            Assert.False(connection.Stream.IsOpen);
            view.Dispose();
        }

        [Fact]
        public void ConnectionTimeoutIgnoreKeepsTheConnection()
        {
            sim.Server.Receiver.Silent = true;
            Screen.Pump(2.5);
            var view = new ConnectionTimeoutControlView(connection);
            view.Show();
            Screen.Pump(0.6);
            Assert.Contains("No data received for", view.labelDataRx_Text);
            Screen.Click(Screen.Get<Button>(view, "buttonIgnore"));
            Assert.Equal(FormDialogResult.Close, view.FormDialogResult);
            Assert.True(connection.Stream.IgnoreTimeout);
            Assert.True(connection.Stream.IsOpen);
            connection.Stream.IgnoreTimeout = false;
            view.Dispose();
        }
    }

    [Collection("receiver")]
    public class ConnectDialogTests
    {
        private readonly SimulatedReceiver sim;

        public ConnectDialogTests(SimulatedReceiver sim)
        {
            this.sim = sim;
            sim.Server.Receiver.Silent = false;
        }

        [Fact]
        public void TcpSearchConnectsAndRemembersTheConnection()
        {
            System.Collections.Generic.List<string> can = null;
            var view = new ConnectionControlView(ref can);
            view.Show();
            Screen.Pump(0.5);
            Assert.Contains("PCAN_USB 1 (51h)", can);
            view.comboBoxConnectionType_SelectedIndex = 1;
            view.textBoxIP_Text = "127.0.0.1";
            view.textBoxPort_Text = sim.Server.TextPort.ToString();
            Screen.Click(Screen.Get<Button>(view, "buttonSearch"));
            Assert.True(Wait.For(() => { Application.DoEvents(); return view.FormDialogResult == FormDialogResult.Close; }, 20));
            Assert.Equal(sim.Server.TextPort.ToString(), PM3.PocketMaxRegistryHandler.Instance.SocketPort);
            Assert.Equal(1, PM3.PocketMaxRegistryHandler.Instance.ConnectionType);
            Assert.False(GPSDatabase.Instance.runningInDemoMode);
            view.SerialConnection.Stream.Close();
            view.Dispose();
        }

        [Fact]
        public void DemoStartsTheBuiltInFile()
        {
            System.Collections.Generic.List<string> can = null;
            var view = new ConnectionControlView(ref can);
            view.Show();
            Screen.Pump(0.3);
            Screen.Click(Screen.Get<Button>(view, "buttonDemo"));
            Screen.Click(Screen.Get<Button>(view, "buttonDemoFileOK"));
            Assert.Equal(FormDialogResult.Close, view.FormDialogResult);
            Assert.True(GPSDatabase.Instance.runningInDemoMode);
            Assert.True(Wait.For(() => GPSDatabase.Instance.SerialNumber == 12345678, 5));
            view.SerialConnection.Stream.Close();
            view.Dispose();
        }
    }
}
