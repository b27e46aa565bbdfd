using System.IO;
using EnterpriseDT.Net.Ftp;

namespace Taltezo.Services.FtpUtilities
{
  /// <summary>
  /// Writes a stream to a file on an FTP server, in a session of its own.
  /// </summary>
  public class FtpUploadWorker : FtpBackgroundWorker
  {
    private readonly string _server, _remoteFile, _username, _password;
    private readonly Stream _source;
    private readonly bool _binary;

    /// <summary>
    /// Not silent, and the title is built from the file name: "/data/log.txt" gives "Uploading
    /// log.txt".
    /// </summary>
    public FtpUploadWorker(string serverAddress, string remoteFile, Stream source, string username, string password, bool binary)
      : this(serverAddress, remoteFile, source, username, password, "Uploading " + Path.GetFileName(remoteFile), false, binary)
    {
    }

    public FtpUploadWorker(string serverAddress, string remoteFile, Stream source, string username, string password, string title, bool silent, bool binary)
      : base(title, silent)
    {
      _server = serverAddress;
      _remoteFile = remoteFile;
      _source = source;
      _username = username;
      _password = password;
      _binary = binary;
    }

    protected override FtpBackgroundWorkerResult Run(BackgroundThreadReporter progress)
    {
      // Always a session of its own; there is no constructor that takes a caller's session.
      return InSession(_server, _username, _password, session =>
      {
        session.TransferType = _binary ? FTPTransferType.BINARY : FTPTransferType.ASCII;
        // Set before the transfer, so a throw leaves FtpResult at FileTransferFailed.
        FtpResult = FtpBackgroundWorkerResult.FileTransferFailed;
        session.UploadStream(_source, _remoteFile, progress.UpdateProgress);
        return FtpBackgroundWorkerResult.Success;
      });
    }
  }
}
