/*
 * Holds the command interface TCP port and moves it to and from a storage container as text under
 * the key "TcpPort".
 */
using System;

using Taltezo.HmiLib.VesselShape.Model;  

namespace Taltezo.ClientConfiguration.Windowed.Model
{
    public class CommandIfModel : ICommandIfModel
    {
        private ushort _tcpPort;

        public ushort TcpPort
        {
            get { return _tcpPort; }
            set { _tcpPort = value; }
        }

        public bool Load(IStorageContainer container)
        {
            string tcpPortString = container.GetString("TcpPort");
            ushort tcpPort;
            // A missing key, or text that is not a whole number from 0 to 65535, returns false and
            // leaves the current port unchanged.
            if (tcpPortString == null || !UInt16.TryParse(tcpPortString, out tcpPort))
                return false;

            _tcpPort = tcpPort;
            return true;
        }

        public bool Save(IStorageContainer container)
        {
            // The port is always written as text and reported as saved; whether the container
            // stores it is left to the container.
            container.SetString("TcpPort", _tcpPort.ToString());
            return true;
        }
    }
}
