/*
 * Checks port-setup lines: PortSetupString.Parse picks a PortSetup type for a line, ToConfigString
 * must write the same line back, and ToDisplayString shows the logical interface name.
 * NavEngineInterfaceMapper holds the name table these calls use. The constructor loads the offline
 * table before each test. The last two tests rebuild it from a LoopbackIcdServer that answers the
 * ASYNCLIST and ETHERLIST commands.
 */
using Taltezo.HmiLib.ICD.Commands;
using Taltezo.HmiLib.Network;
using Taltezo.HmiLib.Utils;
using Taltezo.Services.Conversion;
using Xunit;

namespace Taltezo.HmiLib.Tests
{
    public class PortSetupTests
    {
        public PortSetupTests()
        {
            // xUnit constructs the class once per test, so every test starts from the offline
            // Standard table. The first inline case expects ttyhx5 to appear as MRU through that
            // table.
            NavEngineInterfaceMapper.InitializeOffline(EngineNetworkInterfaceMapper.EOS.Standard);
        }

        [Theory]
        [InlineData("ttyhx5 19200 e 7 1 rs-422", typeof(SerialPortSetup), "MRU 19200 e 7 1 rs-422")]
        [InlineData("udp uc eth0 127.0.0.1 5000 5001", typeof(UdpPortSetup), null)]
        [InlineData("adc1 1000 4.0000 20.0000 a", typeof(VmsAnalogPortSetup), null)]
        public void PortLineIsParsedAndWrittenBackUnchanged(string line, System.Type type, string display)
        {
            PortSetup setup = PortSetupString.Parse(line);

            Assert.IsType(type, setup);
            Assert.False(setup.IsInvalid);
            // The round trip must be exact, including lower-case parity and the trailing
            // electrical type.
            Assert.Equal(line, setup.ToConfigString());
            if (display != null)
                Assert.Equal(display, setup.ToDisplayString());
        }

        [Fact]
        public void MrcSerialLineWithAnIntervalButNoTokenKeepsItsSettings()
        {
            // Built with an empty last argument. Writing this setup and parsing it back must keep
            // the baud rate, parity and protocol.
            MrcSerialPortSetup setup = MrcSerialPortSetup.Create("com1", SerialPortSetup.EBaudRate.BAUD_19200, SerialPortSetup.EParity.EVEN, 8, 1, "NMEA", 100, -1, "");

            MrcSerialPortSetup read = MrcSerialPortSetup.Parse(setup.ToConfigString());

            Assert.Equal(SerialPortSetup.EBaudRate.BAUD_19200, read.BaudRate);
            Assert.Equal(SerialPortSetup.EParity.EVEN, read.Parity);
            Assert.Equal("NMEA", read.Protocol);
        }

        [Fact]
        public void PortsTheEngineDoesNotKnowAreKept()
        {
            // A serial port with no logical name is marked invalid; text no parser takes stays as it is.
            PortSetup unmapped = PortSetupString.Parse("ttyhx99 9600 n 8 1");
            Assert.True(unmapped.IsInvalid);
            // Only the device name is replaced by "invalid"; the rest of the line is kept.
            Assert.Equal("invalid 9600 n 8 1", unmapped.ToConfigString());

            PortSetup unknown = PortSetupString.Parse("can0 250000");
            // can0 matches no parser, so it comes back as UndefinedPortSetup holding the text
            // verbatim.
            Assert.IsType<UndefinedPortSetup>(unknown);
            Assert.Equal("can0 250000", unknown.ToConfigString());
        }

        [Fact]
        public void InterfaceNamesAreTakenFromTheEngineOnline()
        {
            // The engine lists one serial port and one LAN interface.
            using (LoopbackIcdServer engine = new LoopbackIcdServer(command =>
                command[2] == "ASYNCLIST" ? LoopbackIcdServer.Reply(command[1], "ASYNCLIST", "1", "1", "0", "ttyS3", "GNSSA1", "rs-422")
                : LoopbackIcdServer.Reply(command[1], "ETHERLIST", "1", "1", "eth1", "LAN3", "127.0.0.1", "255.0.0.0")))
            {
                // The transaction is opened on the loopback server's port, and InitializeOnline
                // sends its list commands over it. Each reply carries command[1] back.
                ICDConnectState state = TaltezoICD.BeginTransaction("127.0.0.1", engine.Port);
                NavEngineInterfaceMapper.InitializeOnline(state);
                TaltezoICD.EndTransaction(state);
            }

            // The replies above read as: ttyS3 is GNSSA1 with electric type rs-422, and eth1 is
            // LAN3 at 127.0.0.1.
            Assert.Equal("GNSSA1", NavEngineInterfaceMapper.Instance.GetLogicalName("ttyS3"));
            Assert.Equal("rs-422", NavEngineInterfaceMapper.Instance.GetElectricType("GNSSA1"));
            Assert.Equal("127.0.0.1", NavEngineInterfaceMapper.Instance.GetIpAddress("LAN3"));
            // The display line uses the logical name, while the config line keeps the device name.
            PortSetup setup = PortSetupString.Parse("ttyS3 38400 n 8 1");
            Assert.Equal("GNSSA1 38400 n 8 1", setup.ToDisplayString());
            Assert.Equal("ttyS3 38400 n 8 1", setup.ToConfigString());
        }

        [Fact]
        public void InterfaceNamesInUseStayWhileTheEngineIsAskedAndWhenItListsNoSerialPort()
        {
            // Another thread reads the names while the engine is asked; the engine lists its LAN
            // interfaces but rejects ASYNCLIST, so no table is built from it.
            string[] namesDuringBuild = null;
            using (LoopbackIcdServer engine = new LoopbackIcdServer(command =>
            {
                // This runs on the server's thread while InitializeOnline is still waiting for
                // replies, so it records the table during the rebuild.
                namesDuringBuild = NavEngineInterfaceMapper.Instance.GetLogicalNames(false);
                return command[2] == "ETHERLIST" ? LoopbackIcdServer.Reply(command[1], "ETHERLIST", "1", "1", "eth1", "LAN3", "127.0.0.1", "255.0.0.0")
                    : LoopbackIcdServer.Reply(command[1], "INVALID");
            }))
            {
                ICDConnectState state = TaltezoICD.BeginTransaction("127.0.0.1", engine.Port);
                // The INVALID reply to ASYNCLIST must make InitializeOnline throw.
                Assert.Throws<NavEngineNetworkInterfaceMapperException>(() => NavEngineInterfaceMapper.InitializeOnline(state));
                TaltezoICD.EndTransaction(state);
            }

            // GNSSA1 comes from the offline table the constructor loaded. It must be readable both
            // during the failed rebuild and after it.
            Assert.Contains("GNSSA1", namesDuringBuild);
            Assert.Contains("GNSSA1", NavEngineInterfaceMapper.Instance.GetLogicalNames(false));
        }
    }
}
