/*
 * Exercises the NMEA layer. It covers NmeaDataClient receiving over TCP and UDP loopback sockets,
 * its sentence filter and its source-address filter. It also covers HDG heading arithmetic and
 * checksum replacement in NmeaSentence. Sentences are built with the HDT, GLL and HDG types and
 * sent as ASCII. The client reports each accepted sentence through NmeaSentenceArrived, which the
 * tests count with Interlocked because the handler may run on another thread.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Taltezo.Services.Nmea;
using Xunit;

namespace Taltezo.Tests
{
    /// <summary>NMEA sentences reaching NmeaDataClient over loopback sockets.</summary>
    public class ServicesNmeaTests
    {
        /// <summary>
        /// Builds a complete HDT sentence from talker GP. It serves both as input and as the
        /// expected text of a corrected line.
        /// </summary>
        private static string Hdt(double heading)
        {
            return new HDT("GP") { HeadingTrue = heading }.Sentence;
        }

        [Fact]
        public void SentenceSentOverTcpArrivesAsEvent()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // The filter string starts from no sentences and admits HDT again, so of the GLL and
            // HDT sentences written below only HDT should raise the event.
            var client = new NmeaDataClient("test") { Reconnect = false, SetFilter = "NMEA NONE +HDT" };
            NmeaSentenceEventArgs got = null;
            int count = 0;
            var arrived = new ManualResetEventSlim();
            client.NmeaSentenceArrived += (s, e) => { got = e; Interlocked.Increment(ref count); arrived.Set(); };
            try
            {
                // The listener is already started, so the connection waits in its backlog and the
                // blocking AcceptTcpClient below returns it.
                Assert.True(client.Connect("127.0.0.1", port, ProtocolType.Tcp));
                using (var peer = listener.AcceptTcpClient())
                {
                    var gll = new GLL("GP") { Latitude = 5930.1, Longitude = 1045.2 };
                    byte[] data = Encoding.ASCII.GetBytes(gll.Sentence + Hdt(123.4));   // the filter lets HDT through only
                    peer.GetStream().Write(data, 0, data.Length);
                    Assert.True(arrived.Wait(5000));
                }
            }
            finally { client.Disconnect(); listener.Stop(); }
            // The count is checked only after the client is disconnected, so a GLL sentence that
            // slipped through the filter would show up here as a second event.
            Assert.Equal(1, count);
            Assert.Equal("HDT", got.Sentence.SentenceFormatter);
            Assert.Equal(123.4, new HDT(got.Sentence).HeadingTrue, 6);
        }

        [Fact]
        public void HdgDeviationEastIsAddedToTheSensorHeading()
        {
            // Magnetic heading is sensor heading plus easterly deviation: 100 + 2 = 102. True
            // heading then subtracts the westerly variation: 102 − 5 = 97. Building the Sentence
            // and parsing it back checks that these fields survive the text round trip.
            HDG hdg = HDG.Parse(new HDG("HC")
            {
                MagneticSensorHeading = 100, MagneticDeviation = 2, MagneticDeviationLongitude = HDG.Longitude.East,
                MagneticVariation = 5, MagneticVariationLongitude = HDG.Longitude.West
            }.Sentence);
            Assert.Equal(102, hdg.HeadingMagnetic, 6);
            Assert.Equal(97, hdg.HeadingTrue, 6);
        }

        [Fact]
        public void FixAutomaticallyReplacesTheChecksumOfALineWithoutTerminator()
        {
            // The input carries a wrong checksum, 00, and no line ending, yet the result must
            // equal a freshly built HDT sentence, checksum included.
            var fixedUp = new NmeaSentence("$GPHDT,123.4,T*00", NmeaSentence.NMEATreatment.FixAutomatically);
            Assert.Equal(Hdt(123.4), fixedUp.Sentence);
        }

        [Fact]
        public void IpFilterDropsDatagramsFromOtherSources()
        {
            int port;
            using (var probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0))) port = ((IPEndPoint)probe.Client.LocalEndPoint).Port;
            var client = new NmeaDataClient("test") { Reconnect = false };
            client.IpAddressFilter.AddFilter("10.1.2.3");
            client.IpAddressFilter.Enabled = true;
            int count = 0;
            client.NmeaSentenceArrived += (s, e) => Interlocked.Increment(ref count);
            try
            {
                Assert.True(client.Connect("localhost", port, ProtocolType.Udp));
                // For UDP, Connect can return before the status reads Connected; waiting for it
                // makes sure the socket is up before the first datagram goes out.
                SpinWait.SpinUntil(() => client.Status == DataClientStatus.Connected, 5000);
                using (var sender = new UdpClient())
                {
                    byte[] data = Encoding.ASCII.GetBytes(Hdt(10));
                    sender.Send(data, data.Length, new IPEndPoint(IPAddress.Loopback, port));
                    // A dropped datagram raises no event to wait for, so a half-second pause comes
                    // before the zero check.
                    Thread.Sleep(500);
                    Assert.Equal(0, count);
                    // Adding loopback to the list while the filter stays enabled must take effect
                    // for the next datagram, without reconnecting.
                    client.IpAddressFilter.AddFilter("127.0.0.1");
                    sender.Send(data, data.Length, new IPEndPoint(IPAddress.Loopback, port));
                    Assert.True(SpinWait.SpinUntil(() => count == 1, 5000));
                }
            }
            finally { client.Disconnect(); }
        }
    }
}
