/*
 * A debug message together with its timestamp.
 */
using System;

namespace Taltezo.Services.AppFramework.Events
{
  public interface IServerDebugEntry
  {
    string Message { get;}
    DateTime Time { get; }
  }
}
