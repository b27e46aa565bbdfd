using System.IO;
using EnterpriseDT.Net.Ftp;

namespace Taltezo.Services.FtpUtilities
{
  /// <summary>
  /// Reads a file on the FTP server into a stream, in the caller's session.
  /// </summary>
  public class FtpDownloadWorker : FtpBackgroundWorker
  {
    private readonly string _remoteFile;
    private readonly Stream _target;
    private readonly FTPConnection _session;
    private readonly bool _binary;

    public FtpDownloadWorker(string remoteFile, Stream target, FTPConnection session, string title, bool binary)
      : base(title, false)
    {
      _remoteFile = remoteFile;
      _target = target;
      _session = session;
      _binary = binary;
    }

    protected override FtpBackgroundWorkerResult Run(BackgroundThreadReporter progress)
    {
      _session.TransferType = _binary ? FTPTransferType.BINARY : FTPTransferType.ASCII;
      FtpResult = FtpBackgroundWorkerResult.FileTransferFailed;
      _session.DownloadStream(_target, _remoteFile, progress.UpdateProgress);
      return FtpBackgroundWorkerResult.Success;
    }
  }
}
