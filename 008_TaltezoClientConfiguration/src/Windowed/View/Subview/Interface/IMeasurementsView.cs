/*
 * Describes the measurements subview. InitializeItems hands over sensors, locations and existing
 * observations. The view raises events for added and deleted observation variables and exposes the
 * current set through Measurements. SensorRules is write-only, while MaxMeasurements is
 * read-write.
 */
using System;
using System.Collections.Generic;


using Taltezo.ClientConfiguration.Common;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface {
	using VMS = Taltezo.ClientConfiguration.Windowed.Model.DataEntity.VMS;
	public interface IMeasurementsView : ISubView, IDisposable {
		event EventHandler<VMS.ObservationVariableEventArgs> NewObservationVariable;
		event EventHandler<VMS.ObservationVariableEventArgs> DeletedObservationVariable;

		IEnumerable<VMS.IObservationVariableModelObject> Measurements { get; }
		DirtyValue<Int32> StatisticsWindow { get; }
		VMS.ISensorRules SensorRules { set; }
		int MaxMeasurements { get; set; }

		void InitializeItems(IEnumerable<VMS.SensorModelObject> sensors, IEnumerable<VMS.LocationModelObject> locations, 
			IEnumerable<VMS.IObservationVariableModelObject> observations);
	}
}
