/*
 * Contract for RTK search mode and GLONASS option settings. Support is checked per product, and
 * LoadData and SaveData take the product along with the storage container.
 */
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public interface IRtkModel
    {
        RtkSearchMode SearchMode { get; set; }
        RtkGlonassOption GlonassOption { get; set; }
        bool SupportsRtk(TaltezoProduct product);
        bool LoadData(IStorageContainer storageContainer, TaltezoProduct product);
        bool SaveData(IStorageContainer storageContainer, TaltezoProduct product);
    }
}
