using System;
using System.Net;
using System.Text.RegularExpressions;
using Taltezo.HmiLib.Utils;
using Taltezo.Services.i18n;
using Taltezo.Services.Network;

namespace Taltezo.HmiLib.Network
{
	/// <summary>
	/// Defines a udp port setup
	/// </summary>
	public class UdpPortSetup : PortSetup
	{
		/// <summary>
		/// Represents a valid udp port config string: udp type, network interface, remote address, local port and remote port
		/// </summary>
		public const string UDP_PORT_PATTERN = "^udp\\s+(?<UdpType>uc|bctx|bcrx|mctx|mcrx)\\s+(?<NetworkInterface>(?:ether|eth|lan)\\d{1}|any)\\s+(?<RemoteAddress>(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\\.(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\\.(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\\.(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)|any)\\s+(?<LocalPort>\\d{3,}|any)\\s+(?<RemotePort>\\d{3,}|any)(?: \\d*)?$";
		/// <summary>
		/// Represents a valid udp port info string with an optional network interface and a local/remote port pair.
		/// </summary>
		public const string UDP_PORT_INFO_PATTERN = "^udp\\s+((?<NetworkInterface>(?:ether|eth|lan)\\d{1})\\:)?(?<LocalPort>0|\\d{3,})/(?<RemotePort>0|\\d{3,})$";

#region Enumrations		
		/// <summary>
		/// Defines the different types of UDP connections
		/// </summary>
		public enum EUdpType : int
		{
			/// <summary>
			/// _UNDEFINED is the value of a new instance and the result of ParseUdpType for unknown
			/// text.
			/// </summary>
			_UNDEFINED = 0,
			/// <summary>
			/// A unicast udp connection that can both transmit and recieve
			/// </summary>
			UNICAST = 1,
			/// <summary>
			/// Broadcast udp connection that specializes in only transmitting
			/// </summary>
			BROADCAST_TX = 2,
			/// <summary>
			/// Broadcast udp connection that specializes in only recieving
			/// </summary>
			BROADCAST_RX = 3,
			/// <summary>
			/// Multicast udp connection that specializes in only transmitting
			/// </summary>
			MULTICAST_TX = 4,
			/// <summary>
      /// Multicast udp connection that specializes in only recieving
			/// </summary>
			MULTICAST_RX = 5,
			/// <summary>
			/// Unicast transmit with broadcast receive
			/// </summary>
			UNICAST_BCRX = 6,
			/// <summary>
			/// Unicast transmit with multicast receive
			/// </summary>
			UNICAST_MCRX = 7,
			/// <summary>
			/// A port that is not used
			/// </summary>
			IGNORE = 8
		};
#endregion

		#region Private fields
		private EUdpType _udpType;
		private string _remoteIp;
		#endregion
		
		#region Public Properties
		/// <summary>
		/// Gets or sets the type of the UDP connection
		/// </summary>
		/// <value>The type of the UDP connection.</value>
		public EUdpType UdpType
		{
			get { return _udpType; }
			set {_udpType = value;}
		}

		/// <summary>
		/// Gets or sets the remote ip of the connection.
		/// If this value is null or empty, it means that the same ip as the networkInterface address is used as well
		/// </summary>
		/// <value>The remote ip.</value>
		public string RemoteIp
		{
			get { return _remoteIp; }
			set { _remoteIp = value; }
		}

		/// <summary>
		/// returns true if the remoteip attribute has a value Valid to an IPAddress
		/// </summary>
		public bool ValidRemoteIp
		{
			get
			{
				IPAddress address;
				// A null or empty remote IP gives false.
				return IPAddress.TryParse(_remoteIp, out address);
			}
		}

		/// <summary>
		/// gets the Specific udpPortKey from the parent class
		/// </summary>
		public UdpPortKey UdpPortKey
		{
			// This is null when PortKey is not a UdpPortKey. IsInvalid, ToDisplayString and
			// ToConfigString use it without a check.
			get { return PortKey as UdpPortKey; }
		}
		#endregion

		#region PortSetup Members
		/// <summary>
		/// Overriden. Returns if udp port is invalid
		/// </summary>
		public override bool IsInvalid
		{
			// Only the network interface decides validity. Ports and the remote IP are not
			// checked.
			get { return IsNetworkInterfaceInvalid(UdpPortKey.NetworkInterface); }
		}

		/// <summary>
		/// Return true if the given networkinterface value is invalid
		/// </summary>
		/// <param name="networkInterface">Network interface name</param>
		/// <returns>true if first paramater is invalid network interface name</returns>
		public static bool IsNetworkInterfaceInvalid(string networkInterface)
		{
			return string.Equals(networkInterface, INVALID, StringComparison.OrdinalIgnoreCase);
		}

		#endregion
		
#region Constructor
		/// <summary>
		/// Initializes a new instance of the UdpPortSetup class.
		/// </summary>
		/// <param name="key">The unique (table) key of the port instance</param>
		protected UdpPortSetup(UdpPortKey key)
		{
		  PortKey = key;
		}
#endregion

#region public methods

		/// <summary>
		/// Creates a default udpPort: This udp port will return true when checking the IsNone property.
		/// </summary>
		public static UdpPortSetup Create()
		{
			// A NONE port has an all-empty key. The display and config strings return early on
			// IsNone before reading the key.
			UdpPortKey portKey = new UdpPortKey(string.Empty, string.Empty, string.Empty);
			return new UdpPortSetup(portKey)
			{
				IsNone = true
			};
		}

		/// <summary>
    /// Creates a UdpPort instance.
		/// </summary>
		/// <param name="logicalNetworkInterface">The logical network interface.</param>
		/// <param name="localPort">The local port.</param>
		/// <param name="remotePort">The remote port.</param>
		/// <param name="udpType">Type of the UDP.</param>
		/// <param name="remoteAddress">The remote address.</param>
		public static UdpPortSetup Create(string logicalNetworkInterface, string localPort, string remotePort, EUdpType udpType, string remoteAddress)
		{
			// A port of "0" means any port, so "0" becomes "any" and "5000" is kept as it is.
			remotePort = string.Compare(remotePort, "0", StringComparison.OrdinalIgnoreCase) == 0 ? "any" : remotePort;
			localPort = string.Compare(localPort, "0", StringComparison.OrdinalIgnoreCase) == 0 ? "any" : localPort;
			// The key takes (interface, remote, local), which is the reverse of the order of this
			// method's port parameters.
			UdpPortKey portKey = new UdpPortKey(logicalNetworkInterface, remotePort, localPort);
			var result = new UdpPortSetup(portKey) {UdpType = udpType};
			// A remote address of "any" is allowed only for broadcast types, where it becomes
			// 255.255.255.255. Every other type throws.
			if (string.Equals(remoteAddress, "any", StringComparison.OrdinalIgnoreCase))
			{
				if (result.UdpType == EUdpType.BROADCAST_RX || result.UdpType == EUdpType.BROADCAST_TX)
				{
					result.RemoteIp = IPAddress.Broadcast.ToString();
				}
				else
				{
					throw new ArgumentException("'any' is not valid for UDP port for anything else than broadcast", "portString");
				}
			}
			else
			{
				result.RemoteIp = remoteAddress;
			}
			return result;
		}
		
		/// <summary>
		/// Parses a string that defines a udp port and creates a ports instance that represents the port.
		/// 
		/// The port pattern of a valid udp port is:
		/// * udp [udpType] [netInterface] [remoteAddress](address / any) [localPort] [remotePort] ex: 'udp uc eth0 192.168.0.11 5000 5001' 
		/// For uc, mctx and mcrx, remoteAddress may not be any
		/// For bctx and bcrx, remoteAddress may be any, which maps to the broadcast address. 
		/// </summary>
		/// <param name="candidate">The string which describes the udp port</param>
		/// <returns>A udp port instance that represents the description string, or null if the description string is invalid.</returns>
		public static UdpPortSetup Parse(string candidate)
		{
			// The match ignores case, so "UDP UC ETH0 …" is accepted. A null candidate fails at
			// Trim. A mismatch returns null, but "any" as the remote address on a non-broadcast
			// type throws.
			Match info = Regex.Match(candidate.Trim(), UDP_PORT_PATTERN, RegexOptions.IgnoreCase);
			if (info.Success)
			{
				string networkInterface = string.IsNullOrEmpty(info.Groups["NetworkInterface"].Value)
																	? "any"
																	: info.Groups["NetworkInterface"].Value;
				string logicalNetworkInterface = networkInterface.CompareTo("any") != 0
																					 ? NavEngineInterfaceMapper.Instance.GetLogicalName(networkInterface)
																					 : "any";
			  // A physical interface the mapper does not know is stored as INVALID, so the port is
			  // still created and IsInvalid reports it.
			  if (string.IsNullOrEmpty(logicalNetworkInterface))
			  {
          logicalNetworkInterface = INVALID;
			  }
				string remotePort = string.Compare(info.Groups["RemotePort"].Value, "0", StringComparison.OrdinalIgnoreCase) == 0 ? "any" : info.Groups["RemotePort"].Value;
				string localPort = string.Compare(info.Groups["LocalPort"].Value, "0", StringComparison.OrdinalIgnoreCase) == 0 ? "any" : info.Groups["LocalPort"].Value;
				UdpPortKey key = new UdpPortKey(logicalNetworkInterface, remotePort, localPort);
				UdpPortSetup result = new UdpPortSetup(key);
				// ParseUdpType lowercases its input, so type tokens in upper case that passed the
				// case-insensitive match still map.
				result.UdpType = ParseUdpType(info.Groups["UdpType"].Value);
				if (string.Equals(info.Groups["RemoteAddress"].Value, "any", StringComparison.OrdinalIgnoreCase))
				{
					if (result.UdpType == EUdpType.BROADCAST_RX || result.UdpType == EUdpType.BROADCAST_TX)
					{
						result.RemoteIp = IPAddress.Broadcast.ToString();
					}
					else
					{
						throw new ArgumentException("'any' is not valid for UDP port for anything else than broadcast", "portString");
					}
				}
				else
				{
					result.RemoteIp = info.Groups["RemoteAddress"].Value;
				}
				return result;
			}
			return null;
		}

		/// <summary>
		/// Returns a display string of the udp port
		/// </summary>
		/// <returns>A display string of the udp port</returns>
		public override string ToDisplayString()
		{
			if (IsNone)
			{
				return "NONE";
			}

			string port = string.Empty;
			string udpType = string.Empty;
			// Receiving types show their local port and all other types show the remote port.
			if (UdpType == EUdpType.BROADCAST_RX || UdpType == EUdpType.MULTICAST_RX)
			{
				port = UdpPortKey.LocalPort;
			}
			else
			{
				port = UdpPortKey.RemotePort;
			}
			switch (UdpType)
			{
				case EUdpType.BROADCAST_RX:
				case EUdpType.BROADCAST_TX:
					udpType = "BROADCAST";
					break;
				case EUdpType.MULTICAST_RX:
				case EUdpType.MULTICAST_TX:
					udpType = "MULTICAST";
					break;
				case EUdpType.UNICAST:
					udpType = "UNICAST";
					break;
			}
			string networkInterface = string.Empty;
			if (IsInvalid)
			{
				networkInterface = INVALID;
			}
			else
			{
				networkInterface = UdpPortKey.NetworkInterface;
			}
			// The form is "UDP <interface> <port> <type>". _UNDEFINED leaves the type part empty.
			return "UDP " + networkInterface + " " + port + " " + udpType;
		}
		
		/// <summary>
		/// Returns a config string of the udp port
		/// </summary>
		/// <returns>A config string of the udp port</returns>
		public override string ToConfigString()
		{
			if (IsNone)
			{
				return "none";
			}

			// The logical name is turned back into a physical name, and a name with no mapping is
			// written as "any".
			string physicalNetworkInterface = NavEngineInterfaceMapper.Instance.GetPhysicalName(UdpPortKey.NetworkInterface);
			string remoteIp = RemoteIp ?? string.Empty;
			if (ShouldConvertToAny(RemoteIp))
			{
				remoteIp = "any";
			}
		  // Fields are written in the order the parse pattern reads them, with the local port
		  // before the remote port. Only MULTICAST_TX gets " 5" at the end, which the pattern's
		  // optional trailing number accepts and Parse ignores.
		  string result = string.Format(ENFormat.FrameworkCulture,"udp {0} {1} {2} {3} {4}{5}", 
				UdpTypeToString(UdpType),
				physicalNetworkInterface == null ? "any" : physicalNetworkInterface,
				remoteIp,
				UdpPortKey.LocalPort, 
				UdpPortKey.RemotePort,
				(UdpType == EUdpType.MULTICAST_TX) ? " 5" : "");
			return result;
		}

		/// <summary>
		/// Returns string that represents the current UdpPortSetup instance
		/// </summary>
		/// <returns>String that represents the current UdpPortSetup instance</returns>
		public override string ToString()
		{
		  return ToConfigString();
		}

		public static bool IsUnicast(EUdpType udpType)
		{
			return udpType == EUdpType.UNICAST || udpType == EUdpType.UNICAST_BCRX || udpType == EUdpType.UNICAST_MCRX;
		}

		public static bool IsBroadCast(EUdpType udpType)
		{
			return udpType == EUdpType.BROADCAST_TX || udpType == EUdpType.BROADCAST_RX;
		}

		public static bool IsMulticast(EUdpType udpType)
		{
			return udpType == EUdpType.MULTICAST_TX || udpType == EUdpType.MULTICAST_RX;
		}

		/// <summary>
		/// True for the port text "any" (any port).
		/// </summary>
		public static bool IsPortAny(string port)
		{
			return port != null && string.Equals(port.Trim(), "any", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Whether a configured type fits the type that the remote address calls for: the same type,
		/// a unicast variant for a unicast address, or a unicast port that receives the broadcast or
		/// multicast the address names.
		/// </summary>
		public static bool IsProtocolMatch(EUdpType addressType, EUdpType configuredType)
		{
			if (addressType == configuredType)
				return true;
			switch (addressType)
			{
				case EUdpType.UNICAST:
					return IsUnicast(configuredType);
				case EUdpType.BROADCAST_RX:
					return configuredType == EUdpType.UNICAST_BCRX;
				case EUdpType.MULTICAST_RX:
					return configuredType == EUdpType.UNICAST_MCRX;
				default:
					return false;
			}
		}

		private static bool ShouldConvertToAny(string address)
		{
			bool result = false;
			IPAddress ip;
			if (IPAddress.TryParse(address, out ip))
			{
				if (IPAddress.Any.Equals(ip))
				{
					result = true;
				}
				else
				{
					result = IPAddressUtil.IsBroadcastAddress(ip);
				}
			}
			return result;
		}
		
		/// <summary>
		/// Returns the UDP type that correspons to the udp type string
		/// </summary>
		/// <param name="udpTypeString">The udp type string first received from the port input parameter</param>
		/// <returns>The udp type corresponding to udpTypeString, _UNDEFINED if no correct udpType found</returns>
		public static EUdpType ParseUdpType(string udpTypeString)
		{
		  // Case and surrounding whitespace are ignored. A null argument throws.
		  switch (udpTypeString.Trim().ToLower())
		  {
			  case "uc": return EUdpType.UNICAST;
			  case "bctx": return EUdpType.BROADCAST_TX;
			  case "bcrx": return EUdpType.BROADCAST_RX;
			  case "mctx": return EUdpType.MULTICAST_TX;
			  case "mcrx": return EUdpType.MULTICAST_RX;
		  }

		  return EUdpType._UNDEFINED;
		}

	  /// <summary>
		/// Returns the UDP type as displayable text
		/// </summary>
		/// <param name="udpType">The udptype to return a text for</param>
		/// <returns>The text representing the udp type, or empty in case of an unknown type</returns>
		public static string UdpTypeToString(EUdpType udpType)
		{
			switch (udpType)
			{
				case EUdpType.UNICAST: return "uc";
				case EUdpType.BROADCAST_TX: return "bctx";
				case EUdpType.BROADCAST_RX: return "bcrx";
				case EUdpType.MULTICAST_TX: return "mctx";
				case EUdpType.MULTICAST_RX: return "mcrx";
			}

			// _UNDEFINED gives an empty string, so a config string built for it does not match
			// UDP_PORT_PATTERN.
			return string.Empty;
		}
#endregion
	}
}
