/*
 * Configuration view object for a monitoring point. It adds a type, a settable sensor view, an
 * attachment set through AddAttachment, and a settable magnification.
 */
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.View.MonitoringPoint {
	public interface IMonitoringPointViewObject : IConfigurationViewObject {
		MonitoringPointType MonitoringPointType { get; }
		ISensorViewObject Sensor { get; set; }
		IMonitoringPointAttachmentViewObject Attachment { get; }
		float Magnification { get; set; }
		void Clear();
		void Update(IMonitoringPointViewObject source);
		void AddAttachment(IMonitoringPointAttachmentViewObject attachment);
	}
}
