/*
 * Vessel model contract that extends IVesselEditorModel with loaders for monitoring points,
 * sensors, sensor status, equipment, the navigation reference point, the first MRU, vessel
 * geometry and a custom shape. Most loaders take an IReferencePointTranslator that the caller must
 * already hold, for example one from CreateNrpTranslator or CreateDefaultTranslator. Each loader
 * reports its outcome as a bool. Loaded items are exposed through MonitoringPointList and
 * SensorList, and PrismObjectRequestEvent is offered to subscribers.
 */
using Taltezo.ClientConfiguration.VesselConfiguration.Model;
using System;
using System.Collections.Generic;
using Taltezo.Services.Utils;
using Taltezo.ClientConfiguration.Windowed.Controller;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Model.Vessel;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.MonitoringPoint;


namespace Taltezo.ClientConfiguration.Windowed.Model
{
    public interface IBaseVesselModel : IVesselEditorModel
    {
        event EventHandler<PrismObjectEventArgs> PrismObjectRequestEvent;
        ReferencePoint ReferencePoint { get; }
        ICollection<IMonitoringPointModelObject> MonitoringPointList { get; }
        ICollection<IEquipmentModelObject> SensorList { get; }
        int MaxEquipmentCount { get; }
        
        bool LoadMonitoringPoints(IStorageContainer container, IReferencePointTranslator translator, TaltezoProduct product);
        bool LoadSensors(IStorageContainer container, IReferencePointTranslator translator);
        bool LoadSensorStatus(IStorageContainer container);
        bool LoadEquipment(IStorageContainer container, IReferencePointTranslator translator, TaltezoProduct product);
        bool LoadNavReferencePoint(IStorageContainer storageContainer, IReferencePointTranslator translator, TaltezoProduct product);
        bool LoadFirstMru(IStorageContainer storageContainer, IReferencePointTranslator translator);
        bool LoadVesselGeometry(IStorageContainer container, TaltezoProduct product, bool navEngineIsRemote);
        /// <summary>
        /// Unlike the other loaders it reads no container. The shape source and any error text come
        /// back through out parameters, which an implementation must assign even when it returns
        /// false.
        /// </summary>
        bool LoadVesselCustomShape(TaltezoProduct product, bool isBinary, bool isRemote, out IExternalSource source, out string errorMessage);

        IReferencePointTranslator CreateNrpTranslator(TaltezoProduct product);
        IReferencePointTranslator CreateDefaultTranslator(TaltezoProduct product);
    }
}
