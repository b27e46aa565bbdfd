/*
 * Describes the heave configuration subview. Period, damping, filter and filter mode are get-only
 * DirtyValue holders, while Boolean flags and the filter table are set directly. Two events notify
 * the caller of option changes and filter validation.
 */
using System;
using System.Collections.Generic;

using Taltezo.HmiLib.Models.DataEntities;

using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface {
	public interface IHeaveConfigView : ISubView, IDisposable {
		event EventHandler HeaveOptionChanged;

		event EventHandler<FilterValidationEventArgs> FilterValidationRequest;

		Boolean ShowWarning { get; set; }
		DirtyValue<Double> HeavePeriod { get; }
		DirtyValue<Double> HeaveDamping { get; }
		DirtyValue<Int32> HeaveFilter { get; }
		Boolean HeaveFilterEnabled { get; set; }
		DirtyValue<Boolean> FilterMode { get; }
		Boolean AutomaticHeaveSelected { set; }
		Dictionary<Int32, String> FilterDataSource { set; }

		/// <summary>
		/// Takes period and damping as plain doubles, even though the view exposes both as
		/// DirtyValue holders.
		/// </summary>
		void OverridePeriodAndDamping(double period, double damping);
	}
}
