/*
 * These tests run the main window's jobs through MainController, either in a demo mode or against
 * stubs/MruSensor/mru_sensor.py. SensorStandIn starts that script on free loopback ports over a
 * temporary copy of its files, and for serial tests joins it to a socat pseudo-terminal pair. Each
 * test builds a MainForm and a MainController, calls Connect first, and then drives info,
 * configuration writing, status, live data or the chart. The I/O interfaces page is edited through
 * its model or through its private controls reached by reflection. Effects are checked in the
 * mru.cfu written to the temporary folder and in the shared default configuration.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Abt.Controls.SciChart;
using Taltezo.Apps.MRC.Controller;
using Taltezo.Apps.MRC.MRCLibrary.Reactive;
using Taltezo.Apps.MRC.View;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation;
using Taltezo.HmiLib.Network;
using Taltezo.Services.MRU;
using Xunit;

namespace Taltezo.Apps.MRC.Tests
{
    /// <summary>stubs/MruSensor on free ports over a temporary copy of its files.</summary>
    public sealed class SensorStandIn : IDisposable
    {
        /// <summary>
        /// The Python process serving the command and FTP ports. Dispose kills it and waits for it
        /// to exit.
        /// </summary>
        private readonly Process _process;
        /// <summary>
        /// Null unless a serial path was given. It links that path, which the controller opens,
        /// with the same path plus "-sensor", which the script opens.
        /// </summary>
        private readonly Process _socat;

        public SensorStandIn(string serial = null)
        {
            // A unique folder per instance keeps each run's files apart. Dispose deletes it with
            // its contents.
            Root = Path.Combine(Path.GetTempPath(), "mrusensor-" + Guid.NewGuid().ToString("N"));
            // The loop below walks up from the binaries' folder until one holds stubs/MruSensor.
            // TrimEnd('/') makes GetDirectoryName step to the parent instead of only dropping a
            // trailing slash.
            string stub = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(stub, "stubs/MruSensor"))) stub = Path.GetDirectoryName(stub.TrimEnd('/'));
            stub = Path.Combine(stub, "stubs/MruSensor/");
            Directory.CreateDirectory(Root);
            // Only the top-level files of files/ are copied. The script works on this copy, so
            // files it writes, such as mru.cfu, land in Root.
            foreach (var file in Directory.GetFiles(Path.Combine(stub, "files"))) File.Copy(file, Path.Combine(Root, Path.GetFileName(file)));
            if (serial != null)
            {
                _socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + serial + " pty,raw,echo=0,link=" + serial + "-sensor") { UseShellExecute = false });
                // Waits up to 100 × 50 ms = 5 s for the second link to exist before the script is
                // told to open it.
                for (int i = 0; i < 100 && !File.Exists(serial + "-sensor"); i++) Thread.Sleep(50);
            }
            // Both ports come from FreePort. The controller receives the same address, ports and
            // FTP login the script is started with.
            Settings = new MrcSettings { MruAddress = "127.0.0.1", CommandPort = FreePort(), FtpPort = FreePort(), FtpUser = "mru", FtpPassword = "mru", SerialPort = serial };
            // The --serial argument is added only when a serial path was given, pointing the
            // script at the "-sensor" end of the pair.
            _process = Process.Start(new ProcessStartInfo("/usr/bin/python3", string.Format("{0}mru_sensor.py --port {1} --ftp-port {2} --root {3}{4}",
                stub, Settings.CommandPort, Settings.FtpPort, Root, serial == null ? "" : " --serial " + serial + "-sensor")) { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
            // Polls the command port up to 100 times at 100 ms, about 10 s, until a TCP connect
            // succeeds. If none does, the constructor still returns.
            for (int i = 0; i < 100; i++)
            {
                try { using (new TcpClient("127.0.0.1", Settings.CommandPort)) break; }
                catch (SocketException) { Thread.Sleep(100); }
            }
        }

        public string Root { get; private set; }
        public MrcSettings Settings { get; private set; }

        /// <summary>
        /// Binding port 0 lets the OS pick a free port, which is read back and released so the
        /// script can bind it.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            if (!_process.HasExited) _process.Kill();
            // Waiting for exit before deleting Root keeps the folder from being removed while the
            // script still runs in it.
            _process.WaitForExit();
            if (_socat != null && !_socat.HasExited) _socat.Kill();
            Directory.Delete(Root, true);
        }
    }

    /// <summary>The jobs of the main window, through MainController as Program joins it.</summary>
    [Collection("MRC")]
    public class JobTests
    {
        public JobTests()
        {
            // Every test starts from the binaries' folder, where the controller finds its default
            // configuration files.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
        }

        /// <summary>
        /// Polls up to 100 times at 100 ms, about 10 s, then returns the condition's last value, so
        /// a timeout shows as a false assert.
        /// </summary>
        private static bool WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++) Thread.Sleep(100);
            return condition();
        }

        [Fact]
        public void DemoAnswersInfoAndShowsItsConfiguration()
        {
            using (var form = new MainForm())
            using (var controller = new MainController(form, new MrcSettings()))
            {
                // Demo mode connects without a sensor. The first info field is a time close to the
                // current UTC time, and the rest are fixed.
                Assert.True(controller.Connect(DemoMode.Mru));
                var info = controller.RequestInfo();
                Assert.Equal(new[] { "5+", "530", "1" }, info.Skip(1));
                Assert.True(Math.Abs((DateTime.Parse(info[0]) - DateTime.UtcNow).TotalMinutes) < 2);
                // Connect loads the configuration into the shared default file, which is why it
                // can be read through StaticConfigHolder.
                Assert.EndsWith(" 0.5000   0.1000", StaticConfigHolder.GetDefaultConfigFile().GetValue("ANA2"));
                Assert.Equal("MRU 5+", controller.ReadStatusFile().GetStatusValue("Product"));
                // A demo connection returns this message from WriteConfiguration instead of
                // writing.
                Assert.Equal("The connection is read-only.", controller.WriteConfiguration());

                // Connecting again in the other demo mode replaces the configuration, which shows
                // as COM1 taking the MGC default of 4800.
                Assert.True(controller.Connect(DemoMode.MgcCompass));
                Assert.Equal("R3", controller.RequestInfo()[1]);
                Assert.StartsWith("4800 ", StaticConfigHolder.GetDefaultConfigFile().GetValue("COM1"));
            }
        }

        [Fact]
        public void SensorInfoConfigurationStatusPingAndReset()
        {
            using (var sensor = new SensorStandIn())
            using (var form = new MainForm())
            using (var controller = new MainController(form, sensor.Settings))
            {
                Assert.True(controller.Connect(DemoMode.None));
                Assert.Equal(new[] { "5+", "530", "1" }, controller.RequestInfo().Skip(1));
                // The clock is set to "0" before the status file is read. The single event read
                // back later carries the year 1970.
                controller.Connection.SetClock("0");
                var config = StaticConfigHolder.GetDefaultConfigFile();
                Assert.Equal("19200 8n1 NMEAP 100 3", config.GetValue("COM1"));
                Assert.Equal("5601 LISTEN", config.GetValue("UDP1"));

                // The port lines through the I/O interfaces page (008's screen run with product MRC).
                var model = ((CommunicationController)controller.Interfaces.Screen).Model;
                // Interfaces are picked out by their display names among the page model's OutList.
                var com2 = model.OutList.OfType<MrcSerialProperties>().Single(p => p.InterfaceName == "Serial #2");
                var udp3 = model.OutList.OfType<MrcUdpProperties>().Single(p => p.InterfaceName == "Ethernet #3");
                var ana4 = model.OutList.OfType<MrcAnalogProperties>().Single(p => p.InterfaceName == "Analog #4");
                // Only protocol, interval and token change on COM2. Its stored baud rate stays,
                // which appears as 9600 in the written line.
                com2.Protocol = Mru5pProtocols.MRU5P_P_NMEAP;
                com2.Interval = 100;
                com2.Token = 3;
                // Port 5610 is already used by UDP2, so validation fails and WriteConfiguration
                // refuses to write.
                udp3.PortSetup.Value = MrcUdpPortSetup.Create("UDP3", "5610", "OFF", "127.0.0.1", -1, -1, "");
                udp3.Protocol = Mru5pProtocols.MRU5P_P_NMEAP;
                udp3.Interval = 100;
                udp3.Token = 3;
                string message;
                Assert.False(model.ValidateInterface(udp3, out message));
                Assert.Equal("The port is used by another interface", message);
                Assert.StartsWith("Error detected for interface", controller.WriteConfiguration());
                // Port 5620 is free, so the same interface now validates.
                udp3.PortSetup.Value = MrcUdpPortSetup.Create("UDP3", "5620", "OFF", "127.0.0.1", -1, -1, "");
                Assert.True(model.ValidateInterface(udp3, out message));
                ((MrcAnalogPortSetup)ana4.PortSetup.Value).Gain = 3;
                // Edited lines are written as "KEY value % default comment" with single spaces, in
                // the form the asserts below expect.
                Assert.Equal("Configuration written to the MRU", controller.WriteConfiguration());
                string written = File.ReadAllText(Path.Combine(sensor.Root, "mru.cfu"));
                Assert.Contains("COM2 9600 8n1 NMEAP 100 3 % serial port 2", written);
                Assert.Contains("UDP3 5620 127.0.0.1 NMEAP 100 3 % data output 2", written);
                Assert.Contains("ANA4 0 68 3.0000 0.0000 % analog output 4", written);
                Assert.Contains("COM1 19200 8n1 NMEAP 100 3 % serial port 1", written);
                // Lines nobody edited keep their text.
                Assert.Contains("UDP2 5610 NMEAP 200 3 % data output 1", written);
                Assert.Contains("UDP1 5601 LISTEN", written);

                // The status file is read from the sensor and parsed. It holds one event line with
                // text and time.
                var status = controller.ReadStatusFile();
                Assert.Equal("1234", status.GetStatusValue("Serial no."));
                Assert.Equal("Status file written", status.Events.Single().Text);
                Assert.Equal(1970, status.Events.Single().Time.Year);

                // Ping waits up to 2000, and ResetMru must succeed. Disconnect then clears
                // Connection to null.
                Assert.True(controller.Connection.Ping(2000));
                Assert.True(controller.Connection.ResetMru());
                controller.Disconnect();
                Assert.Null(controller.Connection);
            }
        }

        [Fact]
        public void PortsEditedInTheInterfacesViewKeepTheirProtocolAndTakeTheTypedPortAndGainButNoGainThatIsNoNumber()
        {
            using (var sensor = new SensorStandIn())
            using (var form = new MainForm())
            using (var controller = new MainController(form, sensor.Settings))
            {
                string cfu = Path.Combine(sensor.Root, "mru.cfu");
                // COM1's protocol is changed in the sensor's file before connecting, so the
                // written COM1 line shows that the protocol read from the sensor is kept.
                File.WriteAllText(cfu, File.ReadAllText(cfu).Replace("COM1  19200 8n1 NMEAP", "COM1  19200 8n1 NMEAN"));
                Assert.True(controller.Connect(DemoMode.None));
                // The form is shown and tab 1 selected. DoEvents then lets pending messages build
                // and lay out the interfaces page before its controls are looked up.
                form.Show();
                All(form).OfType<TabControl>().Single().SelectedIndex = 1;
                Application.DoEvents();
                var view = All(form).OfType<CommunicationView>().Single();
                var list = (ListView)view.Controls.Find("interfaceList", true).Single();
                // Selecting a list item fills the property panels for that interface. The text
                // edits below land in those panels.
                list.Items.Cast<ListViewItem>().Single(item => item.Text == "Ethernet #2").Selected = true;
                // Gathers every protocol offered by the parameter combo boxes for Ethernet #2.
                // Nmea0182 is among them and MRU5P_P_LISTEN is not.
                var offered = All(Field(view, "_imuParamControl")).OfType<ComboBox>().SelectMany(c => c.Items.OfType<KeyValuePair<Mru5pProtocols, string>>())
                    .Select(p => p.Key).ToList();
                Assert.Contains(Mru5pProtocols.Nmea0182, offered);
                Assert.DoesNotContain(Mru5pProtocols.MRU5P_P_LISTEN, offered);
                // Only the text box is typed into; no commit call follows before
                // WriteConfiguration.
                All(Field(view, "_ethernetProperties")).OfType<TextBox>().Single(c => c.Name == "txtPort").Text = "5630";
                list.Items.Cast<ListViewItem>().Single(item => item.Text == "Analog #1").Selected = true;
                ((TextBox)Field(Field(view, "_analogProperties"), "_gainBox")).Text = "3";
                list.Items.Cast<ListViewItem>().Single(item => item.Text == "Analog #2").Selected = true;
                ((TextBox)Field(Field(view, "_analogProperties"), "_gainBox")).Text = "x1";
                // A gain that is no number keeps every caption and box in its cell (under Mono the error provider adds its icon to the table).
                var table = (TableLayoutPanel)Field(Field(view, "_analogProperties"), "_table");
                // Each box must sit in column 1 at its index in this list, and each label in
                // column 0 at its index among the labels. An invalid gain must not shift the
                // layout.
                var boxes = new[] { "_channelBox", "_typeBox", "_intervalBox", "_gainBox", "_offsetBox", "_minBox", "_maxBox", "_valueTypeBox" }.Select(name => Field(Field(view, "_analogProperties"), name)).ToList();
                var captions = table.Controls.OfType<Label>().ToList();
                Assert.All(boxes, box => Assert.Equal(new TableLayoutPanelCellPosition(1, boxes.IndexOf(box)), table.GetPositionFromControl(box)));
                Assert.All(captions, caption => Assert.Equal(new TableLayoutPanelCellPosition(0, captions.IndexOf(caption)), table.GetPositionFromControl(caption)));
                // "x1" is no number, so ANA2 keeps its stored line, while ANA1 takes gain 3.
                Assert.Equal("Configuration written to the MRU", controller.WriteConfiguration());
                string written = File.ReadAllText(cfu);
                // The broadcast address of the address file's network (NETMASK 255.0.0.0).
                Assert.Contains("UDP2 5630 127.255.255.255 NMEAP 200 3", written);
                // COM1 keeps the NMEAN protocol put into the sensor's file.
                Assert.Contains("COM1 19200 8n1 NMEAN 100 3", written);
                Assert.Contains("ANA1 0 63 3.0000 0.0000", written);
                // ANA2 keeps its original spacing, so the line was not rewritten.
                Assert.Contains("ANA2 0  64   1.0000   0.0000", written);
            }
        }

        [Fact]
        public void InterfacesPageKeepsItsWidthWhenConnectedAgain()
        {
            using (var form = new MainForm())
            using (var controller = new MainController(form, new MrcSettings()))
            {
                form.Show();
                All(form).OfType<TabControl>().Single().SelectedIndex = 1;
                controller.Connect(DemoMode.Mru);
                Application.DoEvents();
                // The width is taken after the first connect and a DoEvents pass. Two more
                // connects must leave it unchanged.
                int width = All(form).OfType<CommunicationView>().Single().Width;
                controller.Connect(DemoMode.Mru);
                controller.Connect(DemoMode.Mru);
                Application.DoEvents();
                Assert.Equal(width, All(form).OfType<CommunicationView>().Single().Width);
            }
        }

        private static Control Field(Control view, string name)
        {
            // Reads a private instance field by name. An unknown name makes GetField return null,
            // and the GetValue call then throws.
            return (Control)view.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(view);
        }

        private static IEnumerable<Control> All(Control parent)
        {
            // Walks the whole control tree depth first, each parent before its children.
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child)) yield return grandChild;
            }
        }

        [Fact]
        public void LiveDataOverUdpReachesTheChart()
        {
            using (var sensor = new SensorStandIn())
            using (var form = new MainForm())
            using (var controller = new MainController(form, sensor.Settings))
            {
                Assert.True(controller.Connect(DemoMode.None));
                // false selects UDP. The returned text quotes the UDP2 line whose port is listened
                // on.
                Assert.Equal("Receiving UDP2 5610 NMEAP 200 3", controller.StartLiveData(false));
                // Waits for at least three samples. Every plotted roll must stay within ±5.01.
                Assert.True(WaitFor(() => controller.Chart.ChartData.YValues.Count >= 3));
                controller.StopLiveData();
                Assert.All(controller.Chart.ChartData.YValues, roll => Assert.InRange(roll, -5.01, 5.01));
            }
        }

        [Fact]
        public void LiveDataOverSerialReachesTheChart()
        {
            using (var sensor = new SensorStandIn(Path.Combine(Path.GetTempPath(), "ttyMRC-" + Guid.NewGuid().ToString("N"))))
            using (var form = new MainForm())
            using (var controller = new MainController(form, sensor.Settings))
            {
                Assert.True(controller.Connect(DemoMode.None));
                // true selects the serial port, and the returned text quotes the COM1 line it
                // uses.
                Assert.Equal("Receiving COM1 19200 8n1 NMEAP 100 3", controller.StartLiveData(true));
                Assert.True(WaitFor(() => controller.Chart.ChartData.YValues.Count >= 3));
                controller.StopLiveData();
                Assert.All(controller.Chart.ChartData.YValues, roll => Assert.InRange(roll, -5.01, 5.01));
            }
        }

        [Fact]
        public void ChartTakesDecodedRollAndScalesItsAxes()
        {
            using (var form = new MainForm())
            using (var controller = new MainController(form, new MrcSettings()))
            {
                // Live data is started and stopped once before any sentence is fed, and the two
                // values plotted below are exactly the two sentences given to OnData.
                controller.Connect(DemoMode.Mru);
                controller.StartLiveData(false);
                controller.StopLiveData();
                foreach (var body in new[] { "PSXN,23,1.50,0.00,10.00,0.10", "PSXN,23,-2.25,0.00,10.00,0.10" })
                {
                    // The checksum is the XOR of every character between $ and *, written as two
                    // upper-case hex digits.
                    byte sum = 0;
                    foreach (char c in body) sum ^= (byte)c;
                    controller.OnData(Encoding.ASCII.GetBytes("$" + body + "*" + sum.ToString("X2") + "\r\n"));
                    Thread.Sleep(20);
                }
                // A wrong checksum (*00) drops the sentence, so 9.00 never reaches the chart.
                controller.OnData(Encoding.ASCII.GetBytes("$PSXN,23,9.00,0.00,10.00,0.10*00\r\n"));
                Assert.Equal(new[] { 1.5, -2.25 }, controller.Chart.ChartData.YValues.Select(v => Math.Round(v, 4)));
                // With 1.5 and -2.25 plotted, the axis gets minimum -3.0, major step 1.5 and minor
                // step 0.75, half the major step.
                Assert.Equal(-3.0, controller.Chart.ChartYVisibleRange.Min);
                Assert.Equal(1.5, controller.Chart.ChartYMajorDelta);
                Assert.Equal(0.75, controller.Chart.ChartYMinorDelta);

                var model = new DataPresentationChartViewModel(100);
                // Feeds 301 samples, 0 to 300. Only 300 remain and the first is 1, so the oldest
                // sample, 0, was dropped.
                for (int i = 0; i < 301; i++) model.AddSample(i, i % 2 == 0);
                Assert.Equal(300, model.ChartData.YValues.Count);
                Assert.Equal(1.0, model.ChartData.YValues[0]);
                // A visible range of 0 to 10 gives a major step of 5.
                model.ChartYVisibleRange = new DoubleRange(0, 10);
                Assert.Equal(5.0, model.ChartYMajorDelta);
            }
        }
    }
}
