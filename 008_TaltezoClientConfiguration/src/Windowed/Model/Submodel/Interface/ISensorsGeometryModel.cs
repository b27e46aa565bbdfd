/*
 * Contract for sensor positions on the vessel drawing. A sensor is looked up by id and its
 * location and name are updated by id. Sensor status loads from a container, and all sensors are
 * saved through a reference point translator.
 */
using Taltezo.ClientConfiguration.VesselConfiguration.Model;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.Vessel;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public interface ISensorsGeometryModel : IBaseVesselModel, IVesselEditorModel
    {
        IEquipmentModelObject SensorById(int identifier);
        bool UpdateSensor(int id, PointF3D location, string name);
        bool LoadSensorStatus(IStorageContainer container);

        bool SaveSensors(IStorageContainer container, IReferencePointTranslator translator);
    }
}
