/*
 * Disposable sub-view contract for a wind observation period picked from named TimeSpan options,
 * plus two pressure offsets.
 */
using System;
using System.Collections.Generic;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface
{
	public interface IMeteorologyView: ISubView, IDisposable
   	{
        /// <summary>
        /// Keys are display labels and values are the periods they stand for.
        /// </summary>
        IDictionary<String, TimeSpan> WindObservationPeriodSet { set; }
        TimeSpan WindObservationPeriod { get; set; }
        double PressureHelideckOffset { get; set; }
        double PressureMSLToHelideck { get; set; }
	}
}
