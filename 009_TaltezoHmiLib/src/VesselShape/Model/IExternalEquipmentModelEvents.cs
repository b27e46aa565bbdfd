using System;
using Taltezo.HmiLib.VesselShape.Model.Vessel;
using Taltezo.HmiLib.VesselShape.View;

namespace Taltezo.HmiLib.VesselShape.Model {
	/// <summary>
	/// Events for when equipment has changed, or been added, or removed from the configuration model.
	/// </summary>
	public interface IExternalEquipmentModelEvents {
		/// <summary>
		/// Vessel definition has changed, as in LOA/Beam/Height
		/// </summary>
		event EventHandler<VesselDefinitionEventArgs> VesselDefinitionChanged;
		/// <summary>
		/// Vessel shape has changed. This is very rare... as it means the shape of the vessel changed, while
		/// the size, and type generally was the same.
		/// </summary>
		event EventHandler<VesselShapeChangedEventArgs> VesselShapeChanged;
		/// <summary>
		/// An event representing a change to any one piece of equipment object in the vessel model
		/// </summary>
		event EventHandler<ConfigurationItemEventArgs<IEquipmentModelObject>> EquipmentChanged;
		/// <summary>
		/// An event representing an equipment object addition to the vessel model
		/// </summary>
		event EventHandler<ConfigurationItemEventArgs<IEquipmentModelObject>> EquipmentAdded;
		/// <summary>
		/// An event representing an equipment object removal from the vessel model
		/// </summary>
		event EventHandler<ItemIdEventArgs> EquipmentDeleted;
	}
}
