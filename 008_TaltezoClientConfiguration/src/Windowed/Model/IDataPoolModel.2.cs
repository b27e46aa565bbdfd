using Taltezo.HmiLib.VesselShape.Model;
using System.Net;

namespace Taltezo.ClientConfiguration.Windowed.Model
{
    /// <summary>
    /// Settings for the UDP data pool output.
    /// </summary>
    public interface IDataPoolModel
    {
        /// <summary>
        /// Get a list of the names of all Network Interfaces. Used to initialize data source for @DataPortControll@.
        /// </summary>
        /// <returns>Array of network interface names.</returns>
        string[] GetNetworkInterfaceNames();

        /// <summary>
        /// HasErrors is checked before saving so invalid settings are not written.
        /// </summary>
        string DataPoolName { get; set; }

        string NetworkInterface { get; set; }

        IPAddress UdpAddress { get; set; }

        ushort UdpPort { get; set; }

        bool HasErrors { get; }

        bool Load(IStorageContainer container);

        bool Save(IStorageContainer container);
    }
}
