/*
 * Saves the vessel's equipment list, with the vessel model behaviour coming from BaseVesselModel.
 * Each item in EquipmentList is written into its own child container of the given storage
 * container, and the save stops at the first item that fails.
 */
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.WPF.ApplicationLogic;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.Vessel;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
	public class VesselEquipmentModel : BaseVesselModel, IVesselEquipmentModel
	{
		public VesselEquipmentModel(TaltezoProduct p)
			: base(p)
		{
		}

		public bool SaveEquipment(IStorageContainer container, IReferencePointTranslator translator, TaltezoProduct product)
		{
			if (container != null)
			{
				foreach (var equipment in EquipmentList)
				{
					// The child container name is built from the item's id, so an item with Id 3
					// is looked up as "Equipment3".
					var containerName = string.Format("Equipment{0}", equipment.Id);
					var equipmentContainer = container.GetChildContainer(containerName, false);
					// An item with no matching child container is skipped without failing the
					// save. A null top-level container, or any item whose Save fails, makes the
					// method return false, and later items are then not written.
					if (equipmentContainer != null)
					{
						BaseVesselModel.UndeleteStorageContainer(equipmentContainer);
						if (!equipment.Save(equipmentContainer, translator))
							return false;
					}
				}
			}
			else
				return false;
			return true;
		}
	}
}
