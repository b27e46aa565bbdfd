/*
 * Maximum and average pitch and roll angle settings. Loading takes the external containers as
 * well, while saving takes only the main container.
 */
using Taltezo.HmiLib.VesselShape.Model;
using System.Collections.Generic;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public interface IGnssAttitudeProcessingModel
    {
        double MaxPitchRollAngles { get; set; }

        double AveragePitchRollAngles { get; set; }

        bool LoadData(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals);

        bool SaveData(IStorageContainer storageContainer);
    }
}
