/*
 * Extends the vessel editor model with the lists and load steps for a vessel view: monitoring
 * points, sensors, equipment, the navigation reference point, the first MRU, and the hull geometry
 * or custom shape. Most loaders take an IReferencePointTranslator. The caller gets one from
 * CreateNrpTranslator or CreateDefaultTranslator and can pass the same translator to each load
 * that carries positions.
 */
using Taltezo.ClientConfiguration.VesselConfiguration.Model;
using Taltezo.ClientConfiguration.Windowed.Controller;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.MonitoringPoint;
using Taltezo.HmiLib.VesselShape.Model.Vessel;
using Taltezo.Services.Utils;
using Taltezo.UI.Controls.VesselView.Elements;
using System;
using System.Collections.Generic;

namespace Taltezo.ClientConfiguration.Windowed.Model
{
    public interface IBaseVesselModel : IVesselEditorModel
    {
        event EventHandler<PrismObjectEventArgs> PrismObjectRequestEvent;

        ReferencePoint ReferencePoint { get; }

        ICollection<IMonitoringPointModelObject> MonitoringPointList { get; }

        ICollection<IEquipmentModelObject> SensorList { get; }

        bool LoadMonitoringPoints(IStorageContainer container, IReferencePointTranslator translator, TaltezoProduct product);

        bool LoadSensors(IStorageContainer container, IReferencePointTranslator translator);

        bool LoadEquipment(IStorageContainer container, IReferencePointTranslator translator, TaltezoProduct product);

        bool LoadNavReferencePoint(IStorageContainer storageContainer, IReferencePointTranslator translator, TaltezoProduct product);

        bool LoadFirstMru(IStorageContainer storageContainer, IReferencePointTranslator translator);

        /// <summary>
        /// Unlike the other loaders it takes no translator, but it does take the nav engine's
        /// remote flag.
        /// </summary>
        bool LoadVesselGeometry(IStorageContainer container, TaltezoProduct product, bool navEngineIsRemote);

        /// <summary>
        /// Hands back the shape source and an error text through out parameters alongside the bool
        /// result.
        /// </summary>
        bool LoadVesselCustomShape(TaltezoProduct product, bool isBinary, bool isRemote, out IExternalSource source, out string errorMessage);

        IReferencePointTranslator CreateNrpTranslator(TaltezoProduct product);

        IReferencePointTranslator CreateDefaultTranslator(TaltezoProduct product);
    }
}
