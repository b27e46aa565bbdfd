/*
 * Contract for RPlus vessel settings: local and remote ushort identifiers and a monitoring point
 * string. Save takes a flag that says whether the vessel shape is written as well.
 */
using Taltezo.ClientConfiguration.VesselConfiguration.Model;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public interface IRPlusModel : IBaseVesselModel, IVesselEditorModel
    {
        ushort LocalIdentifier { get; set; }
        ushort RemoteIdentifier { get; set; }
        string MonitoringPoint { get; set; }
        bool Load(IStorageContainer storageContainer);
        bool Save(IStorageContainer storageContainer, bool saveVesselShape);
    }
}
