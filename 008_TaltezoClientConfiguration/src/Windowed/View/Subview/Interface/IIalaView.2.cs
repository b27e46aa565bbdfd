/*
 * Disposable sub-view contract pairing a search-mode choice with a frequency and an MSK bit rate,
 * whose inputs can be hidden separately.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface
{
	public interface IIalaView : ISubView, IDisposable
   	{
		/// <summary>
		/// Lets a subscriber validate frequency input through FrequencyValidationEventArgs.
		/// </summary>
		event EventHandler<FrequencyValidationEventArgs> FrequencyValidating;

        /// <summary>
        /// Write-only map from each search mode to its display text; SearchMode then holds the
        /// chosen key.
        /// </summary>
        IDictionary<IalaSearchMode, string> SearchModeDataSet { set; }
        IalaSearchMode SearchMode { get; set; }

        double Frequency { get; set; }

        IDictionary<MskBitRate, string> BitRateDataSet { set; }
        MskBitRate BitRate { get; set; }

        bool FrequencyVisible { get; set;}
        bool BitRateVisible { get; set; }
	}
}
