using System;

namespace Taltezo.HmiLib.VesselShape.View.MonitoringPoint {
	/// <summary>
	/// Reflects the equivalent "model" interface, see IMonitoringPointAttachmentModelObject.cs.
	/// </summary>
	public interface IMonitoringPointAttachmentViewObject {
		event EventHandler AttachmentChanged;
		/// <summary>
		/// Mirrors the model attachment but without Copy, Load or Save.
		/// </summary>
		IMonitoringPointViewObject Owner { get; }
		void Clear();
	}
}
