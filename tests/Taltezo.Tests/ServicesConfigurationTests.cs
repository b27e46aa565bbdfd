/*
 * Writes values into an XML application configuration and an INI file in a temporary directory,
 * then disposes the store. A new store is then opened on the same path and the values read back.
 * The XML store is also given a value that does not parse as an integer.
 */
using System;
using System.IO;
using Taltezo.Services.Configuration;
using Xunit;

namespace Taltezo.Tests
{
    /// <summary>Settings stores read back what they wrote, after the store is opened anew.</summary>
    public class ServicesConfigurationTests : IDisposable
    {
        /// <summary>
        /// Each test gets a new directory, and Dispose deletes it recursively.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "svc-cfg-" + Guid.NewGuid().ToString("N"));

        public ServicesConfigurationTests() { Directory.CreateDirectory(dir); }

        public void Dispose() { Directory.Delete(dir, true); }

        [Fact]
        public void XmlConfigurationKeepsValuesInItsFile()
        {
            using (IConfiguration cfg = new ApplicationFileConfiguration("SvcTest", dir))
            {
                cfg.SetString("Host", "127.0.0.1");
                cfg.SetDouble("Offset", 1.25);
                cfg.SetBoolean("Enabled", true);
                // Flush writes the values out. The check below expects the file to be named after
                // the application, with a .config extension.
                cfg.Flush();
            }
            Assert.True(File.Exists(Path.Combine(dir, "SvcTest.config")));
            using (IConfiguration cfg = new ApplicationFileConfiguration("SvcTest", dir))
            {
                Assert.Equal("127.0.0.1", cfg.GetString("Host", ""));
                Assert.Equal(1.25, cfg.GetDouble("Offset", 0));
                Assert.True(cfg.GetBoolean("Enabled", false));
                Assert.Equal(7, cfg.GetInt("Missing", 7));
            }
        }

        [Fact]
        public void XmlConfigurationGivesTheDefaultForAValueThatDoesNotConvertWhenAskedTo()
        {
            using (IConfiguration cfg = new ApplicationFileConfiguration("SvcTest", dir))
            {
                cfg.SetString("Port", "none");
                // ReturnDefaultOnException is static, is set here and is not reset afterwards.
                // With it on, "none" fails to parse and the 5000 default comes back.
                XmlConfiguration.ReturnDefaultOnException = true;
                Assert.Equal(5000, cfg.GetInt("Port", 5000));
            }
        }

        [Fact]
        public void IniFileKeepsValuesPerSection()
        {
            string path = Path.Combine(dir, "settings");
            // The Section set in the initializer applies to the two-argument calls. The
            // three-argument SetString and GetString name their own section, here Other.
            using (var ini = new IniFile(path) { Section = "Ports" })
            {
                ini.SetInt("Data", 5000);
                ini.SetString("Other", "Port", "x");
                ini.SetDouble("Gain", 0.5);
            }
            using (var ini = new IniFile(path) { Section = "Ports" })
            {
                Assert.Equal(5000, ini.GetInt("Data", 0));
                Assert.Equal(0.5, ini.GetDouble("Gain", 0));
                // Port was written only to Other, so reading it from Ports falls back to "none".
                Assert.Equal("none", ini.GetString("Port", "none"));
                Assert.Equal("x", ini.GetString("Other", "Port", "none"));
            }
        }
    }
}
