/*
 * Exposes a collection of debug entries, a settable NmeaDataClient ReportSource, an event that
 * carries entries, and ClearEntries.
 */
using System;
using System.Collections.Generic;
using Taltezo.Services.Nmea;

namespace Taltezo.Services.AppFramework.Events
{
  public interface IServerDebugManager : IDisposable
  {
    ICollection<IServerDebugEntry> ReportEntries { get; }
    NmeaDataClient ReportSource { get; set; }

    event EventHandler<ServerDebugEntryEventArgs> DebugEntryRecieved;

    void ClearEntries();
  }
}
