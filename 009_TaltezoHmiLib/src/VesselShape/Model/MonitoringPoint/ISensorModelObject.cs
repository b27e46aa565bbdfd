using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.Services.Sensors;

namespace Taltezo.HmiLib.VesselShape.Model.MonitoringPoint {
	/// <summary>
	/// Model for the sensor on monitoring point. This has very limited meaning, used only
	/// when displaying the information for. You might find that a monitoring point without
	/// a sensor is disabled.
	/// </summary>
	public interface ISensorModelObject : IConfigurationModelObject {
		SensorType SensorType { get; }
		IMUType MruType { get; }
		/// <summary>
		/// Settable on the model, while ISensorViewObject.DataSet is get-only.
		/// </summary>
		string DataSet { get; set; }
		bool IsDisabled { get; }
	}
}
