/*
 * Holds settings for a status interface: it lists logical IP and serial interface names from the
 * shared interface mapper and keeps a port setup, a network interface name and a TCP port. Only
 * the port setup is persisted, stored as a string under the "PortSetup" key and parsed back on
 * load.
 */
using System.Text;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.Utils;

namespace Taltezo.ClientConfiguration.Windowed.Model
{
    public class StatusIfEventsModel : IStatusIfEventsModel
    {
        /// <summary>
        /// The only field written by Save; the interface name and TCP port exist in memory only.
        /// </summary>
        private Taltezo.HmiLib.Network.PortSetup _portSetup;
        private string _networkInterface;
        private ushort _tcpPort;

        public string[] GetIpNetworkInterfaceNames()
        {
            return Taltezo.HmiLib.Utils.NavEngineInterfaceMapper.Instance.GetIpLogicalNames(false);
        }

        public string[] GetSerialNetworkInterfaceNames()
        {
            return Taltezo.HmiLib.Utils.NavEngineInterfaceMapper.Instance.GetSerialLogicalNames(false);
        }

        public Taltezo.HmiLib.Network.PortSetup PortSetup
        {
            get
            {
                return _portSetup;
            }
            set
            {
                _portSetup = value;
            }
        }

        public string NetworkInterface
        {
            get
            {
                return _networkInterface;
            }
            set
            {
                _networkInterface = value;
            }
        }

        public ushort TcpPort
        {
            get
            {
                return _tcpPort;
            }
            set
            {
                _tcpPort = value;
            }
        }

        public bool Load(IStorageContainer container)
        {
            string data = container.GetString("PortSetup");
            // A missing key or an unparsable string returns false and keeps the previous port
            // setup.
            if (data == null)
                return false;

            Taltezo.HmiLib.Network.PortSetup obj = Taltezo.HmiLib.Network.PortSetupString.Parse(data);
            if (obj == null)
                return false;

            _portSetup = obj;

            return true;
        }

        public bool Save(IStorageContainer container)
        {
            // Writes the setup's string form, which Load reads back with PortSetupString.Parse; a
            // null setup fails here, and the result is otherwise true.
            container.SetString("PortSetup", _portSetup.ToString());

            return true;
        }
    }
}
