/*
 * Declares a target processing submodel with height aiding mode, elevation mask and timeouts, a
 * string for each height aiding type, an error flag, and storage container load and save.
 */
using System.Collections.Generic;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface {
    public interface ITargetProcessingModel {
        HeightAidingType HeightAidingMode { get; set; }
        /// <summary>
        /// Read-only here, so it cannot be set through this contract.
        /// </summary>
        double AidedHeight { get; }
        double ElevationMask { get; set; }
        double ValidTimeOut { get; set; }
        double DataTimeOut { get; set; }
        IDictionary<HeightAidingType, string> HeightAidingModeDataSet { get; }
        bool HasErrors { get; }
        bool Load(IStorageContainer container);
        bool Save(IStorageContainer container);
    }

}
