/*
 * Describes the sensor priority subview: AddRows receives the whole priority list wrapped in one
 * DirtyValue holder, and SensorPriorityDataChanged tells the caller about edits.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface {
	public interface ISensorPriorityView : ISubView, IDisposable {
		event EventHandler<SensorPriorityDataChangedArgs> SensorPriorityDataChanged;

		void AddRows(DirtyValue<List<SensorPriorityProperty>> lines);
	}
}
