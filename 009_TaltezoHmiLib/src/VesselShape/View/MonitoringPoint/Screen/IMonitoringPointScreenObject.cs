/*
 * Screen object for a monitoring point. It adds a type, a sensor screen object, a settable
 * magnification and a MagnificationChanged event. Its Update overload also takes the sensor along
 * with location, size, direction and name.
 */
using System;
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.View.MonitoringPoint.Screen {
	public interface IMonitoringPointScreenObject : IConfigurationScreenObject {
		event EventHandler<MonitoringPointMagnificationChangedEventArgs> MagnificationChanged;
		MonitoringPointType MonitoringPointType { get; }
		ISensorScreenObject Sensor { get; set; }
		float Magnification { get; set; }
		void Update(PointF3D location, SizeF3D size, float direction, string name, ISensorScreenObject sensor);	
	}
}
