/*
 * Saves two framework settings with one ConfigDb, flushes them to Application Framework.config in
 * a fresh temporary folder, and reads them back with a second instance over the same folder.
 */
using System;
using System.IO;
using Taltezo.Services.Configuration;
using Taltezo.Services.Conversion;
using Xunit;

namespace Taltezo.Tests
{
    public class ServicesConfigDbTests
    {
        [Fact]
        public void SettingIsReadBackFromTheFrameworkFileAfterARestart()
        {
            string dir = Path.Combine(Path.GetTempPath(), "svc-cdb-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                var db = new ConfigDb("SvcTest", dir);
                db.SetPositionFormat(PositionFormat.UTM);
                db.SetAlarmDataPort(4123);
                db.Flush();
                Assert.True(File.Exists(Path.Combine(dir, "Application Framework.config")));

                var restarted = new ConfigDb("SvcTest", dir);
                // The defaults passed to the getters differ from the saved values, so a match
                // proves the values came from the file.
                Assert.Equal(PositionFormat.UTM, restarted.GetPositionFormat(PositionFormat.DecimalSeconds));
                Assert.Equal((ushort)4123, restarted.GetAlarmDataPort(0));
            }
            finally { Directory.Delete(dir, true); }
        }
    }
}
