using Taltezo.HmiLib.Network;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Model
{
    /// <summary>
    /// Status/event interface; it can run over Ethernet or serial, so both kinds of interface names
    /// are offered.
    /// </summary>
    public interface IStatusIfEventsModel
    {
        /// <summary>
        /// Get a list of the names of all Ethernet Network Interfaces.
        /// </summary>
        /// <returns>Array of network interface names.</returns>
        string[] GetIpNetworkInterfaceNames();

        /// <summary>
        /// Get a list of the names of all Serial Network Interfaces.
        /// </summary>
        /// <returns>Array of network interface names.</returns>
        string[] GetSerialNetworkInterfaceNames();

        PortSetup PortSetup { get; set; }

        string NetworkInterface { get; set; }

        ushort TcpPort { get; set; }

        bool Load(IStorageContainer container);

        bool Save(IStorageContainer container);
    }
}
