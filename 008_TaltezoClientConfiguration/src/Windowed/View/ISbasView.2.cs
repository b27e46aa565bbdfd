using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Controller;

namespace Taltezo.ClientConfiguration.Windowed.View {
    /// <summary>
    /// View for SBAS tracking. TrackedSystem is read from the view, while OperationalSystem can
    /// only be set by the presenter. AddSatellite appends one row for each PRN and marks whether
    /// that satellite was actually tracked. Clear empties the list, so call it before the
    /// satellites are filled in again. SetTestModeSupport controls visibility and enabled state
    /// separately, so the panel can be shown while disabled.
    /// </summary>
    public interface ISbasView : IDisposable, ISubView {
        /// <summary>
        /// Gets or sets the SBAS tracking mode.
        /// </summary>
        SbasMode TrackingMode { get; set; }
        /// <summary>
        /// Gets the tracked SBAS system
        /// </summary>
        SbasSystem TrackedSystem { get; }
        /// <summary>
        /// Sets the operational SBAS system
        /// </summary>
        SbasSystem OperationalSystem { set; }
        /// <summary>
        /// Gets the list of tracked satellites
        /// </summary>
        IList<int> TrackedSatellites { get; }

        /// <summary>
        /// Gets or sets the value indicating whether or not the test mode is currently
        /// active.
        /// </summary>
        bool TestModeEnabled { get; set; }

        /// <summary>
        /// Sets the visible and enabled property of the test mode support panel
        /// </summary>
        /// <param name="visible">visible state of the panel</param>
        /// <param name="enabled">enabled state of the panel</param>
        void SetTestModeSupport(bool visible, bool enabled);

        /// <summary>
        /// Adds a new supported satellite to the list.
        /// </summary>
        /// <param name="prn">the prn of the satellite</param>
        /// <param name="tracked">indicates whether or not the satellite was actually tracked</param>
        /// <param name="system">the SBAS system</param>
        void AddSatellite(int prn, bool tracked, SbasSystem system);

        /// <summary>
        /// Clears the entire view
        /// </summary>
        void Clear();
    }
}
