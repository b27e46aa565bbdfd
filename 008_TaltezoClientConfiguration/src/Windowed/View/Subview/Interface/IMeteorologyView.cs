/*
 * Describes the meteorology subview: a label-to-TimeSpan table supplies the wind period choices,
 * and the chosen period and two pressure values are read-write.
 */
using System;
using System.Collections.Generic;

using Taltezo.ClientConfiguration.Common;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface {
	public interface IMeteorologyView : ISubView, IDisposable {
		IDictionary<String, TimeSpan> WindObservationPeriodSet { set; }
		TimeSpan WindObservationPeriod { get; set; }

		double PressureHelideckOffset { get; set; }
        double PressureMSLToHelideck { get; set; }
	}
}
