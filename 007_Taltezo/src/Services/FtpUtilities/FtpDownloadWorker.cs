/*
 * Downloads a remote file into a caller's stream, either in a caller's open session or in a
 * session opened and ended just for this transfer. Run picks the path by whether a session was
 * given, and Download does the transfer in either case.
 */
using System.IO;
using EnterpriseDT.Net.Ftp;

namespace Taltezo.Services.FtpUtilities
{
  /// <summary>
  /// Reads a file on the FTP server into a stream, in the caller's session or in a session of
  /// its own with the server.
  /// </summary>
  public class FtpDownloadWorker : FtpBackgroundWorker
  {
    private readonly string _remoteFile;
    private readonly Stream _target;
    private readonly FTPConnection _session;
    private readonly bool _binary;
    private readonly string _server, _username, _password;

    public FtpDownloadWorker(string remoteFile, Stream target, FTPConnection session, string title, bool binary)
      : base(title, false)
    {
      _remoteFile = remoteFile;
      _target = target;
      _session = session;
      _binary = binary;
    }

    /// <summary>Logs in anonymously.</summary>
    public FtpDownloadWorker(string serverAddress, string remoteFile, Stream target, bool binary)
      : this(serverAddress, remoteFile, target, "anonymous", string.Empty, "Downloading " + Path.GetFileName(remoteFile), binary)
    {
    }

    /// <summary>
    /// Passing a null session makes Run open a session of its own with these credentials.
    /// </summary>
    public FtpDownloadWorker(string serverAddress, string remoteFile, Stream target, string username, string password, string title, bool binary)
      : this(remoteFile, target, null, title, binary)
    {
      _server = serverAddress;
      _username = username;
      _password = password;
    }

    protected override FtpBackgroundWorkerResult Run(BackgroundThreadReporter progress)
    {
      // InSession ends the session after Download, even on failure, and throws with
      // ConnectionFailed when it cannot connect.
      if (_session == null)
        return InSession(_server, _username, _password, session => Download(session, progress));
      return Download(_session, progress);
    }

    private FtpBackgroundWorkerResult Download(FTPConnection session, BackgroundThreadReporter progress)
    {
      // Set on each download, so a shared session keeps this transfer type afterwards.
      session.TransferType = _binary ? FTPTransferType.BINARY : FTPTransferType.ASCII;
      // Set before the transfer so that an exception from DownloadStream leaves FileTransferFailed
      // as the result.
      FtpResult = FtpBackgroundWorkerResult.FileTransferFailed;
      session.DownloadStream(_target, _remoteFile, progress.UpdateProgress);
      return FtpBackgroundWorkerResult.Success;
    }
  }
}
