using System;

namespace Taltezo.HmiLib.Network
{
    /// <summary>
    /// A key containing relevant UDP network properties
    /// </summary>
    public class MrcUdpPortKey : UdpPortKey
    {
        private string _portName;

        /// <summary>
        /// Public constructor
        /// </summary>
        /// <param name="portName">Serial merge port number (uint)</param>
        /// <param name="remotePort">Remote port number (uint) or Any</param>
        /// <param name="localPort">local port number (uint) or Any</param>
        public MrcUdpPortKey(string portName, String remotePort, String localPort)
            : base("any", remotePort, localPort)
        {
            _portName = portName;
        }

        /// <summary>
        /// The serial merge port number
        /// </summary>
        public string PortName
        {
            get { return _portName; }
        }

        /// <summary>
        /// Checks whether the current instance has state identical to the candidate object
        /// </summary>
        /// <param name="candidate">Another object</param>
        /// <returns>True if the object has the same state as the current instance</returns>
        public override bool Equals(object candidate)
        {
            MrcUdpPortKey mrcUdpKey = candidate as MrcUdpPortKey;
            return mrcUdpKey != null
                   && String.Equals(PortName, mrcUdpKey.PortName, StringComparison.OrdinalIgnoreCase)
                   && base.Equals(candidate);
        }
    }
}
