/*
 * Reads the sensor's address, ports, FTP credentials and serial port from the application's
 * appSettings, using a built-in default for each key that is absent.
 */
using System.Configuration;

namespace Taltezo.Apps.MRC.Controller
{
    /// <summary>
    /// Where the sensor is reached and where live data comes in (appSettings of the exe.config).
    /// </summary>
    public class MrcSettings
    {
        public string MruAddress { get; set; }
        public int CommandPort { get; set; }
        public int FtpPort { get; set; }
        public string FtpUser { get; set; }
        public string FtpPassword { get; set; }
        public string SerialPort { get; set; }

        public static MrcSettings FromAppConfig()
        {
            var s = ConfigurationManager.AppSettings;
            // int.Parse throws on a port value that is present but not numeric; only a missing key
            // falls back to its default.
            return new MrcSettings
            {
                MruAddress = s["MruAddress"] ?? "127.0.0.1",
                CommandPort = int.Parse(s["CommandPort"] ?? "5602"),
                FtpPort = int.Parse(s["FtpPort"] ?? "2121"),
                FtpUser = s["FtpUser"] ?? "mru",
                FtpPassword = s["FtpPassword"] ?? "mru",
                SerialPort = s["SerialPort"] ?? "/tmp/ttyMRC"
            };
        }
    }
}
