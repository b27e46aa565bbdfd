/*
 * Configuration screen object that also exposes its equipment type.
 */
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.View.Vessel.Screen {
	public interface IEquipmentScreenObject : IConfigurationScreenObject {
		EquipmentType EquipmentType { get; }
	}
}
