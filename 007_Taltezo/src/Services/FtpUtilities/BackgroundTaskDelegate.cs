using Taltezo.Services.Utils;

namespace Taltezo.Services.FtpUtilities
{
  /// <summary>
  /// The delegate used by all the methods which need extra care in sending messages with regards to the GUI threads.
  /// Use this delegate in the context of using BackGroundThread.RunBackgroundTask or BackgroundThread.RunBackgroundTaskInvoke.
  /// The methods of this type should poll periodically the cancel parameter which specified whether to carry out the method in orderly fashion OK or return early. <example class="CaldeviaAppFW.Demos.BackgroundThread">RunDelegateExample</example>
  /// Returns true if the task was successful or false otherwise.
  /// </summary>
  /// <param name="cancel">Input is true if the the parent process wants the method to return early and false if the method is to run until its completion. Polling is advised before carrying out expensive calculations.</param>
  /// <param name="progressReporter">Enables the method to report thread-safe progress report1s to clients GUIs.</param>
  /// <param name="message">Message which the thread wants to pass on to the GUI when the method has returned.</param>
  internal delegate bool BackgroundTaskDelegate(ref bool cancel, BackgroundThreadReporter progressReporter, out string message);

  /// <summary>
  /// Success is zero; every failure is non-zero.
  /// </summary>
  public enum FtpBackgroundWorkerResult
  {
    Success = 0, ConnectionFailed, LoginFailed, FileNotFound, FileTransferFailed, FailedToSetDirectory, FailedToMakeDirectory, FailedToDeleteFile, UnknownError
  }
}
