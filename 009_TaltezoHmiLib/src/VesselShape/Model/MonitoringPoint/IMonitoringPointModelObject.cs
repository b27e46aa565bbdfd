using System.Collections.Generic;
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.Model.MonitoringPoint {
	/// <summary>
	/// A monitoring point is an object on a vessel to which a motion-related sensor is attached.
	/// By providing the monitoring point's location, it is possible to calculate the time-dependent displacement
	/// of that location in the vessel frame's NED reference frame.
	/// </summary>
	public interface IMonitoringPointModelObject : IConfigurationModelObject {
		MonitoringPointType MonitoringPointType { get; }
		ISensorModelObject Sensor { get; set; }
		IMonitoringPointAttachmentModelObject Attachment { get; }
		bool IsValid { get; }
		void AddAttachment(IMonitoringPointAttachmentModelObject attachment);
		/// <summary>
		/// Adds sensors keyed by string and the statistics flag to the inherited Load, which has
		/// neither.
		/// </summary>
		bool Load(IStorageContainer container, IReferencePointTranslator translator,
				IDictionary<string, ISensorModelObject> sensorList,
				bool supportsStatistics);
	}
}
