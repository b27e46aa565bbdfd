/*
 * Contract for a data pool settings view. The UDP address and port are plain strings checked
 * through validation events, and the network interface sits beside a list filled by
 * PopulateNetworkInterfaceList.
 */
using System;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;

namespace Taltezo.ClientConfiguration.Windowed.View
{
    public interface IDataPoolView : ISubView, IDisposable
    {
        event EventHandler<ValidationEventArgs<string>> ValidatingUdpAddress;
        event EventHandler<ValidationEventArgs<string>> ValidatingUdpPort;
        void Clear();
        void PopulateNetworkInterfaceList(string[] values);
        string DataPoolName { get; set; }
        string NetworkInterface { get; set; }
        string UdpAddress { get; set; }
        string UdpPort { get; set; }
        bool Enabled { get; set; }
    }
}
