using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.ClientConfiguration.Common;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface {
    /// <summary>
    /// Heave view
    /// </summary>
    public interface IHeaveConfigView : ISubView, IDisposable {
        #region Events

        /// <summary>
        /// Event triggered when the HEAVE option was changed.
        /// </summary>
        event EventHandler HeaveOptionChanged;

        /// <summary>
        /// Raised when the user requests filter properties validation
        /// </summary>
        event EventHandler<FilterValidationEventArgs> FilterValidationRequest;
        #endregion
        #region Methods
        /// <summary>
        /// Sets whether or not to show the warning)
        /// </summary>
        bool ShowWarning { get; set; }


        /// <summary>
        /// Gets the select heave and heave damping
        /// </summary>
        DirtyValue<double> HeavePeriod { get; }

        /// <summary>
        /// Gets the select HEAVE and Damping
        /// </summary>
        DirtyValue<double> HeaveDamping { get; }

        /// <summary>
        /// Gets the selected HEAVE filter
        /// </summary>
        DirtyValue<int> HeaveFilter { get; }

        /// <summary>
        /// Gets or sets the enabled state of the HEAVE filter combo
        /// </summary>
        bool HeaveFilterEnabled { get; set; }

        /// <summary>
        /// Gets the selected filter mode
        /// </summary>
        DirtyValue<bool> FilterMode { get; }

        /// <summary>
        /// Automatic HEAVE mode
        /// </summary>
        bool AutomaticHeaveSelected { set; }

        /// <summary>
        /// Sets the filter data source
        /// </summary>
        Dictionary<int, string> FilterDataSource { set; }

        /// <summary>
        /// Overrides the period and damping in the filter
        /// </summary>
        void OverridePeriodAndDamping(double period, double damping);
        #endregion
    }
}
