/*
 * Sub-view contract that lists network interfaces with an optional gateway entry and DHCP display,
 * and raises an event to validate IP addresses.
 */
using System.Collections.Generic;
using System;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface
{
	public interface INetworkView: ISubView
    {
		event EventHandler<IpAddressValidationEventArgs> ValidatingIpAddress;

        ICollection<NetworkInterfaceViewItem> InterfaceCollection { get; set; }
        NetworkInterfaceViewItem Gateway { get; set; }
        bool ShowGateway { get; set; }
        bool ShowDhcp { get;  set; }
	}
}
