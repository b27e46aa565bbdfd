/*
 * Key for an alarm entry: comparable, equatable, and exposing a comparable ID.
 */
using System;

namespace Taltezo.Services.AppFramework.Events
{
  public interface IAlarmEntryKey : IComparable,IEquatable<IAlarmEntryKey>
  {
    IComparable ID { get; }
  }
}
