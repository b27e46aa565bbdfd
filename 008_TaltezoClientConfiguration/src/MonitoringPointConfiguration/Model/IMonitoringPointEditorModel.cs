using System.Collections.Generic;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.MonitoringPoint;
using Taltezo.HmiLib.VesselShape.Model.Vessel;

namespace Taltezo.ClientConfiguration.MonitoringPointConfiguration.Model
{
    /// <summary>
    /// Interface for a MonitoringPoint model that contains all external equipment.
    /// </summary>
    public interface IMonitoringPointEditorModel : IExternalEquipmentModelEvents
    {
        /// <summary>
        /// Gets the VesselShape length over all.
        /// </summary>
        float LOA { get; }

        /// <summary>
        /// Gets the VesselShape beam.
        /// </summary>
        float Beam { get; }

        /// <summary>
        /// Gets the VesselShape height.
        /// </summary>
        float Height { get; }

        /// <summary>
        /// Gets the vessel model offset.
        /// </summary>
        PointF3D VesselModelOffset { get; }

        /// <summary>
        /// Gets the monitoring point list.
        /// </summary>
        ICollection<IMonitoringPointModelObject> MonitoringPointList { get; }

        /// <summary>
        /// Gets the equipment list.
        /// </summary>
        ICollection<IEquipmentModelObject> EquipmentList { get; }

        /// <summary>
        /// Gets the sensor list.
        /// </summary>
        ICollection<IEquipmentModelObject> SensorList { get; }

        /// <summary>
        /// Gets the VesselShapeSpecification of the monitoring point editor.
        /// </summary>
        IVesselShapeSpecification VesselShape { get; }

        /// <summary>
        /// Retrieves the specified monitoring point found by the specified id.
        /// </summary>
        /// <param name="id">The id of the monitoring point to look for.</param>
        /// <returns>The specified monitoring point.</returns>
        IMonitoringPointModelObject MonitoringPointById(int id);

        /// <summary>
        /// Retrieves the specified equipment object found by the specified id.
        /// </summary>
        /// <param name="id">The id of the equipment object to look for.</param>
        /// <returns>The specified equipment object.</returns>
        IEquipmentModelObject EquipmentById(int id);

        /// <summary>
        /// Adds a monitoring point to the model.
        /// </summary>
        /// <param name="monitoringPoint">The monitoring point to add.</param>
        /// <returns>True, if the monitoring point was successfully added; otherwise false.</returns>
        bool AddNewMonitoringPoint(IMonitoringPointModelObject monitoringPoint);

        /// <summary>
        /// Creates a monitoring point and adds it the model.
        /// </summary>
        /// <param name="id">The id of the monitoring point.</param>
        /// <param name="location">The location of the monitoring point.</param>
        /// <param name="name">The name of the monitoring point.</param>
        /// <returns>True, if the monitoring point was successfully added; otherwise false.</returns>
        bool AddNewMonitoringPoint(int id, PointF3D location, string name);

        /// <summary>
        /// Updates a specified monitoring point with a new location and name.
        /// </summary>
        /// <param name="id">The monitoring point id.</param>
        /// <param name="location">The monitoring point location.</param>
        /// <param name="name">The monitoring point name.</param>
        /// <returns>True, if the monitoring point was successfully updated.</returns>
        bool UpdateMonitoringPoint(int id, PointF3D location, string name);

        /// <summary>
        /// Delete a monitoring point from the model.
        /// </summary>
        /// <param name="id">The id of the monitoring point to delete.</param>
        bool DeleteMonitoringPoint(int id);

        /// <summary>
        /// Clears the model of monitoring points, equipment and sensors.
        /// </summary>
        void Clear();
    }
}
