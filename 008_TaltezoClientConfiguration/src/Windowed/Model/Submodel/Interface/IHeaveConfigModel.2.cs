namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface {
    using System.Collections.Generic;
    using HmiLib.VesselShape.Model;
    using Services.Utils;

    /// <summary>
    /// Interface for the heave configuration page from the <see cref="IVesselConfigModel"/>. It basically holds the
    /// heave filter settings from the Vessel Config Model.
    /// </summary>
    public interface IHeaveConfigModel {
        #region Properties
        /// <summary>
        /// Gets whether or not the heave accuracy is sufficient for reliable information
        /// </summary>
        bool IsHeaveWarning { get; }
        /// <summary>
        /// Gets or sets the period associated with heave
        /// </summary>
        double HeavePeriod { get; set; }
        /// <summary>
        /// Gets or sets the damping associated with the heave
        /// </summary>
        double HeaveDamping { get; set; }
        /// <summary>
        /// Gets or sets the filter type of the heave
        /// </summary>
        int HeaveFilter { get; set; }
        /// <summary>
        /// Gets or sets the filter mode 
        /// </summary>
        bool FilterMode { get; set; }

        /// <summary>
        /// Gets the filter data source for heave
        /// </summary>
        Dictionary<int, string> FilterDataSource { get; }
        #endregion
        #region Methods
        /// <summary>
        /// Returns a value indicating whether or not the specified heave filter is automatic
        /// </summary>
        bool IsHeaveFilterAutomatic(int candidate);
        /// <summary>
        /// Loads the filter settings held by the model
        /// </summary>
        /// <param name="storageContainer">the storage container from where the vessel settings will be loaded</param>
        /// <param name="product">the target Taltezo product</param>
        /// <returns>true if successful</returns>
        bool Load(IStorageContainer storageContainer, TaltezoProduct product);
        /// <summary>
        /// Saves the filter settings held by the model
        /// </summary>
        /// <param name="storageContainer">the storage container where the settings will be saved</param>
        /// <param name="product">the target Taltezo product</param>
        bool Save(IStorageContainer storageContainer, TaltezoProduct product);
        #endregion
    }
}
