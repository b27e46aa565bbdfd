/*
 * Describes a subview for IalaSearchMode, frequency and MskBitRate. Each enum choice comes from a
 * write-only label table, and values and visibility flags are read-write. FrequencyValidating lets
 * the caller check a typed frequency.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface
{
	public interface IIalaView : ISubView, IDisposable {
		event EventHandler<FrequencyValidationEventArgs> FrequencyValidating;

		IDictionary<IalaSearchMode, string> SearchModeDataSet { set; }
		IalaSearchMode SearchMode { get; set; }

		double Frequency { get; set; }

		IDictionary<MskBitRate, string> BitRateDataSet { set; }
		MskBitRate BitRate { get; set; }

		bool FrequencyVisible { get; set; }
		bool BitRateVisible { get; set; }
	}
}
