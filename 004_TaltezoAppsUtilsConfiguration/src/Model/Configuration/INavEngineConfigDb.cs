namespace Taltezo.Apps.Utils.Configuration.Model.Configuration
{
    /// <summary>
    /// Enables different implementation of client configuration.
    /// For example via logging in to a known nav engine and load  configuration from there
    /// or using FileConfigEngine and load from configuration files
    /// </summary>
    public interface INavEngineConfigDb : Taltezo.Services.Configuration.IConfigDb
    {
        /// <summary>
        /// Get configuration specific username
        /// </summary>
        string GetUsername(string defaultValue);

        /// <summary>
        /// Set configuration specific username
        /// </summary>
        void SetUsername(string value);

        /// <summary>
        /// Get configuration specific password
        /// </summary>
        string GetPassword(string defaultValue);

        /// <summary>
        /// Set configuration specific password
        /// </summary>
        void SetPassword(string value);

        /// <summary>
        /// Get the directory files should be loaded from
        /// The directory should be relative to the nav engine
        /// </summary>
        string GetRemoteFileDirectory(string defaultValue);

        /// <summary>
        /// Set the directory files should be loaded from
        /// The directory should be relative to the nav engine
        /// </summary>
        void SetRemoteFileDirectory( string value );

        /// <summary>
        /// Get the directory type misc files should be loaded from
        /// The directory should be relative to the nav engine
        /// </summary>
        string GetRemoteMiscDirectory(string defaultValue);

        /// <summary>
        /// Set the directory type misc files should be loaded from
        /// The directory should be relative to the nav engine
        /// </summary>
        void SetRemoteMiscDirectory( string value );
    }
}
