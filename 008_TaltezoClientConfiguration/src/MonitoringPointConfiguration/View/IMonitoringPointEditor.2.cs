using System;
using Taltezo.ClientConfiguration.Common.View;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.HmiLib.VesselShape.View.MonitoringPoint;
using Taltezo.Services.Sensors;

namespace Taltezo.ClientConfiguration.MonitoringPointConfiguration.View
{
    /// <summary>
    /// Editor that creates and maintains the view objects for monitoring points and the sensors
    /// they attach to.
    /// </summary>
    public interface IMonitoringPointEditor : IViewEvents, IViewDelegates, IDisposable
    {
        event EventHandler<ConfigurationItemEventArgs<IMonitoringPointViewObject>> MonitoringPointChanged;

        event EventHandler<ConfigurationItemEventArgs<IMonitoringPointViewObject>> MonitoringPointAdded;

        event EventHandler<ItemIdEventArgs> MonitoringPointDeleted;

        event EventHandler<ItemValidationEventArgs<IMonitoringPointViewObject>> MonitoringPointValidating;

        event EventHandler<MonitoringPointAttachmentChangedEventArgs> MonitoringPointAttachmentChanged;

        event EventHandler<MonitoringPointMagnificationChangedEventArgs> MonitoringPointMagnificationChanged;

        /// <summary>
        /// Write-only. It selects a monitoring point by id.
        /// </summary>
        int SelectedMonitoringPointId { set; }

        /// <summary>
        /// Gets the vessel size override object
        /// </summary>
        IVesselSizeOverride VesselSizeOverride { get; }

        /// <summary>
        /// The overload without an attachment creates a point that has no attachment.
        /// </summary>
        IMonitoringPointViewObject CreateNewMonitoringPoint(MonitoringPointType type, int id, string name,
            PointF3D location, SizeF3D size, ISensorViewObject sensor);

        IMonitoringPointViewObject CreateNewMonitoringPoint(MonitoringPointType type, int id, string name,
            PointF3D location, SizeF3D size, ISensorViewObject sensor, IMonitoringPointAttachmentViewObject attachment);

        void UpdateMonitoringPoint(int id, string name, PointF3D location, SizeF3D size, ISensorViewObject sensor);

        void DeleteMonitoringPoint(int id);

        /// <summary>
        /// mruType and dataSet describe the sensor that points can attach to.
        /// </summary>
        ISensorViewObject CreateNewSensor(SensorType type, IMUType mruType, int id, string name, PointF3D location, 
            SizeF3D size, string dataSet);
        
        /// <summary>
        /// Clears the configuration editor including event subscribers
        /// </summary>
        void Clear();

        /// <summary>
        /// Update the VesselSpecification object
        /// </summary>
        /// <param name="loa">LOA in meters</param>
        /// <param name="beam">Beam in meters</param>
        /// <param name="depth">Depth in meters</param>
        /// <param name="vesselShape">
        /// Optional: set new view shape
        /// Should be set to null if shape has not been changed!
        /// </param>
        void UpdateVesselSpecification(float loa, float beam, float depth, ref IVesselShapeSpecification vesselShape);

        /// <summary>
        /// Update reference point
        /// </summary>
        /// <param name="referencePoint">Reference point in model coordinates</param>
        /// <param name="referencePointName">Name of reference point. (Will be visible in the view)</param>
        /// <param name="orientation"></param>
        void UpdateReferencePoint(PointF3D referencePoint, string referencePointName, RefPointOrientation orientation);

        /// <summary>
        /// Create a new secondary layer on top of the MonitoringPointEditorControl
        /// </summary>
        /// <param name="name">Name of new layer</param>
        /// <returns>Created layer</returns>
        IConfigurationLayer<IConfigurationScreenObject> CreateSecondaryLayer(string name);

        /// <summary>
        /// Get ana existing layer based on name - Returns null if non matching is found
        /// </summary>
        /// <param name="name">Name of layer</param>
        /// <returns>Found layer otherwise null</returns>
        IConfigurationLayer<IConfigurationScreenObject> GetSecondaryLayer(string name);
    }
}
