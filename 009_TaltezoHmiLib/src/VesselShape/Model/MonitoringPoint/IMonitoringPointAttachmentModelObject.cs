using System;

namespace Taltezo.HmiLib.VesselShape.Model.MonitoringPoint {
	/// <summary>
	/// Attachments are extended display data for monitoring point, that is data that
	/// currently requires special handling to display to the operator. The most
	/// obvious usage is the sliding statistics window for motion-related sensors.
	/// </summary>
	public interface IMonitoringPointAttachmentModelObject {
		event EventHandler AttachmentChanged;
		IMonitoringPointModelObject Owner { get; }
		void Clear();
		void Copy(IMonitoringPointAttachmentModelObject attachment);
		/// <summary>
		/// Load needs to know whether statistics are supported; Save takes no such flag.
		/// </summary>
		bool Load(IStorageContainer container, bool supportsStatistics);
		bool Save(IStorageContainer container);
	}
}
