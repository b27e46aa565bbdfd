namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    using HmiLib.VesselShape.Model;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Meteorology model object. Contains the settings for the meteorology settings.
    /// </summary>
    public interface IMeteorologyModel {
        /// <summary>
        /// Gets the wind observation period settings set
        /// </summary>
        IDictionary<string, TimeSpan> WindObservationPeriodSet { get; }
        /// <summary>
        /// Gets or sets the wind observation period in minutes. Accepted values are 10, 15, 20, 30 and 60 (minutes).
        /// </summary>
        TimeSpan WindObservationPeriod { get; set; }
        /// <summary>
        /// Gets or sets the pressure at helideck
        /// </summary>
        double PressureHelideck { get; set; }
        /// <summary>
        /// Gets or sets the pressure offset
        /// </summary>
        double PressureOffset { get; set; }
        /// <summary>
        /// Load meteorology product from storage container.
        /// </summary>
        /// <param name="storageContainer"> the container from where to load.</param>
        /// <returns>returns true if successful</returns>
        bool Load(IStorageContainer storageContainer);
        /// <summary>
        /// Stores the settings to the storage container.
        /// </summary>
        /// <param name="storageContainer">storage container to save to</param>
        /// <returns>true if successful</returns>
        bool Save(IStorageContainer storageContainer);
    }
}
