namespace Taltezo.Services.AppFramework
{
  /// <summary>
  /// This enum is used to inform the started app about how it was started.
  /// </summary>
  public enum SxStartupOption
  {
    /// <summary>
    /// Direct is zero and therefore the default when no option is passed.
    /// </summary>
    Direct,
    FromApplicationLauncher,
  }
}
