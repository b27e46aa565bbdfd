using System;
using Taltezo.ClientConfiguration.Common.View;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.HmiLib.VesselShape.View.MonitoringPoint.Screen;

namespace Taltezo.ClientConfiguration.MonitoringPointConfiguration.View
{
    /// <summary>
    /// Interface for a MonitoringPoint view that provides for manipulation of screen objects related
    /// to a MonitoringPoint surface. The layout of hte vessel area is defined in the ScreenConstLib.
    /// </summary>
    /// <remarks>Indended for the HUD, but the MDIs might find this applicable in the future as well.</remarks>
    public interface IMonitoringPointEditorView : 
        IViewBase,
        IConfigurationEditorView,
        IViewEvents
    {
        #region Events

        /// <summary>
        /// Raise an event when a monitoring point has changed.
        /// </summary>
        event System.EventHandler<ConfigurationItemEventArgs<IMonitoringPointScreenObject>> MonitoringPointLocationChanged;

        /// <summary>
        /// Raise an event when a monitoringt point has been added.
        /// </summary>
        event System.EventHandler<ConfigurationItemEventArgs<IMonitoringPointScreenObject>> MonitoringPointAdded;

        /// <summary>
        /// Raise an event when a monitoring point is deleted.
        /// </summary>
        event System.EventHandler<ItemIdEventArgs> MonitoringPointDeleted;

        /// <summary>
        /// Raise an event when a monitoring point has been selected.
        /// </summary>
        event System.EventHandler<ItemIdEventArgs> MonitoringPointSelected;

        /// <summary>
        /// Raise an event when a monitoring point has been deselected.
        /// </summary>
        event System.EventHandler<ItemIdEventArgs> MonitoringPointDeselected;

        #endregion

        #region Properties
        
        /// <summary>
        /// Gets or sets the magnification of the vessel.
        /// </summary>
        /// <remarks>Value should represent a percentagewise (0-100%) zoom.</remarks>
        float MonitoringPointMagnification { get; set; }

        /// <summary>
        /// Gets or sets the max number of monitoring point screen objects allowed on the vessel.
        /// </summary>
        int MaxMonitoringPoints { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Add a new monitoring point screen object to vessel owned by the view, and draws it.
        /// </summary>
        /// <param name="monitoringPoint">An instance of <see cref="IMonitoringPointScreenObject"/>.</param>
        void AddMonitoringPoint(IMonitoringPointScreenObject monitoringPoint);

        /// <summary>
        /// Update a monitoring point screen object in the vessel owned by the view, and draws it.
        /// </summary>
        /// <param name="monitoringPoint">An instance of <see cref="IMonitoringPointScreenObject"/>.</param>
        void UpdateMonitoringPoint(IMonitoringPointScreenObject monitoringPoint);

        /// <summary>
        /// Deletes a monitoring point screen object in the vessel owned by the view so that subsequently
        /// paint operations will not show the monitoring point.
        /// </summary>
        /// <param name="id">The id of the monitoring point screen object.</param>
        void DeleteMonitoringPoint(int id);

        /// <summary>
        /// Activates the view for adding a monitoring point screen object.
        /// </summary>
        /// <param name="type">The type of monitoring point to add.</param>
        /// <remarks>This allows for the HUD form to ask for the addition of a monitoring point in edit mode.</remarks>        
        void ActivateAddMonitoringPoint(MonitoringPointType type);

        /// <summary>
        /// Sets the current monitoring point id to be used for further edit actions.
        /// </summary>
        /// <param name="id">The id of the monitoring point to set as current.</param>
        void ChangeCurrentMonitoringPoint(int id);

        #endregion
    }
}
