/*
 * For each test, starts a pyftpdlib server on a free loopback port, serving a temporary folder
 * that holds a logs directory and a 5-byte screen1.png. The tests drive it through FtpSession and
 * the FTP worker classes: logging in and listing, then uploading, listing, downloading and
 * deleting one file. Dispose kills the server and removes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using EnterpriseDT.Net.Ftp;
using Taltezo.Services.FtpUtilities;
using Taltezo.Services.Network;
using Xunit;

namespace Taltezo.Tests
{
    /// <summary>FTP with pyftpdlib serving a folder on 127.0.0.1 (a free port).</summary>
    public class ServicesFtpTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "svc-ftp-" + Guid.NewGuid().ToString("N"));
        private readonly Process server;
        private readonly string address;

        public ServicesFtpTests()
        {
            Directory.CreateDirectory(Path.Combine(dir, "logs"));
            File.WriteAllText(Path.Combine(dir, "screen1.png"), "12345");
            // Binding port 0 lets the system choose a free port, and the probe is stopped at once
            // so the server can take that port.
            var probe = new TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            address = "127.0.0.1:" + port;
            server = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                "-m pyftpdlib -w -i 127.0.0.1 -p " + port + " -u hmi -P secret -d " + dir) { UseShellExecute = false, RedirectStandardError = true });
            // The server counts as up once a TCP connection to the port succeeds, polled for up to
            // 30 s.
            bool up = SpinWait.SpinUntil(() => { try { using (new TcpClient("127.0.0.1", port)) return true; } catch (SocketException) { return false; } }, 30000);
            if (!up) Dispose();                                  // xunit does not dispose a class whose constructor failed
            Assert.True(up, "pyftpdlib did not start");
        }

        public void Dispose()
        {
            // Waiting for exit after the kill ensures no server process remains when the folder is
            // deleted.
            if (!server.HasExited) server.Kill();
            server.WaitForExit();
            Directory.Delete(dir, true);
        }

        [Fact]
        public void SessionListsTheServersFiles()
        {
            string error;
            // A wrong password yields a null session and fills error.
            Assert.Null(FtpSession.BeginSession(address, "hmi", "wrong", out error));
            Assert.NotNull(error);
            FTPConnection session = FtpSession.BeginSession(address, "hmi", "secret", out error);
            Assert.True(session != null && session.IsConnected, error);
            // Sorted by name, the logs directory comes first and screen1.png, holding the five
            // bytes written by the constructor, comes second.
            FtpFileInfo[] files = session.GetFileInfos("/").Select(FtpFileInfo.FromFTPFile).OrderBy(f => f.Name).ToArray();
            Assert.Equal(new[] { "logs", "screen1.png" }, files.Select(f => f.Name));
            Assert.True(files[0].IsDirectory);
            Assert.Equal(5, files[1].Size);
            Assert.True(FtpSession.EndSession(session));
            Assert.False(session.IsConnected);
        }

        [Fact]
        public void FileIsUploadedListedDownloadedAndDeleted()
        {
            byte[] data = Encoding.ASCII.GetBytes("calibration 1.5");
            using (var up = new FtpUploadWorker(address, "/logs/cal.txt", new MemoryStream(data), "hmi", "secret", "Save calibration file", true, true) { SimpleMode = true })
            {
                up.RunWorkerSynchronous();
                Assert.Equal(FtpBackgroundWorkerResult.Success, up.FtpResult);
            }
            // The upload is checked on disk through the served folder, not over FTP.
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(dir, "logs", "cal.txt")));

            string error;
            FTPConnection session = FtpSession.BeginSession(address, "hmi", "secret", out error);
            try
            {
                FTPFile[] found;
                // The mask is in upper case, yet cal.txt must be found, so the match is expected
                // to ignore case.
                using (var list = new FtpFileListWorker(session, "/logs", "*.TXT", "Listing", true) { SimpleMode = true })
                    found = list.GetFileList();
                Assert.Equal("cal.txt", found.Single().Name);

                var copy = new MemoryStream();
                using (var down = new FtpDownloadWorker(found[0].Path, copy, session, "Downloading", true) { SimpleMode = true })
                {
                    down.RunWorkerSynchronous();
                    Assert.Equal(FtpBackgroundWorkerResult.Success, down.FtpResult);
                }
                Assert.Equal(data, copy.ToArray());

                using (var del = new FtpDeleteFileWorker("/logs/cal.txt", session, "Deleting") { SimpleMode = true, Silent = true })
                {
                    del.RunWorkerSynchronous();
                    Assert.Equal(FtpBackgroundWorkerResult.Success, del.FtpResult);
                    del.RunWorkerSynchronous();                 // nothing left to delete
                    // A second run of the same worker reports FailedToDeleteFile rather than
                    // success, so the result depends on the file still existing.
                    Assert.Equal(FtpBackgroundWorkerResult.FailedToDeleteFile, del.FtpResult);
                }
            }
            finally { FtpSession.EndSession(session); }
        }
    }
}
