using System;
using Taltezo.ClientConfiguration.Common.View;
using Taltezo.ClientConfiguration.MonitoringPointConfiguration.View;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;

namespace Taltezo.ClientConfiguration.Windowed.View {
    /// <summary>
    /// Monitoring point specific settings
    /// </summary>
    public interface IMonitoringPointView : IMonitoringPointEditor, IViewEvents, IViewDelegates, IDisposable, ISubView {
        /// <summary>
        /// Fired when the check box that triggers on and off of all the sensors
        /// is changed.
        /// </summary>
        event EventHandler<ShowHideItemsEventArgs> ShowHideSensors;
        /// <summary>
        /// Fired when the check box that triggers on and off of all the equipment 
        /// is changed.
        /// </summary>
        event EventHandler<ShowHideItemsEventArgs> ShowHideEquipment;

        /// <summary>
        /// Gets or sets a value indicating whether or not the sensors (i.e. GNSS antennas and MRU's) are visible
        /// </summary>
        bool ShowSensors { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether or not the equipment is visible.
        /// </summary>
        bool ShowEquipment { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether or not the show equipment checkbox is visible
        /// </summary>
        /// <remarks>Set this to false when the monitoring point configuration is shown</remarks>
        bool ShowEquipmentVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether or not the statistics is disabled
        /// </summary>
        bool IsStatisticsDisabled { get; set; }
        /// <summary>
        /// Gets or sets the maximum number of monitoring points supported
        /// </summary>
        int MaxMonitoringPoints { get; set; }

    }
}
