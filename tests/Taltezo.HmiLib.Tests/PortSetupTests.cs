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
            Assert.Equal(line, setup.ToConfigString());
            if (display != null)
                Assert.Equal(display, setup.ToDisplayString());
        }

        [Fact]
        public void PortsTheEngineDoesNotKnowAreKept()
        {
            // A serial port with no logical name is marked invalid; text no parser takes stays as it is.
            PortSetup unmapped = PortSetupString.Parse("ttyhx99 9600 n 8 1");
            Assert.True(unmapped.IsInvalid);
            Assert.Equal("invalid 9600 n 8 1", unmapped.ToConfigString());

            PortSetup unknown = PortSetupString.Parse("can0 250000");
            Assert.IsType<UndefinedPortSetup>(unknown);
            Assert.Equal("can0 250000", unknown.ToConfigString());
        }
    }
}
