/*
 * Coordinates the main window with one sensor connection at a time; the constructor wires view
 * events to the info, configuration, status-file and live-data actions. Connect first disconnects,
 * then picks a demo folder or network connection and publishes the sensor type to
 * MruStaticDataHolder. It then starts the config server and reads the configuration from
 * StaticConfigHolder into the list and the interfaces page. WriteConfiguration saves the page into
 * that configuration and commits it. Live data runs one receiver at a time, whose bytes reach
 * OnData; OnData decodes frames with the protocol and token set by Listen and plots roll in
 * degrees.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Abt.Controls.SciChart;
using Taltezo.Apps.MRC.MRCLibrary;
using Taltezo.Apps.MRC.MRCLibrary.Configuration;
using Taltezo.Apps.MRC.MRCLibrary.Connection;
using Taltezo.Apps.MRC.MRCLibrary.Network;
using Taltezo.Apps.MRC.MRCLibrary.Parsing;
using Taltezo.Apps.MRC.MRCLibrary.Reactive;
using Taltezo.Apps.MRC.MRCLibrary.Receivers;
using Taltezo.Apps.MRC.MRCLibrary.Utility;
using Taltezo.Apps.MRC.View;
using Taltezo.Apps.MRC.View.ViewEventArgs;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation;
using Taltezo.HmiLib.Network;
using MrcAnalogPortSetup = Taltezo.Apps.MRC.MRCLibrary.Network.MrcAnalogPortSetup;
using MrcParseUtility = Taltezo.Apps.MRC.MRCLibrary.Network.MrcParseUtility;
using Taltezo.Services.MRU;

namespace Taltezo.Apps.MRC.Controller
{
    /// <summary>
    /// Runs the jobs of the main window on a sensor connection or a demo: info, configuration,
    /// status file and live data.
    /// </summary>
    public class MainController : IDisposable
    {
        public const string STATUS_FILE = "status.txt";
        /// <summary>
        /// Channel number added to the decoder's dialog description; only decoded channels whose
        /// Source equals it are plotted.
        /// </summary>
        private const ushort ROLL = 63;

        private readonly MainForm _view;
        private readonly MrcSettings _settings;
        private readonly IConfigServer _server = new MruConfigServer();
        /// <summary>
        /// A single page kept for the controller's whole life and reused on every connect; Show
        /// rebuilds its containers each time.
        /// </summary>
        private readonly InterfacesPage _interfaces = new InterfacesPage(new CommunicationController(new CommunicationView(), new CommunicationModel()));
        private IMruConnection _connection;
        private IDataReceiver _receiver;
        private Mru5pProtocols _protocol;
        /// <summary>
        /// Token and protocol of the current receiver, set by Listen and read by OnData when it
        /// decodes.
        /// </summary>
        private byte _token;
        /// <summary>
        /// Bytes received but not yet decoded, kept between OnData calls so that a frame split
        /// across reads is completed later; Listen empties it.
        /// </summary>
        private byte[] _pending = new byte[0];

        public MainController(MainForm view, MrcSettings settings)
        {
            _view = view;
            _settings = settings;
            // Created once and handed to the live data view; Listen clears its samples for each
            // new receiver.
            Chart = new DataPresentationChartViewModel(100) { ChartTitle = "Roll (deg)" };
            view.LiveDataView.Model = Chart;
            view.ConnectRequested += (s, e) => Connect(e.Mode);
            view.DisconnectRequested += (s, e) => Disconnect();
            view.InfoView.RefreshRequested += (s, e) => ShowInfo(string.Empty);
            view.InfoView.SetClockRequested += (s, e) => SetClock();
            // Ping and reset results are shown together with freshly requested info, so each of
            // these button presses also queries the sensor again.
            view.InfoView.PingRequested += (s, e) => ShowInfo(_connection != null && _connection.Ping(2000) ? "Ping: answered" : "Ping: no answer");
            view.InfoView.ResetRequested += (s, e) => ShowInfo(_connection != null && _connection.ResetMru() ? "Reset: done" : "Reset: failed");
            view.ConfigurationView.ReadRequested += (s, e) => LoadConfiguration();
            _interfaces.Screen.RegisterErrorStatusWriter(view.ConfigurationView.ShowPageStatus);
            view.ConfigurationView.WriteRequested += (s, e) => view.ConfigurationView.ShowMessage(WriteConfiguration());
            view.StatusView.StatusRequested += (s, e) => ShowStatusFile();
            view.LiveDataView.StartRequested += (s, e) => view.ShowStatus(StartLiveData(e.Serial));
            view.LiveDataView.StopRequested += (s, e) => { StopLiveData(); view.ShowStatus("Stopped"); };
        }

        public IMruConnection Connection { get { return _connection; } }

        public DataPresentationChartViewModel Chart { get; private set; }

        /// <summary>The I/O interfaces page on the Configuration tab.</summary>
        public InterfacesPage Interfaces { get { return _interfaces; } }

        public bool Connect(DemoMode mode)
        {
            // Stops any previous receiver, config server and connection first, so at most one
            // connection is open.
            Disconnect();
            switch (mode)
            {
                case DemoMode.Mru:
                    _connection = new DemoMruConnection();
                    break;
                case DemoMode.MgcCompass:
                    _connection = new DemoMgcCompassConnection();
                    break;
                default:
                    _connection = new MruConnection(_settings.MruAddress, _settings.CommandPort, _settings.FtpPort, _settings.FtpUser, _settings.FtpPassword);
                    break;
            }
            _view.ShowStatus(_connection.ConnectionStatusMessage);
            // A connection that is not ready stays in _connection, but no info or configuration is
            // loaded, and IsConnected keeps the false that Disconnect set.
            if (!_connection.Ready)
            {
                return false;
            }
            MruStaticDataHolder.IsConnected = true;
            MruStaticDataHolder.Type = _connection.Type;
            MruStaticDataHolder.IsMgc = MruTypeTester.IsMgc(_connection.Type);
            MruStaticDataHolder.SensorTypeName = _connection.Type.ToString();
            ShowInfo(string.Empty);
            return LoadConfiguration();
        }

        public void Disconnect()
        {
            StopLiveData();
            _server.Stop();
            if (_connection != null)
            {
                _connection.Dispose();
                _connection = null;
            }
            MruStaticDataHolder.IsConnected = false;
            // Clears the page and the configuration list so nothing from the previous sensor stays
            // on screen.
            _view.ConfigurationView.ShowPage(null);
            _view.ConfigurationView.ShowConfiguration(new string[0][], new string[0]);
            _view.ShowStatus("Not connected");
        }

        /// <summary>Clock, type, version and status as the sensor answers them.</summary>
        public string[] RequestInfo()
        {
            // Gives four nulls when there is no connection, so ShowInfo still has a value for each
            // field.
            if (_connection == null) return new string[4];
            string clock = MruConnection.InfoValue(_connection.RequestInfo(MruInfoRequestType.Clock));
            long seconds;
            // A numeric clock answer is taken as seconds since the Unix epoch in UTC and
            // formatted; any other answer is shown as returned.
            if (long.TryParse(clock, out seconds))
            {
                clock = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(seconds).ToString("yyyy-MM-dd HH:mm:ss");
            }
            return new[] { clock, MruConnection.InfoValue(_connection.RequestInfo(MruInfoRequestType.MruType)),
                           MruConnection.InfoValue(_connection.RequestInfo(MruInfoRequestType.SW_Version)),
                           MruConnection.InfoValue(_connection.RequestInfo(MruInfoRequestType.Status)) };
        }

        public void SetClock()
        {
            if (_connection == null) return;
            // Whole seconds since the Unix epoch, truncated by the cast; this is the same unit
            // that RequestInfo decodes.
            long seconds = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            ShowInfo(_connection.SetClock(seconds.ToString()) ? "Clock set" : "Clock not set");
        }

        /// <summary>Fetches the configuration file and shows it merged over the defaults.</summary>
        public bool LoadConfiguration()
        {
            if (_connection == null) return false;
            string error;
            // When Start fails, its error becomes the first message in the list, and the page is
            // not shown.
            bool started = _server.Start(_connection, false, out error);
            ShowConfiguration(started ? new string[0] : new[] { error });
            if (started)
            {
                string address = ReadAddressFile();
                // Each line of the address file is searched case-insensitively for the IPADDRESS
                // and NETMASK keywords, taking the first non-blank token after each; a line
                // "IPADDRESS x" gives x.
                Match ip = Regex.Match(address, @"^\s*IPADDRESS\s+(\S+)", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                Match mask = Regex.Match(address, @"^\s*NETMASK\s+(\S+)", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                // Without an IPADDRESS line the connection's MruAddress is used, and without a
                // NETMASK line a fixed mask is used.
                _view.ConfigurationView.ShowPage(_interfaces.Show(StaticConfigHolder.GetDefaultConfigFile(),
                    ip.Success ? ip.Groups[1].Value : _connection.MruAddress, mask.Success ? mask.Groups[1].Value : "255.255.255.0"));
            }
            return started;
        }

        /// <summary>
        /// Saves the interfaces page into the configuration and writes that to the MRU; gives the
        /// message.
        /// </summary>
        public string WriteConfiguration()
        {
            MruConfigFile config = StaticConfigHolder.GetDefaultConfigFile();
            // The page is saved only when the server has started and a configuration exists; a
            // page error is returned before any commit happens.
            string error = _server.Started && config != null ? _interfaces.Save(config) : null;
            ShowConfiguration(new string[0]);
            // When the save gave no error, Commit writes the configuration, and Commit's error
            // message is returned if it fails.
            return error ?? (_server.Commit(out error) ? "Configuration written to the MRU" : error);
        }

        /// <summary>Asks the sensor for its status file and reads it; null when there is none.</summary>
        public StatusFileParser ReadStatusFile()
        {
            string error;
            // The sensor is first asked to produce the status file; a transfer is opened only if
            // that request succeeds.
            IMruFileTransfer transfer = _connection == null || !_connection.RequestSystemFile() ? null : _connection.OpenFileTransfer(false, out error);
            Stream file = transfer == null ? null : transfer.GetFile(STATUS_FILE, "Reading status", false, out error);
            if (file == null) return null;
            var parser = new StatusFileParser();
            // The file is read as Windows-1252 text; disposing the reader also closes the file
            // stream.
            using (var reader = new StreamReader(file, Encoding.GetEncoding(1252)))
            {
                parser.Parse(reader);
            }
            transfer.Disconnect();
            return parser;
        }

        /// <summary>
        /// Starts the receiver of the first NMEAP output: UDPn (n > 1) from the sensor, or COM1
        /// on the serial port of the settings.
        /// </summary>
        public string StartLiveData(bool serial)
        {
            StopLiveData();
            MruConfigFile config = StaticConfigHolder.GetDefaultConfigFile();
            if (_connection == null || config == null) return "Not connected";
            // Lines are tried in the configuration's key order; the first matching line that
            // parses wins, because the return inside the loop ends the search.
            foreach (string key in config.Keys)
            {
                string line = key + " " + config.GetValue(key);
                if (serial && key.Equals("COM1", StringComparison.OrdinalIgnoreCase))
                {
                    // Serial mode uses only COM1; its baud rate is turned into text and parsed
                    // back to a number for the receiver.
                    var setup = MrcSerialPortSetup.Parse(line);
                    if (setup == null) continue;
                    Listen(setup.Protocol, setup.Token, new SerialReceiver(_settings.SerialPort, uint.Parse(SerialPortSetup.BaudRateToString(setup.BaudRate)), setup.Parity));
                }
                else if (!serial && Regex.IsMatch(key, @"^UDP[2-9]$", RegexOptions.IgnoreCase))
                {
                    // Network mode takes only UDP2 to UDP9 (one digit) and skips lines whose
                    // protocol is off.
                    var setup = MrcUdpPortSetup.Parse(line);
                    if (setup == null || MrcParseUtility.ParseMru5PlusProtocol(setup.Protocol) == Mru5pProtocols.MRU5P_P_OFF) continue;
                    IPAddress mru;
                    // If the address does not parse, mru stays null, and null is passed to the
                    // receiver as the sensor address.
                    IPAddress.TryParse(_connection.MruAddress, out mru);
                    Listen(setup.Protocol, setup.Token, new UdpReceiver(key, IPAddress.Any, mru, ushort.Parse(((MrcUdpPortKey)setup.PortKey).RemotePort)));
                }
                else continue;
                // Listen has just set _receiver, so Start is called on the new receiver.
                return _receiver.Start() ? "Receiving " + line : "Could not open " + _receiver.Id;
            }
            return serial ? "No COM1 line" : "No UDP output line";
        }

        public void StopLiveData()
        {
            if (_receiver != null)
            {
                _receiver.Stop();
                _receiver = null;
            }
        }

        /// <summary>
        /// Decodes the frames of the configured protocol and adds their roll to the chart; a frame
        /// cut at the end waits for the rest (a serial read can end inside one).
        /// </summary>
        public void OnData(byte[] data)
        {
            var desc = new MruDecoder.Mru5pDialogDesc(_token);
            desc.AddChannel(ROLL, Taltezo.Services.Conversion.DataType.FFLOAT);
            _pending = _pending.Concat(data).ToArray();
            while (true)
            {
                var output = new MruDecoder.Mru5pOutData();
                int length = _pending.Length;
                // Decode is given the whole buffer's length and returns a channel count; length
                // comes back as the bytes consumed. A length of zero or less ends the loop, and
                // the rest stays in _pending for the next read.
                int channels = length == 0 ? 0 : MruDecoder.Decode(_protocol, _pending, ref length, desc, ref output);
                // Channels are plotted only when Decode reported some. Each value is converted
                // from radians to degrees (0.1 rad gives about 5.73 deg) and is marked valid
                // unless it is unstable.
                foreach (var channel in output.Channels.Where(c => channels > 0 && c.Source == ROLL))
                {
                    Chart.AddSample(channel.Value * 180.0 / Math.PI, !channel.Unstable);
                }
                if (length <= 0) break;
                _pending = _pending.Skip(length).ToArray();
            }
            var x = Chart.ChartData.XValues;
            var y = Chart.ChartData.YValues;
            // With at least two samples, the X range spans the first to the last sample and Y is
            // widened to whole numbers; roll between -2.3 and 4.1 gives -3 to 5.
            if (x.Count > 1)
            {
                Chart.ChartXVisibleRange = new DateRange(x[0], x[x.Count - 1]);
                Chart.ChartYVisibleRange = new DoubleRange(Math.Floor(y.Min()), Math.Ceiling(y.Max()));
            }
        }

        public void Dispose()
        {
            // Disconnect runs first because it stops the server that is disposed next.
            Disconnect();
            _server.Dispose();
        }

        private void Listen(string protocol, int token, IDataReceiver receiver)
        {
            _protocol = MrcParseUtility.ParseMru5PlusProtocol(protocol);
            // A negative token becomes zero before the byte cast; a token above 255 wraps in the
            // unchecked cast.
            _token = (byte)Math.Max(token, 0);
            _pending = new byte[0];
            Chart.ClearSamples();
            _receiver = receiver;
            // Each new receiver gets its own handler that feeds OnData.
            _receiver.DataReceivedEvent += (s, e) => OnData(e.Data);
        }

        private void ShowInfo(string message)
        {
            string[] info = RequestInfo();
            _view.InfoView.ShowInfo(info[0], info[1], info[2], info[3], message);
        }

        private void ShowConfiguration(IEnumerable<string> errors)
        {
            MruConfigFile config = StaticConfigHolder.GetDefaultConfigFile();
            // Each configuration line becomes key, value and comment; the list is empty when the
            // server has not started.
            var lines = config == null || !_server.Started ? new List<string[]>()
                : config.Keys.Select(k => new[] { k, config.GetValue(k), config.GetComment(k) }).ToList();
            List<string> messages;
            // The shared message list is locked while it is copied, so the snapshot does not
            // overlap another lock holder's changes.
            lock (MruStaticDataHolder.ParserMessages)
            {
                messages = errors.Concat(MruStaticDataHolder.ParserMessages).ToList();
            }
            _view.ConfigurationView.ShowConfiguration(lines, messages);
        }

        /// <summary>The MRU's address file; empty when it has none.</summary>
        private string ReadAddressFile()
        {
            string error, address = string.Empty;
            // Only connections that report holding address info are asked, silently; for the
            // others the address is an empty string.
            IMruFileTransfer transfer = _connection != null && _connection.ContainsAddressInfo ? _connection.OpenFileTransfer(true, out error) : null;
            Stream file = transfer == null ? null : transfer.GetFile(transfer.AddressFileName, "Reading address", true, out error);
            if (file != null)
            {
                address = new StreamReader(file, Encoding.GetEncoding(1252)).ReadToEnd();
                transfer.Disconnect();
            }
            return address;
        }

        private void ShowStatusFile()
        {
            // The status file and the address are read separately, and each opens its own
            // transfer.
            StatusFileParser parser = ReadStatusFile();
            string address = ReadAddressFile();
            if (parser == null)
            {
                _view.StatusView.ShowStatus(new string[0][], new[] { "No status file" }, address);
                return;
            }
            // These fixed keys are looked up in the status file, with "-" shown where a key is
            // missing.
            var keys = new[] { "Product", "SW version", "Serial no.", "Uptime (s)", "Data outputs" };
            _view.StatusView.ShowStatus(keys.Select(k => new[] { k, parser.GetStatusValue(k, "-") }),
                parser.Events.Select(ev => ev.Time.ToString("yyyy-MM-dd HH:mm:ss") + "  " + ev.Text), address);
        }
    }
}
