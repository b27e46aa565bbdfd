/*
 * Declares an alarm controller that holds an event list, its active and unacknowledged subsets and
 * a keyed history, with a history length and a maximum event count. It connects by protocol, host
 * and port, or takes an NMEA data source. It acknowledges the current alarm, a given alarm or all
 * alarms, each either blocking or asynchronously.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using Taltezo.Services.Nmea;
using Taltezo.UI.Views;

namespace Taltezo.Services.AppFramework.Events
{
  /// <summary>
  /// Callback for AsyncAcknowledgeAlarm(entry, callback); it receives the alarm and a bool flag.
  /// </summary>
  public delegate void EventToNavEngineCallBack(IAlarmEntry alm, bool sent);

  /// <summary>
  /// Extends IDisposable, so the owner of an instance must call Dispose on it.
  /// </summary>
  public interface IAlarmController : IDisposable
  {
    event EventHandler UnackedEventsChanged;
    event EventHandler EventListChanged;

    List<IAlarmEntry> EventList { get; }
    List<IAlarmEntry> ActiveEvents { get; }
    List<IAlarmEntry> UnackedEvents { get; }
    Dictionary<AlarmHistoryKey, IAlarmEntry> History { get; }

    /// <summary>
    /// The ISynchronizeInvoke object, usually a form, through which calls can be marshalled onto
    /// its thread.
    /// </summary>
    ISynchronizeInvoke SynchronizingObject { get; set; }

    TimeSpan HistoryLength { get; set; }
    int MaxNumberOfEvents { get; set; }

    IAlarmView TopBarEventPanel { get; set; }
    IAlarmView AlarmHistoryView { get; set; }
    INmeaDataSource DataSource { get; set; }
    DataClientStatus ConnectionStatus { get; }
    ProtocolType Protocol { get; }
    IPAddress Host { get; }
    ushort Port { get; }
    EventSeverity TopBarAlarmLevel { get; set; }

    /// <summary>
    /// Returns a bool. Protocol, Host and Port have only getters, so through this interface they
    /// can be supplied only by calling Connect.
    /// </summary>
    bool Connect(ProtocolType protocol, IPAddress host, ushort port);
    void Disconnect();
    void Reset();

    bool AcknowledgeAlarm();
    void AsyncAcknowledgeAlarm();
    bool AcknowledgeAlarm(IAlarmEntry entry);
    void AsyncAcknowledgeAlarm(IAlarmEntry entry, EventToNavEngineCallBack callback);
    bool AcknowledgeAllAlarms();
    void AsyncAcknowledgeAllAlarms();
  }
}
