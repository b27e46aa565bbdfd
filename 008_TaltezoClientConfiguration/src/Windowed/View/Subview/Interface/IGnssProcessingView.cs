/*
 * Describes the GNSS processing subview. The height-aiding modes come in through a write-only
 * dictionary, and the chosen mode is read back from a DirtyValue holder. Separate events let the
 * view ask for mode text and report clicks on read-only controls.
 */
using System;
using System.Collections.Generic;

using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;

using Taltezo.HmiLib.Models.DataEntities;

using Taltezo.ClientConfiguration.Common;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface {
	public interface IGnssProcessingView : ISubView, IDisposable {
		event EventHandler<HeightAidingModeEventArgs> RequestHeightAidingModeTranslation;
		event EventHandler<ReadOnlyHeightAidingModeEventArgs> ReadOnlyHeightAidingMode;
		event EventHandler ReadOnlyAidModeClick;
		event EventHandler<ValidationEventArgs<Double>> AccuracyLimitValidationRequest;

		IDictionary<HeightAidingType, String> HeightAidingModeDataSet { set; }
		DirtyValue<HeightAidingType> HeightAidingMode { get; }

		/// <summary>
		/// Write-only, so the caller cannot read the aided height back from the view.
		/// </summary>
		Double AidedHeight { set; }

		DirtyValue<Double> ElevationMaskAngle { get; }
		DirtyValue<Double> IntegrityAccLimit { get; }

		DirtyValue<IonoActivityLevel> IonoActivityLevel { get; }

		/// <summary>
		/// Receives the mode the caller treats as valid; what the view releases for that mode is up
		/// to the implementation.
		/// </summary>
		void ReleaseAdvancedSettings(HeightAidingType validMode);
	}
}
