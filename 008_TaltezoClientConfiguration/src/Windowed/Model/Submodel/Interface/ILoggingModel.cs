namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface {
    using HmiLib.VesselShape.Model;
    /// <summary>
    /// Submodel for the logging configuration
    /// </summary>
    public interface ILoggingModel {
        #region Public interface
        /// <summary>
        /// Gets or sets a value indicating whether or not the logging is currently enabled.
        /// </summary>
        bool LoggingEnabled { get; set; }

        /// <summary>
        /// Gets or sets the log history hours
        /// </summary>
        int LogHistoryHours { get; set; }

        /// <summary>
        /// Loads the logging settings from the storage container
        /// </summary>
        /// <param name="storageContainer">the storage container to load from</param>
        /// <returns>true if successful</returns>
        bool Load(IStorageContainer storageContainer);

        /// <summary>
        /// Saves the logging settings to the storage container
        /// </summary>
        /// <param name="storageContainer">the storage container to save the settings to</param>
        /// <returns>true if successful</returns>
        bool Save(IStorageContainer storageContainer);
        #endregion
    }
}
