using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Taltezo.HmiLib.Utils.ScreenGrabber;
using Taltezo.Services.Utils;
using Xunit;

namespace Taltezo.HmiLib.Tests
{
    /// <summary>A screen dump uploaded to the PU's FTP server (pyftpdlib on 127.0.0.1).</summary>
    public class ScreenGrabberTests
    {
        [Fact]
        public void DumpOfARemotePuIsUploadedAsPngByFtp()
        {
            string dir = Path.Combine(Path.GetTempPath(), "grab-ftp-" + Guid.NewGuid().ToString("N"));
            string misc = Path.Combine(dir, "system", "cfg", "misc");
            Directory.CreateDirectory(misc);
            var probe = new TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Process server = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                "-m pyftpdlib -w -i 127.0.0.1 -p " + port + " -u hmi -P secret -d " + dir) { UseShellExecute = false, RedirectStandardError = true });
            var engine = new EngineConnectionScope("127.0.0.2");      // a PU elsewhere: dumps go by FTP
            try
            {
                Assert.True(SpinWait.SpinUntil(() => { try { using (new TcpClient("127.0.0.1", port)) return true; } catch (SocketException) { return false; } }, 30000));
                using (var grabber = new ScreenGrabberController { Address = "127.0.0.1:" + port, Username = "hmi", Password = "secret", Product = TaltezoProduct.Unknown })
                {
                    Assert.False(grabber.UseLocalFileSystem);
                    grabber.ShowScreenGrabberModeless(new ScreenGrabberDialog());
                    grabber.MakeScreenDump(true, false);
                    Assert.False(grabber.UseLocalFileSystem);          // a failed upload would have switched to the local disk
                }
                string dump = Directory.GetFiles(misc, "*.png").Single();
                Assert.Contains("_ScreenDump_", Path.GetFileName(dump));
                Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(dump).Take(4).ToArray());
            }
            finally
            {
                engine.Dispose();
                if (!server.HasExited) server.Kill();
                server.WaitForExit();
                Directory.Delete(dir, true);
            }
        }
    }
}
