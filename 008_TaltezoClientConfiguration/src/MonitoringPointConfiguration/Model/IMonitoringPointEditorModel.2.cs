using System.Collections.Generic;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.MonitoringPoint;
using Taltezo.HmiLib.VesselShape.Model.Vessel;

namespace Taltezo.ClientConfiguration.MonitoringPointConfiguration.Model
{
    /// <summary>
    /// Read-only view of the vessel for monitoring points. Dimensions can only be read here; points
    /// are the only items added, updated or deleted.
    /// </summary>
    public interface IMonitoringPointEditorModel: IExternalEquipmentModelEvents
    {
        /// <summary>
        /// Gets model vessel LOA
        /// </summary>
        float LOA { get; }
        
        /// <summary>
        /// Gets model vessel Beam
        /// </summary>
        float Beam { get; }
        
        /// <summary>
        /// Gets model vessel Height
        /// </summary>
        float Height { get;}

        /// <summary>
        /// For internal use only - do not use in view or controller!
        /// </summary>
        PointF3D VesselModelOffset { get; }

        /// <summary>
        /// Gets a list of the model monitoring points
        /// </summary>
        ICollection<IMonitoringPointModelObject> MonitoringPointList { get; }

        /// <summary>
        /// Get a list of the model equipments
        /// </summary>
        ICollection<IEquipmentModelObject> EquipmentList { get; }

        /// <summary>
        /// Gets a list of the sensors
        /// </summary>
        ICollection<ISensorModelObject> SensorList { get; }

        /// <summary>
        /// Get vessel shape
        /// </summary>
        IVesselShapeSpecification VesselShape { get; }

        /// <summary>
        /// Gets the monitoring point model for the specified ID
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        IMonitoringPointModelObject MonitoringPointById(int id);

        /// <summary>
        /// Gets the equipment model for the specified ID
        /// </summary>
        /// <param name="id">ID to get</param>
        /// <returns>Equipment model found for the specified id</returns>
        IEquipmentModelObject EquipmentById(int id);
        /// <summary>
        /// Each add, update and delete returns false when the model rejects the change.
        /// </summary>
        bool AddNewMonitoringPoint(IMonitoringPointModelObject monitoringPoint);
        /// <summary>
        /// The sensor argument links the new point to one of the items in SensorList.
        /// </summary>
        bool AddNewMonitoringPoint(int id, PointF3D location, string name, ISensorModelObject sensor);
        bool UpdateMonitoringPoint(int id, PointF3D location, string name, ISensorModelObject sensor);
        bool DeleteMonitoringPoint(int id);
        void Clear();

    }
}
