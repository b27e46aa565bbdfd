using System;
using System.Net;
using System.Threading;
using EnterpriseDT.Net.Ftp;
using Taltezo.Services.AppFramework;
using Taltezo.UI.Forms;
using Taltezo.UI.FtpUtilities;

namespace Taltezo.Services.FtpUtilities
{
  /// <summary>
  /// One FTP task run on a background thread while the caller waits. Unless SimpleMode is set,
  /// the transfer progress dialog shows meanwhile and its Cancel asks the task to stop. Unless
  /// Silent is set, a failure is shown in a message box. FtpResult tells how it went.
  /// </summary>
  public abstract class FtpBackgroundWorker : IDisposable
  {
    private readonly string _title;

    protected FtpBackgroundWorker(string title, bool silent)
    {
      _title = title;
      Silent = silent;
      FtpResult = FtpBackgroundWorkerResult.UnknownError;
    }

    public FtpBackgroundWorkerResult FtpResult { get; protected set; }

    /// <summary>Runs without the progress dialog.</summary>
    public bool SimpleMode { get; set; }

    /// <summary>Shows no message on failure.</summary>
    public bool Silent { get; set; }

    /// <summary>Why the task failed; empty on success.</summary>
    public string Message { get; private set; }

    public void RunWorkerSynchronous()
    {
      BackgroundThread thread = new BackgroundThread();
      thread.Start(RunTask);
      if (!SimpleMode)
      {
        using (FtpTransferProgressDialog dialog = new FtpTransferProgressDialog())
        {
          dialog.SetTitle(_title);
          dialog.CancelClicked += delegate { thread.Stop(); };
          dialog.RegisterWithWatcher(thread);
          CaldeviaApplication.ShowDialog(dialog);
        }
      }
      while (thread.IsRunning)
        Thread.Sleep(10);
      Message = thread.Result ? string.Empty : thread.Message;
      if (!thread.Result && !Silent)
        CaldeviaMessageBox.Show(Message, _title, MessageButtons.OK, MessageIcons.Stop);
    }

    private bool RunTask(ref bool cancel, BackgroundThreadReporter progress, out string message)
    {
      message = string.Empty;
      try
      {
        FtpResult = Run(progress);
      }
      catch (Exception ex)
      {
        message = ex.Message;
        if (FtpResult == FtpBackgroundWorkerResult.Success)
          FtpResult = FtpBackgroundWorkerResult.UnknownError;
      }
      if (FtpResult != FtpBackgroundWorkerResult.Success && message.Length == 0)
        message = String.Format("{0}: {1}", _title, FtpResult);
      return FtpResult == FtpBackgroundWorkerResult.Success;
    }

    /// <summary>
    /// The task itself, on the background thread. An exception leaves FtpResult as the task set
    /// it last, or UnknownError.
    /// </summary>
    protected abstract FtpBackgroundWorkerResult Run(BackgroundThreadReporter progress);

    /// <summary>Runs action in a session of its own with the server.</summary>
    protected FtpBackgroundWorkerResult InSession(string serverAddress, string username, string password, Func<FTPConnection, FtpBackgroundWorkerResult> action)
    {
      string error;
      FTPConnection session = FtpSession.BeginSession(IPAddress.Any, serverAddress, username, password, 5000, true, out error);
      if (session == null)
      {
        FtpResult = FtpBackgroundWorkerResult.ConnectionFailed;
        throw new InvalidOperationException(error);
      }
      try
      {
        return action(session);
      }
      finally
      {
        FtpSession.EndSession(session);
      }
    }

    public virtual void Dispose()
    {
    }
  }
}
