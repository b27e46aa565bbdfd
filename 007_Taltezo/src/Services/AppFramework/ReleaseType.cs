namespace Taltezo.Services.AppFramework
{
  /// <summary>
  /// This enum decribes different types of releases 
  /// </summary>
  public enum ReleaseType
  {
    /// <summary>
    /// Alpha release, means that the functionality might not be complete.
    /// </summary>
    Alpha,
    /// <summary>
    /// Beta release, means that the functionality is complete, but there is no maturity testing done.
    /// </summary>
    Beta,
    /// <summary>
    /// Release Candidate means that the functionality is complete and that it is ready to be deployed if no bugs are found and fixed.
    /// </summary>
    ReleaseCandidate,
    /// <summary>
    /// Normal means there has been done maturity testing and that it is ready at any time to be deployed.
    /// </summary>
    Normal
  }
}
