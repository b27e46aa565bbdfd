/*
 * Loads, edits and saves the network interface settings and the default gateway held in a storage
 * container, in one of two layouts chosen by the OS value. For BUDGET_INS, one interface is read
 * from and written to the given container itself, and the gateway is fixed. For other OS values,
 * each child container holds one interface, and the gateway is kept under the GatewayAddress and
 * GatewayIf keys. Interface names are translated between the physical names used in storage and
 * the logical names shown in the model through NavEngineInterfaceMapper. CheckForErrors is used to
 * validate the edited items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Taltezo.HmiLib.Utils;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Conversion;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel
{
	public class NetworkInterfaceModelItem
	{
		public string Interface { get; set; }
		public bool UsingDhcp { get; set; }
		public string IpAddress { get; set; }
		public string SubnetMask { get; set; }
	 }

	public class NetworkModel : INetworkModel
	{
		/// <summary>
		/// IpAddressIsEmpty treats this value, like null or an empty string, as an empty address,
		/// ignoring case.
		/// </summary>
		private const string JUST_DOTS = "...";
		public const string DHCP_PATTERN = "DHCP";
		public const string NONE_GATEWAY = "NONE";

		private ICollection<NetworkInterfaceModelItem> _interfaceCollection;
		/// <summary>
		/// The gateway object is created once and never replaced. Load and callers change its
		/// fields in place, so Gateway returns the same instance for the model's lifetime.
		/// </summary>
		private readonly NetworkInterfaceModelItem _gatewayInterface;

		public NetworkModel()
		{
			_interfaceCollection = new List<NetworkInterfaceModelItem>();
			_gatewayInterface = new NetworkInterfaceModelItem();
		}

		public ICollection<NetworkInterfaceModelItem> InterfaceCollection { get { return _interfaceCollection; } set { _interfaceCollection = value; } }
		public NetworkInterfaceModelItem Gateway { get { return _gatewayInterface; } }

		public static bool IpAddressIsEmpty(string ipAddress)
		{
			return string.IsNullOrEmpty(ipAddress) || string.Equals(ipAddress, JUST_DOTS, StringComparison.OrdinalIgnoreCase);
		}

		public bool SupportsNetworkChanges(EngineNetworkInterfaceMapper.EOS puOS)
		{
			return puOS == EngineNetworkInterfaceMapper.EOS.BUDGET_NAV || puOS == EngineNetworkInterfaceMapper.EOS.BUDGET_INS;
		}

		public bool Load(IStorageContainer storageContainer, EngineNetworkInterfaceMapper.EOS puOS)
		{
			var success = false;
			if (storageContainer != null)
			{
				// The collection is cleared before either layout is read. A Load that fails
				// therefore leaves only the interfaces read before the failure.
				_interfaceCollection.Clear();
				if (puOS == EngineNetworkInterfaceMapper.EOS.BUDGET_INS)
				{
					var networkInterfaceItem = LoadInterface(storageContainer);
					if (networkInterfaceItem != null)
					{
						networkInterfaceItem.Interface = "Network interface";
						_interfaceCollection.Add(networkInterfaceItem);

						// Setting gateway as 0.0.0.0 since this is universally forbidden as a gateway destination and cannot be accidentally configured.
						_gatewayInterface.IpAddress = "0.0.0.0";
						_gatewayInterface.Interface = string.Empty;
						success = true;
					}
					else
						return false;
				}
				else
				{
					// Every child container must give a readable interface with a non-empty
					// logical name. The first one that does not makes Load return false right
					// away, and the gateway is then left unchanged.
					foreach (var container in storageContainer.ChildContainers)
					{
						var item = LoadInterface(container);
						if (item != null && !string.IsNullOrEmpty(item.Interface))
							_interfaceCollection.Add(item);
						else
							return false;
					}
					bool gatewayAddressFound, gatewayInterfaceFound;
					// The defaults are used only when a key is missing. The gateway fields are
					// still set from them, but the found flags make Load return false. For
					// example, a missing GatewayIf gives the logical name of "lan1" and a false
					// result.
					var gatewayAddress = storageContainer.GetString("GatewayAddress", "127.0.0.1", out gatewayAddressFound);
					var gatewayInterfaceName = storageContainer.GetString("GatewayIf", "lan1", out gatewayInterfaceFound);
					_gatewayInterface.Interface = NavEngineInterfaceMapper.Instance.GetLogicalName(gatewayInterfaceName);
					// A stored "NONE" or an empty address becomes an empty string in the model.
					// Save turns an empty address back into "NONE".
					if (string.IsNullOrEmpty(gatewayAddress) || string.Equals(gatewayAddress, NONE_GATEWAY, StringComparison.OrdinalIgnoreCase))
						_gatewayInterface.IpAddress = string.Empty;
					else
						_gatewayInterface.IpAddress = gatewayAddress;

					// The result depends only on whether both gateway keys were found. A container
					// with no child containers but with both keys still loads successfully.
					success = gatewayAddressFound && gatewayInterfaceFound;
				}
			}
			return success;
		}

		public bool Save(IStorageContainer storageContainer, EngineNetworkInterfaceMapper.EOS puOS)
		{
			var success = false;
			if (storageContainer != null)
			{
				if (puOS == EngineNetworkInterfaceMapper.EOS.BUDGET_INS)
				{
					// Only the first interface is saved in this layout, and no gateway keys are
					// written. An empty collection makes Save return false.
					var networkInterface = _interfaceCollection.FirstOrDefault();
					if (networkInterface != null)
						success = SaveInterface(storageContainer, networkInterface);
					else
						success = false;

				}
				else
				{
					foreach (var item in _interfaceCollection)
					{
						var containerName = NavEngineInterfaceMapper.Instance.GetPhysicalName(item.Interface);
						// Each interface is written to the child container named by the physical
						// name of its logical interface name.
						var childContainer = storageContainer.GetChildContainer(containerName);
						if (!SaveInterface(childContainer, item))
							return false;
					}
					var gatewayInterfaceName = NavEngineInterfaceMapper.Instance.GetPhysicalName(_gatewayInterface.Interface);
					var gateway = IpAddressIsEmpty(_gatewayInterface.IpAddress) ?
										NONE_GATEWAY :
										_gatewayInterface.IpAddress;
					success = storageContainer.SetString("GatewayAddress", gateway);
					// Because of &=, both keys are written even when the first write fails. The
					// result is true only if both writes succeed.
					success &= storageContainer.SetString("GatewayIf", gatewayInterfaceName);
				}
			}
			return success;
		}

		public bool CheckForErrors(out string message)
		{
			message = string.Empty;
			foreach (var item in _interfaceCollection)
			{
				// An interface counts as invalid when either its address or its mask is empty, but
				// only if it does not use DHCP. The method returns true on the first invalid
				// interface, with the message set.
				var emptyIpAddress = IpAddressIsEmpty(item.IpAddress) || IpAddressIsEmpty(item.SubnetMask);
				if (emptyIpAddress)
					if (!item.UsingDhcp)
					{
						message = "An IP address is invalid";
						return true;
					}
			}
			return false;
		}

		private static NetworkInterfaceModelItem LoadInterface(IStorageContainer storageContainer)
		{
			if (storageContainer != null)
			{
				bool success1, success2;
				var name = NavEngineInterfaceMapper.Instance.GetLogicalName(storageContainer.Identifier);
				// When a key is missing, its default is returned and the matching flag is false,
				// so the method returns null instead of an item built from defaults.
				var ipAddress = storageContainer.GetString("IpAddress", "127.0.0.1", out success1);
				var subNetMask = storageContainer.GetString("IpMask", "255.255.255.255", out success2);

				if(success1 && success2)
				{
					var usingDhcp = String.Equals(ipAddress, DHCP_PATTERN, StringComparison.OrdinalIgnoreCase);

					IPAddress dummy;
					if (!usingDhcp && !IPAddress.TryParse(ipAddress, out dummy))
						return null;

					var item = new NetworkInterfaceModelItem
												{
													Interface = name,
													UsingDhcp = usingDhcp,
													IpAddress = ipAddress,
													SubnetMask = subNetMask
												};
						
					return item;
				}
			}
			return null;
		}

		private static bool SaveInterface(IStorageContainer storageContainer, NetworkInterfaceModelItem item)
		{
			if (storageContainer != null && item != null)
			{
				// A DHCP interface writes "DHCP" instead of its address, which matches the check
				// LoadInterface makes.
				var success = storageContainer.SetString("IpAddress", item.UsingDhcp ? DHCP_PATTERN : item.IpAddress);

				success &= storageContainer.SetString("IpMask", item.SubnetMask);
					return success;
			}
			return false;
		}

		private static int StartIndex(EngineNetworkInterfaceMapper.EOS puOS)
		{
			return 1;
		}

		/// <summary>
		/// Returns 1 for BUDGET_INS, which uses a single interface, and 4 for any other OS value.
		/// </summary>
		public static int EndIndex(EngineNetworkInterfaceMapper.EOS puOS)
		{
			if (puOS == EngineNetworkInterfaceMapper.EOS.BUDGET_INS)
				return 1;
			return 4;
		}
	}

}
