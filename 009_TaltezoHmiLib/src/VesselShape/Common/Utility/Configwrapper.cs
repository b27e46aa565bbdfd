namespace Taltezo.HmiLib.VesselShape.Common.Utility
{
    using Taltezo.Services.Configuration.Configlib;
    using Taltezo.Services.Utils;


    /// <summary>
    /// A singleton configuration wrapper
    /// </summary>
    public class ConfigWrapper
    { 
        private static Config _instance = null;

        /// <summary>
        /// Gets the shared configuration instance
        /// </summary>
        public static Config Instance
        {
            get
            {
                // Created on first access as a headless Config and shared by every caller
                // afterwards.
                if (_instance == null)
                {
                    _instance = new Config(Config.ConfigMode.Headless, new Picd());
                }

                return _instance;
            }
        }
    }
}
