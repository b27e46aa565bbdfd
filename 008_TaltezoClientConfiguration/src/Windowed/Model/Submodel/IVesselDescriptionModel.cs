/*
 * Vessel identity text fields, initialized and saved through the main container plus named
 * external containers. InitializeData returns nothing while SaveData reports a bool, and
 * CheckForErrors checks against a given product and returns an out message.
 */
using Taltezo.Services.Utils;
using Taltezo.HmiLib.VesselShape.Model;
using System.Collections.Generic;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel
{
    public interface IVesselDescriptionModel
    {
        string VesselDescription { get; set; }
        string VesselName { get; set; }
        string VesselOwner { get; set; }
        string CountryOfOrigin { get; set; }
        string MMSI { get; set; }
        string IMONumber { get; set; }
        string MetarLocationCode { get; set; }
        void InitializeData(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals);
        bool SaveData(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals);
        bool CheckForErrors(TaltezoProduct product, out string message);
    }
}
