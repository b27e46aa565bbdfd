using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface {
    /// <summary>
    /// Auxiliary view
    /// </summary>
    public interface IAuxiliaryView : ISubView {
        #region Events
        /// <summary>
        /// Raised when the user requests a validation of the age (attitude rate validation) in the
        /// Accuracy group.
        /// </summary>
        event EventHandler<ValidationEventArgs<double>> ValidateAge;
        /// <summary>
        /// Raised when the user requests a validation of the angle (attitude validation) in the 
        /// Accuracy group
        /// </summary>
        event EventHandler<ValidationEventArgs<double>> ValidateAngle;
        /// <summary>
        /// Fired when the user has chosen between the surge and sway selections. This is the main "aux" mode.
        /// </summary>
        event EventHandler SwayOptionChanged;
        /// <summary>
        /// Fired when the user has changed the aux selection.
        /// </summary>
        event EventHandler SurgeOptionChanged;
        /// <summary>
        /// Raised when the user has requested filter properties validation
        /// </summary>
        event EventHandler<FilterValidationEventArgs> FilterValidationRequest;
        #endregion

        #region Methods

        /// <summary>
        /// Gets or sets whether or not to show the surge configuration group
        /// </summary>
        bool ShowSurgeConfig { get; set; }
        
        /// <summary>
        /// Gets or sets whether or not to show the sway configuration group
        /// </summary>
        bool ShowSwayConfig { get; set; }
        /// <summary>
        /// Sets the age in the accuracy group
        /// </summary>
        int Age { get; set; }
        /// <summary>
        /// Sets the angle in the accuracy (attitude accuracy) group.
        /// </summary>
        double Angle { get; set; }
        
        /// <summary>
        /// Sets the surge period configuration
        /// </summary>
        double SwayPeriod { get; set; }
        /// <summary>
        /// Sets the surge damping in the filter configuration.
        /// </summary>
        double SwayDamping { get; set; }
        /// <summary>
        /// Sets the surge filter in the filter configuration.
        /// </summary>
        int SwayFilter { get; set; }
        /// <summary>
        /// Gets or sets a selected state whether or not surge filter is automatic or custom.
        /// </summary>
        bool SwayFilterEnabled { get; set; }
        /// <summary>
        /// Sets the surge period in the surge configuration group.
        /// </summary>
        double SurgePeriod { get; set; }
        /// <summary>
        /// Sets the damping in the filter configuration group.
        /// </summary>
        double SurgeDamping { get; set; }
        /// <summary>
        /// Gets the selected filter.
        /// </summary>
        int SurgeFilter { get; set; }
        /// <summary>
        /// Gets or sets a selected state whether or not surge filter is automatic or custom.
        /// </summary>
        bool SurgeFilterEnabled { get; set; }

        /// <summary>
        /// Automatic SWAY mode
        /// </summary>
        bool AutomaticSwaySelected { set; }
        /// <summary>
        /// Automatic SURGE mode
        /// </summary>
        bool AutomaticSurgeSelected { set; }

        /// <summary>
        /// Gets or sets the data source of a filter GUI control
        /// </summary>
        Dictionary<int, string> FilterDataSource { set; }

        #endregion
    }
}
