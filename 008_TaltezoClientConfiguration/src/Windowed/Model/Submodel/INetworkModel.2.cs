/*
 * Network interface items plus a gateway item. Load, save and the support check each take the
 * operating system value from EngineNetworkInterfaceMapper as an argument.
 */
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Conversion;
using System.Collections.Generic;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel
{
    public interface INetworkModel
    {
        ICollection<NetworkInterfaceModelItem> InterfaceCollection { get; set; }

        NetworkInterfaceModelItem Gateway { get; }

        bool HasErrors { get; }

        bool SupportsNetworkChanges(EngineNetworkInterfaceMapper.EOS puOS);

        bool Load(IStorageContainer storageContainer, EngineNetworkInterfaceMapper.EOS puOS);

        bool Save(IStorageContainer storageContainer, EngineNetworkInterfaceMapper.EOS puOS);
    }
}
