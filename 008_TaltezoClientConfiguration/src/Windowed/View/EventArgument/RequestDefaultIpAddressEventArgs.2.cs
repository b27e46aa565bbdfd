using System;
using Taltezo.HmiLib.Network;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    /// <summary>
    /// Event argument class that describes the needs for and contains results from
    /// user requests for the default IP address to be used on currently selected
    /// network port on a peripheral device.
    /// </summary>
    public class RequestDefaultIpAddressEventArgs : EventArgs
    {
        /// <summary>
        /// Default constructor for the RequestDefaultIpAddressEventArgs class.
        /// </summary>
        /// <param name="protocolType">The type of protocol (UDP, TCP) to request default ip address for.</param>
        public RequestDefaultIpAddressEventArgs(UdpPortSetup.EUdpType protocolType)
        {
            // Protocol is fixed at construction; only the result address is filled in by the
            // handler.
            this.ProtocolType = protocolType;
        }

        /// <summary>
        /// Gets or sets the type of protocol (UDP, TCP)
        /// </summary>
        public UdpPortSetup.EUdpType ProtocolType { get; private set; }

        /// <summary>
        /// Gets or sets the default IP address to be used on currently
        /// selected network port on a peripheral device.
        /// </summary>
        public string DefaultIpAddress { get; set; }
    }
}
