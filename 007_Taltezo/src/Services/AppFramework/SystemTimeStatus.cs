namespace Taltezo.Services.AppFramework
{
  public enum SystemTimeStatus
  {
    /// <summary>
    /// System time status is unknown because no message where received 
    /// </summary>
    Unknown = 0x00,

    /// <summary>
    /// System time source is unsychronised PC time
    /// </summary>
    PC = 0x01,

    /// <summary>
    /// Scheme with last saved time
    /// </summary>
    Saved = 0x02,

    /// <summary>
    /// System time status is one of GLGSV, or GPGSV where received
    /// </summary>
    GNSS = 0x04,

    /// <summary>
    /// Each value is a separate bit, so the values can be tested with masks, while Unknown is the
    /// empty mask.
    /// </summary>
    PPS = 0x08
  }
}
