/*
 * Describes the target processing subview. It repeats the height-aiding events and mode table of
 * IGnssProcessingView, but holds the mode, elevation mask and two timeouts as plain read-write
 * values instead of DirtyValue holders.
 */
using System;
using System.Collections.Generic;

using M = Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;

using Taltezo.HmiLib.Models.DataEntities;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface {
	public interface ITargetProcessingView : ISubView, IDisposable {
		event EventHandler<EventArgument.HeightAidingModeEventArgs> RequestHeightAidingModeTranslation;
		event EventHandler<EventArgument.ReadOnlyHeightAidingModeEventArgs> ReadOnlyHeightAidingMode;
		event EventHandler ReadOnlyAidModeClick;

		IDictionary<M.HeightAidingType, String> HeightAidingModeDataSet { set; }
		M.HeightAidingType HeightAidingMode { get; set; }

		/// <summary>
		/// Write-only, as in IGnssProcessingView, so it cannot be read back from the view.
		/// </summary>
		Double AidedHeight { set; }
		Double ElevationMask { get; set; }
		Double ValidTimeOut { get; set; }
		Double DataTimeOut { get; set; }
	}
}
