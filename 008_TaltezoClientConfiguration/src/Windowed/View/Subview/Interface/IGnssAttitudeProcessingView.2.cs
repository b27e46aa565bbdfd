using System;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.ClientConfiguration.Common;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface {
    /// <summary>
    /// GNSS attitude view
    /// </summary>
    public interface IGnssAttitudeProcessingView : ISubView, IDisposable {
        #region Events

        /// <summary>
        /// Event triggered when the max pitch/roll values has changed
        /// </summary>
        event EventHandler<ValidationEventArgs<double>> MaxRollPitchAngleValidationRequest;

        /// <summary>
        /// Event triggered when the average pitch/roll values has changed
        /// </summary>
        event EventHandler<ValidationEventArgs<double>> AverageRollPitchAngleValidationRequest;
        #endregion
        #region Methods

        /// <summary>
        /// Gets the max pitch/roll angles in the left/right sensor.
        /// </summary>
        DirtyValue<double> MaxPitchRollAngles { get; }

        /// <summary>
        /// Gets the average pitch/roll angles in the left/right sensor.
        /// </summary>
        DirtyValue<double> AveragePitchRollAngles { get; }

        #endregion
    }
}
