namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface {
    using Services.Utils;
    using HmiLib.VesselShape.Model;

    /// <summary>
    /// Interface for the IALA model
    /// </summary>
    public interface IIalaModel {
        #region Public interface
        /// <summary>
        /// Gets or sets the search mode
        /// </summary>
        IalaSearchMode SearchMode { get; set; }

        /// <summary>
        /// Gets or sets the frequency
        /// </summary>
        /// <remarks>Frequencies should be allowed in steps of 0.5 towards the upper end of the
        /// frequency range.
        /// E.g:
        /// ..., 318.4, 318.9, 319.5, 320.0, ... , 325.4, 325.9, 326.5, 327.0, ...</remarks>
        double Frequency { get; set; }

        /// <summary>
        /// Gets or sets the bit rate
        /// </summary>
        MskBitRate BitRate { get; set; }

        #region Methods
        /// <summary>
        /// Loads the settings form the provided storage container
        /// </summary>
        /// <param name="container">the storage container from which to load settings</param>
        /// <returns>true if loading succeeded</returns>
        bool Load(IStorageContainer container);

        /// <summary>
        /// Saves the settings to the provided storage container
        /// </summary>
        /// <param name="container">the storage container to which to save the settings</param>
        /// <returns>true if saving succeeded</returns>
        bool Save(IStorageContainer container);

        /// <summary>
        /// Returns the a value indicating whether or not the IALA is supported for the specified product.
        /// </summary>
        /// <param name="product">the product version to check</param>
        /// <returns>true if the IALA is supported for the specified product version</returns>
        bool SupportsIala(TaltezoProduct product);
        #endregion
        #endregion
    }
    #region Enumerations
    /// <summary>
    /// Search modes for the IALA beacon receiver.
    /// </summary>
    public enum IalaSearchMode {
        Off,
        Auto,
        SemiAuto,
        Manual
    }

    /// <summary>
    /// The explicit values fix each bit rate to a number, so reordering the members would change
    /// what is stored.
    /// </summary>
    public enum MskBitRate {
        Auto = 0,
        Bps50 = 1,
        Bps100 = 2,
        Bps200 = 3
    }
    #endregion
}
