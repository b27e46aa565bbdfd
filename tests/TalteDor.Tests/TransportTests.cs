/*
 * Checks the program's receiver transports against the shared simulated receiver and the
 * GPSDatabase singleton: CAN, TCP to the text port, and the demo file player. Two further tests,
 * on a split CAN position and on bar drawing, need no connection. Each connecting test opens a
 * SerialConnection from a factory, waits on the database, and closes the stream in finally.
 */
using System;
using CommonCode;
using Xunit;

namespace TalteDor.Tests
{
    [Collection("receiver")]
    public class TransportTests
    {
        private readonly SimulatedReceiver sim;
        private readonly GPSDatabase db = GPSDatabase.Instance;

        /// <summary>
        /// xUnit builds this class anew for each test, so every test starts with a speaking
        /// receiver and with receiver and database reset; this undoes the Silent = true set by the
        /// silent-receiver test.
        /// </summary>
        public TransportTests(SimulatedReceiver sim)
        {
            this.sim = sim;
            sim.Server.Receiver.Silent = false;
            sim.Server.Receiver.Reset();
            db.Initialize();
        }

        private SerialConnection OpenCAN()
        {
            var factory = new CANFactory();
            factory.SetConnection("PCAN_USB 1 (51h)", "PCAN_USB 1 (51h)", "250000");
            SerialConnection c = factory.GetSerialConnection();
            c.Stream.Open();
            return c;
        }

        private void AssertReceiverData()
        {
            // The heading lower bound is 20 degrees under the receiver's current heading, floored
            // at 0. For example, a heading of 12 gives the range 0 to 360, and a heading of 200
            // gives 180 to 360.
            Assert.True(Wait.For(() => db.Latitude > 50.9 && db.DataVectorConfig.fHeading > 0, 10), "no position or heading");
            Assert.Equal(12345678, db.SerialNumber);
            Assert.InRange(db.Latitude, 50.99, 51.01);
            Assert.InRange(db.Longitude, -114.01, -113.99);
            Assert.InRange(db.DataVectorConfig.fHeading, Math.Max(0, sim.Server.Receiver.Heading - 20), 360);
        }

        [Fact]
        public void CanConnectionReadsPositionHeadingAndSerialNumber()
        {
            SerialConnection c = OpenCAN();
            try
            {
                Assert.True(c.Stream.IsOpen);
                AssertReceiverData();
                Assert.Equal("VS33", db.ReceiverEngine);
                Assert.True(Wait.For(() => db.iSatsTracked == 10, 5));
            }
            finally
            {
                c.Stream.Close();
            }
        }

        [Fact]
        public void CommandThroughCanPortChangesTheSettingAndReadsBack()
        {
            SerialConnection c = OpenCAN();
            try
            {
                // Both values after the write are asserted without waiting, so the command must
                // reach receiver and database within WriteLine.
                Assert.Equal("0", db.DataVectorConfig.HBias);
                c.Stream.WriteLine("$JATT,HBIAS,2.5");
                Assert.Equal("2.5", sim.Server.Receiver.Get("HBIAS"));
                Assert.Equal("2.5", db.DataVectorConfig.HBias);
                Assert.Contains("$>JATT,HBIAS,2.5", db.TerminalData);
            }
            finally
            {
                c.Stream.Close();
            }
        }

        [Fact]
        public void SaveOverCanWritesNoMeasuredAntennaSeparation()
        {
            SerialConnection c = OpenCAN();
            try
            {
                // The receiver then reports a measured separation of 0.5, which the save below
                // must not write back: CSEP stays "0.500", the receiver's own form, while MASK
                // takes the new 12.
                db.StoreOriginalReceiverConfig();                 // as found on connect
                Assert.True(Wait.For(() => db.DataVectorConfig.CSEP == "0.5", 10));     // measured since
                db.DataRxConfig.MaskAngle = "12";
                c.Configurator.TurnOffRequiredMessages();     // the positioning screen's save
                c.Configurator.WriteOutReceiverConfig();
                c.Configurator.ReQueryReceiverSettings();
                Assert.Equal("12", sim.Server.Receiver.Get("MASK"));
                Assert.Equal("0.500", sim.Server.Receiver.Get("CSEP"));
            }
            finally
            {
                c.Stream.Close();
            }
        }

        /// <summary>
        /// Always claims 8 data bytes; every caller here passes exactly 8.
        /// </summary>
        private static Peak.Can.Basic.TPCANMsg Frame(uint id, params byte[] data)
        {
            return new Peak.Can.Basic.TPCANMsg { ID = id, MSGTYPE = Peak.Can.Basic.TPCANMessageType.PCAN_MESSAGE_EXTENDED, LEN = 8, DATA = data };
        }

        [Fact]
        public void CanPositionSplitByACourseFrameIsStillRead()
        {
            var port = new GPSCANPort();
            // The latitude 52.5 is stored as 52.5 × 1e16 = 5.25e17 at offset 7, well inside long
            // range.
            byte[] pos = new byte[47];
            BitConverter.GetBytes((long)(52.5 * 1e16)).CopyTo(pos, 7);
            var frames = new System.Collections.Generic.List<Peak.Can.Basic.TPCANMsg>();
            // The first frame carries 0x20, the total length 47 and bytes 0 to 5; each later frame
            // carries 0x20 plus its number and the next 7 bytes.
            frames.Add(Frame(0x0DF80580, 0x20, 47, pos[0], pos[1], pos[2], pos[3], pos[4], pos[5]));
            frames.Add(Frame(0x09F80280, 0, 0xFC, 0x10, 0x27, 100, 0, 0xFF, 0xFF));      // COG/SOG between the frames
            // at runs 6, 13, … 41, giving frames 1 to 6; the last copies only 47 − 41 = 6 bytes
            // and keeps one 0xFF pad.
            for (int n = 1, at = 6; at < 47; n++, at += 7)
            {
                byte[] d = { (byte)(0x20 | n), 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
                Array.Copy(pos, at, d, 1, Math.Min(7, 47 - at));
                frames.Add(Frame(0x0DF80580, d));
            }
            foreach (var f in frames)
                Screen.Call(port, "CANdataProcessor", port, f);
            Assert.InRange(db.Latitude, 52.49, 52.51);
        }

        [Fact]
        public void SignalBarIsDrawnToItsValueOnTheBarPanel()
        {
            using (var bars = new CustomControls.VerticalProgressBarHeaderText { Bars = 1, Value1 = 50 })
            {
                // One bar at 50 is painted into a bitmap through the panel's OnPaint. Column 5
                // should then be blue for about half the panel height, e.g. 48 to 50 pixels of a
                // 100-pixel panel.
                var panel = Screen.Get<System.Windows.Forms.Control>(bars, "panelBars");
                using (var bitmap = new System.Drawing.Bitmap(panel.Width, panel.Height))
                using (var g = System.Drawing.Graphics.FromImage(bitmap))
                {
                    Screen.Call(panel, "OnPaint", new System.Windows.Forms.PaintEventArgs(g, panel.ClientRectangle));
                    int blue = 0;
                    for (int y = 0; y < bitmap.Height; y++)
                        if (bitmap.GetPixel(5, y).ToArgb() == System.Drawing.Color.Blue.ToArgb()) blue++;
                    Assert.InRange(blue, panel.Height / 2 - 2, panel.Height / 2);
                }
            }
        }

        [Fact]
        public void TcpConnectionDeliversTheSameData()
        {
            var factory = new SocketFactory();
            factory.SetConnection("127.0.0.1", sim.Server.TextPort.ToString());
            SerialConnection c = factory.GetSerialConnection();
            bool connected = false;
            c.Stream.Connected += (s, e) => connected = true;
            c.Stream.Open();
            try
            {
                Assert.True(Wait.For(() => connected, 15), "no receiver found over TCP");
                AssertReceiverData();
                Assert.Equal("YES", db.DataVectorConfig.GyroAid);
                Assert.True(Wait.For(() => db.iSatsTracked == 10, 5));
            }
            finally
            {
                c.Stream.Close();
            }
        }

        [Fact]
        public void BuiltInDemoFileDeliversTheSameData()
        {
            var factory = new FileStreamFactory();
            factory.SetConnection(0, "");
            SerialConnection c = factory.GetSerialConnection();
            c.Stream.Open();
            try
            {
                // The built-in demo must give the same serial number and position as the live
                // simulator.
                Assert.True(Wait.For(() => db.Latitude > 50.9 && db.DataVectorConfig.fHeading > 0, 5));
                Assert.Equal(12345678, db.SerialNumber);
                Assert.InRange(db.Latitude, 50.99, 51.01);
                Assert.True(Wait.For(() => db.iSatsTracked == 10, 5));
            }
            finally
            {
                c.Stream.Close();
            }
        }

        [Fact]
        public void ChosenDemoFileWithoutGgaIsPlayedOnceASecond()
        {
            string file = System.IO.Path.GetTempFileName();
            // The file holds only an ID reply and a heading sentence, with no GGA. Once the serial
            // number shows up, 2 s more should bring 2 to 4 handed chunks, about one per second
            // with slack at both ends.
            System.IO.File.WriteAllText(file, "$>JI,87654321,1,7,15012024,01/01/3000,01/01/3000,6.3Ac16,58\r\n$GPHDT,123.4,T\r\n");
            var factory = new FileStreamFactory();
            factory.SetConnection(1, file);
            SerialConnection c = factory.GetSerialConnection();
            int handed = 0;
            c.Stream.NewSerialDataReceived += (s, b, n) => handed++;
            c.Stream.Open();
            try
            {
                Assert.True(Wait.For(() => db.SerialNumber == 87654321, 2), "nothing played");
                System.Threading.Thread.Sleep(2000);
                Assert.InRange(handed, 2, 4);
            }
            finally
            {
                c.Stream.Close();
                System.IO.File.Delete(file);
            }
        }

        [Fact]
        public void SilentReceiverOnCanEndsInTheSearchTimeout()
        {
            // With the receiver silent, Open is expected to block through the whole search and
            // return only after cancelling it, hence the checks right after it and the 55 to 90 s
            // window.
            sim.Server.Receiver.Silent = true;
            var factory = new CANFactory();
            factory.SetConnection("PCAN_USB 1 (51h)", "PCAN_USB 1 (51h)", "250000");
            SerialConnection c = factory.GetSerialConnection();
            bool cancelled = false, connected = false;
            c.Stream.SearchCancelled += (s, e) => cancelled = true;
            c.Stream.Connected += (s, e) => connected = true;
            DateTime start = DateTime.Now;
            c.Stream.Open();
            Assert.True(cancelled);
            Assert.False(connected);
            Assert.InRange((DateTime.Now - start).TotalSeconds, 55, 90);
            Assert.False(c.Stream.IsOpen);
        }
    }
}
