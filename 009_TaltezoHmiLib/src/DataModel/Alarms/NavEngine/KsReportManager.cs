/*
 * Collects report sentences from an NMEA data client into a bounded history and announces each one
 * as a debug entry. Setting ReportSource moves the DataArrived subscription from the old client to
 * the new one, disconnecting the old client if it is still connected. Each arrival is converted to
 * text, parsed into a KsReportEntry, added to the list and raised through DebugEntryRecieved, all
 * under a lock on the list, which ClearEntries and the interface copy of the entries take as well.
 */
using System;
using System.Collections.Generic;
using Taltezo.Services.Nmea;
using Taltezo.HmiLib.DataModel.Alarms.NavEngine;
using Taltezo.Services.AppFramework.Events;
using Taltezo.Services.i18n;

namespace Taltezo.HmiLib.DataModel.Alarms.NavEngine
{
    public class KsReportManager : IServerDebugManager, IDisposable
    {
        private const int MAX_ENTRIES = 200; 

        private NmeaDataClient _reportSource;
        private readonly List<KsReportEntry> _reportEntries;
        /// <summary>
        /// A single delegate instance is kept so that exactly this handler can be removed from a
        /// source when ReportSource changes.
        /// </summary>
        private readonly DataArrivedEventHandler _dataEventHandler;

        private bool disposed = false;
        
        public KsReportManager()
        {
            _reportEntries = new List<KsReportEntry>();
            _dataEventHandler = new DataArrivedEventHandler(OnDataArrived);
        }

        public NmeaDataClient ReportSource
        {
            get
            {
                return _reportSource;
            }
            set
            {
                if (_reportSource != null)
                {
                    _reportSource.DataArrived -= _dataEventHandler;
                    if (_reportSource.Status == DataClientStatus.Connected)
                        _reportSource.Disconnect(); 
                }               
                _reportSource = value;
                if (_reportSource != null)
                    _reportSource.DataArrived += _dataEventHandler;
            }
        }

        private void OnDataArrived(object sender, DataArrivedEventArgs args)
        {
            string nmea = ENFormat.ByteArrayToString(args.Data);
            KsReportEntry entry;
            lock (_reportEntries)
            {
                entry = KsReportEntry.Parse(nmea);
                _reportEntries.Add( entry );
                // Caps the history at MAX_ENTRIES: adding the 201st entry removes the oldest at
                // index 0, leaving 200.
                if (_reportEntries.Count > MAX_ENTRIES)
                    _reportEntries.RemoveAt(0);
                // Subscribers run while the lock on the list is held.
                OnDebugEntryRecieved(new ServerDebugEntryEventArgs(entry));
            }
        }
        

        public ICollection<KsReportEntry> ReportEntries
        {
            get
            {
                // Returns the live list itself without taking the lock, unlike the interface
                // version below, which copies it under the lock.
                return _reportEntries;
            }
        }

        public void ClearEntries()
        {
            lock (_reportEntries)
            {
                _reportEntries.Clear();
            }
        }

        #region IServerDebugManager Members

        public event EventHandler<ServerDebugEntryEventArgs> DebugEntryRecieved;

        ICollection<IServerDebugEntry> Taltezo.Services.AppFramework.Events.IServerDebugManager.ReportEntries
        {
            get
            {
                lock (_reportEntries)
                {
                    List<IServerDebugEntry> entries = new List<IServerDebugEntry>( _reportEntries.Count );
                    foreach (IServerDebugEntry entry in _reportEntries)
                        entries.Add(entry);
                    return entries;
                }
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // Only a managed dispose disconnects and disposes the current source; later
                    // calls do nothing because disposed is set.
                    if (_reportSource != null)
                    {
                        _reportSource.Disconnect();
                        _reportSource.Dispose();
                    }
                }
            }
            disposed = true;
        }

        #endregion

        protected virtual void OnDebugEntryRecieved(ServerDebugEntryEventArgs e)
        {
            if (DebugEntryRecieved != null)
                DebugEntryRecieved(this, e);
        }

    }
}
