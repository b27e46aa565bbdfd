/*
 * Contract for vessel equipment editing. On top of the base vessel and editor models it adds one
 * save method that takes a container, a reference point translator and the product.
 */
using Taltezo.ClientConfiguration.VesselConfiguration.Model;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public interface IVesselEquipmentModel : IBaseVesselModel, IVesselEditorModel
    {
        bool SaveEquipment(IStorageContainer container, 
                           IReferencePointTranslator translator, TaltezoProduct product);
    }
}
