/*
 * Reads and writes four string settings (the login user name and password and two remote
 * directories) by passing a fixed key name to the base class's parameter getter or setter on its
 * AppConfig section. Each getter hands its caller's default straight to the base lookup.
 */
using Taltezo.Services.Configuration;

namespace Taltezo.Apps.Utils.Configuration.Model.Configuration
{
    /// <summary>
    /// The utility's configuration database: the framework settings plus the NavEngine login and
    /// directories, kept in the application's own configuration file.
    /// </summary>
    public class NavEngineConfigDb : ConfigDb, INavEngineConfigDb
    {
        public NavEngineConfigDb(string appName) : base(appName)
        {
        }

        /// <summary>
        /// Each Get/Set pair must use the same key string, because that is how both reach the same
        /// stored entry. Renaming one side alone would split them.
        /// </summary>
        public string GetUsername(string defaultValue) { return GetParamString(AppConfig, "Username", defaultValue); }

        public void SetUsername(string value) { SetParamString(AppConfig, "Username", value); }

        public string GetPassword(string defaultValue) { return GetParamString(AppConfig, "Password", defaultValue); }

        public void SetPassword(string value) { SetParamString(AppConfig, "Password", value); }

        public string GetRemoteFileDirectory(string defaultValue) { return GetParamString(AppConfig, "RemoteFileDirectory", defaultValue); }

        public void SetRemoteFileDirectory(string value) { SetParamString(AppConfig, "RemoteFileDirectory", value); }

        public string GetRemoteMiscDirectory(string defaultValue) { return GetParamString(AppConfig, "RemoteMiscDirectory", defaultValue); }

        public void SetRemoteMiscDirectory(string value) { SetParamString(AppConfig, "RemoteMiscDirectory", value); }
    }
}
