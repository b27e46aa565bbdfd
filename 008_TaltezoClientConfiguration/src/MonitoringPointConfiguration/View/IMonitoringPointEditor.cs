using System;
using Taltezo.ClientConfiguration.Common.View;
using Taltezo.ClientConfiguration.MonitoringPointConfiguration.Controller;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.HmiLib.VesselShape.View.MonitoringPoint;
using Taltezo.Services.Sensors;

namespace Taltezo.ClientConfiguration.MonitoringPointConfiguration.View
{
    /// <summary>
    /// Interface for an MonitoringPoint view.
    /// The view manipulates and displays data for an MonitoringPoint.
    /// </summary>
    /// <remarks>Call Dispose after use.</remarks>
    public interface IMonitoringPointEditor : IViewEvents, IViewDelegates, IDisposable
    {
        #region Events

        /// <summary>
        /// Event raised when a monitoring point has changed.
        /// </summary>
        event System.EventHandler<ConfigurationItemEventArgs<IMonitoringPointViewObject>> MonitoringPointChanged;

        /// <summary>
        /// Event raised when when a monitoring point has been added.
        /// </summary>
        event System.EventHandler<ConfigurationItemEventArgs<IMonitoringPointViewObject>> MonitoringPointAdded;

        /// <summary>
        /// Event raised when a monitoringt point has been deleted.
        /// </summary>
        event System.EventHandler<ItemIdEventArgs> MonitoringPointDeleted;

        /// <summary>
        /// Event raised when a monitoring point is going to be validated by the Controller.
        /// </summary>
        event System.EventHandler<ItemValidationEventArgs<IMonitoringPointViewObject>> MonitoringPointValidating;

        /// <summary>
        /// Event raised when the magnification of the vessel view is changed.
        /// </summary>
        event System.EventHandler<MonitoringPointMagnificationChangedEventArgs> MonitoringPointMagnificationChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Sets the id of the monitoring point to be used as the current monitoring point during
        /// subsequent manipulations.
        /// </summary>
        int SelectedMonitoringPointId { set; }

        /// <summary>
        /// Gets the VesselSizeOverride enabling/disabling scale-conversions made in this IMonitoringPointEditor.
        /// </summary>
        IVesselSizeOverride VesselSizeOverride { get; }

        #endregion


        /// <summary>
        /// Create a new monitoring point owned by the view.
        /// </summary>
        /// <param name="id">The id of the new monitoring point.</param>
        /// <param name="name">The name of the new monitoring point.</param>
        /// <param name="location">The <see cref="T:PointF3D"/> depicting the new monitoring point location.</param>
        /// <param name="size">The <see cref="T:SizeF3D"/> depicting the new monitoring point size.</param>
        /// <returns>A new instance of <see cref="IMonitoringPointScreenObject"/>.</returns>
        /// <remarks>The HUD form needs to consult the container to determine the next unique id.</remarks>
        IMonitoringPointViewObject CreateNewMonitoringPoint(MonitoringPointType type, int id, string name, PointF3D location, SizeF3D size);

        /// <summary>
        /// Change the monitoring point behind a given id owned by the 
        /// view with a new monitoring point, and draw it.        
        /// </summary>
        /// <param name="id">The id of the new monitoring point.</param>
        /// <param name="location">The <see cref="T:PointF3D"/> depicting the new monitoring point location.</param>
        /// <param name="size">The <see cref="T:SizeF3D"/> depicting the new monitoring point size.</param>
        void UpdateMonitoringPoint(int id, string name, PointF3D location, SizeF3D size);

        /// <summary>
        /// Deletes the monitoring point behind a given id owned by the  view, and draws everything but that monitoring point.
        /// </summary>
        /// <param name="id">The id of the monitoring point to delete.</param>
        void DeleteMonitoringPoint(int id);

        /// <summary>
        /// Create a new sensor owned by the view.
        /// </summary>
        /// <param name="type">The type of the new sensor.</param>
        /// <param name="id">The id of the new sensor.</param>
        /// <param name="name">The name of the new sensor.</param>
        /// <param name="location">The <see cref="T:PointF3D"/> depicting the new sensor location.</param> 
        /// <param name="size">The <see cref="T:SizeF3D"/> depicting the new sensor size.</param>
        /// <param name="dataSet">The <see cref="T:string"/> depicting the new sensor dataset.</param>
        /// <returns>A new instance of <see cref="ISensorScreenObject"/>.</returns>
        /// <remarks>Sizes remains unused until we are actually able to transform equipment views.</remarks>
        ISensorViewObject CreateNewSensor(SensorType type, IMUType mruType, int id, string name, PointF3D location, SizeF3D size, string dataSet);

        /// <summary>
        /// Clear the view of monitoring points, equipment and sensors.
        /// </summary>
        void Clear();

        /// <summary>
        /// Update the vessel specification used by the view.
        /// </summary>
        /// <param name="loa">The length over all.</param>
        /// <param name="beam">The beam.</param>
        /// <param name="depth">The depth.</param>
        /// <param name="vesselShape">The new vessel shape specification.</param>
        void UpdateVesselSpecification(float loa, float beam, float depth, ref IVesselShapeSpecification vesselShape);

        /// <summary>
        /// Updates the view with a new reference point and its orientation.
        /// </summary>
        /// <param name="referencePoint">The reference point in meters.</param>
        /// <param name="referencePointName">The nav reference point name.</param>
        /// <param name="orientation">The orientation of the nav reference point on the view.</param>
        void UpdateReferencePoint(PointF3D referencePoint, string referencePointName, RefPointOrientation orientation);

        /// <summary>
        /// Create a new secondary layer for a view.
        /// </summary>
        /// <param name="name">The name of the new layer (Shall be unique).</param>
        /// <returns>An instance of <see cref="IConfigurationLayer{IConfigurationScreenObject}"/>.</returns>
        /// <remarks>IConfigurationLayer{IConfigurationScreenObject} must be introduced due to C# not allowing a contravariant generic type.</remarks>
        IConfigurationLayer<IConfigurationScreenObject> CreateSecondaryLayer(string name);

        /// <summary>
        /// Retrieve a secondary layer of a view.
        /// </summary>
        /// <param name="name">The unique name of the layer.</param>
        /// <returns>An instance of <see cref="IConfigurationLayer{IConfigurationScreenObject}"/>.</returns>
        /// <remarks>IConfigurationLayer{IConfigurationScreenObject} must be introduced due to C# not allowing a contravariant generic type.</remarks>
        IConfigurationLayer<IConfigurationScreenObject> GetSecondaryLayer(string name);
    }
}
