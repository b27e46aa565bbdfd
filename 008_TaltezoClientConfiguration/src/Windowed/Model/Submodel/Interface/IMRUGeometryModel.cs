/*
 * Contract for MRU sensor geometry on the vessel: sensors keyed by int id with location, size,
 * Euler mounting angle and direction, plus a separate map of MRU type properties. LoadMRUGeometry
 * needs the angle unit, a default reference point translator and the product. The type map has its
 * own load and save pair. Both lever-arm methods return a PointF3D: one works from a given
 * location, the other takes no argument and so uses the model's own data.
 */
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.VesselConfiguration.Model;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.Services.GeoLib;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.Vessel;
using Taltezo.Services.i18n;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public interface IMRUGeometryModel : IBaseVesselModel, IVesselEditorModel
    {
        Dictionary<int, IEquipmentSensorModelObject> MRUList { get; }
        Dictionary<int, MruProperties> MRUTypeList { get; }
        bool LoadMRUGeometry(IStorageContainer storageContainer, AngleUnit angleUnit,
                             IReferencePointTranslator defaultTranslator, TaltezoProduct product);

        bool SaveMRUGeometry(IStorageContainer container, IReferencePointTranslator translator,
                             TaltezoProduct product);

        void SaveMRUGeometry(int id, string name, PointF3D location, SizeF3D size,
                             EulerAngles mountingAngle, float direction);

        void SaveMRUType(IStorageContainer storageContainer);
        bool LoadMRUType(IStorageContainer container);
        IEquipmentSensorModelObject SensorById(int identifier);
        PointF3D CalculateArmToReferencePoint(PointF3D location);
        PointF3D CalculateMruArmToReferencePoint();
    }
}
