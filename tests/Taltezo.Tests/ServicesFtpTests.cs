using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using EnterpriseDT.Net.Ftp;
using Taltezo.Services.FtpUtilities;
using Taltezo.Services.Network;
using Xunit;

namespace Taltezo.Tests
{
    /// <summary>An FTP session with pyftpdlib serving a folder on 127.0.0.1 (port 21).</summary>
    public class ServicesFtpTests
    {
        [Fact]
        public void SessionListsTheServersFiles()
        {
            string dir = Path.Combine(Path.GetTempPath(), "svc-ftp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "logs"));
            File.WriteAllText(Path.Combine(dir, "screen1.png"), "12345");
            var server = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                "-m pyftpdlib -i 127.0.0.1 -p 21 -u hmi -P secret -d " + dir) { UseShellExecute = false, RedirectStandardError = true });
            try
            {
                Assert.True(SpinWait.SpinUntil(() => { try { using (new TcpClient("127.0.0.1", 21)) return true; } catch (SocketException) { return false; } }, 10000));
                string error;
                Assert.Null(FtpSession.BeginSession("127.0.0.1", "hmi", "wrong", out error));
                Assert.NotNull(error);
                FTPConnection session = FtpSession.BeginSession("127.0.0.1", "hmi", "secret", out error);
                Assert.True(session != null && session.IsConnected, error);
                FtpFileInfo[] files = session.GetFileInfos("/").Select(FtpFileInfo.FromFTPFile).OrderBy(f => f.Name).ToArray();
                Assert.Equal(new[] { "logs", "screen1.png" }, files.Select(f => f.Name));
                Assert.True(files[0].IsDirectory);
                Assert.Equal(5, files[1].Size);
                Assert.True(FtpSession.EndSession(session));
                Assert.False(session.IsConnected);
            }
            finally
            {
                server.Kill();
                server.WaitForExit();
                Directory.Delete(dir, true);
            }
        }
    }
}
