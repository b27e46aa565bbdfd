namespace Taltezo.Apps.MRC.MRCLibrary.Configuration
{
    /// <summary>
    /// Holds definition of all configuration file Paths
    /// </summary>
    public static class ConfigPath
    {
        /// <summary>
        /// The value is a name with no folder or extension, so whatever resolves it decides where
        /// the file lives.
        /// </summary>
        public static string CustomConfig
        {
            get
            {
                return "CustomSettings";
            }
        }
    }
}
