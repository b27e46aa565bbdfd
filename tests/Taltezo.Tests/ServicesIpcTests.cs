/*
 * Checks that a named IpcEvent raised in a second process reaches a subscriber in the test
 * process. The test creates the event under a unique name and subscribes to it. It then starts
 * this test assembly under mono with the name as the only argument, which IpcRaiser.Main reads as
 * args[0] to open the same event and raise it. The test waits first for the child to exit cleanly,
 * then for the subscriber's signal.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Taltezo.Services.Ipc;
using Xunit;

namespace Taltezo.Tests
{
    /// <summary>
    /// The other process of the Ipc test: raises the named event given once its own poll waits on it.
    /// </summary>
    public static class IpcRaiser
    {
        public static int Main(string[] args)
        {
            IpcEvent evt = IpcEvent.GetEvent(args[0]);
            Thread.Sleep(300);
            evt.RaiseEvent();
            Thread.Sleep(500);
            return 0;
        }
    }

    public class ServicesIpcTests
    {
        [Fact]
        public void NamedEventRaisedInAnotherProcessReachesTheSubscriber()
        {
            // A GUID suffix gives every run its own event, so runs cannot see each other's
            // signals.
            string name = "SvcTest." + Guid.NewGuid().ToString("N");
            IpcEvent evt = IpcEvent.GetEvent(name);
            try
            {
                var raised = new ManualResetEventSlim();
                evt.EventRaised += (s, e) => raised.Set();
                using (Process other = Process.Start(new ProcessStartInfo("mono", "\"" + typeof(IpcRaiser).Assembly.Location + "\" " + name) { UseShellExecute = false }))
                {
                    Assert.True(other.WaitForExit(30000));
                    Assert.Equal(0, other.ExitCode);
                }
                Assert.True(raised.Wait(5000));
            }
            finally
            {
                evt.Dispose();
                // Removes the shared-memory file named after the event, so nothing from this run
                // stays behind under /dev/shm.
                File.Delete("/dev/shm/sem.taltezo." + name);
            }
        }
    }
}
