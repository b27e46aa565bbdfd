using System;
using Taltezo.ClientConfiguration.MonitoringPointConfiguration.Model;
using Taltezo.ClientConfiguration.MonitoringPointConfiguration.View;
using Taltezo.HmiLib.VesselShape.View;

namespace Taltezo.ClientConfiguration.MonitoringPointConfiguration.Controller
{
    /// <summary>
    /// Controller part of the configurator architecture.
    /// </summary>
    public interface IMonitoringPointEditorController
    {
        /// <summary>
        /// Event raised when some property that causes the PU to be restarted has changed.
        /// </summary>
        event EventHandler ConfigurationModified;

        /// <summary>
        /// Event raised when the magnification of the vessel view is changed.
        /// </summary>
        event EventHandler<MonitoringPointMagnificationChangedEventArgs> MonitoringPointMagnificationChanged;

        /// <summary>
        /// Property to get and set the View object responsible for
        /// visualizing and manipulating the model as well as defining
        /// the notifications that the model will observe.
        /// </summary>
        IMonitoringPointEditor View { get; set; }

        /// <summary>
        /// Property to set the Model object responsible for 
        /// storing the underlying data.
        /// </summary>
        IMonitoringPointEditorModel DataModel { get; set; }

        /// <summary>
        /// Action to load the model into the view.
        /// </summary>
        void Load();

        /// <summary>
        /// Action to save the view into the model.
        /// </summary>
        void Reload();
    }
}
