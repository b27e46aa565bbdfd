using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Taltezo.Services.Ais;
using Taltezo.Services.Ais.Filtering;
using Taltezo.Services.Ais.Targets;
using Taltezo.Services.Conversion;
using Xunit;

namespace Taltezo.Tests
{
    /// <summary>
    /// AIS sentences sent to an AisDataClient over a loopback TCP socket, the targets read back
    /// from the AisObjectList it feeds.
    /// </summary>
    public class AisDataClientTests
    {
        // Message 1: MMSI 257123450, 59.75 N 10.5 E, 12.3 kn, COG 225.5, HDG 226, ROT -10.
        internal const string PositionReport = "!AIVDM,1,1,,A,13m=TNPuQsPh4;0R<748ko4t0000,0*7F";
        // Message 5 in two parts: TALTEZO TEST, LABC7, IMO 9123456, cargo ship (70), 100+20 x 10+12 m.
        internal static readonly string[] StaticData = {
            "!AIVDM,2,1,3,A,53m=TNP2;=`0h48?L01@4i@E`v1@E=@000000016<PD:<5WdNEClk3h00000,0*04",
            "!AIVDM,2,2,3,A,00000000000,2*27" };
        // Message 4, own report (VDO) of base station 2573000: 2026-12-13 10:20:30, 60.4 N 5.3 E.
        internal const string BaseStationReport = "!AIVDO,1,1,,A,402M2j1vc6bDNPH@g0RSrP700000,0*56";
        // Message 1: MMSI 257555550, 59.8 N 10.6 E, 0.5 kn.
        internal const string SlowPositionReport = "!AIVDM,1,1,,A,13mWtGP005PhQN0R=t@3Q2lD0000,0*7C";

        /// <summary>
        /// Connects a client of the list to a loopback server, sends the sentences and waits until
        /// the list holds the expected number of targets (or 10 s have passed).
        /// </summary>
        internal static AisObjectList Receive(FilterSet filters, int expected, params string[] sentences)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            AisDataClient client = new AisDataClient("AisTest");
            AisObjectList list = new AisObjectList();
            list.Filters = filters;
            list.DataClient = client;
            try
            {
                client.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, ProtocolType.Tcp);
                using (TcpClient server = listener.AcceptTcpClient())
                {
                    byte[] data = Encoding.ASCII.GetBytes(string.Join("\r\n", sentences) + "\r\n");
                    server.GetStream().Write(data, 0, data.Length);
                    for (int i = 0; i < 100 && list.Count < expected; i++)
                        Thread.Sleep(100);
                    // Gives sentences that should be dropped the time to arrive as well.
                    Thread.Sleep(300);
                }
            }
            finally
            {
                client.Disconnect();
                listener.Stop();
            }
            return list;
        }

        [Fact]
        public void ReceivedSentencesBecomeTargetsInTheList()
        {
            AisObjectList list = Receive(null, 2, PositionReport, StaticData[0], StaticData[1], BaseStationReport);

            Vessel vessel = list[257123450u] as Vessel;
            Assert.NotNull(vessel);
            Assert.Equal("TALTEZO TEST", vessel.Name);
            Assert.Equal("LABC7", vessel.CallSign);
            Assert.Equal("9123456", vessel.IMONumber);
            Assert.Equal(120, vessel.ReferencePoint.Length);
            Assert.Equal(22, vessel.ReferencePoint.Width);
            Assert.Equal(59.75, Units.RadToDeg(vessel.Position.Latitude), 5);
            Assert.Equal(10.5, Units.RadToDeg(vessel.Position.Longitude), 5);
            Assert.Equal(12.3, Units.Mps2Knots(vessel.SpeedOverGround), 5);
            Assert.Equal(225.5, Units.RadToDeg(vessel.CourseOverGround), 5);
            Assert.Equal(226, Units.RadToDeg(vessel.Heading), 5);

            BaseStation station = list[2573000u] as BaseStation;
            Assert.NotNull(station);
            Assert.Equal("2026-12-13 10:20:30", station.BaseStationTime);
            Assert.Equal(60.4, Units.RadToDeg(station.Position.Latitude), 5);
            Assert.Equal(5.3, Units.RadToDeg(station.Position.Longitude), 5);
            Assert.Equal(2, list.Count);
        }
    }
}
