namespace Taltezo.Services.AppFramework
{
  /// <summary>
  /// This enum decribes the different modes of operation of the navigation engines, only one of of the modes will be enabled at any time.
  /// </summary>
  public enum SystemMode
  {
    /// <summary>
    /// Normal operational mode
    /// </summary>
    Operation,
    /// <summary>
    /// Configuration mode, this is mainly used by TalteZo to setup antenna towers uncertainty, sector shadowing etc.
    /// </summary>
    Configuration,
    /// <summary>
    /// Engineering mode, this mode is used for service and maintainance.
    /// </summary>
    /// <remarks>When switching to engineering mode the system will enter navigating mode. When switching to navigating mode from engineering mode, the engine will restart.</remarks>
    /// <seealso cref="SystemMode.Operation"/>
    /// <seealso cref="SystemMode.Configuration"/>
    Engineering,
    /// <summary>
    /// No navigation engine is running (the HMI works without one).
    /// </summary>
    Offline
  }
}
