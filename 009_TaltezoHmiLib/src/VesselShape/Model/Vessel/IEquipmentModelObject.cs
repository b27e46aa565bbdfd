using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.Model.Vessel {
	/// <summary>
	/// A piece of equipment on the vessel that is assigned a type and a direction. Currently
	/// has no clear use, but is generally used to display the various equipment types on.
	/// </summary>
	public interface IEquipmentModelObject : IConfigurationModelObject {
		/// <summary>
		/// Direction is one float; IEquipmentSensorModelObject adds full Euler mounting angles.
		/// </summary>
		float Direction { get; set; }
		EquipmentType EquipmentType { get; }
		bool IsDisabled { get; }
		string Description { get; }
	}
}
