/*
 * Carries the alarm filter a user chose: the stations, the severities, a period and whether
 * acknowledged events are shown.
 */
using System;
using System.Collections.Generic;

namespace Taltezo.Services.AppFramework.Events
{
    public class AlarmFilterChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Both lists start empty so handlers can enumerate them at once, though their setters
        /// still allow null.
        /// </summary>
        public AlarmFilterChangedEventArgs()
        {
            SelectedStations = new List<IComparable>();
            Severities = new List<EventSeverity>();
        }
        public List<IComparable> SelectedStations { get; set; }
        public List<EventSeverity> Severities { get; set; }
        public int Periode;
        public bool ShowAcknowledgedEvents;
    }
}
