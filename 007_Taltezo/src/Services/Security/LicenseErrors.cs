namespace Taltezo.Services.Security
{
    /// <summary>
    /// All values are negative, so they cannot be mistaken for a non-negative result.
    /// </summary>
    public enum LicenseErrors
    {
        /// <summary>
        /// DLL failed to initialize
        /// </summary>
        INIT_FAILED = -2,
        /// <summary>
        /// License query failed
        /// </summary>
        QUERY_FAILED = -1,
        /// <summary>
        /// The software ID is invalid
        /// </summary>
        INVALID_ID = -3,
    }
}
