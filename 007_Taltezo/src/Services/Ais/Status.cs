/*
 * Result codes with explicit values, where only Success and SuccessOverride count as success.
 */
namespace Taltezo.Services.Ais
{
  public enum Status : int
  {
    Success = 0,
    SuccessOverride,
    /// <summary>
    /// The numbering jumps from 1 to 3 here and skips 4 below, so casting 2 or 4 gives no named
    /// member.
    /// </summary>
    NotScheduledOutofMemory = 3,
    NotScheduledSlotConflict = 5,
    NotScheduledMessageTypeNotAllowed = 6,
    NotScheduledProhibitedSlot = 7,
    ConfigurationError = 8,
    NotScheduledChannelDisabled = 9,
    NotScheduledInvalidTsa = 10,
  }
}
