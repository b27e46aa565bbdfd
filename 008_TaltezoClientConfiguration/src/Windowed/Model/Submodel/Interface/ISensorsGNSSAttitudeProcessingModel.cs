/*
 * Contract for two double values, MaxAngel and AverageAngel. InitModel sets them up from a
 * container and a reference point translator, and Save writes them back.
 */
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public interface ISensorsGNSSAttitudeProcessingModel
    {
        double MaxAngel { get; set; }
        double AverageAngel { get; set; }
        bool Save(IStorageContainer container);
        bool InitModel(IStorageContainer container, IReferencePointTranslator translator);
    }
}
