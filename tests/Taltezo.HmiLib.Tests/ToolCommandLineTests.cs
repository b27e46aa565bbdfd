using Taltezo.HmiLib.Utils;
using Taltezo.Services.Utils;
using Xunit;

namespace Taltezo.HmiLib.Tests
{
    /// <summary>The command line a tool gets for a PU elsewhere on the network.</summary>
    public class ToolCommandLineTests
    {
        [Fact]
        public void ToolLineForARemotePuNamesItsAddressAndFtpAccess()
        {
            using (new EngineConnectionScope("127.0.0.2"))
            {
                uint pu = NavEngineConnection.DataPoolSourceID;
                NavEngineConnection.CommandIF = 31001;
                string line = string.Join(" ",
                    CommandLineUtils.ConstructConfigurationToolParameters(ToolsAppType.ExternalType, pu, TaltezoProduct.Unknown, null),
                    CommandLineUtils.ConstructVesselParameters(ToolsAppType.ExternalType, "North Star"),
                    CommandLineUtils.ConstructNavEngineAccess(ToolsAppType.ExternalType, pu),
                    CommandLineUtils.ConstructNavEngineLogPath(ToolsAppType.ExternalType, pu),
                    CommandLineUtils.ConstructPuttyArguments(ToolsAppType.ExternalType, pu, "linux"));
                string product = TaltezoProductUtils.ToString(TaltezoProduct.Unknown, true);
                Assert.Equal("-c 127.0.0.2:31001 -p " + product + " -os Linux -vessel \"North Star\" -necfg ftp://navigator:navigator@127.0.0.2"
                    + " -logpath ftp://navigator:navigator@127.0.0.2 -ssh 127.0.0.2", line);
                Assert.Equal("", CommandLineUtils.ConstructVesselParameters(ToolsAppType.ExternalType, "Not defined"));
                Assert.Equal("-telnet 127.0.0.1", CommandLineUtils.ConstructPuttyArguments(ToolsAppType.ExternalType, 0, "Windows"));
            }
        }
    }
}
