/*
 * Configuration view object for equipment. It adds a type, a settable direction, and an Update
 * that takes another instance as its source.
 */
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.View.Vessel {
	public interface IEquipmentViewObject : IConfigurationViewObject {
		EquipmentType EquipmentType { get; }
		float Direction { get; set; }
		void Update(IEquipmentViewObject source);
	}
}
