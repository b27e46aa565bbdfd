/*
 * Data-pool settings: a name, a network interface, a UDP address and a UDP port.
 * GetNetworkInterfaceNames lists interface names, and CheckForErrors returns its findings through
 * an out message.
 */
using System.Net;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Model
{
    public interface IDataPoolModel
    {
        string[] GetNetworkInterfaceNames();

        string DataPoolName { get; set; }
        string NetworkInterface { get; set; }
        IPAddress UdpAddress { get; set; }
        ushort UdpPort { get; set; }

        bool Load(IStorageContainer container);
        bool Save(IStorageContainer container);
        bool CheckForErrors(out string message);
    }
}
