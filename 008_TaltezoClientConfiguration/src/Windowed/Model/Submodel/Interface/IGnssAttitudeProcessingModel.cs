/*
 * Attitude-processing angles and GLONASS option, with a per-product support check. LoadData also
 * reads the named externals, while SaveData writes only the main container.
 */
using Taltezo.Services.Utils;
using Taltezo.HmiLib.VesselShape.Model;
using System.Collections.Generic;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public interface IGnssAttitudeProcessingModel
    {
        double MaxPitchRollAngles { get; set; }
        double AveragePitchRollAngles { get; set; }
        RtkGlonassOption GlonassOption {get; set;}

        bool SupportsAttitudeProcessing(TaltezoProduct product);

        bool LoadData(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals);
        bool SaveData(IStorageContainer storageContainer);
    }
}
