/*
 * These tests cover StatusFileParser on Windows-1252 text, event line parsing, magic number
 * classification, and the UDP and serial receivers. The receivers raise DataReceivedEvent with the
 * bytes they read. The receiver tests open real loopback sockets and socat pseudo-terminals, and
 * poll with short sleeps until the data arrives or a limit passes.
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
using Taltezo.Apps.MRC.MRCLibrary.Parsing;
using Taltezo.Apps.MRC.MRCLibrary.Receivers;
using Taltezo.Apps.MRC.MRCLibrary.Utility;
using Taltezo.HmiLib.Network;
using Xunit;

namespace Taltezo.Apps.MRC.Tests
{
    public class StatusFileTests
    {
        private static StatusFileParser Parse(string text)
        {
            var parser = new StatusFileParser();
            // The bytes and the reader both use code page 1252, so the text reads back unchanged.
            parser.Parse(new StreamReader(new MemoryStream(Encoding.GetEncoding(1252).GetBytes(text)), Encoding.GetEncoding(1252)));
            return parser;
        }

        [Fact]
        public void StatusLinesEventsAndComments()
        {
            // Only "key : value" lines with spaces around the colon are read, and the first of a
            // repeated key wins. An empty value counts as absent and % lines are skipped. A line
            // that starts with a date and time becomes an event.
            var parser = Parse("% comment : not read\nSerial no. : 1234\nSerial no. : 99\nOutputs : udp:5610  serial\nEmpty : \nKey: no spaces\n2026-01-02 03:04:05 Sensor started\n");
            Assert.Equal("1234", parser.GetStatusValue("Serial no."));
            // List values split on whitespace, so the run of spaces gives no empty entry.
            Assert.Equal(new[] { "udp:5610", "serial" }, parser.GetStatusValueAsList("Outputs"));
            Assert.Equal("-", parser.GetStatusValue("Empty", "-"));
            Assert.Equal("-", parser.GetStatusValue("Key", "-"));
            Assert.Equal("-", parser.GetStatusValue("% comment", "-"));
            var ev = parser.Events.Single();
            Assert.Equal(new System.DateTime(2026, 1, 2, 3, 4, 5), ev.Time);
            Assert.Equal("Sensor started", ev.Text);
        }

        [Fact]
        public void EventLinesNeedAValidTime()
        {
            // Month 13 fails the time parse, and a status line has no time, so both give null.
            Assert.Null(EventSegment.Parse("2026-13-02 03:04:05 not a date"));
            Assert.Null(EventSegment.Parse("Uptime : 12"));
        }

        [Theory]
        [InlineData("T051008", MagicNumberStatus.Current)]
        [InlineData("t173095", MagicNumberStatus.Old)]
        [InlineData("T123456", MagicNumberStatus.Unknown)]
        [InlineData("T12345", MagicNumberStatus.Missing)]
        [InlineData(null, MagicNumberStatus.Missing)]
        public void MagicNumbers(string magic, MagicNumberStatus status)
        {
            // Case is ignored ("t173095" is Old), while a six-digit value or null is Missing.
            Assert.Equal(status, MagicNumberTester.ValidateMagicNumber(magic));
        }
    }

    [Collection("MRC")]
    public class ReceiverTests
    {
        [Fact]
        public void DatagramsArriveAsEvents()
        {
            ushort port;
            // The probe takes a free port and releases it for the receiver to bind.
            using (var probe = new UdpClient(0)) port = (ushort)((IPEndPoint)probe.Client.LocalEndPoint).Port;
            var receiver = new UdpReceiver("UDP2", IPAddress.Any, IPAddress.Loopback, port);
            var received = new List<string>();
            // The handler may run on another thread, so it locks the list while adding.
            receiver.DataReceivedEvent += (s, e) => { lock (received) received.Add(Encoding.ASCII.GetString(e.Data)); };
            Assert.True(receiver.Start());
            try
            {
                // Gives the receiver time to bind before the first datagram is sent.
                Thread.Sleep(200);
                using (var sender = new UdpClient())
                {
                    foreach (var text in new[] { "$PSXN,23,1.00,2.00,3.00,0.10*00", "second" })
                    {
                        byte[] data = Encoding.ASCII.GetBytes(text);
                        sender.Send(data, data.Length, new IPEndPoint(IPAddress.Loopback, port));
                    }
                }
                // Waits up to 40 × 50 ms = 2 s for both datagrams. Each arrives as its own event
                // with its bytes unchanged.
                for (int i = 0; i < 40 && received.Count < 2; i++) Thread.Sleep(50);
            }
            finally
            {
                receiver.Stop();
            }
            // IsRunning is polled for up to 20 × 50 ms = 1 s after Stop before it is checked.
            for (int i = 0; i < 20 && receiver.IsRunning; i++) Thread.Sleep(50);
            Assert.False(receiver.IsRunning);
            Assert.Equal(new[] { "$PSXN,23,1.00,2.00,3.00,0.10*00", "second" }, received);
        }

        [Fact]
        public void SerialBytesArriveAsEventsAndAMissingPortFails()
        {
            string dir = Path.Combine(Path.GetTempPath(), "mrc-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // socat links dir/a and dir/b as a pseudo-terminal pair, so bytes written to b are
            // read at a.
            var socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + dir + "/a pty,raw,echo=0,link=" + dir + "/b") { UseShellExecute = false });
            try
            {
                for (int i = 0; i < 100 && !File.Exists(dir + "/b"); i++) Thread.Sleep(50);
                // A path with no device behind it makes Start return false instead of throwing.
                Assert.False(new SerialReceiver(dir + "/none", 19200, SerialPortSetup.EParity.NONE).Start());
                var receiver = new SerialReceiver(dir + "/a", 19200, SerialPortSetup.EParity.NONE);
                var received = new StringBuilder();
                receiver.DataReceivedEvent += (s, e) => { lock (received) received.Append(Encoding.ASCII.GetString(e.Data)); };
                Assert.True(receiver.Start());
                Assert.True(receiver.IsRunning);
                using (var other = new FileStream(dir + "/b", FileMode.Open, FileAccess.Write))
                {
                    byte[] data = Encoding.ASCII.GetBytes("$PSXN,23,1.00,2.00,3.00,0.10*00\r\n");
                    other.Write(data, 0, data.Length);
                }
                // 33 is the sentence's length including "\r\n". The bytes may come in several
                // events, so they are appended until all have arrived.
                for (int i = 0; i < 40 && received.Length < 33; i++) Thread.Sleep(50);
                receiver.Stop();
                // Unlike the UDP test, IsRunning is checked straight after Stop.
                Assert.False(receiver.IsRunning);
                Assert.Equal("$PSXN,23,1.00,2.00,3.00,0.10*00\r\n", received.ToString());
            }
            finally
            {
                // socat is stopped and waited for before its folder is removed.
                socat.Kill();
                socat.WaitForExit();
                Directory.Delete(dir, true);
            }
        }
    }
}
