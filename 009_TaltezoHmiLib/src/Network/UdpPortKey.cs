using System;

namespace Taltezo.HmiLib.Network
{
    /// <summary>
    /// A key containing relevant UDP network properties
    /// </summary>
    public class UdpPortKey : PortKey
    {
        private String _networkInterface;
        private String _remotePort;
        private String _localPort;

        /// <summary>
        /// Public constructor
        /// </summary>
        /// <param name="networkInterface">Network interface / card</param> 
        /// <param name="remotePort">Remote port number (uint) or Any</param>
        /// <param name="localPort">local port number (uint) or Any</param>
        public UdpPortKey(String networkInterface, String remotePort, String localPort)
        {
            _networkInterface = networkInterface;
            _remotePort = remotePort;
            _localPort = localPort;
        }

        /// <summary>
        /// The name of the network interface which the UDP port is to connect to
        /// </summary>
        public String NetworkInterface
        {
            get { return _networkInterface; }
        }

        /// <summary>
        /// The remote port number
        /// </summary>
        public String RemotePort
        {
            get { return _remotePort; }
        }

        /// <summary>
        /// The local port number
        /// </summary>
        public String LocalPort
        {
            get { return _localPort; }
        }

        /// <summary>
        /// Checks whether the current instance has state identical to the candidate object
        /// </summary>
        /// <param name="candidate">Another object</param>
        /// <returns>True if the object has the same state as the current instance</returns>
        public override bool Equals(object candidate)
        {
            Boolean retVal = false;
            UdpPortKey udpPort = candidate as UdpPortKey;

            if (udpPort != null)
            {
                retVal = String.Compare(this.NetworkInterface, udpPort.NetworkInterface, StringComparison.OrdinalIgnoreCase) == 0 &&
                         String.Compare(this.RemotePort, udpPort.RemotePort, StringComparison.OrdinalIgnoreCase) == 0 &&
                         String.Compare(this.LocalPort, udpPort.LocalPort, StringComparison.OrdinalIgnoreCase) == 0;
            }

            return retVal;
        }

        /// <summary>
        /// Computes a hash code for the current instance
        /// </summary>
        /// <returns>A hashcode</returns>
        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(this._networkInterface) ^ StringComparer.OrdinalIgnoreCase.GetHashCode(this._remotePort) ^ StringComparer.OrdinalIgnoreCase.GetHashCode(this._localPort);
        }
    }
}
