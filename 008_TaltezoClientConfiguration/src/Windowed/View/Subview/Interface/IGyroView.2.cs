using System;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface {
    /// <summary>
    /// Gyro view
    /// </summary>
    public interface IGyroView : ISubView, IDisposable {
        #region Methods

        /// <summary>
        /// Gets or Sets the selected magnetic variation
        /// </summary>
        double MagneticVariation { get; set; }

        /// <summary>
        /// Gets or Sets the magnetic direction
        /// </summary>
        MagneticVariationDirection MagneticDirection { get; set; }


        #endregion
    }
}
