/*
 * Bit flags that say what changed in an event; they can be OR-ed together, NoChange is 0, and
 * Failed is bit 0x8000.
 */
using System;

namespace Taltezo.Services.AppFramework.Events
{
  [Flags]
  public enum EventStateChange
  {
    NoChange      = 0x000,
    Activation    = 0x001,
    Count         = 0x002,
    Acknowledge   = 0x004,
    Time          = 0x008,
    New = 0x100,
    AllIsOk = 0x1000,
    Failed = 0x8000
  }
}
