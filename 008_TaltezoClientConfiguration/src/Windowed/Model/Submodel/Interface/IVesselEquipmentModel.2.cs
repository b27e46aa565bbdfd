using Taltezo.ClientConfiguration.VesselConfiguration.Model;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface {
    /// <summary>
    /// Interface for the vessel equipment model (but is actually for the available equipment)
    /// </summary>
    public interface IVesselEquipmentModel : IBaseVesselModel, IVesselEditorModel {
         /// <summary>
         /// Writes the equipment geometry to the container, using the translator to map positions
         /// for the given product.
         /// </summary>
         bool SaveEquipment(IStorageContainer container, IReferencePointTranslator translator, TaltezoProduct product);
    }
}
