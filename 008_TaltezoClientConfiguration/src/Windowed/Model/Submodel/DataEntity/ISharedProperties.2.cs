/*
 * Common settings of a communication interface. The description and port setup are held in
 * DirtyValue wrappers, alongside the name, direction, IO type and flags for exclusion, disabling
 * and edit rights. Enable and Disable give a reason through an out message. Load takes both the
 * main and the external containers.
 */
using Taltezo.ClientConfiguration.Common;
using Taltezo.HmiLib.Network;
using Taltezo.HmiLib.VesselShape.Model;
using System.Collections.Generic;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
    public interface ISharedProperties
    {
        string InterfaceName { get; set; }

        string DisplayName { get; }

        DirtyValue<string> Description { get; }

        DirtyValue<PortSetup> PortSetup { get; }

        NetworkDirection Direction { get; set; }

        InterfaceType IOType { get; set; }

        bool IsUndefinedPortSetup { get; set; }

        bool Exclude { get; set; }

        bool IsDisabled { get; }

        bool AllowUserEdit { get; }

        bool ReadOnlyPortSetup { get; }

        bool HasErrors { get; set; }

        bool Enable(out string message);

        bool Disable(out string message);

        bool Load(IStorageContainer container, IDictionary<string, IStorageContainer> externals, out string error);

        bool Save(IStorageContainer container, IDictionary<string, IStorageContainer> externals);
    }
}
