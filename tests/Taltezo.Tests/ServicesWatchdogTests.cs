/*
 * Checks MonitoredApp on a shell script that runs for a second and exits with 1. The app is loaded
 * from a SrcFile XML element, and the script's folder goes at the front of PATH so the program can
 * be found. Check is polled until a call succeeds, which starts the script. Check(false) is then
 * polled until the state becomes Error, and the exit code, error count and restart setting are
 * checked. PATH is restored and the folder deleted in finally.
 */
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
            // PATH is saved first because the test changes it for the whole process.
            string path = Environment.GetEnvironmentVariable("PATH");
            try
            {
                string script = Path.Combine(dir, "failing.sh");
                File.WriteAllText(script, "#!/bin/sh\nsleep 1\nexit 1\n");
                // The script needs the execute bit, and the wait makes sure chmod has finished
                // before the script is started.
                System.Diagnostics.Process.Start("chmod", "+x " + script).WaitForExit();
                var doc = new XmlDocument();
                doc.LoadXml("<SrcFile Name=\"failing.sh\"><Path>" + dir + "</Path><CommandLine></CommandLine>"
                    + "<RestartUponExit>false</RestartUponExit><NofRestartsUponError>2</NofRestartsUponError><RestartInterval>1</RestartInterval></SrcFile>");
                // Mono looks up a program started through the shell in PATH, not in the working directory.
                Environment.SetEnvironmentVariable("PATH", dir + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
                using (MonitoredApp app = MonitoredApp.Load(doc.DocumentElement))
                {
                    // The name is the file name without its extension.
                    Assert.Equal("failing", app.Name);
                    Assert.Equal(MonitoredApplicationState.Init, app.State);
                    // starts it; Check's scan of the running processes throws when one of them ends during it
                    Assert.True(SpinWait.SpinUntil(() => { try { app.Check(); return true; } catch (InvalidOperationException) { return false; } }, 20000));
                    // Check(false) returns the current state; polling it lets the one-second
                    // script run out and its exit with 1 be recorded as Error.
                    Assert.True(SpinWait.SpinUntil(() => app.Check(false) == MonitoredApplicationState.Error, 30000));
                    Assert.Equal(1, app.ExitCode);
                    Assert.Equal(1, app.ErrorCount);
                    Assert.True(app.RestartUponError);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(dir, true);
            }
        }
    }
}
