/*
 * Equipment model object that adds a settable mounting angle and a read-only IMU type.
 */
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.Services.GeoLib;

namespace Taltezo.HmiLib.VesselShape.Model.Vessel {
	public interface IEquipmentSensorModelObject : IEquipmentModelObject {
		EulerAngles MountingAngle { get; set; }
		IMUType SensorType { get; }

	}
}
