/*
 * Maps alarm entries to comparable keys and back. Mappings can be checked, removed one at a time,
 * or removed all together.
 */
using System;

namespace Taltezo.Services.AppFramework.Events
{
  public interface IEventEntryMapper
  {
    IEventEntryMapper Instance { get; }
    IAlarmEntry AlarmFromKey(IComparable key);
    bool HasMapping(IAlarmEntry alarm);
    IComparable MapAlarm(IAlarmEntry alarm);
    void RemoveAllMappings();
    void RemoveMapping(IAlarmEntry alarm);
  }
}
