/*
 * A view that lists alarm entries alongside their history and raises events when a single alarm or
 * several alarms are acknowledged.
 */
using System;
using System.Collections.Generic;

using Taltezo.Services.AppFramework.Events;

namespace Taltezo.UI.Views
{
    public interface IAlarmView
    {
        IComparer<IAlarmEntry> Comparer { set; }

        void SetEvents(List<IAlarmEntry> events, Dictionary<AlarmHistoryKey, IAlarmEntry> history);

        void Clear();

        event EventHandler<AlarmEntryEventArgs<IAlarmEntry>> SingleAlarmAcknowledged;

        event EventHandler<AlarmAcknowledgedEventArgs> MultipleAlarmsAcknowledged;
    }
}
