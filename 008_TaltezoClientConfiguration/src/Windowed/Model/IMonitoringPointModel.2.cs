/*
 * Model behind the monitoring point editor. It holds the vessel, the navigation reference point,
 * the first MRU and the sensors, loads each of them from a storage container, and saves the
 * monitoring points back. Positions pass through an IReferencePointTranslator made by
 * CreateNrpTranslator or CreateDefaultTranslator. MaxMonitoringPoints gives the limit on points.
 */
using Taltezo.ClientConfiguration.MonitoringPointConfiguration.Model;
using Taltezo.ClientConfiguration.Windowed.Controller;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.MonitoringPoint;
using Taltezo.HmiLib.VesselShape.Model.Vessel;
using Taltezo.Services.Utils;
using System;

namespace Taltezo.ClientConfiguration.Windowed.Model
{
    public interface IMonitoringPointModel : IMonitoringPointEditorModel, IExternalEquipmentModelEvents
    {
        event EventHandler<PrismObjectEventArgs> PrismObjectRequestEvent;

        IVesselModelObject Vessel { get; set; }

        IEquipmentModelObject NavigationReferencePoint { get; set; }

        IEquipmentModelObject FirstMru { get; set; }

        ReferencePoint ReferencePoint { get; }

        bool IsStatisticsDisabled { get; }

        int MaxMonitoringPoints { get; }

        bool AddSensor(ISensorModelObject sensor);

        bool AddEquipment(IEquipmentModelObject equipment);

        /// <summary>
        /// Takes the new point's id, location, name, linked sensor and product; the bool result
        /// reports whether it was added.
        /// </summary>
        bool AddNewMonitoringPoint(int id, PointF3D location, string name, ISensorModelObject sensor, TaltezoProduct product);

        ISensorModelObject SensorByID(int id);

        bool LoadNavReferencePoint(IStorageContainer storageContainer, IReferencePointTranslator translator, TaltezoProduct product);

        bool LoadFirstMru(IStorageContainer storageContainer, IReferencePointTranslator translator);

        bool LoadVesselGeometry(IStorageContainer container, TaltezoProduct product, bool navEngineIsRemote);

        bool LoadMonitoringPoints(IStorageContainer container, IReferencePointTranslator translator, TaltezoProduct product);

        /// <summary>
        /// Unlike IBaseVesselModel.LoadSensors, this overload also takes the product.
        /// </summary>
        bool LoadSensors(IStorageContainer container, IReferencePointTranslator translator, TaltezoProduct product);

        bool LoadEquipment(IStorageContainer container, IReferencePointTranslator translator, TaltezoProduct product);

        /// <summary>
        /// The only save member declared in this interface; the other parts are load-only here.
        /// </summary>
        bool SaveMonitoringPoints(IStorageContainer container, IReferencePointTranslator translator, TaltezoProduct product);

        IReferencePointTranslator CreateNrpTranslator(TaltezoProduct product);

        IReferencePointTranslator CreateDefaultTranslator(TaltezoProduct product);
    }
}
