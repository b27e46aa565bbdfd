/*
 * Contract for logging alarm events, missed events, per-unit changes between alarm and normal
 * state, and timeout status across station units.
 */
using System.Collections.Generic;
using Taltezo.Services.AppFramework.Events;
using Taltezo.HmiLib.DataModel.Alarms;

namespace Taltezo.HmiLib.DataModel.Alarms.Logging
{
    /// <summary>
    /// This interface defines the behavior using the alarm logger component
    /// </summary>
    public interface IAlarmLogger
    {       
        /// <summary>
        /// Takes the same parameter list as LoggMissedEvent, so a caller can hand one event's
        /// details to either method.
        /// </summary>
        void LoggEvent(int senderID, int eventMessageID, EventSeverity severity, AlarmType alarmType, string eventType, string eventMessage, string eventUIMessage, string AlarmSenderIP, string AlarmSenderUnitID, bool ignore);

        void LoggMissedEvent(int senderID, int eventMessageID, EventSeverity severity, AlarmType alarmType, string eventType, string eventMessage, string eventUIMessage, string AlarmSenderIP, string AlarmSenderUnitID, bool ignore);

        /// <summary>
        /// Takes, for one sender and unit, the alarm types now in alarm and those now normal, and
        /// returns a list of AlarmType.
        /// </summary>
        List<AlarmType>  LoggEventStatusUpdate(int senderID, string AlarmSenderUnitID, List<AlarmType> inAlarmState,  List<AlarmType> inNormalState);

        void LoggTimeOutStatusUpdate(List<IAlarmEntry> okStationUnitList);  
    }
}
