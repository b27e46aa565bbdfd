/*
 * Alarm IDs for the HMI: NoAlarm is 0 and the others lie between 31000 and 32201.
 */
namespace Taltezo.Services.AppFramework.Events
{
  public enum TaltezoHMIAlarmID
  {
    NoAlarm =			  0,
    ExternalAppFailure =		31000,
    OutsideAlarmCircle =		32000,
    DataPoolTimeout =               32200,
    InvalidStructReceived =         32201
  }
}
