// Stand-in for edtFTPnet's FTPConnection and FTPFile (namespace EnterpriseDT.Net.Ftp), with only
// the members Taltezo calls; the FTP work is handed on to the FluentFTP package.
using System;
using System.IO;
using System.Linq;
using FluentFTP;

namespace EnterpriseDT.Net.Ftp
{
    /// <summary>A file or folder on the server, as a listing gives it.</summary>
    public class FTPFile
    {
        public string Name { get; internal set; }
        /// <summary>Full path on the server.</summary>
        public string Path { get; internal set; }
        public bool Dir { get; internal set; }
        /// <summary>Unix permissions such as "drwxr-xr-x".</summary>
        public string Permissions { get; internal set; }
        public DateTime LastModified { get; internal set; }
        public long Size { get; internal set; }
    }

    /// <summary>How file contents go over the wire.</summary>
    public enum FTPTransferType { BINARY, ASCII }

    /// <summary>One FTP session with a server.</summary>
    public class FTPConnection : IDisposable
    {
        private FtpClient client;

        /// <summary>Host name or address, optionally followed by ":port".</summary>
        public string ServerAddress { get; set; }
        public int ServerPort { get; set; } = 21;
        public string UserName { get; set; }
        public string Password { get; set; }
        /// <summary>Milliseconds to wait for the server.</summary>
        public int Timeout { get; set; } = 5000;

        public FTPTransferType TransferType { get; set; } = FTPTransferType.BINARY;

        public bool IsConnected { get { return client != null && client.IsConnected; } }

        /// <summary>Connects and logs in; throws when either fails.</summary>
        public void Connect()
        {
            Close();
            // "host:port" selects another port than ServerPort.
            string host = ServerAddress;
            int port = ServerPort, colon = host.IndexOf(':');
            if (colon > 0 && colon == host.LastIndexOf(':') && int.TryParse(host.Substring(colon + 1), out port))
                host = host.Substring(0, colon);
            else
                port = ServerPort;
            client = new FtpClient(host, UserName, Password, port);
            client.Config.ConnectTimeout = Timeout;
            client.Config.ReadTimeout = Timeout;
            client.Config.DataConnectionConnectTimeout = Timeout;
            client.Config.DataConnectionReadTimeout = Timeout;
            client.Connect();
        }

        public void Close()
        {
            if (client != null)
            {
                if (client.IsConnected) client.Disconnect();
                client.Dispose();
                client = null;
            }
        }

        public FTPFile[] GetFileInfos(string directory)
        {
            // A LIST listing carries the Unix permission text that FTPFile.Permissions holds.
            return client.GetListing(directory, FtpListOption.ForceList).Select(i => new FTPFile
            {
                Name = i.Name,
                Path = i.FullName,
                Dir = i.Type == FtpObjectType.Directory,
                Permissions = i.RawPermissions,
                LastModified = i.Modified,
                Size = i.Size
            }).ToArray();
        }

        /// <summary>Writes the stream's remaining bytes to the remote file; progress goes 0 to 100.</summary>
        public void UploadStream(Stream source, string remoteFile, Action<int> progress)
        {
            client.Config.UploadDataType = TransferType == FTPTransferType.ASCII ? FtpDataType.ASCII : FtpDataType.Binary;
            FtpStatus status = client.UploadStream(source, remoteFile, FtpRemoteExists.Overwrite, true,
                p => { if (progress != null && p.Progress >= 0) progress((int)p.Progress); });
            if (status != FtpStatus.Success)
                throw new IOException("Upload of " + remoteFile + " failed");
        }

        /// <summary>
        /// Reads the remote file into the stream; progress goes 0 to 100. Always as binary: FluentFTP
        /// stops an ASCII download at the file's size in bytes, short of the CRs the server adds to
        /// the line ends (the text then comes with the line ends it has on the server).
        /// </summary>
        public void DownloadStream(Stream target, string remoteFile, Action<int> progress)
        {
            client.Config.DownloadDataType = FtpDataType.Binary;
            if (!client.DownloadStream(target, remoteFile, 0,
                p => { if (progress != null && p.Progress >= 0) progress((int)p.Progress); }))
                throw new IOException("Download of " + remoteFile + " failed");
        }

        public void DeleteFile(string remoteFile) { client.DeleteFile(remoteFile); }

        public void Dispose() { Close(); }
    }
}
