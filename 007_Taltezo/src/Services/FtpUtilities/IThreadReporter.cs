/*
 * Reports whether work is running and its progress as an int.
 */
using System;

namespace Taltezo.Services.FtpUtilities
{
  public interface IThreadReporter
  {
    bool IsRunning { get; }
    int Progress { get; }
  }
}
