/*
 * Declares a GNSS attitude processing submodel with MaxAngel and AverageAngel values, set up from
 * a storage container plus reference point translator, then saved.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface {
    using HmiLib.VesselShape.Model;

    public interface ISensorsGNSSAttitudeProcessingModel {
        double MaxAngel { get; set; }
        double AverageAngel { get; set; }
        bool Save(IStorageContainer container);
        bool InitModel(IStorageContainer container, IReferencePointTranslator translator);
    }
}
