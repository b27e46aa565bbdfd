using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Taltezo.HmiLib.Utils;
using Taltezo.Services.Nmea;
using Xunit;

namespace Taltezo.HmiLib.Tests
{
    public class RovInputTests
    {
        [Fact]
        public void PositionSentenceOnTheEthernetSourceBecomesARovVessel()
        {
            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            // Combined (SSB) position of transponder B01: cartesian, head up, 7 m forward and to
            // starboard, 30 m down.
            string sentence = LoopbackIcdServer.Sentence("PSIMSSB", "120000.00", "B01", "A", "", "C", "H", "M", "7.0", "7.0", "30.0", "", "N", "", "");
            bool done = false;
            new Thread(() =>
            {
                // The transponder system reports every 200 ms, until the test has its answer.
                try
                {
                    using (TcpClient client = server.AcceptTcpClient())
                    {
                        byte[] bytes = Encoding.ASCII.GetBytes(sentence);
                        while (!done)
                        {
                            client.GetStream().Write(bytes, 0, bytes.Length);
                            Thread.Sleep(200);
                        }
                    }
                }
                catch (Exception) { }                            // the test ended the connection
            }) { IsBackground = true }.Start();

            NmeaDataClient client2 = new NmeaDataClient("ROV");
            RovDataHandler rovs = new RovDataHandler();
            rovs.DataSource = new EthernetRovDataSourceAdapter(client2);
            List<RovVessel> vessels;
            try
            {
                Assert.True(client2.Connect("127.0.0.1", ((IPEndPoint)server.LocalEndpoint).Port, ProtocolType.Tcp));

                Stopwatch watch = Stopwatch.StartNew();
                while (rovs.RovVessels.Count == 0 && watch.ElapsedMilliseconds < 30000)
                    Thread.Sleep(50);
                vessels = rovs.RovVessels.ToList();
            }
            finally
            {
                done = true;
                client2.Disconnect();
                server.Stop();
            }

            RovVessel vessel = Assert.Single(vessels);
            Assert.Equal("B01", vessel.VehicleCode);
            Assert.Equal(7.0, vessel.Position.X, 6);
            Assert.Equal(7.0, vessel.Position.Y, 6);
            Assert.Equal(30.0, vessel.Position.Z, 6);
        }
    }
}
