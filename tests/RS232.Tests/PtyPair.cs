/*
 * Creates two linked pseudo-terminals for serial-port tests by starting socat with both ends
 * symlinked into a new folder under the temp directory, and reads a port's settings through stty
 * -a. The constructor waits for the links to appear, and Dispose stops socat and removes the
 * folder with anything left in it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace RS232.Tests
{
    /// <summary>Two connected pseudo terminals made by socat; Dispose stops socat.</summary>
    internal sealed class PtyPair : IDisposable
    {
        private readonly Process _socat;
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "rs232-" + Guid.NewGuid().ToString("N"));

        public string A { get { return Path.Combine(_dir, "ttyA"); } }
        public string B { get { return Path.Combine(_dir, "ttyB"); } }

        public PtyPair()
        {
            Directory.CreateDirectory(_dir);
            _socat = Process.Start(new ProcessStartInfo("socat",
                "pty,raw,echo=0,link=" + A + " pty,raw,echo=0,link=" + B) { UseShellExecute = false });
            // Checks up to 100 times at 50 ms apart, about 5 s in all, and returns without error
            // if the links never appear.
            for (int i = 0; i < 100 && !(File.Exists(A) && File.Exists(B)); i++)
                Thread.Sleep(50);
        }

        /// <summary>The terminal settings of a port as stty shows them.</summary>
        public static string Stty(string port)
        {
            var psi = new ProcessStartInfo("stty", "-a -F " + port) { UseShellExecute = false, RedirectStandardOutput = true };
            using (var p = Process.Start(psi))
            {
                string s = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return s;
            }
        }

        public void Dispose()
        {
            if (!_socat.HasExited)
                _socat.Kill();
            _socat.WaitForExit();
            _socat.Dispose();
            // The recursive delete also removes any link left in the folder.
            Directory.Delete(_dir, true);
        }
    }
}
