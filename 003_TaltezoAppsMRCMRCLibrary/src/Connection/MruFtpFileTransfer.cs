/*
 * Wraps one FluentFTP client for the sensor's files and turns each operation into a true or false
 * result with an error message instead of an exception. Connect has to succeed before the other
 * calls can work. Disconnect disposes the client, so the object cannot be used again after it.
 */
using System;
using System.IO;
using FluentFTP;
using FluentFTP.Exceptions;

namespace Taltezo.Apps.MRC.MRCLibrary.Connection
{
    /// <summary>
    /// The MRU's configuration and address files by FTP (FluentFTP).
    /// </summary>
    public class MruFtpFileTransfer : IMruFileTransfer
    {
        private readonly FtpClient _client;

        public MruFtpFileTransfer(string address, int port, string user, string password)
        {
            _client = new FtpClient(address, user, password, port);
        }

        public string ConfigurationFileName { get { return "mru.cfu"; } }

        public string AddressFileName { get { return "address.cfu"; } }

        public bool Connect(out string errorMessage)
        {
            return Try(() => _client.Connect(), out errorMessage);
        }

        public Stream GetFile(string filePath, string displayMessage, bool silent, out string errorMessage)
        {
            // The whole file is downloaded into memory and rewound, so the caller reads it from
            // the start. On failure the stream is dropped and null is returned.
            var stream = new MemoryStream();
            // A false return from DownloadStream is turned into an IOException, so Try reports it
            // like any other failure.
            if (!Try(() => { if (!_client.DownloadStream(stream, filePath)) throw new IOException("Could not read " + filePath); }, out errorMessage))
            {
                return null;
            }
            stream.Position = 0;
            return stream;
        }

        public bool PutFile(string filePath, Stream contents, string displayMessage, bool silent, out string errorMessage)
        {
            // The caller's stream is rewound, so a stream that was just written is uploaded whole.
            // That means the stream has to be seekable.
            contents.Position = 0;
            // A file of the same name on the server is overwritten.
            return Try(() => _client.UploadStream(contents, filePath, FtpRemoteExists.Overwrite), out errorMessage);
        }

        public bool DeleteFile(string filePath, string displayMessage, bool silent, out string errorMessage)
        {
            return Try(() => _client.DeleteFile(filePath), out errorMessage);
        }

        public bool RenameFile(string fromFilePath, string toFilePath, string displayMessage, bool silent, out string errorMessage)
        {
            return Try(() => _client.Rename(fromFilePath, toFilePath), out errorMessage);
        }

        public void Disconnect()
        {
            _client.Dispose();
        }

        /// <summary>
        /// errorMessage is empty on success. Only FTP, I/O, socket and timeout errors become false
        /// with their message; any other exception reaches the caller.
        /// </summary>
        private static bool Try(Action action, out string errorMessage)
        {
            errorMessage = string.Empty;
            try
            {
                action();
                return true;
            }
            catch (Exception e) when (e is FtpException || e is IOException || e is System.Net.Sockets.SocketException || e is TimeoutException)
            {
                errorMessage = e.Message;
                return false;
            }
        }
    }
}
