using Taltezo.ClientConfiguration.VesselConfiguration.Model;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.Vessel;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
    public class VesselEquipmentModel : BaseVesselModel, IVesselEquipmentModel
    {
        /// <summary>
        /// Constructs a VesselEquipmentModel instance.
        /// </summary>
        public VesselEquipmentModel(TaltezoProduct product)
            : base(product)
        {
        }

        /// <summary>
        /// Save one page of the model to the container.
        /// Will try to save all data, but will quit and return false after the first failed equipment item.
        /// </summary>
        /// <param name="container">Config container</param>
        /// <returns>True if save o.k.</returns>
        public bool SaveEquipment(IStorageContainer container, IReferencePointTranslator translator, TaltezoProduct product)
        {
            if (container == null)
            {
                return false;
            }

            // VMS and HMS products name children with a dot: Id 3 becomes "Equipment.3", otherwise
            // "Equipment3".
            string formatStr = TaltezoProductUtils.IsVMS(product) || TaltezoProductUtils.IsHMS(product) ? "Equipment.{0}" : "Equipment{0}";

            // Only VMS passes true to GetChildContainer and removes deleted items; for other
            // products a deleted item is saved like any other.
            var childDelete = TaltezoProductUtils.IsVMS(product);
            foreach (var item in EquipmentList)
            {
                var search = string.Format(formatStr, item.Id);
                var container2 = container.GetChildContainer(search, childDelete);
                // Items without a matching container are skipped and do not count as failures.
                if (container2 != null)
                {
                    if (TaltezoProductUtils.IsVMS(product) && (item is DeletedEquipmentModelObject))
                    {
                        DeleteStorageContainer(container2);
                    }
                    else
                    {
                        // Undelete the container before saving it
                        UndeleteStorageContainer(container2);

                        // Stops at the first failure; items before it are already written.
                        if (!item.Save(container2, translator))
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }
    }
}
