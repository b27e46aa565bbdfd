/*
 * GNSS processing settings: the height aiding mode and aided height, elevation mask, integrity
 * accuracy limit, ionospheric activity level and RTK search mode, plus a map from each height
 * aiding mode to text. Load and save each take a bool, loadRtk or saveRtk, alongside the main and
 * external containers.
 */
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.HmiLib.VesselShape.Model;
using System.Collections.Generic;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public interface IGnssProcessingModel
    {
        Model.Submodel.DataEntity.HeightAidingType AidModeSetting { get; set; }

        double AidedHeight { get; set; }

        double ElevationMaskAngle { get; set; }

        double IntegrityAccLimit { get; set; }

        IonoActivityLevel IonoActivityLevel { get; set; }

        RtkSearchMode RtkSearchMode { get; set; }

        IDictionary<Model.Submodel.DataEntity.HeightAidingType, string> HeightAidingModeDataSet { get; }

        bool LoadData(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, bool loadRtk);

        bool SaveData(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, bool saveRtk);
    }
}
