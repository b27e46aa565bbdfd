namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface {
    using HmiLib.VesselShape.Model;
    using Services.Utils;

    /// <summary>
    /// Submodel interface for Gyro settings
    /// </summary>
    public interface IGyroModel {
        #region Public interface

        /// <summary>
        /// Gets or sets the magnetic variation value
        /// </summary>
        double VariationValue { get; set; }

        /// <summary>
        /// Gets or sets the direction of the magnetic variation
        /// </summary>
        MagneticVariationDirection VariationDirection { get; set; }

        /// <summary>
        /// Gets or sets whether or not to drive the gyro to magnetic north
        /// </summary>
        bool UseMagneticNorth { get; set; }

        /// <summary>
        /// Reads the gyro settings from the storage container for the given product; the returned
        /// flag reports whether loading succeeded.
        /// </summary>
        bool Load(IStorageContainer storageContainer, TaltezoProduct product);
        /// <summary>
        /// Writes the gyro settings to the storage container for the given product; the returned
        /// flag reports whether saving succeeded.
        /// </summary>
        bool Save(IStorageContainer storageContainer, TaltezoProduct product);

        #endregion
    }
    #region Enumerations
    /// <summary>
    /// Direction of the magnetic variation, qualifying the variation value held by the gyro model.
    /// </summary>
    public enum MagneticVariationDirection {
        West,
        East
    }
    #endregion
}
