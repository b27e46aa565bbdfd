/*
 * Bit flags for an event's state: bit 0 is Active, bit 1 is Acknowledged, and ActiveAck is 3.
 */
using System;

namespace Taltezo.Services.AppFramework.Events
{
  [Flags]
  public enum EventState
  {
    InactiveUnack   = 0x00,
    Active          = 0x01,
    Acknowledged    = 0x02,
    ActiveAck = Active | Acknowledged,
    /// <summary>
    /// Has the same value as Acknowledged (0x02).
    /// </summary>
    Cleared = 0x02
  }
}
