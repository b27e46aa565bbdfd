/*
 * Deletes one remote file in a session the caller opened and keeps open, running on the base
 * class's background thread.
 */
using EnterpriseDT.Net.Ftp;

namespace Taltezo.Services.FtpUtilities
{
  /// <summary>
  /// Deletes a file on the FTP server, in the caller's session.
  /// </summary>
  public class FtpDeleteFileWorker : FtpBackgroundWorker
  {
    private readonly string _remoteFile;
    private readonly FTPConnection _session;

    public FtpDeleteFileWorker(string remoteFile, FTPConnection session, string title)
      : base(title, false)
    {
      _remoteFile = remoteFile;
      _session = session;
    }

    protected override FtpBackgroundWorkerResult Run(BackgroundThreadReporter progress)
    {
      // Set before the call so that an exception from DeleteFile leaves FailedToDeleteFile as the
      // reported result.
      FtpResult = FtpBackgroundWorkerResult.FailedToDeleteFile;
      _session.DeleteFile(_remoteFile);
      return FtpBackgroundWorkerResult.Success;
    }
  }
}
