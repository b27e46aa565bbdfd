using System;
using Taltezo.HmiLib.VesselShape.Model.MonitoringPoint;
using Taltezo.HmiLib.VesselShape.View;

namespace Taltezo.HmiLib.VesselShape.Model {
	/// <summary>
	/// Events for when monitoring point has changed, or been added, or removed from the configuration model.
	/// </summary>
	public interface IExternalMonitoringPointModelEvents {
		/// <summary>
		/// An event representing a change to any one piece of monitoring point object in the vessel model
		/// </summary>
		event EventHandler<ConfigurationItemEventArgs<IMonitoringPointModelObject>> MonitoringPointChanged;
		/// <summary>
		/// An event representing an monitoring point object addition to the vessel model
		/// </summary>
		event EventHandler<ConfigurationItemEventArgs<IMonitoringPointModelObject>> MonitoringPointAdded;
		/// <summary>
		/// An event representing an monitoring point object removal from the vessel model
		/// </summary>
		event EventHandler<ItemIdEventArgs> MonitoringPointDeleted;
	}
}
