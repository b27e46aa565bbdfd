/*
 * Converts IPv4 addresses between UInt32 values, dotted strings and IPAddress objects, classifies
 * them by their leading bytes and looks up local and interface addresses. The UInt32 forms use
 * BitConverter, so the byte order is the machine's; on a little-endian machine the lowest byte is
 * the first octet. ToIP, FromIP and Address share that convention, which lets them be used as
 * inverses of each other.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Taltezo.Services.Network {
	public static class IPAddressUtil {

		public static string ToIP(UInt32 val) {
			Byte[] values = BitConverter.GetBytes(val);
			return (String.Format("{0}.{1}.{2}.{3}", values[0], values[1], values[2], values[3]));
		}

		public static string ToIPWithZeroToLoopBack(UInt32 val) {
            if (val == 0) {
                return IPAddress.Loopback.ToString();
            }
            return ToIP(val);
		}

        public static IPAddress ToIPAddress(UInt32 val) {
            IPAddress ip;
            // Goes through the dotted string; if parsing fails, the result is IPAddress.None.
            if (IPAddress.TryParse(ToIP(val), out ip)) {
                return ip;
            }
            return IPAddress.None;
        }

        public static uint Address(IPAddress addr) {
            Byte[] values = addr.GetAddressBytes();
            // Any address that is not 4 bytes long, such as IPv6, gives 0.
            if (values.Length != 4) {
                return 0;
            }
            return BitConverter.ToUInt32(values, 0);
        }

        public static IPAddress ToIPAddressWithZeroToLoopBack(UInt32 val) {
            if (val == 0) {
                return IPAddress.Loopback;
            }
            return ToIPAddress(val);
        }

		public static UInt32 FromIP(string str) {
			IPAddress addr = Parse(str);
			if(addr != null) {
				Byte[] values = addr.GetAddressBytes();
				return BitConverter.ToUInt32(values, 0);
			}
			return 0;
		}


		public static bool IsLoopback(string address) {
			return IsLoopback(Parse(address));
		}

		public static bool IsLoopback(UInt32 address) {
			Byte[] values = BitConverter.GetBytes(address);
			return (values[0] == 127 && values[1] == 0 && values[2] == 0 && values[3] == 1);
		}

		public static bool IsLoopback(IPAddress address) {
			if(address != null) {
				Byte[] values = address.GetAddressBytes();
				return (values[0] == 127 && values[1] == 0 && values[2] == 0 && values[3] == 1);
			}
			return false;
		}

		public static bool IsMulticastAddress(IPAddress address) {
			if(address != null) {
				Byte[] values = address.GetAddressBytes();
				// A first octet from 224 to 239 marks a multicast address.
				return values[0] >= 224 && values[0] < 240;
			}
			return false;
		}

		public static bool IsMCGlobal(IPAddress address) {
			if(address != null) {
				Byte[] values = address.GetAddressBytes();
				// First octet 224 to 238, excluding the link-local block 224.0.0.x.
				return values[0] >= 224 && values[0] < 239 && !(values[0] == 224 && values[1] == 0 && values[2] == 0);
			}
			return false;
		}

		public static bool IsMCLinkLocal(IPAddress address) {
			if(address != null) {
				Byte[] values = address.GetAddressBytes();
				return values[0] == 224 && values[1] == 0 && values[2] == 0;
			}
			return false;
		}

		public static bool IsMCSiteLocal(IPAddress address) {
			if(address != null) {
				Byte[] values = address.GetAddressBytes();
				// Matches 239.255.x.x.
				return values[0] == 239 && values[1] == 255;
			}
			return false;
		}

		public static bool IsMCOrgLocal(IPAddress address) {
			if(address != null) {
				Byte[] values = address.GetAddressBytes();
				// Matches 239.192.x.x through 239.195.x.x.
				return values[0] == 239 && (values[1] >= 192) && (values[1] <= 195);
			}
			return false;
		}

		public static bool IsBroadcastAddress(IPAddress address) {
			if(address != null) {
				Byte[] values = address.GetAddressBytes();
				if(values[3] == 255)
					return true;
			}
			return false;
		}

		public static bool IsLocalAddress(UInt32 address) {
			return IsLocalAddress(ToIPAddress(address));
		}

		public static bool IsLocalAddress(string address) {
			return IsLocalAddress(Parse(address));
		}

        public static bool IsLocalAddress(IPAddress address) {
            try {
                if (IsLoopback(address)) {
                    return true;
                }
                // Compares against the addresses resolved for this host's name; any exception,
                // such as a DNS failure, gives false.
                IPAddress[] adapters = Dns.GetHostAddresses(Dns.GetHostName());
                return adapters.Contains<IPAddress>(address);
            } catch {
            }
            return false;
        }

		public static bool IsValid(string address) {
			IPAddress dummy;
			return IPAddress.TryParse(address, out dummy);
		}

		public static IPAddress Parse(string address) {
			IPAddress ret;
			// A null, empty or unparsable string gives IPAddress.None, never null.
			return (!String.IsNullOrEmpty(address) && IPAddress.TryParse(address, out ret) && ret != null) ? ret : IPAddress.None;
		}

		public static IPAddress GetIFAddress(string ifname) {
			return GetIFAddress(ifname, NetworkInterface.GetAllNetworkInterfaces());
		}

		public static IPAddress GetIFAddress(string ifname, NetworkInterface[] adapters) {
			foreach(NetworkInterface adapter in adapters) {
				// The interface name is compared without regard to case; the first unicast address
				// of that interface that is neither loopback nor IPv6 is returned, and
				// IPAddress.None if nothing matches.
				if(adapter.Name.Equals(ifname, StringComparison.OrdinalIgnoreCase)) {
					IPInterfaceProperties props = adapter.GetIPProperties();
					foreach(IPAddressInformation address in props.UnicastAddresses) {
						if(!IPAddress.IsLoopback(address.Address) && (address.Address.AddressFamily != System.Net.Sockets.AddressFamily.InterNetworkV6))
							return address.Address;
					}
				}
			}
            return IPAddress.None;
		}

	}
}
