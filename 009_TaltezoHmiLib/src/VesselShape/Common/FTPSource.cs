using System;
using System.IO;
using System.Threading;
using Taltezo.Services.FtpUtilities;
using Timer = System.Windows.Forms.Timer;

namespace Taltezo.HmiLib.VesselShape.Common
{
    /// <summary>
    /// Downloads the whole file during construction and keeps it in memory, so every later read
    /// comes from the buffer and never from the server.
    /// </summary>
    public class FTPSource : IExternalSource
    {
        /// <summary>
        /// Buffer size for reading from FTP stream.  Use a multiple of 16 to avoid InvalidOperationException("Lock Count is 0") in System.Net.ServicePointManager.  Multiples of 1, 2, 4, and 8 have not been tested, so use only the multiples of 16.
        /// </summary>
        private const int BUFFER_SIZE = 16 * 8190;
        private const string RX_MESSAGE = "Retrieving vessel image from server";

        private byte[] _byteBuffer;

        /// <summary>
        /// true, if file is a cliboard dump (->configuration typecode 200).  false, if a vessel image (->configuration typecode 700)
        /// </summary>
        private readonly bool _binary;

        /// <summary>
        /// FTP constructor
        /// </summary>
        /// <param name="binary">true, if file is a cliboard dump (->configuration typecode 200).  false, if a vessel image (->configuration typecode 700)</param>
        /// <param name="serverSupportsCompletePaths">Specify true, if the FTP server used supports complete paths, i.e, the path from the working dir.</param>
        public FTPSource(String ipAddress, String filePath, bool binary, bool serverSupportsCompletePaths)
        {
            _binary = binary;
            // BUFFER_SIZE is only the starting capacity here; the memory stream grows for larger
            // files.
            using (MemoryStream ms = new MemoryStream(BUFFER_SIZE))
            {
                // With no extension the path is taken as a folder: "SomeFolder" becomes
                // "SomeFolder/vessel.img", whatever the binary flag says.
                var fullPath = RepairPath(filePath);
                using (FtpDownloadWorker ftpDownload = new FtpDownloadWorker(ipAddress, fullPath, ms, _binary))
                {
                    // Simple mode is used when the server cannot take a path from the working
                    // directory.
                    ftpDownload.SimpleMode = !serverSupportsCompletePaths;
                    ftpDownload.RunWorkerSynchronous();
                    // Any result other than Ok aborts construction, so an existing instance always
                    // holds the downloaded bytes.
                    if (ftpDownload.FtpResult != FtpBackgroundWorkerResult.Success)
                    {
                        throw new VesselSpecificationException("Failed to transfer file from FTP server: " + FriendlyFtpResult(ftpDownload.FtpResult));
                    }
                }
                // Rewind so the copy starts at the first byte, wherever the download left the
                // position.
                ms.Position = 0;
                this._byteBuffer = new byte[ms.Length];
                // The (int) cast assumes the file is below 2 GB.
                ms.Read(this._byteBuffer, 0, (int)ms.Length);
                ms.Close();
            }
        }

        /// <summary>
        /// Same as the other constructor, but logs in with the given credentials and shows
        /// RX_MESSAGE during the transfer.
        /// </summary>
        public FTPSource(string ipAddress, string username, string password, string filePath, bool binary, bool serverSupportsCompletePaths)
        {
            _binary = binary;
            using (MemoryStream ms = new MemoryStream(BUFFER_SIZE))
            {
                var fullPath = RepairPath(filePath);
                using (FtpDownloadWorker ftpDownload = new FtpDownloadWorker(ipAddress, fullPath, ms, username, password, RX_MESSAGE, _binary))
                {
                    ftpDownload.SimpleMode = !serverSupportsCompletePaths;
                    ftpDownload.RunWorkerSynchronous();
                    if (ftpDownload.FtpResult != FtpBackgroundWorkerResult.Success)
                    {
                        throw new VesselSpecificationException("Failed to transfer file from FTP server: " + FriendlyFtpResult(ftpDownload.FtpResult));
                    }
                }
                ms.Position = 0;
                this._byteBuffer = new byte[ms.Length];
                ms.Read(this._byteBuffer, 0, (int)ms.Length);
                ms.Close();
            }
        }

        /// <summary>
        /// Each get returns a new stream over the same buffer, so every caller starts at position 0
        /// and can dispose its stream without affecting later reads.
        /// </summary>
        public Stream Stream
        {
            get 
            { 
                return new MemoryStream(this._byteBuffer); 
            }
        }

        /// <summary>
        /// true, if file is a cliboard dump (->configuration typecode 200).  false, if a vessel image (->configuration typecode 700)
        /// </summary>
        public bool Binary
        {
            get
            {
                return this._binary;
            }
        }

        /// <summary>
        /// Returns false instead of throwing for a null or non-writable target; only IOException is
        /// caught, so other exceptions still reach the caller.
        /// </summary>
        public bool Serialize(Stream stream)
        {
            if (stream == null || !stream.CanWrite || this._byteBuffer == null)
            {
                return false;
            }
            else
            {
                bool result;
                try
                {
                    stream.Write(this._byteBuffer, 0, this._byteBuffer.Length);
                    result = true;
                }
                catch (IOException)
                {
                    result = false;
                }
                return result;
            }
        }

        /// <summary>
        /// Turns the worker result into text for the exception message; any result not listed gets
        /// the generic message.
        /// </summary>
        private static String FriendlyFtpResult(FtpBackgroundWorkerResult result)
        {
            switch (result)
            {
                case FtpBackgroundWorkerResult.ConnectionFailed:
                    return "Failed to connect to server.";
                case FtpBackgroundWorkerResult.LoginFailed:
                    return "Wrong username or password.";
                case FtpBackgroundWorkerResult.FailedToDeleteFile:
                    return "Specified file could not be deleted on server.";
                case FtpBackgroundWorkerResult.FailedToMakeDirectory:
                    return "Unable to create directory on server.";
                case FtpBackgroundWorkerResult.FailedToSetDirectory:
                    return "Directory not found on server.";
                case FtpBackgroundWorkerResult.FileNotFound:
                    return "Specified file was not found on server.";
                case FtpBackgroundWorkerResult.FileTransferFailed:
                    return "Unable to transfer file from server.";
                default:
                    return "Unknown error occured";
            }
        }

        /// <summary>
        /// Accepts endings like "vessel.img", "buffer.scf" and "SomeFolder/vessel.img". 
        /// </summary>
        private static string RepairPath(string filePath)
        {
            // A null path also lands here, and Path.Combine then throws. An empty path becomes
            // just "vessel.img".
            if (string.IsNullOrEmpty(Path.GetExtension((filePath))))
            {
                //We expects dithe process to pass either the full path, or te correct file name according to binary value.
                filePath = Path.Combine(filePath, "vessel.img");
            }
            //Don't use Path.Combine - because that will lead to backslashes which can't be interpreted by ftp server.
            return filePath.Replace('\\', '/');
        }
    }
}
