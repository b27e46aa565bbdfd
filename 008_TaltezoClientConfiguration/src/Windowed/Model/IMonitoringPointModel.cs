/*
 * Monitoring-point model contract built on IMonitoringPointEditorModel and
 * IExternalEquipmentModelEvents. It holds the vessel, the navigation reference point and the first
 * MRU as settable references. It takes in sensors and equipment through its Add and Load methods,
 * and creates or updates monitoring points by id, location, name and product. SaveMonitoringPoints
 * is its only save method. Loaders and the saver take an IReferencePointTranslator, which the two
 * Create...Translator methods can supply.
 */
using Taltezo.ClientConfiguration.Windowed.Controller;
using Taltezo.ClientConfiguration.MonitoringPointConfiguration.Model;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.Vessel;
using Taltezo.Services.Utils;
using Taltezo.HmiLib.VesselShape.Common;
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

        /// <summary>
        /// Both Add methods report through a bool whether the object was taken in.
        /// </summary>
        bool AddSensor(IEquipmentModelObject sensor);
        bool AddEquipment(IEquipmentModelObject equipment);

        bool AddNewMonitoringPoint(int id, PointF3D location, string name, TaltezoProduct product);
        bool UpdateMonitoringPoint(int id, PointF3D location, string name, TaltezoProduct product);
        IEquipmentModelObject SensorByID(int id);

        bool LoadNavReferencePoint(IStorageContainer storageContainer, IReferencePointTranslator translator, TaltezoProduct product);
        bool LoadFirstMru(IStorageContainer storageContainer, IReferencePointTranslator translator);
        bool LoadVesselGeometry(IStorageContainer container, TaltezoProduct product, bool navEngineIsRemote);
        bool LoadMonitoringPoints(IStorageContainer container, IReferencePointTranslator translator, TaltezoProduct product);
        /// <summary>
        /// This has the same name as IBaseVesselModel.LoadSensors but takes an extra product
        /// parameter. A class implementing both interfaces therefore needs two LoadSensors methods,
        /// while loaders with identical signatures can be shared.
        /// </summary>
        bool LoadSensors(IStorageContainer container, IReferencePointTranslator translator, TaltezoProduct product);
        bool LoadSensorStatus(IStorageContainer container);
        bool LoadEquipment(IStorageContainer container, IReferencePointTranslator translator, TaltezoProduct product);

        bool SaveMonitoringPoints(IStorageContainer container, IReferencePointTranslator translator, TaltezoProduct product);
            
        IReferencePointTranslator CreateNrpTranslator(TaltezoProduct product);
        IReferencePointTranslator CreateDefaultTranslator(TaltezoProduct product);
    }
}
