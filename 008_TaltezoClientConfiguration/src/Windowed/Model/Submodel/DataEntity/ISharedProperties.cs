/*
 * Defines the interface-type, direction and network-type enums, and the property contract shared
 * by communication interfaces; ITelegramInProperties adds input-side settings. Editable values are
 * wrapped in DirtyValue. Enable and Disable report through a bool plus a message, and Load returns
 * an error string while Save does not.
 */
using Taltezo.ClientConfiguration.Common;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.Network;
using System.ComponentModel;
using System.Collections.Generic;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
    /// <summary>
    /// The values are distinct bits, with Undefined as 0, which is also default(InterfaceType). No
    /// Flags attribute is declared.
    /// </summary>
    public enum InterfaceType : uint
    {
        Serial = 0x00000001,
        Ethernet = 0x00000002,
        Analog = 0x00000004,
        Undefined = 0x00000000
    }

    /// <summary>
    /// InOut is 4, not In | Out (3), so it is a value of its own. A bitwise test for In on InOut
    /// gives 4 &amp; 1 = 0, which means false.
    /// </summary>
    public enum NetworkDirection
    {
        In = 0x00000001,
        Out = 0x00000002,
        InOut = 0x00000004,
        Undefined = 0x00000000
    }

    /// <summary>
    /// Unknown is 0, the default value of NetworkType.
    /// </summary>
    public enum NetworkType
    {
        Unknown = 0x00000000,
        Multicast = 0x00000001,
        Broadcast = 0x00000002,
        Unicast = 0x00000004
    }

    public interface ISharedProperties
    {
        string InterfaceName { get; set; }
        string DisplayName { get; }
        DirtyValue<string> Description { get; }
        DirtyValue<PortSetup> PortSetup { get; }
        NetworkDirection Direction { get; }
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

    public interface ITelegramInProperties : ISharedProperties
    {
        DirtyValue<int> Timeout { get; }
        DirtyValue<double> ExtInterval { get; }
        DirtyValue<int> Priority { get; }
        bool PriorityAvailable { get; }
        DirtyValue<bool> CheckSumRequired { get; }
        DirtyValue<bool> IgnoreDpTarget { get; }
    }

}
