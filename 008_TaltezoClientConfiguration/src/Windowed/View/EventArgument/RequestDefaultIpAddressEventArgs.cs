/*
 * Asks for the default IP address of a network type; the address stays null until assigned, so
 * callers must allow for that.
 */
using System;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class RequestDefaultIpAddressEventArgs : EventArgs
    {
        public RequestDefaultIpAddressEventArgs(NetworkType protocolType)
        {
            ProtocolType = protocolType;
        }

        public NetworkType ProtocolType { get; private set; }

        public string DefaultIpAddress { get; set; }
    }
}
