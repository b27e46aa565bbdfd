/*
 * Network-interface settings model. The support check, Load and Save all depend on the
 * EngineNetworkInterfaceMapper.EOS value passed in. Gateway is read-only beside the settable
 * interface collection, and CheckForErrors returns its message through an out parameter.
 */
using Taltezo.Services.Conversion;
using Taltezo.HmiLib.VesselShape.Model;
using System.Collections.Generic;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel
{
    public interface INetworkModel
    {
        ICollection<NetworkInterfaceModelItem> InterfaceCollection { get; set; }
        NetworkInterfaceModelItem Gateway { get; }

        bool SupportsNetworkChanges(EngineNetworkInterfaceMapper.EOS puOS);

        bool Load(IStorageContainer storageContainer, EngineNetworkInterfaceMapper.EOS puOS);
        bool Save(IStorageContainer storageContainer, EngineNetworkInterfaceMapper.EOS puOS);
        bool CheckForErrors(out string message);
    }
}
