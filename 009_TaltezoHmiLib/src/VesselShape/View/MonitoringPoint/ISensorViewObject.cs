/*
 * Read-only view of a sensor, giving its sensor type, IMU type and data set name.
 */
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.Services.Sensors;

namespace Taltezo.HmiLib.VesselShape.View.MonitoringPoint {
	public interface ISensorViewObject : IConfigurationViewObject {
		SensorType SensorType { get; }
		IMUType MruType { get; }
		string DataSet { get; }
	}
}
