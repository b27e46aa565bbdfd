/*
 * Carries the alarm entries an acknowledgement covered; the list starts empty, so handlers can add
 * to it without a null check.
 */
namespace Taltezo.Services.AppFramework.Events {
    public class AlarmAcknowledgedEventArgs : System.EventArgs {
        public AlarmAcknowledgedEventArgs() {
            AcknowledgedAlarms = new System.Collections.Generic.List<IAlarmEntry>();
        }
        public System.Collections.Generic.List<IAlarmEntry> AcknowledgedAlarms {
            get;
            set;
        }
    }
}
