/*
 * Tests feed configuration text through ConfigParser.ParseMruConfiguration. The parser merges it
 * over default files found from the current directory and leaves the result as
 * StaticConfigHolder's default file. The constructor sets the current directory to the test
 * binaries' folder so those defaults are found, and MissingDefaultsFailTheParse moves it to an
 * empty folder and back. The parser and analog port setup share static state, so the MRC
 * collection keeps these tests from running in parallel with the other MRC test classes.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Taltezo.Apps.MRC.MRCLibrary;
using Taltezo.Apps.MRC.MRCLibrary.Configuration;
using Taltezo.Apps.MRC.MRCLibrary.Network;
using Taltezo.Apps.MRC.MRCLibrary.Parsing;
using Taltezo.Apps.MRC.MRCLibrary.Reactive;
using Taltezo.HmiLib.Utils;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.Services.Conversion;
using Xunit;

namespace Taltezo.Apps.MRC.Tests
{
    /// <summary>The rules of ConfigParser over the shipped defaultMru.cfu/defaultMgc.cfu.</summary>
    [Collection("MRC")]
    public class ConfigurationTests
    {
        public ConfigurationTests()
        {
            // Runs before every test because MissingDefaultsFailTheParse changes the process-wide
            // current directory, and the parse fails when the default files are not found from it.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
        }

        private static MruConfigFile Parse(string text, IMUType type = IMUType.MRU_5P)
        {
            // The text becomes Windows-1252 bytes in a memory stream. A null text passes a null
            // stream, as AnalogLines does to set up the configuration before its checks.
            return new ConfigParser().ParseMruConfiguration(text == null ? null : new MemoryStream(Encoding.GetEncoding(1252).GetBytes(text)), type);
        }

        [Fact]
        public void UserFileMergesOverTheDefaults()
        {
            // The user file sets COM1 with a comment after %, gives UDP3 with no value, and adds
            // XTRA, a key the defaults lack.
            var config = Parse("% user\nT051008\nCOM1 19200 8n1 NMEAP 100 3 % mine\nUDP3\nXTRA 1 % new key\n");
            // Keys are matched without regard to case: the file writes COM1 and the lookup asks
            // for com1.
            Assert.Equal("19200 8n1 NMEAP 100 3", config.GetValue("com1"));
            Assert.Equal("mine", config.GetComment("COM1"));
            // UDP3 appears without a value, yet the default value and its comment survive, so a
            // bare key does not blank the default.
            Assert.Equal("5611 OFF", config.GetValue("UDP3"));
            Assert.Equal("data output 2", config.GetComment("UDP3"));
            // ANA2 is absent from the user file and comes from the defaults with their spacing
            // unchanged.
            Assert.Equal("0  64   1.0000   0.0000", config.GetValue("ANA2"));
            // XTRA is kept because the magic number is the current one;
            // UnknownKeysOfAnUnknownVersionAreDropped shows the opposite case.
            Assert.Equal("1", config.GetValue("XTRA"));
            // A successful parse leaves this same object as the shared default configuration that
            // the rest of the program reads.
            Assert.Same(config, StaticConfigHolder.GetDefaultConfigFile());
        }

        [Fact]
        public void UnknownKeysOfAnUnknownVersionAreDropped()
        {
            // With an unrecognised magic number, the number itself is kept and keys known to the
            // defaults are merged. XTRA is dropped.
            var config = Parse("T123456\nCOM2 4800 8n1 OFF\nXTRA 1\n");
            Assert.Equal("T123456", config.MagicNumber);
            Assert.Equal("4800 8n1 OFF", config.GetValue("COM2"));
            Assert.False(config.ContainsKey("XTRA"));
        }

        [Fact]
        public void OldFileIsConvertedToTheCurrentFormat()
        {
            // The old format writes key=value. The parser moves the magic number to the current
            // one and rewrites known keys as "KEY value % default comment". It drops keys the
            // defaults lack, such as BOGUS.
            var config = Parse("T173095\ncom1=38400 8n1 NMEAP 100 3\nBOGUS=1\n");
            Assert.Equal("T051008", config.MagicNumber);
            Assert.Equal("38400 8n1 NMEAP 100 3", config.GetValue("COM1"));
            Assert.Equal("COM1 38400 8n1 NMEAP 100 3 % serial port 1", config.GetLine("COM1"));
            Assert.False(config.ContainsKey("BOGUS"));
        }

        [Fact]
        public void MgcFileMergesOverTheMgcDefaultsAndWritesBack()
        {
            // With MGC3 the MGC defaults are the base, which shows in COM1 starting at 4800.
            var config = Parse("T051008\nUDP2 5620 NMEAP 100 3\n", IMUType.MGC3);
            Assert.StartsWith("4800 ", config.GetValue("COM1"));
            var stream = new MemoryStream();
            // The read-back passes MRU_5P, yet it yields the same keys in the same order and the
            // user's UDP2 value. The written file therefore carries the whole merged
            // configuration.
            config.WriteFile(stream);
            var again = new MruConfigFile();
            stream.Position = 0;
            Assert.True(again.ReadFile(stream, IMUType.MRU_5P, false));
            Assert.Equal("T051008", again.MagicNumber);
            Assert.Equal(config.Keys, again.Keys);
            Assert.Equal("5620 NMEAP 100 3", again.GetValue("UDP2"));
        }

        [Fact]
        public void MissingDefaultsFailTheParse()
        {
            // A fresh, empty temporary folder as the current directory means no default files can
            // be found.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Directory.SetCurrentDirectory(dir);
            try
            {
                // Without defaults the parse returns null instead of throwing.
                Assert.Null(Parse("T051008\nCOM1 9600 8n1 OFF\n"));
            }
            finally
            {
                // The current directory is restored before the folder is deleted, so later tests
                // find the defaults again.
                Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
                Directory.Delete(dir);
            }
        }

        [Fact]
        public void AnalogLines()
        {
            // Both calls set up the shared state before any port line is parsed.
            Parse(null);
            NavEngineInterfaceMapper.InitializeOffline(EngineNetworkInterfaceMapper.EOS.Advanced);
            // "64L" still yields source 64. ToConfigString right-aligns the source in three
            // characters and gain and offset in eight with four decimals, so 2.5 becomes "
            // 2.5000" and -0.25 becomes " -0.2500".
            var setup = MrcAnalogPortSetup.Parse("ANA2 1 64L 2.5 -0.25");
            Assert.Equal(64, setup.SourceID);
            Assert.Equal(1, setup.Option);
            Assert.Equal("ANA2 1  64   2.5000  -0.2500", setup.ToConfigString());

            // The list is cleared under the lock it is guarded by, so indexes 0 and 1 below count
            // only this test's messages.
            lock (MruStaticDataHolder.ParserMessages) MruStaticDataHolder.ParserMessages.Clear();
            // A gain that is no number makes the whole line fall back to the default "0 102 1.0000
            // 0.0000", and the fallback is recorded as the first message.
            Assert.Equal("ANA3 0 102   1.0000   0.0000", MrcAnalogPortSetup.Parse("ANA3 0 102 x 0").ToConfigString());
            // A key with no default gives null and records a second message.
            Assert.Null(MrcAnalogPortSetup.Parse("VOLT 1"));
            Assert.Contains("Using default instead (0 102   1.0000   0.0000)", MruStaticDataHolder.ParserMessages[0]);
            Assert.Contains("Cannot use any defaults", MruStaticDataHolder.ParserMessages[1]);
        }
    }
}
