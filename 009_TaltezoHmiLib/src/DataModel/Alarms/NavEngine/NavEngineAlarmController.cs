/*
 * Keeps a live list of current alarm events and a time-keyed history for alarms reported by a
 * NavEngine over NMEA, plus alarms raised locally by the HMI, and pushes every change to optional
 * views and .NET events. PSTX, ALR and TXT sentences from the data source returned by DataSource
 * all go to AddEvent(NmeaSentence), which validates them and updates a TaltezoICDAlarm;
 * HandleEvent then records the change in history, adds or drops the entry in the event list,
 * raises events, refreshes the views and purges both lists. HMI alarms and NavEngine
 * acknowledgements are run one at a time on a single background worker, with further requests held
 * in a bounded queue. A failed send lets the completion callback enter the HMI alarm locally.
 * History is reloaded from the NavEngine on connect, on IP filter change, and on a GPS clock mode
 * change that finds it not yet loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

using Taltezo.Services.AppFramework;
using Taltezo.Services.AppFramework.Events;
using Taltezo.Services.Conversion;
using Taltezo.Services.Nmea;
using Taltezo.Services.Ais;

using Taltezo.HmiLib.ICD.Alarms;
using Taltezo.HmiLib.ICD.Commands;

using Taltezo.HmiLib.Utils;
using Taltezo.UI.Views;

namespace Taltezo.HmiLib.DataModel.Alarms.NavEngine
{
    /// <summary>
    /// Shared state is split into three collections (events, history, accountingList), each guarded
    /// by its own lock object. The public accessors copy under the lock, so callers never enumerate
    /// the live collections.
    /// </summary>
    public class NavEngineAlarmController : IAlarmController, IDisposable
    {
        #region private constants
        /// <summary>
        /// Seconds. PerformAccounting drops an event list entry once its key has gone unseen for
        /// longer than this, checked each time a new sentence arrives.
        /// </summary>
        const double EVENT_TIMEOUT = 3;
        #endregion private constants

        #region private fields
        /// <summary>
        /// Stays null until the DataSource getter first creates an AisDataClient. ConnectionStatus
        /// reports Disconnected while it is null.
        /// </summary>
        INmeaDataSource alarmsource;
        /// <summary>
        /// Current events from both the NavEngine and the HMI, kept in key order and guarded by
        /// eventLock. EventList, UnackedEvents and ActiveEvents all return copies in that order.
        /// </summary>
        SortedDictionary<IAlarmEntryKey, IAlarmEntry> events = new SortedDictionary<IAlarmEntryKey, IAlarmEntry>();

        /// <summary>
        /// One entry per recorded state change, guarded by historyLock. The key combines alarm key,
        /// state and time, so one alarm can appear many times.
        /// </summary>
        Dictionary<AlarmHistoryKey, IAlarmEntry> history = new Dictionary<AlarmHistoryKey, IAlarmEntry>();
        /// <summary>
        /// Default window is 12 hours. A zero value makes PurgeHistory() skip age trimming and
        /// apply only the size cap.
        /// </summary>
        TimeSpan historyLength = TimeSpan.FromHours(12.0);

        /// <summary>
        /// Minimum severity shown on the top bar and counted by UnackedEvents.
        /// </summary>
        EventSeverity topBarAlarmLevel = EventSeverity.Alarm;

        /// <summary>
        /// Set true only when GetAlarmHistoryFromNavEngine met its preconditions and asked for
        /// history, false otherwise. OnGPSClockModeChanged retries only while it is false.
        /// </summary>
        bool alarmHistoryRetrieved = false;
        /// <summary>
        /// One delegate instance is kept so the DataSource setter can unsubscribe exactly what was
        /// subscribed. It must be created before DataSource is first read.
        /// </summary>
        NmeaSentenceEventHandler sentence_event_handler;
        /// <summary>
        /// Kept so that a data source created later by the DataSource getter receives the same
        /// value.
        /// </summary>
        ISynchronizeInvoke synchronizingObject;
        #endregion private fields

        #region private fields: Dispose pattern
        bool _disposed;
        #endregion private fields: Dispose pattern

        #region private fields for views
        /// <summary>
        /// Backs AlarmHistoryView, which accepts only one non-null view at a time.
        /// </summary>
        IAlarmView currentAlarmView;
        #endregion private fields for views

        /// <summary>
        /// The handler delegate and the lock objects are created here rather than at declaration,
        /// so nothing that locks or subscribes may run before the constructor finishes.
        /// </summary>
        public NavEngineAlarmController()
        {
            sentence_event_handler = new NmeaSentenceEventHandler(alarmsource_NmeaSentenceArrived);

            // Setting TopBarAlarmLevel to Alarm does nothing here, because the field already holds
            // Alarm and the setter only refreshes on a change.
            UseICDAcknowledge = true;
            TopBarAlarmLevel = EventSeverity.Alarm;
            // With 500, a purge triggered at 501 entries removes 1 + 25 = 26, leaving 475 (see
            // PurgeEvents and PurgeHistory).
            MaxNumberOfEvents = 500;
            eventLock = new object();
            historyLock = new object();
            accountingLock = new object();
            AccountingEnabled = true;

            // The subscription is to a static event, so history can be fetched later once the GPS
            // clock mode rises above UptimeClock.
            GPSTime.GPSClockModeChanged += new EventHandler(OnGPSClockModeChanged);
        }

        /// <summary>
        /// Finalizer path: Dispose(false) only marks the object disposed and touches no other
        /// objects.
        /// </summary>
        ~NavEngineAlarmController()
        {
            Dispose(false);
        }

        public TimeSpan HistoryLength
        {
            get { return historyLength; }
            // Only an actual change does work: when connected, history is first re-requested for
            // the new window (this also clears NavEngine entries), and then trimmed to it.
            set 
            {
                if (historyLength != value)
                {
                    historyLength = value; 
                    
                    if (alarmsource != null && alarmsource.Status == Services.Nmea.DataClientStatus.Connected)
                    {
                        GetAlarmHistoryFromNavEngine();
                    }
                    
                    PurgeHistory();
                }
            }
        }

        public int MaxNumberOfEvents { get; set; }

        /// <summary>
        /// The setter also reads DataSource, which creates the AisDataClient if none exists yet.
        /// The field is assigned first, so a freshly created client already receives the new value
        /// from its getter.
        /// </summary>
        public ISynchronizeInvoke SynchronizingObject
        {
            get { return synchronizingObject; }
            set
            {
                synchronizingObject = value;
        
                DataSource.SynchronizingObject = value;
            }
        }

        #region Connection do NavEngine
        /// <summary>
        /// The last endpoint passed to Connect. It keeps default values until the first call.
        /// </summary>
        ProtocolType protocol;
        public ProtocolType Protocol
        {
            get { return protocol; }
        }
        IPAddress host;
        public IPAddress Host
        {
            get { return host; }
        }
        ushort port;
        public ushort Port
        {
            get { return port; }
        }
        
        /// <summary>
        /// Attempts to connect to the specified server
        /// </summary>
        /// <param name="protocol"></param>
        /// <param name="host"></param>
        /// <param name="port"></param>
        /// <returns></returns>
        public bool Connect(ProtocolType protocol, System.Net.IPAddress host, ushort port)
        {
            // Already connected to the same protocol, host and port returns true without
            // reconnecting. A different endpoint disconnects first and then reconnects below.
            if (DataSource.Status == Services.Nmea.DataClientStatus.Connected)
            {
                if (this.protocol != protocol || !this.host.Equals(host) || this.port != port)
                    DataSource.Disconnect();
                else
                    return true;
            }

            // Stored before connecting, so Protocol, Host and Port show the attempted endpoint
            // even when Connect returns false.
            this.protocol = protocol;
            this.host = host;
            this.port = port;

            // The result is the data source's own Connect result. History is fetched later, from
            // the StatusChanged handler once the status reaches Connected.
            return DataSource.Connect(host.ToString(), port, protocol);
        }

        /// <summary>
        /// Disconnects from current server
        /// </summary>
        public void Disconnect()
        {
            // Reading DataSource creates the client if none exists. Disconnect is only called when
            // the status is anything other than Disconnected.
            if(DataSource.Status != DataClientStatus.Disconnected)
                DataSource.Disconnect();
        }
        #endregion Connection do NavEngine

        #region IAlarmController implementation
        /// <summary>
        /// Empties the event list, the history and both views. No AlarmDeactivated or list-changed
        /// events are raised for the removed entries.
        /// </summary>
        public void Reset()
        {
            if (events != null)
            {
                lock (eventLock)
                {
                    events.Clear();
                }
            }
            
            if (history != null)
            {
                lock (historyLock)
                {
                    history.Clear();
                }
            }

            // Ensure GUI is updated
            if (TopBarEventPanel != null)
                TopBarEventPanel.Clear();

            if (AlarmHistoryView != null)
                AlarmHistoryView.Clear();
        }
        #endregion IAlarmController implementation

        #region IAlarmController events
        /// <summary>
        /// Each event below uses MethodImplOptions.Synchronized accessors, which lock on this
        /// instance while a handler is added or removed. HandleEvent raises them by reading the
        /// backing field directly.
        /// </summary>
        private EventHandler<AlarmEntryEventArgs<IAlarmEntry>> alarmActivated;
        public event EventHandler<AlarmEntryEventArgs<IAlarmEntry>> AlarmActivated
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { alarmActivated += value; }
            [System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { alarmActivated -= value; }
        }

        private EventHandler<AlarmEntryEventArgs<IAlarmEntry>> alarmDeactivated;
        public event EventHandler<AlarmEntryEventArgs<IAlarmEntry>> AlarmDeactivated
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { alarmDeactivated += value; }
            [System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { alarmDeactivated -= value; }
        }

        private EventHandler<AlarmEntryEventArgs<IAlarmEntry>> alarmAcknowledged;
        public event EventHandler<AlarmEntryEventArgs<IAlarmEntry>> AlarmAcknowledged
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { alarmAcknowledged += value; }
            [System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { alarmAcknowledged -= value; }
        }

        private EventHandler<AlarmEntryEventArgs<IAlarmEntry>> alarmCountUpdated;
        public event EventHandler<AlarmEntryEventArgs<IAlarmEntry>> AlarmCountUpdated 
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { alarmCountUpdated += value; }
            [System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { alarmCountUpdated -= value; }
        }
        #endregion IAlarmController events

        #region Private methods
        /// <summary>
        /// The getter creates the client on first use, named "NavEngine.Alarms" and accepting
        /// nonconforming sentences. It wires the three sentence types to one handler, plus status
        /// and IP filter change handlers.
        /// </summary>
        public INmeaDataSource DataSource
        {
            get
            {
                if (alarmsource == null)
                {
                    AisDataClient ac = new AisDataClient("NavEngine.Alarms");
                    ac.Reconnect = true;
                    ac.NonconformingSentencesAllowed = true;
                    // Reading SynchronizingObject returns the field, so no recursion back into
                    // DataSource occurs here.
                    ac.SynchronizingObject = this.SynchronizingObject;
                    alarmsource = ac;

                    alarmsource.PstxSentenceArrived += sentence_event_handler;
                    alarmsource.AlrSentenceArrived += sentence_event_handler;
                    alarmsource.TxtSentenceArrived += sentence_event_handler;
                    alarmsource.StatusChanged += new EventHandler(alarmsource_StatusChanged);
                    alarmsource.IpFilterChanged += new EventHandler(OnIpFilterChanged);
                }

                return alarmsource;
            }
            // Detaches every handler from the previous source (disconnecting it first if
            // connected), then attaches them to the new one. The value is dereferenced, so it must
            // not be null.
            set
            {
                if (alarmsource != null)
                {
                    if (alarmsource.Status == DataClientStatus.Connected)
                        alarmsource.Disconnect();

                    alarmsource.PstxSentenceArrived -= sentence_event_handler;
                    alarmsource.AlrSentenceArrived -= sentence_event_handler;
                    alarmsource.TxtSentenceArrived -= sentence_event_handler;
                    // A new EventHandler for the same target and method compares equal to the one
                    // added earlier, so this removal works even though it is a different delegate
                    // object.
                    alarmsource.StatusChanged -= new EventHandler(alarmsource_StatusChanged);
                    alarmsource.IpFilterChanged -= new EventHandler(OnIpFilterChanged);
                }

                alarmsource = value;
                alarmsource.PstxSentenceArrived += sentence_event_handler;
                alarmsource.AlrSentenceArrived += sentence_event_handler;
                alarmsource.TxtSentenceArrived += sentence_event_handler;
                alarmsource.StatusChanged += new EventHandler(alarmsource_StatusChanged);
                alarmsource.IpFilterChanged += new EventHandler(OnIpFilterChanged);
            }
        }

        /// <summary>
        /// Unlike DataSource, this does not create a client. With none yet, it reports
        /// Disconnected.
        /// </summary>
        public DataClientStatus ConnectionStatus
        {
            get
            {
                if( alarmsource != null )
                    return alarmsource.Status;
                return DataClientStatus.Disconnected;
            }
        }
        
        /// <summary>
        /// Removes HMI-Alarms from EventList. HMI-alarms are alarms with IDs in the range starting at first and extending range long 
        /// </summary>
        /// <param name="first"></param>
        /// <param name="range"></param>
        public void RemoveHMIAlarms(TaltezoHMIAlarmID first, int range)
        {
            // Both ends are inclusive. For example, first = 100 and range = 5 removes IDs 100
            // through 105, which is six values.
            int to = ((int)first) + range;
            int from = (int)first;

            lock (eventLock)
            {
                // Only keys of type TaltezoHMIAlarmKey are considered. The matches are copied to a
                // list first, because removing from a SortedDictionary while enumerating its keys
                // throws.
                List<IAlarmEntryKey> hq = (from match in events.Keys where match is TaltezoHMIAlarmKey && ((int)((TaltezoHMIAlarmKey)match).ID) >= @from && ((int)((TaltezoHMIAlarmKey)match).ID) <= to select match).ToList();
                
                // Removal touches only the event list: history is kept, and no views or events are
                // refreshed.
                if (hq != null)
                    foreach (IAlarmEntryKey ikey in hq)
                        events.Remove(ikey);
            }
        }
        
        /// <summary>
        /// Remove history entries that are either older than the history length, or in excess of maximum list size
        /// </summary>
        public void PurgeHistory()
        {
            // A zero window passes null, so only the size cap applies. Otherwise the cutoff is GPS
            // time minus the window, for example 12 hours ago.
            if (HistoryLength == TimeSpan.Zero)
            {
                PurgeHistory(null);
            }
            else
            {
                PurgeHistory(GPSTime.UtcNow - HistoryLength);
            }
        }
        
        /// <summary>
        /// Remove history entries that are either older than limit, or in excess of maximum list size.  If limit is null, use history length instead.
        /// <para>If the time span between the most recent history entry and the oldest history entry exceed the defined history length,
        /// the list bounds are normalized to the longest possible timespan.</para>
        /// </summary>
        /// <param name="limit"></param>
        public void PurgeHistory(DateTime? limit)
        {
            int nRemoved = 0;

            List<AlarmHistoryKey> toRemove = null;
            // An empty history returns at once without taking historyLock.
            if (history.Count > 0)
            {
                toRemove = new List<AlarmHistoryKey>();
                
                lock (historyLock)
                {
                    if (limit.HasValue)
                    {
                        // The span is measured between the first and last keys as the dictionary
                        // enumerates them. Age trimming happens only when that span exceeds
                        // HistoryLength.
                        AlarmHistoryKey first = history.Keys.FirstOrDefault();
                        AlarmHistoryKey last = history.Keys.LastOrDefault();
                        if(first != null && last != null)
                        {
                            TimeSpan timespan = last.TimeTag - first.TimeTag;
                            // For example, with a 12 h window and a 13 h span, every key with
                            // TimeTag before the limit is queued. The descending order of rq does
                            // not change which keys are chosen.
                            if (timespan > HistoryLength)
                            {
                            
                                var rq = from match in history.Keys orderby match.TimeTag descending select match;
                                var vq = from match in rq where (match.TimeTag < limit.Value) select match;
    
                                if (vq.Count() > 0)
                                {
                                    toRemove.AddRange(vq);
                                }
                            }
                        }
                    }

                    // Size cap: with 520 entries and a maximum of 500, excess is 20 + 25 = 45. The
                    // 45 oldest by TimeTag are removed, leaving 475.
                    if (history.Count > MaxNumberOfEvents)
                    {
                        // The extra 5 percent (25 for 500) leaves room for that many additions
                        // before the cap triggers again.
                        int excess = (history.Count - MaxNumberOfEvents) + (int)(MaxNumberOfEvents * 0.05);
                        var rq = from match in history.Keys orderby match.TimeTag select match;

                        // A key can be queued by both the age and the size rule. The Contains
                        // check below stops it from being counted twice.
                        toRemove.AddRange(rq.Take(excess));
                    }

                    if (toRemove.Count > 0)
                    {
                        // If the distinct queued keys are as many as the entries in history, the
                        // whole dictionary is cleared instead of removing entries one by one.
                        if (toRemove.Distinct().Count() < history.Count)
                        {
                            foreach (AlarmHistoryKey key in toRemove)
                            {
                                if (history.Keys.Contains(key))
                                {
                                    history.Remove(key);
                                    nRemoved += 1;
                                }

                                if (history.Count == 0)
                                    break;
                            }
                        }
                        else
                        {
                            // Remove all
                            history.Clear();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Remove events in excess of maximum list size
        /// </summary>
        public void PurgeEvents()
        {
            // Same 5 percent slack rule as PurgeHistory, ordered by each entry's TimeTag. It does
            // not touch accountingList or the views.
            lock (eventLock)
            {
                if (events.Count > MaxNumberOfEvents)
                {
                    int excess = (events.Count - MaxNumberOfEvents) + (int)(MaxNumberOfEvents * 0.05);
                    var rq = from match in events.Values orderby match.TimeTag select match;

                    // Copied to a list so the event list is not modified while the query is still
                    // enumerating it.
                    List<IAlarmEntry> toRemove = new List<IAlarmEntry>(rq.Take(excess));
                    if (toRemove.Count > 0)
                    {
                        foreach (IAlarmEntry entry in toRemove)
                        {
                            if(events.Keys.Contains(entry.Key))
                                events.Remove(entry.Key);
                            if (events.Count == 0)
                                break;
                        }
                    }
                }
            }
        }
        #endregion Private methods

        #region Event handlers and support functions
        private void alarmsource_StatusChanged(object sender, EventArgs e)
        {
            // Only Connected acts, by requesting history. Disconnected leaves both lists as they
            // are.
            switch (alarmsource.Status)
            {
                case Services.Nmea.DataClientStatus.Connected:
                    GetAlarmHistoryFromNavEngine();
                    break;

                case Services.Nmea.DataClientStatus.Disconnected:
                    break;
            }
        }
        
        /// <summary>
        /// Removes all NavEngine alarms/warnings from the event list and history list 
        /// </summary>
        void ClearNavEngineEvents()
        {
            // Removes every TaltezoICDAlarm value from the event list and the history. Entries
            // raised by the HMI stay.
            List<IAlarmEntry> toRemove;
            if (events.Count > 0)
            {
                lock (eventLock)
                {
                    // Copy from event list
                    toRemove = new List<IAlarmEntry>(from match in events.Values where match is TaltezoICDAlarm select match);
                    // Remove from event list
                    if (toRemove != null && toRemove.Count > 0)
                    {
                        foreach (IAlarmEntry aie in toRemove)
                        {
                            events.Remove(aie.Key);
                        }
                    }
                }
            }

            if (history.Count > 0)
            {
                lock (historyLock)
                {
                    // Copy from history list
                    toRemove = new List<IAlarmEntry>(from match in history.Values where match is TaltezoICDAlarm select match);
                    // Remove from history list
                    if (toRemove != null && toRemove.Count > 0)
                    {
                        foreach (IAlarmEntry aie in toRemove)
                        {
                            // The as cast skips entries whose Key is not an AlarmHistoryKey, and
                            // those entries are left in history.
                            AlarmHistoryKey ahk = aie.Key as AlarmHistoryKey;
                            if (ahk != null)
                                history.Remove(ahk);
                        }
                    }
                }
            }
        }

        private void GetAlarmHistoryFromNavEngine()
        {
            // Requires an existing, connected data source and a GPS clock mode ordered above
            // UptimeClock. Otherwise the flag is cleared so a later clock mode change retries.
            if (alarmsource != null && alarmsource.Status == Services.Nmea.DataClientStatus.Connected && GPSTime.ClockMode > GPSClockModes.UptimeClock)
            {
                // Purge old list of NavEngine alarms and warnings
                ClearNavEngineEvents();
                
                // Get event list
                List<NmeaSentence> alarms = new List<NmeaSentence>();
                // One command transaction per address in the data source's IP filter. The ping
                // argument of 50 is far smaller than the 1000 and 5000 used elsewhere; an address
                // that fails the ping contributes nothing.
                foreach (IPAddress filter in DataSource.IpAddressFilter.Filters)
                {
                    ICDConnectState states = TaltezoICD.BeginTransaction(filter.ToString(), NavEngineConnection.CommandIF);
                    if (TaltezoICD.SendPing(states, 50))
                        alarms.AddRange(TaltezoICD.RequestEventList(HistoryLength, states));
                    // EndTransaction runs whether or not the ping succeeded.
                    TaltezoICD.EndTransaction(states);
                }

                // Put content into the history list
                if (alarms.Count > 0)
                {
                    foreach (NmeaSentence alm in alarms)
                    {
                        TaltezoICDAlarm newEntry = new TaltezoICDAlarm();

                        if (newEntry != null)
                        {
                            // Each sentence is parsed into a fresh alarm. Failed, NoChange and
                            // Acknowledge results are skipped, so only state transitions reach
                            // history.
                            EventStateChange state = newEntry.Update(alm);

                            if (state != EventStateChange.Failed &&
                                state != EventStateChange.NoChange &&
                                state != EventStateChange.Acknowledge)
                            {
                                // These entries go into history only, never the event list. The
                                // key is built from the alarm key, its state and its TimeTag.
                                AlarmHistoryKey ahk = new AlarmHistoryKey(newEntry.Key, newEntry.State, (DateTime)newEntry.TimeTag);

                                lock (historyLock)
                                {
                                    // Collisions are moved forward one second at a time. Two
                                    // records for the same key and state at 10:00:00 are stored at
                                    // 10:00:00 and 10:00:01, and a third at 10:00:02.
                                    while (history.ContainsKey(ahk))
                                        ahk = new AlarmHistoryKey(newEntry.Key, newEntry.State, ahk.TimeTag.AddSeconds(1.0));

                                    history.Add(ahk, newEntry.Clone() as IAlarmEntry);
                                }
                            }
                        }
                    }
                    
                    // With null, only the size cap is applied. Views are not refreshed and no
                    // events are raised after loading.
                    PurgeHistory(null);
                }
                
                // Regardless of whether there are any alarms or not, true is set, so that we retry only if there is a fresh connection 
                // after GPS becomes available
                alarmHistoryRetrieved = true;
            }
            else
            {
                alarmHistoryRetrieved = false;
            }
        }

        /// <summary>
        /// Runs on the worker thread through WorkerManager. The cast requires an HMI alarm key; if
        /// it fails, the exception reaches the callback as a failed result (see
        /// Worker.OnRunWorkerCompleted).
        /// </summary>
        private WorkerResult SendEventToNavEngine(WorkerArguments arguments)
        {
            bool retVal = false;

            TaltezoHMIAlarmKey key = (TaltezoHMIAlarmKey)arguments.Alarm.Key;
            EventCategory state = arguments.Category;

            int eventId = (int)key.ID;
            ushort stateNumber = 0;

            // Activation maps to 0, Deactivation to 1 and Once to 2. Any other category keeps 0.
            if (state == EventCategory.Activation)
                stateNumber = 0;
            if (state == EventCategory.Deactivation)
                stateNumber = 1;
            if (state == EventCategory.Once)
                stateNumber = 2;
            
            // IDs must fit in 24 bits. The unsigned cast turns a negative ID into a large value,
            // so -1 (0xFFFFFFFF) and 0x1000000 are both rejected. The exception becomes the
            // worker's error, and the callback receives false.
            if ((uint)eventId > 0xffffff)
                throw new ArgumentException("Event ID is out of range");

            // Uses the default transaction, without the address and interface arguments used by
            // the history request.
            ICDConnectState states = TaltezoICD.BeginTransaction();
            
            // The event is sent only after a successful ping. The second argument is always 0.
            if (TaltezoICD.SendPing(states, 5000))
                retVal = TaltezoICD.SendEvent((uint)eventId, 0, stateNumber, states);

            TaltezoICD.EndTransaction(states);

            return new WorkerResult(arguments.Alarm, retVal);
        }

        /// <summary>
        /// Worker-thread version of the NavEngine path in AcknowledgeAlarm. After a successful
        /// ping, the local copy is marked acknowledged whatever SendAcknowledgement returned.
        /// HandleEvent is not called, so the lists and views are not touched here.
        /// </summary>
        private WorkerResult AcknowledgeIcdEventToNavEngine(WorkerArguments arguments)
        {
            TaltezoICDAlarm ica = arguments.Alarm as TaltezoICDAlarm;
            bool retVal = false;

            if (ica != null)
            {
                ICDConnectState states = TaltezoICD.BeginTransaction();

                if (TaltezoICD.SendPing(states, 1000))
                {
                    TaltezoICDAlarmKey.ICDAlarmID id = (TaltezoICDAlarmKey.ICDAlarmID)ica.Key.ID;
                    retVal = TaltezoICD.SendAcknowledgement(id.Identifier, id.Instance, states);

                    // update the alarm's copy of event list sync time (with taltezo hmi time)
                    ica.Acknowledge(Environment.UserName, GPSTime.UtcNow);
                }

                TaltezoICD.EndTransaction(states);
            }
            return new WorkerResult(arguments.Alarm, retVal);
        }


        /// <summary>
        /// Worker-thread version of the HMI path in AcknowledgeAlarm. The local alarm is marked
        /// acknowledged as "HMI" after a successful ping.
        /// </summary>
        private WorkerResult AcknowledgeHmiEventToNavEngine(WorkerArguments arguments)
        {
            TaltezoHMIAlarm hmialarm = arguments.Alarm as TaltezoHMIAlarm;
            bool retVal = false;

            if (hmialarm != null)
            {
                ICDConnectState states = TaltezoICD.BeginTransaction();

                // The 24-bit ID is ORed under this fixed high byte. For example, ID 0x000123 is
                // sent as 0xEE000123, with instance 0.
                const uint HMI_PRIORITY = 0xEE000000;
                
                if (TaltezoICD.SendPing(states, 1000))
                {
                    TaltezoHMIAlarmKey key = (TaltezoHMIAlarmKey)hmialarm.Key;
                    int id = (int)(key.ID);
                    retVal = TaltezoICD.SendAcknowledgement((uint)id | HMI_PRIORITY, 0, states);

                    // update the alarm's copy of event list sync time (with taltezo hmi time)
                    ((BaseAlarm)hmialarm).Acknowledge("HMI", GPSTime.UtcNow);
                }

                TaltezoICD.EndTransaction(states);
            }
            return new WorkerResult(arguments.Alarm, retVal);
        }

        /// <summary>
        /// Sends the mute request without a preceding ping. The arguments are ignored, and the
        /// result carries a null alarm.
        /// </summary>
        private WorkerResult MuteAlarmsInNavEngine(WorkerArguments arguments)
        {
            ICDConnectState states = TaltezoICD.BeginTransaction();
            bool retVal = TaltezoICD.SendMuteAlarms(states, true);
            TaltezoICD.EndTransaction(states);
            return new WorkerResult(null, retVal);
        }

        /// <summary>
        /// The history request iterates the IP filter, so a filter change reloads history from the
        /// new set of addresses.
        /// </summary>
        private void OnIpFilterChanged(object sender, EventArgs e)
        {
            GetAlarmHistoryFromNavEngine();
        }
        
        /// <summary>
        /// PSTX, ALR and TXT sentences all arrive here, through the single handler subscribed in
        /// DataSource.
        /// </summary>
        private void alarmsource_NmeaSentenceArrived(object sender, NmeaSentenceEventArgs args)
        {
            AddEvent(args.Sentence);
        }

        /// <summary>
        /// Subscribers are notified first. The history view then receives fresh copies of the event
        /// list and the history.
        /// </summary>
        private void OnEventListChanged(EventArgs e)
        {
            if (eventListChanged != null)
                eventListChanged(this, e);

            if (AlarmHistoryView != null)
            {
                AlarmHistoryView.SetEvents(EventList, History);
            }
        }

        private void UpdateUnacked()
        {
            UpdateUnacked(false);
        }

        /// <summary>
        /// The top bar gets unacknowledged entries at or above TopBarAlarmLevel, sorted with the
        /// entries' default comparer. UnackedEventsChanged is raised even when no panel is set.
        /// </summary>
        private void UpdateUnacked(bool force)
        {
            if (TopBarEventPanel != null)
            {
                var rq = from match in UnackedEvents where ((match.Severity >= this.TopBarAlarmLevel) && (match.IsAcknowledged == false)) select match;

                List<IAlarmEntry> entries = rq.ToList();
                entries.Sort();

                // The top bar receives no history, only the filtered list.
                TopBarEventPanel.SetEvents(entries, null);
            }

            if (unackedEventsChanged != null)
                unackedEventsChanged(this, EventArgs.Empty);
        }
        
        /// <summary>
        /// Pushes copies of the event list and the history to the history view. No events are
        /// raised.
        /// </summary>
        private void UpdateActive()
        {
            if(AlarmHistoryView != null)
            {
                AlarmHistoryView.SetEvents(EventList, History);
            }
        }
        #endregion Event handlers and support functions
        
        #region TaltezoICD Events handling
        /// <summary>
        /// Indicates whether all alarms are to be considered state-based and therefore are to be acknowledged along with the NavEngine
        /// The default setting is true
        /// </summary>
        public bool UseICDAcknowledge { get; set; }
        
        /// <summary>
        /// Set or Get the topmost threshold level in the top bar panel, out of Ok, Warning and Alarm.
        /// Alarms of lesser severity than this setting will not appear on the panel
        /// </summary>
        public EventSeverity TopBarAlarmLevel
		{
            get { return topBarAlarmLevel; }
            set
            {
                // A real change re-filters the top bar immediately and raises
                // UnackedEventsChanged.
                if (topBarAlarmLevel != value)
                {
                    topBarAlarmLevel = value;
                    UpdateUnacked(true);
                }
            }
        }

        /// <summary>
        /// Add alarm to the "active" alarm list.  Duplicates are shifted to the end and replaces the older entry
        /// </summary>
        /// <param name="nmea"></param>
        protected void AddEvent(NmeaSentence nmea)
        {
            EventStateChange newState = EventStateChange.NoChange;

            // An Empty result means the NavEngine reports no alarms: every NavEngine key is
            // dropped from the event list, while history is kept. An Invalid sentence is ignored.
            TaltezoICDAlarmValidate vr = TaltezoICDAlarm.ValidateSentence(nmea);
            if (vr == TaltezoICDAlarmValidate.Empty)
            {
                List<IAlarmEntryKey> toRemove = new List<IAlarmEntryKey>();
                // The keys are copied under the lock and then removed under a second acquisition.
                // Views are refreshed only when something was removed, and accounting is skipped
                // on this path.
                lock (eventLock)
                {
                    toRemove = new List<IAlarmEntryKey> (from match in events.Keys where match is TaltezoICDAlarmKey select match);
                }

                if (toRemove.Count() > 0)
                {
                    lock (eventLock)
                    {
                        foreach (TaltezoICDAlarmKey key in toRemove)
                        {
                            events.Remove(key);
                        }
                    }

                    UpdateActive();
                    UpdateUnacked();
                }
             
                return;
            }
            
            if (vr == TaltezoICDAlarmValidate.Invalid)
                return;

            // Parse may return null, so the lookup below checks for it.
            TaltezoICDAlarmKey newEntryKey = TaltezoICDAlarmKey.Parse(nmea);

            TaltezoICDAlarm newEntry;
            
            // An existing entry is reused so Update can compare against its previous state and
            // report the actual transition. A new object reports New for a first sighting.
            if (newEntryKey != null && events.ContainsKey(newEntryKey))
            {
                // If the key belongs to a non-NavEngine entry, the as cast yields null and the
                // sentence is not handled.
                newEntry = events[newEntryKey] as TaltezoICDAlarm; 
            }
            else
            {
                newEntry = new TaltezoICDAlarm();
            }

            if (newEntry != null)
            {
                newState = newEntry.Update(nmea);
                HandleEvent(newEntry, newState);
            }

            // Accounting runs for every sentence that got this far, whatever Update returned, so a
            // repeated sentence keeps its key fresh.
            if (AccountingEnabled)
            {
                PerformAccounting(newEntryKey);
            }
        }
        
        /// <summary>
        /// Performs accounting of events received from NavEngine or external sources, and removes all events that
        /// have not been updated over [EVENT_TIMEOUT] seconds. Normally this method will only be called from within 
        /// AddEvent.
        /// </summary>
        /// <param name="key"></param>
        private void PerformAccounting(IAlarmEntryKey key)
        {
            // Records the current time for this key, then removes every tracked key last seen more
            // than EVENT_TIMEOUT seconds ago. For example, key A seen at 10:00:00 is dropped when
            // any sentence arrives at 10:00:04, because the check time is 10:00:01.
            List<IAlarmEntryKey> timeouts = new List<IAlarmEntryKey>();

            lock (accountingLock)
            {
                if (accountingList.ContainsKey(key))
                {
                    accountingList[key] = GPSTime.UtcNow;
                }
                else
                {
                    accountingList.Add(key, GPSTime.UtcNow);
                }

                // The check runs only when a sentence arrives. With no traffic, stale entries stay
                // in the event list.
                DateTime checkTime = GPSTime.UtcNow - TimeSpan.FromSeconds(EVENT_TIMEOUT);

                bool CheckTimeout(KeyValuePair<IAlarmEntryKey, DateTime> candidate)
                {
                    return (candidate.Value < checkTime);
                }

                var rq = from match
                         in accountingList
                         where CheckTimeout(match)
                         select match;

                // The keys are collected first, because removing them from accountingList while
                // the query enumerates it would throw.
                foreach (KeyValuePair<IAlarmEntryKey, DateTime> entry in rq)
                {
                    timeouts.Add(entry.Key);
                }

                if (timeouts.Count() > 0)
                {
                    // eventLock is taken while accountingLock is held. Removal bypasses
                    // HandleEvent, so history is untouched and no deactivation events are raised.
                    lock (eventLock)
                    {
                        foreach (IAlarmEntryKey ikey in timeouts)
                        {
                            events.Remove(ikey);
                            accountingList.Remove(ikey);
                        }
                    }

                    UpdateActive();
                    UpdateUnacked();
                }
            }
        }
        #endregion TaltezoICD Events handling

        #region HMI Alarms Events handling
        #region Public methods/accessors
        /// <summary>
        /// Add a TaltezoHMIAlarm to the alarm list. Duplicates and non-TaltezoHMIAlarm alarms are ignored.
        /// </summary>
        /// <param name="alm"></param>
        protected void AddEvent(IAlarmEntry alm)
        {
            // Only TaltezoHMIAlarm instances are sent. The local list changes only if the send
            // fails (see the callback), and an alarm whose SendToNavEngine is false is neither
            // sent nor added.
            if(alm is TaltezoHMIAlarm)
                SendAsyncEventToNavEngine(alm, AddEventSendToEngineCallback);
        }

        /// <summary>
        /// Completion callback for AddEvent. When the NavEngine accepted the event nothing happens
        /// locally; on failure the alarm is merged into the event list.
        /// </summary>
        private void AddEventSendToEngineCallback(IAlarmEntry alarm, bool sent)
        {
            IAlarmEntry target = null;
            EventStateChange change = EventStateChange.NoChange;

            if (!sent)
            {
                lock (eventLock)
                {
                    // The first HMI key in key order with the same ID wins.
                    var rq
                    = from match in events.Keys where ((match is TaltezoHMIAlarmKey) && match.ID.Equals(alarm.ID)) select match;

                    TaltezoHMIAlarmKey key = rq.FirstOrDefault() as TaltezoHMIAlarmKey;
                    if (key != null)
                    {
                        // Existing active plus incoming inactive updates the existing entry as a
                        // deactivation; existing inactive plus incoming active creates a new
                        // entry. With no existing key, only an active alarm creates an entry; an
                        // active alarm repeated over an active entry is ignored.
                        if (events[key].IsActive)
                        {
                            // active alarm is being deactivated: just use that one
                            if (!alarm.IsActive)
                                target = events[key] as TaltezoHMIAlarm;
                        }
                        else if (alarm.IsActive)
                        {
                            target = new TaltezoHMIAlarm();
                        }
                    }
                    else
                    {
                        // if no active alarm exists
                        if (alarm.IsActive == true)
                            target = new TaltezoHMIAlarm();
                    }
                }

                if (target != null)
                {
                    // Update copies the incoming alarm's state into the target and returns the
                    // resulting change flags for HandleEvent.
                    change = target.Update(alarm);

                    HandleEvent(target, change);
                }
            }
        }

        public void SendAsyncEventToNavEngine(IAlarmEntry alm, EventToNavEngineCallBack callback)
        {
            if (alm is TaltezoHMIAlarm)
            {
                TaltezoHMIAlarm hmita = alm as TaltezoHMIAlarm;
                
                // Stateless alarms are sent as Once, active ones as Activation and the rest as
                // Deactivation. When SendToNavEngine is false, nothing is queued and the callback
                // never runs.
                if( hmita.SendToNavEngine )
                {
                    if (alm.Stateless)
                        SendAsyncEventToNavEngine(alm, EventCategory.Once, callback);
                    else if (alm.IsActive)
                        SendAsyncEventToNavEngine(alm, EventCategory.Activation, callback);
                    else
                        SendAsyncEventToNavEngine(alm, EventCategory.Deactivation, callback);
                }
            }
        }

        /// <summary>
        /// Both steps may be queued on the same worker. If the send is running, the acknowledgement
        /// is queued behind it and runs afterwards in FIFO order.
        /// </summary>
        public void ResetEvent(IAlarmEntry alm)
        {
            AddEvent(alm);
            AsyncAcknowledgeAlarm(alm, null);
        }
        #endregion Public methods/accessors
        
        #region Protected method
        /// <summary>
        /// Update alarm list, history & layout.  Higher thread-safety achieved through these methods
        /// </summary>
        /// <param name="entry"></param>
        /// <param name="change"></param>
        private void HandleEvent(IAlarmEntry entry, EventStateChange change)
        {
            // Failed is ignored and NoChange does nothing, so only real transitions reach history,
            // the lists and the events.
            if (change == EventStateChange.Failed)
                return;

            if (change != EventStateChange.NoChange)
            {
                // One history record per alarm key, state and LastChange. A repeat with a
                // different ActivationCounter updates that record in place instead of adding
                // another.
                AlarmHistoryKey ahk = new AlarmHistoryKey(entry.Key, entry.State, (DateTime)entry.LastChange);

                lock (historyLock)
                {
                    if (!history.ContainsKey(ahk))
                    {
                        // The history receives a clone, so later updates to the live entry do not
                        // rewrite this record. The entry must implement ICloneable.
                        IAlarmEntry newEntry = (entry as ICloneable).Clone() as IAlarmEntry;
                        history.Add(ahk, newEntry);
                    }
                    else if (history[ahk].ActivationCounter != entry.ActivationCounter)
                    {
                        history[ahk].Update(entry);
                    }
                }
                
                lock (eventLock)
                {
                    // A known entry leaves the event list once it is stateless or inactive and
                    // also acknowledged or auto-acknowledged. Otherwise it stays in place.
                    if (entry.Key != null && events.ContainsKey(entry.Key))
                    {
                        if ((entry.Stateless || !entry.IsActive) &&
                            (entry.IsAcknowledged || entry.AutoAck))
                        {
                            events.Remove(entry.Key);
                        }
                    }
                    else
                    {
                        // A new stateless entry that is already InactiveUnack is not listed.
                        // Clearing change here suppresses every event below, while the refresh and
                        // purge steps still run.
                        if (entry.State == EventState.InactiveUnack && entry.Stateless)
                            change = EventStateChange.NoChange;
                        else
                            events.Add(entry.Key, entry);
                    }
                }

                // The flags are bit masks. Activation or New raises AlarmActivated if the entry is
                // active, and AlarmDeactivated otherwise.
                if ((change & (EventStateChange.Activation | EventStateChange.New)) != 0)
                {
                    if (entry.IsActive && alarmActivated != null)
                        alarmActivated(this, new AlarmEntryEventArgs<IAlarmEntry> { Alarm = entry });
                    else if (!entry.IsActive && alarmDeactivated != null)
                        alarmDeactivated(this, new AlarmEntryEventArgs<IAlarmEntry> { Alarm = entry });
                }

                if ((change & (EventStateChange.Acknowledge)) != 0 && entry.IsAcknowledged && alarmAcknowledged != null)
                    alarmAcknowledged(this, new AlarmEntryEventArgs<IAlarmEntry> { Alarm = entry });

                if ((change & EventStateChange.Count) != 0 && alarmCountUpdated != null)
                    alarmCountUpdated(this, new AlarmEntryEventArgs<IAlarmEntry> { Alarm = entry });

                // Views are refreshed, both lists trimmed and EventListChanged raised, all outside
                // the locks and on the calling thread.
                UpdateUnacked();
                UpdateActive();
                PurgeHistory();
                PurgeEvents();
                OnEventListChanged(EventArgs.Empty);
            }
        }
        #endregion Protected method
        #endregion HMI Alarms Events handling

        #region Common Event method implementations
        /// <summary>
        /// Retrieves a TaltezoHMIAlarm with a specified ID & instance or null if no such alarm entry exists.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        public TaltezoHMIAlarm Find(TaltezoHMIAlarmID id, int offset)
        {
            TaltezoHMIAlarm retVal = null;

            lock (eventLock)
            {
                // Compares each key's ID with the integer (int)id + offset; for example, id 200
                // with offset 3 looks for 203. The first match in key order is returned.
                var rq = from match in events where ((match.Value is TaltezoHMIAlarm) && match.Key.ID.Equals((int)id + offset)) select match;

                if (rq.Count() > 0)
                {
                    KeyValuePair<IAlarmEntryKey, IAlarmEntry> kvp = rq.FirstOrDefault();
                    retVal = kvp.Value as TaltezoHMIAlarm; 
                }
            }

            return retVal;
        }

        /// <summary>
        /// Retrieves an alarm with a specified key or null if no such alarm entry exists.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public IAlarmEntry Find(IAlarmEntryKey key)
        {
            return Find(key, null, null);
        }

        /// <summary>
        /// Retrieves an active alarm with a specified key or null if no such alarm entry exists.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public IAlarmEntry FindActive(IAlarmEntryKey key)
        {
            return Find(key, true, null);
        }

        /// <summary>
        /// Retrieves an unacked alarm with a specified key or null if no such alarm entry exists.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public IAlarmEntry FindUnacked(IAlarmEntryKey key)
        {
            return Find(key, null, false);
        }

        /// <summary>
        /// Retrieves an alarm with a specified key or null if no such alarm entry exists. 
        /// Optionally also filters by active and acked states
        /// </summary>
        /// <param name="key"></param>
        /// <param name="active"></param>
        /// <param name="acked"></param>
        /// <returns></returns>
        public IAlarmEntry Find(IAlarmEntryKey key, bool? active, bool? acked)
        {
            // A null filter means "don't care". FindActive passes active = true, and FindUnacked
            // passes acked = false.
            lock (eventLock)
            {
                if (key != null && events.ContainsKey(key))
                {
                    IAlarmEntry entry = events[key];

                    if (active.HasValue && entry.IsActive != active.Value)
                        return null;
                    
                    if( acked.HasValue && entry.IsAcknowledged != acked.Value )
                        return null;
                    
                    return entry;
                }
            }

            return null;
        }
        #endregion Common Event method implementations
        
        #region Event list management
        /// <summary>
        /// If set, alarms that have not been updated for [EVENT_TIMEOUT] seconds will be removed from the active alarm list
        /// </summary>
        public bool AccountingEnabled { get; set; }
        /// <summary>
        /// The last GPS time each NavEngine key was seen, guarded by accountingLock. Only
        /// AddEvent(NmeaSentence) adds keys, through PerformAccounting.
        /// </summary>
        Dictionary<IAlarmEntryKey, DateTime> accountingList = new Dictionary<IAlarmEntryKey, DateTime>();
        object accountingLock;

        /// <summary>
        /// Guards events. Taken inside accountingLock in PerformAccounting and never together with
        /// historyLock.
        /// </summary>
        private object eventLock;
        private object historyLock;
        
        /// <summary>
        /// Accessor for history list
        /// </summary>
        public Dictionary<AlarmHistoryKey, IAlarmEntry> History
        {
            // A shallow copy made under historyLock. Callers can enumerate it freely, but the
            // values are the same entry objects held in history.
            get
            {
                Dictionary<AlarmHistoryKey, IAlarmEntry> retVal = null;

                lock (historyLock)
                {
                    retVal = new Dictionary<AlarmHistoryKey, IAlarmEntry>(history);
                }

                return retVal;
            }
        }
        
        /// <summary>
        /// Accessor for active list
        /// </summary>
        public List<IAlarmEntry> EventList
        {
            // A new list per call, in key order, holding the live entry objects.
            get
            {
                List<IAlarmEntry> retval = null;

                lock (eventLock)
                {
                    retval = new List<IAlarmEntry>(events.Values);
                }

                return retval;
            }
        }

        /// <summary>
        /// Accessor for pending alarms
        /// </summary>
        public List<IAlarmEntry> UnackedEvents
        {
            get
            {
                List<IAlarmEntry> retVal = null;

                lock (eventLock)
                {
                    // Unacknowledged entries at or above TopBarAlarmLevel. Each read builds a new
                    // snapshot.
                    var rq = from match in events.Values where ((match.IsAcknowledged == false) && (match.Severity >= this.TopBarAlarmLevel)) select match;
                    retVal = new List<IAlarmEntry>(rq);
                }

                return retVal;
            }
        }
        
        /// <summary>
        /// Every entry currently active, acknowledged or not, in key order.
        /// </summary>
        public List<IAlarmEntry> ActiveEvents
        {
            get 
            {
                List<IAlarmEntry> retVal = null;

                lock(eventLock)
                {
                    var rq = from match
                             in events.Values 
                             where 
                                match.IsActive 
                             select match;

                    retVal = new List<IAlarmEntry>(rq);
                }

                return retVal;
            }
        }
        #endregion Event list management

        #region Event acknowledgement
        /// <summary>
        /// Acknowledge all active alarms
        /// </summary>
        /// <returns>True if all active alarms were succesfully acknowledged.</returns>
        public bool AcknowledgeAllAlarms()
        {
            // Works on a snapshot. It stops and returns false at the first failure, and an empty
            // list also returns false.
            bool retval = false;
            IAlarmEntry[] pending = UnackedEvents.ToArray();
            foreach (IAlarmEntry alarm in pending)
            {
                if (AcknowledgeAlarm(alarm))
                {
                    retval = true;
                }
                else
                {
                    return false;
                }
            }
            return retval;
        }

        /// <summary>
        /// Acknowledge the first unacked alarm matching the specified key, if any
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool AcknowledgeAlarm(IAlarmEntryKey key)
        {
            // Calls the entry's own parameterless Acknowledge, so no NavEngine message is sent and
            // HandleEvent is not run.
            IAlarmEntry entry = Find(key, null, false);
            return entry != null ? entry.Acknowledge() : false;
        }

        /// <summary>
        /// Acknowledge the first active unacked alarm with severity above the severity threshold
        /// </summary>
        /// <returns></returns>
        public bool AcknowledgeAlarm()
        {
            // Each UnackedEvents read builds a new snapshot. Index 0 is the first qualifying entry
            // in key order.
            if (UnackedEvents.Count > 0)
                return AcknowledgeAlarm(UnackedEvents[0]);

            return false;
        }

        /// <summary>
        /// Acknowledges an active alarm by marking it as ackowledged, and updates the history list accordingly. 
        /// Active NavEngine alarms with state-based autocclear cannot be acked until the alarm condition subsides.
        /// </summary>
        /// <param name="alm"></param>
        /// <returns></returns>
        public bool AcknowledgeAlarm( IAlarmEntry alm )
        {
            // Runs synchronously on the caller's thread, including the ping and acknowledgement
            // transactions.
            bool retVal = false;
            
            TaltezoICDAlarm ica = alm as TaltezoICDAlarm;
            TaltezoHMIAlarm hmia = alm as TaltezoHMIAlarm;

            if (ica != null)
            {
                // NavEngine path: on a successful ping the acknowledgement is sent and the alarm
                // marked locally. The result is the send result, and the list change waits for
                // HandleEvent to be run by other code.
                if (UseICDAcknowledge)
                {
                    ICDConnectState states = TaltezoICD.BeginTransaction();

                    if (TaltezoICD.SendPing(states, 1000))
                    {
                        TaltezoICDAlarmKey.ICDAlarmID id = (TaltezoICDAlarmKey.ICDAlarmID)ica.Key.ID;
                        retVal = TaltezoICD.SendAcknowledgement(id.Identifier, id.Instance, states);

                        // update the alarm's copy of event list sync time (with taltezo hmi time)
                        ica.Acknowledge(Environment.UserName, GPSTime.UtcNow);
                    }

                    TaltezoICD.EndTransaction(states);
                    return retVal;
                }
                else
                {
                    // Local path: the alarm is marked as acknowledged by "History" or "Automatic".
                    // HandleEvent with Acknowledge then records the new state and may drop the
                    // entry from the event list.
                    retVal = ica.Acknowledge(ica.FromHistory ? "History" : "Automatic", GPSTime.UtcNow, false);
                    if (retVal)
                    {
                        HandleEvent(alm, EventStateChange.Acknowledge);
                        UpdateUnacked();
                        UpdateActive();
                    }
                }
            }
            else 
            {
                // HMI alarms reach the NavEngine only when both UseICDAcknowledge and
                // SendToNavEngine are set, using the same ID encoding as
                // AcknowledgeHmiEventToNavEngine.
                if (hmia != null && UseICDAcknowledge && hmia.SendToNavEngine)
                {
                    ICDConnectState states = TaltezoICD.BeginTransaction();
                    const uint HMI_PRIORITY = 0xEE000000;
                    
                    if (TaltezoICD.SendPing(states, 1000))
                    {
                        TaltezoHMIAlarmKey key = (TaltezoHMIAlarmKey)alm.Key;
                        int id = (int)(key.ID);
                        retVal = TaltezoICD.SendAcknowledgement((uint)id | HMI_PRIORITY, 0, states);

                        // update the alarm's copy of event list sync time (with taltezo hmi time)
                        ((BaseAlarm)hmia).Acknowledge("HMI", GPSTime.UtcNow);
                    }

                    TaltezoICD.EndTransaction(states);
                    return retVal;
                }

                // Local acknowledgement for all other alarms, followed by the same HandleEvent and
                // view refresh as the NavEngine-disabled branch.
                retVal = alm.Acknowledge(ica != null && ica.AutoAck ? "ONCE alarm" : Environment.UserName);
                if (retVal)
                {
                    HandleEvent(alm, EventStateChange.Acknowledge);
                    UpdateUnacked();
                    UpdateActive();
                }
            }

            return retVal;
        }

        
        /// <summary>
        /// Asynchronously initiates acknowledgement of an alarm.
        /// </summary>
        public void AsyncAcknowledgeAlarm()
        {
            // Acknowledges the first entry of a fresh UnackedEvents snapshot, without a callback.
            if (UnackedEvents.Count > 0)
                AsyncAcknowledgeAlarm(UnackedEvents[0], null);
        }
        
        /// <summary>
        /// Asynchronously initiates acknowledgement of all alarms.
        /// </summary>
        public void AsyncAcknowledgeAllAlarms()
        {
            // Each pending alarm is registered separately. The NavEngine paths are queued on the
            // shared worker, and the queue holds at most 100 items.
            IAlarmEntry[] pending = UnackedEvents.ToArray();
            foreach (IAlarmEntry alarm in pending)
            {
                AsyncAcknowledgeAlarm(alarm, null);
            }
        }

        /// <summary>
        /// Asynchronously initiates acknowledgement of an alarm.
        /// </summary>
        /// <param name="alm"></param>
        /// <param name="callback"></param>
        public void AsyncAcknowledgeAlarm( IAlarmEntry alm, EventToNavEngineCallBack callback )
        {
            // Same branch choice as AcknowledgeAlarm(IAlarmEntry). The NavEngine paths run on the
            // worker and report through callback; the local paths run at once on the caller's
            // thread and never invoke callback.
            bool retVal = false;

            TaltezoICDAlarm ica = alm as TaltezoICDAlarm;
            TaltezoHMIAlarm hmia = alm as TaltezoHMIAlarm;
            if (ica != null)
            {
                if (UseICDAcknowledge)
                {
                    WorkerManager.Instance.RegisterForProcessing(
                        new Worker.WorkerAction(AcknowledgeIcdEventToNavEngine),
                        alm,
                        EventCategory.Acknowledge,
                        callback);
                }
                else
                {
                    retVal = ica.Acknowledge(ica.FromHistory ? "History" : "Automatic", GPSTime.UtcNow, false);
                    if (retVal)
                    {
                        HandleEvent(alm, EventStateChange.Acknowledge);
                        UpdateUnacked();
                        UpdateActive();
                    }
                }
            }
            else
            {
                if (hmia != null && UseICDAcknowledge && hmia.SendToNavEngine)
                {
                    WorkerManager.Instance.RegisterForProcessing(
                        new Worker.WorkerAction(AcknowledgeHmiEventToNavEngine),
                        alm,
                        EventCategory.Acknowledge,
                        callback);
                }
                else
                {
                    retVal = alm.Acknowledge(ica != null && ica.AutoAck ? "ONCE alarm" : Environment.UserName);
                    if (retVal)
                    {
                        HandleEvent(alm, EventStateChange.Acknowledge);
                        UpdateUnacked();
                        UpdateActive();
                    }
                }
            }
        }

        /// <summary>
        /// Queued with a null alarm and a null callback, so the mute result is not reported to any
        /// caller.
        /// </summary>
        public void MuteAlarms()
        {
            WorkerManager.Instance.RegisterForProcessing(
                new Worker.WorkerAction(MuteAlarmsInNavEngine),
                null,
                EventCategory.Acknowledge,
                null);
        }

        /// <summary>
        /// No type check here. A non-HMI alarm fails the key cast in SendEventToNavEngine, and the
        /// callback receives false.
        /// </summary>
        public void SendAsyncEventToNavEngine(IAlarmEntry alm, EventCategory state, EventToNavEngineCallBack callBack)
        {
            WorkerManager.Instance.RegisterForProcessing(
                new Worker.WorkerAction(SendEventToNavEngine),
                alm,
                state,
                callBack);
        }

        #endregion Event acknowledgement

        #region Views interface
        #region public accessors
        public IAlarmView TopBarEventPanel { get; set; }
        public IAlarmView AlarmHistoryView
        {
            get
            {
                return currentAlarmView;
            }

            set
            {
                // Only null can replace a non-null view, so the current view must be cleared
                // before another is assigned. Otherwise ArgumentException is thrown.
                if (currentAlarmView == null || value == null)
                    currentAlarmView = value;
                else
                    throw new ArgumentException("Only one alarm history view is supported at a time");
            }
        }
        #endregion public accessors

        #region Events
        /// <summary>
        /// Raised by UpdateUnacked after every top bar refresh.
        /// </summary>
        private EventHandler unackedEventsChanged;

        /// <summary>
        /// Event types IAlarmEntry
        /// </summary>
        public event EventHandler UnackedEventsChanged
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { unackedEventsChanged += value; }
            [System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { unackedEventsChanged -= value; }
        }

        /// <summary>
        /// Raised from OnEventListChanged at the end of HandleEvent, before the history view is
        /// updated.
        /// </summary>
        private EventHandler eventListChanged;

        /// <summary>
        /// Event types IAlarmEntry
        /// </summary>
        public event EventHandler EventListChanged
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { eventListChanged += value; }
            [System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { eventListChanged -= value; }
        }

        #endregion Events
        #endregion Views interface

        #region IDisposable pattern
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The managed part disposes the process-wide WorkerManager singleton, shared by every
        /// controller. Reading Instance here creates one if none exists yet.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    WorkerManager.Instance.Dispose();
                }
                _disposed = true;
            }
        }
        #endregion IDisposable pattern
        
        #region
        private void OnGPSClockModeChanged(object sender, EventArgs e)
        {
            // Retries only until one fetch has met its preconditions. GetAlarmHistoryFromNavEngine
            // itself still checks the connection and the clock mode.
            if (!alarmHistoryRetrieved)
            {
                GetAlarmHistoryFromNavEngine();
            }
        }
        #endregion


        #region Classes

        /// <summary>
        /// Carries the alarm and category from RegisterForProcessing into the action running on the
        /// worker thread.
        /// </summary>
        private class WorkerArguments
        {
            public WorkerArguments(IAlarmEntry alm, EventCategory state)
            {
                Alarm = alm;
                Category = state;
            }
        
            public IAlarmEntry Alarm { get; private set; }
            public EventCategory Category { get; private set; }
        }
        
        /// <summary>
        /// Returned by every action. Worker.OnRunWorkerCompleted passes Alarm and Result to the
        /// callback.
        /// </summary>
        private class WorkerResult
        {
            public WorkerResult(IAlarmEntry alm, bool result)
            {
                Alarm = alm;
                Result = result;
            }
            public IAlarmEntry Alarm { get; private set; }
            public bool Result { get; private set; }
        }

        /// <summary>
        /// Wraps one BackgroundWorker running one action at a time. The action, callback and
        /// arguments are kept in fields because RunWorkerAsync carries only the argument object.
        /// </summary>
        private class Worker : IDisposable
        {
            public delegate WorkerResult WorkerAction(WorkerArguments arguments);
            private readonly BackgroundWorker _worker;
            private bool _disposed;
            private WorkerAction _currentWork;
            private EventToNavEngineCallBack _currentCallBack;
            private WorkerArguments _currentArgs;

            public Worker()
            {
                _worker = new BackgroundWorker();
                _worker.DoWork += OnDoWork;
                _worker.RunWorkerCompleted += OnRunWorkerCompleted;
            }

            ~Worker()
            {
                Dispose(false);
            }

            private EventHandler finished;
            /// <summary> 
            /// Fires off when the worker finished
            /// </summary>
            public event EventHandler Finished
            {
                [System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
                add { finished += value; }
                [System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
                remove { finished -= value; }
            }

            public bool IsBusy
            {
                get { return _worker.IsBusy; }
            }

            /// <summary>
            /// RunWorkerAsync throws InvalidOperationException if the worker is still busy, so
            /// callers check IsBusy first, as WorkerManager does.
            /// </summary>
            public void Process(WorkerAction work, WorkerArguments args, EventToNavEngineCallBack callback)
            {
                _currentWork = work;
                _currentCallBack = callback;
                _currentArgs = args;
                _worker.RunWorkerAsync(args);
            }

            /// <summary>
            /// Runs on a thread pool thread. An exception thrown by the action is captured by
            /// BackgroundWorker into the completion event's Error.
            /// </summary>
            private void OnDoWork(object sender, DoWorkEventArgs e)
            {

                if (_currentWork != null)
                {
                    WorkerArguments args = e.Argument as WorkerArguments;
                    e.Result = _currentWork(args);
                }
            }

            private void OnFinished(EventArgs e)
            {
                if (finished != null)
                    finished(this, e);
            }

            private void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
            {
                if (_currentCallBack != null)
                {
                    // Result is read only when Error is null, because BackgroundWorker throws on
                    // reading Result after an error. A failed action is reported as (alarm,
                    // false).
                    WorkerResult result = e.Error == null ? e.Result as WorkerResult : new WorkerResult(_currentArgs.Alarm, false);
                    _currentCallBack(result.Alarm, result.Result);
                }

                // Finished is raised after the callback, and IsBusy already reports false by then.
                // Work registered from inside a callback therefore starts at once, ahead of items
                // already queued.
                OnFinished(e);
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            private void Dispose(bool disposing)
            {
                if (!_disposed)
                {
                    if (disposing)
                    {
                        _worker.Dispose();
                    }
                    _disposed = true;
                }
            }
        }
        
        /// <summary>
        /// Process-wide singleton that serializes all NavEngine work through one Worker. While it
        /// is busy, requests wait in a FIFO queue of at most MAX_QUEUE_LENGTH items.
        /// </summary>
        private class WorkerManager : IDisposable
        {
            private class QueueWorkerItem
            {
                public QueueWorkerItem(Worker.WorkerAction action, WorkerArguments args, EventToNavEngineCallBack callback)
                {
                    Action = action;
                    Arguments = args;
                    Callback = callback;
                }

                public Worker.WorkerAction Action { get; private set; }
                public WorkerArguments Arguments { get; private set; }
                public EventToNavEngineCallBack Callback { get; private set; }
            }

            private const int MAX_QUEUE_LENGTH = 100;
            /// <summary>
            /// Created on first access to Instance.
            /// </summary>
            private static WorkerManager _instance;
            private readonly Worker _worker;
            private readonly Queue<QueueWorkerItem> _queue;
            private bool _disposed;

            /// <summary>
            /// Protected, so instances come only from Instance.
            /// </summary>
            protected WorkerManager()
            {
                _worker = new Worker();
                _worker.Finished += OnWorkerFinished;
                _queue = new Queue<QueueWorkerItem>();
            }

            ~WorkerManager()
            {
                Dispose(false);
            }

            public static WorkerManager Instance
            {
                get
                {
                    if (_instance == null)
                    {
                        _instance = new WorkerManager();
                    }
                    return _instance;
                }
            }

            public void RegisterForProcessing(Worker.WorkerAction action, IAlarmEntry alm, EventCategory state, EventToNavEngineCallBack callback)
            {
                WorkerArguments args = new WorkerArguments(alm, state);

                // A busy worker queues the item. With 100 already waiting, the 101st is discarded
                // and its callback is never called.
                if (_worker.IsBusy)
                {
                    if (_queue.Count < MAX_QUEUE_LENGTH)
                    {
                        _queue.Enqueue(new QueueWorkerItem(action, args, callback));
                    }
                }
                else
                {
                    RunWorker(action, args, callback);
                }
            }

            private void RunWorker(Worker.WorkerAction action, WorkerArguments args, EventToNavEngineCallBack callback)
            {
                // If the worker has become busy again, RunWorker does nothing with the item.
                if (!_worker.IsBusy)
                {
                    _worker.Process(action, args, callback);
                }
            }

            /// <summary>
            /// Each completion starts at most one queued item, so queued work runs strictly in
            /// order.
            /// </summary>
            private void OnWorkerFinished(object sender, EventArgs e)
            {
                if (_queue.Count > 0)
                {
                    QueueWorkerItem queueWorkerItem = _queue.Dequeue();

                    RunWorker(queueWorkerItem.Action, queueWorkerItem.Arguments, queueWorkerItem.Callback);
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// The managed part disposes the Worker and its BackgroundWorker. The queue is left as
            /// it is.
            /// </summary>
            private void Dispose(bool disposing)
            {
                if (!_disposed)
                {
                    if (disposing)
                    {
                        _worker.Dispose();
                    }
                    _disposed = true;
                }
            }
        }
        #endregion Classes

    }
}
