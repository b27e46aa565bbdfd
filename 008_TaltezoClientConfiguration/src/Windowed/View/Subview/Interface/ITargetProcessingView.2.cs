/*
 * Disposable sub-view contract for a height aiding mode, an aided height, an elevation mask and
 * two timeouts. It has events for translating the mode and for its read-only display.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface
{
	public interface ITargetProcessingView: ISubView, IDisposable
   	{
		event EventHandler<HeightAidingModeEventArgs> RequestHeightAidingModeTranslation;
		event EventHandler<ReadOnlyHeightAidingModeEventArgs> ReadOnlyHeightAidingMode;
		event EventHandler ReadOnlyAidModeClick;

        IDictionary<HeightAidingType, String> HeightAidingModeDataSet { set; }
        HeightAidingType HeightAidingMode { get; set; }
        /// <summary>
        /// Write-only, so the view cannot report edits to this value back.
        /// </summary>
        double AidedHeight { set; }
        double ElevationMask { get; set; }
         double ValidTimeOut { get; set; }
        double DataTimeOut { get; set; }
	}
}
