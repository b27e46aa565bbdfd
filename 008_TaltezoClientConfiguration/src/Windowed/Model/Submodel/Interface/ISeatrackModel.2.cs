using System.Collections.Generic;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface {
    /// <summary>
    /// Seatrack model object. This object holds the settings for the seatrack processing.
    /// </summary>
    public interface ISeatrackModel {
        /// <summary>
        /// Gets or sets the seatrack mappings
        /// </summary>
        ICollection<SeatrackMapping> SeatrackMappings { get;set;}
        /// <summary>
        /// Loads the settings stored in the storage container
        /// </summary>
        /// <param name="container">it the storage container containing the settings</param>
        /// <returns>true if loading was successful, false if not</returns>
        bool Load(IStorageContainer container);
        /// <summary>
        /// Saves the current model in the storage container
        /// </summary>
        /// <param name="container">the storage container where the model is to be saved</param>
        /// <returns>true if saving was successful, false if not.</returns>
        bool Save(IStorageContainer container);
    }
}
