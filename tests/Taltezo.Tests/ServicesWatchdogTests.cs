using System;
using System.IO;
using System.Threading;
using System.Xml;
using Taltezo.Services.Utils;
using Xunit;

namespace Taltezo.Tests
{
    public class ServicesWatchdogTests
    {
        [Fact]
        public void MonitoredAppStartsTheProgramAndRecordsHowItEnded()
        {
            string dir = Path.Combine(Path.GetTempPath(), "svc-wd-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string script = Path.Combine(dir, "failing.sh");
                File.WriteAllText(script, "#!/bin/sh\nexit 1\n");
                System.Diagnostics.Process.Start("chmod", "+x " + script).WaitForExit();
                var doc = new XmlDocument();
                doc.LoadXml("<SrcFile Name=\"failing.sh\"><Path>" + dir + "</Path><CommandLine></CommandLine>"
                    + "<RestartUponExit>false</RestartUponExit><NofRestartsUponError>2</NofRestartsUponError><RestartInterval>1</RestartInterval></SrcFile>");
                // Mono looks up a program started through the shell in PATH, not in the working directory.
                Environment.SetEnvironmentVariable("PATH", dir + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
                using (MonitoredApp app = MonitoredApp.Load(doc.DocumentElement))
                {
                    Assert.Equal("failing", app.Name);
                    Assert.Equal(MonitoredApplicationState.Init, app.State);
                    app.Check();                                 // starts it
                    Assert.True(SpinWait.SpinUntil(() => app.Check(false) == MonitoredApplicationState.Error, 10000));
                    Assert.Equal(1, app.ExitCode);
                    Assert.Equal(1, app.ErrorCount);
                    Assert.True(app.RestartUponError);
                }
            }
            finally { Directory.Delete(dir, true); }
        }
    }
}
