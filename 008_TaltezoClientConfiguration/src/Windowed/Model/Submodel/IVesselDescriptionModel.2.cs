/*
 * Vessel identity fields, with MMSI as an integer and the IMO number as text. The fields are
 * filled from a storage container and saved back, and HasErrors takes the product as input.
 */
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel
{
    public interface IVesselDescriptionModel
    {
        string VesselDescription { get; set; }
        string VesselName { get; set; }
        string VesselOwner { get; set; }
        string CountryOfOrigin { get; set; }
        int MMSI { get; set; }
        string IMONumber { get; set; }

        void InitializeData(IStorageContainer storageContainer);

        bool SaveData(IStorageContainer storageContainer);

        bool HasErrors(TaltezoProduct product);
    }
}
