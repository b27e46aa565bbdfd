using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.ClientConfiguration.Common;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface {
    /// <summary>
    /// GNSS processing view
    /// </summary>
    public interface IGnssProcessingView : ISubView, IDisposable {
        #region Events

        /// <summary>
        /// Event triggered when RequestHeightAidingMode
        /// </summary>
        event EventHandler<HeightAidingModeEventArgs> RequestHeightAidingModeTranslation;

        /// <summary>
        /// Raised when the user requests the readonly aid mode to be shown
        /// </summary>
        event EventHandler<ReadOnlyHeightAidingModeEventArgs> ReadOnlyHeightAidingMode;

        /// <summary>
        /// Raise when readonly aid mode is clicked
        /// </summary>
        event EventHandler ReadOnlyAidModeClick;

        /// <summary>
        /// Validation event for the accuracy limit
        /// </summary>
        event EventHandler<ValidationEventArgs<double>> AccuracyLimitValidationRequest;
        #endregion
        #region Methods
        /// <summary>
        /// Gets the height aiding Mode Data
        /// </summary>
        IDictionary<HeightAidingType, string> HeightAidingModeDataSet { set; }
        /// <summary>
        /// Gets the selected height aiding mode
        /// </summary>
        DirtyValue<HeightAidingType> HeightAidingMode { get; }

        /// <summary>
        /// Gets the aided height
        /// </summary>
        double AidedHeight { set; }

        /// <summary>
        /// Gets the elevation mask angle
        /// </summary>
        DirtyValue<double> ElevationMaskAngle { get; }

        /// <summary>
        /// Gets the integrity accuracy limit
        /// </summary>
        DirtyValue<double> IntegrityAccLimit { get; }

        /// <summary>
        /// Gets the ionosperic activity level
        /// </summary>
        DirtyValue<IonoActivityLevel> IonoActivityLevel { get; }

        /// <summary>
        /// Gets the RTK search mode
        /// </summary>
        DirtyValue<RtkSearchMode> RtkSearchMode { get; }

        /// <summary>
        /// Gets or sets a value indicating whether or not to show the rtk view
        /// </summary>
        bool ShowRtkView { get; set; }

        #endregion

    }
}
