/*
 * Describes the network subview. Interfaces and the gateway are NetworkInterfaceViewItem objects,
 * flags show the gateway and DHCP fields, and ValidatingIpAddress asks the caller to check
 * addresses.
 */
using System;
using System.Collections.Generic;

using Taltezo.HmiLib.Network;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface {
	public interface INetworkView : ISubView {
		event EventHandler<IpAddressValidationEventArgs> ValidatingIpAddress;
		ICollection<NetworkInterfaceViewItem> InterfaceCollection { get; set; }
		NetworkInterfaceViewItem Gateway { get; set; }
		bool ShowGateway { get; set; }
		bool ShowDhcp { get; set; }
	}
}
