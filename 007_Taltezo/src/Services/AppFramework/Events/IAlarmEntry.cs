using System;

namespace Taltezo.Services.AppFramework.Events
{
  /// <summary>
  /// Entries are comparable, equatable and cloneable, so sorting and deduplication in the lists
  /// rely on these implementations.
  /// </summary>
  public interface IAlarmEntry : IComparable<IAlarmEntry>, IEquatable<IAlarmEntry>, ICloneable
  {
    event EventHandler<EventChangedArgs> StateChanged;

    bool Acknowledge();
    bool Acknowledge(string acknowledged_by);
    bool Acknowledge(string acknowledged_by, DateTime ack_time);
    /// <summary>
    /// The state time is given by the caller instead of taken from the clock, so replayed data
    /// keeps its original times.
    /// </summary>
    void SetState(bool active, DateTime set_time);

    string AcknowledgedBy { get; }
    /// <summary>
    /// Null means the entry has not been acknowledged.
    /// </summary>
    DateTime? AcknowledgedTime { get; }
    DateTime? TimeTag { get; }
    DateTime? LastChange { get;  }

    bool IsAcknowledged { get; }
    bool IsActive { get; }
    bool IsValid { get; } //If timestamp is 0 or Message is empty, set this to false. Update() will ignore new items which are invalid
    bool AutoAck { get; } //If true, this alarm will acknowledge itself after it clears
    bool Stateless { get; } //If true, this alarm has no state and thus may not report clearing, or being activated.
    
    void RaiseChangeEvent(EventStateChange change);

    /// <summary>
    /// Copies state from the given entry and returns the flags for what changed; the result is
    /// NoChange when nothing differs.
    /// </summary>
    EventStateChange Update(IAlarmEntry alm_to_copy);

    /// <summary>
    /// The key and the ID are separate members; equality may use either.
    /// </summary>
    IAlarmEntryKey Key { get; }
    IComparable ID { get; }
    int ActivationCounter { get; }
    EventSeverity Severity { get; }
    EventState State { get; }
    string Message { get; }
    string AlarmUIMessage { get;}
    /// <summary>
    /// Nullable, so entries without a numeric sender are still allowed.
    /// </summary>
    int? AlarmSenderID { get; }
    string AlarmSenderIP { get; }
    string Source { get; }
  }
}
