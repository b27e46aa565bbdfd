/*
 * GNSS processing settings (height-aiding mode and height, elevation mask, integrity accuracy
 * limit and iono activity level), loaded and saved through one container.
 */
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.HmiLib.VesselShape.Model;
using System.Collections.Generic;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public interface IGnssProcessingModel
    {
        /// <summary>
        /// DataEntity resolves to Submodel.DataEntity, the nearest enclosing namespace with that
        /// name, so HeightAidingModeDataSet keys share AidModeSetting's type.
        /// </summary>
        DataEntity.HeightAidingType AidModeSetting { get; set; }

        double AidedHeight { get; set; }
        double ElevationMaskAngle { get; set; }
        double IntegrityAccLimit { get; set; }

        IonoActivityLevel IonoActivityLevel { get; set; }
        IDictionary<DataEntity.HeightAidingType, string> HeightAidingModeDataSet { get; }

        bool LoadData(IStorageContainer storageContainer);
        bool SaveData(IStorageContainer storageContainer);
    }
}
