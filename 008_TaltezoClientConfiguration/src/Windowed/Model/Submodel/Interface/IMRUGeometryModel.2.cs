using System.Collections.Generic;
using Taltezo.ClientConfiguration.VesselConfiguration.Model;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.Vessel;
using Taltezo.Services.GeoLib;
using Taltezo.Services.i18n;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    /// <summary>
    /// Geometry model for the MRU sensors, keyed by sensor identifier, with the MRU type properties
    /// kept in a separate map.
    /// </summary>
    public interface IMRUGeometryModel : IBaseVesselModel, IVesselEditorModel 
    {
        Dictionary<int, IEquipmentSensorModelObject> MRUList { get; }
        Dictionary<int, MruProperties> MRUTypeList { get; }
        /// <summary>
        /// The angle unit and translator decide how the stored geometry is read into the working
        /// frame.
        /// </summary>
        bool LoadMRUGeometry(IStorageContainer storageContainer, AngleUnit angleUnit, IReferencePointTranslator defaultTranslator, TaltezoProduct product);
        bool SaveMRUGeometry(IStorageContainer container, IReferencePointTranslator translator, TaltezoProduct product);
        /// <summary>
        /// Updates one MRU in memory without writing to a container. Afterwards
        /// CalculateMruArmToReferencePoint must be called again to refresh the arm.
        /// </summary>
        void SaveMRUGeometry(int id, string name, PointF3D location, SizeF3D size, EulerAngles mountingAngle, float direction);
        /// <summary>
        /// Writes only the MRU type list, separately from the geometry save.
        /// </summary>
        void SaveMRUType(IStorageContainer storageContainer);
        bool LoadMRUType(IStorageContainer container);
        /// <summary>
        /// Get the sensor with the specified <paramref name="identifier"/> as an IEquipmentSensorModelObject.
        /// </summary>
        /// <param name="identifier">the identifier of the sensor to find</param>
        /// <returns>the sensor with the identifier specified <paramref name="identifier"/></returns>
        IEquipmentSensorModelObject SensorById(int identifier);

        /// <summary>
        /// Given the current reference point return the relative position between the MRU and the
        /// Reference point
        /// </summary>
        /// <param name="location">current MRU location.</param>
        /// <returns>Arm to reference Point</returns>
        PointF3D CalculateArmToReferencePoint(PointF3D location);

        /// <summary> 
        /// After a call to SaveMRUGeometry the MruArm to Reference point must be updated. 
        /// </summary>
        /// <returns>MRUArmToReferencePoint</returns>
        PointF3D CalculateMruArmToReferencePoint();
    }
}
