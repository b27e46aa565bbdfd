/*
 * Models one UDP port line of the configuration: text such as "udp2 5602 MRUBIN 10 3 1 2L" is
 * parsed into a port key, remote IP, protocol, interval, token and variable list, and the same
 * fields are written back in fixed-width columns. Only the port named udp1 counts as receiving and
 * every other name as sending; that choice decides which side of the key holds the port number and
 * whether broadcast or multicast types are RX or TX. Parse tries the full pattern first and falls
 * back to a bare name-and-port match that gets protocol OFF. Interval and Token use -1 for
 * "absent", which IsInvalid and ToConfigString both rely on.
 */
using System;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

using Taltezo.Services.i18n;
using Taltezo.Services.MRU;
using Taltezo.Services.Network;

namespace Taltezo.HmiLib.Network
{
    public class MrcUdpPortSetup : UdpPortSetup, IMrcPortSetup
    {
        /// <summary>
        /// Matches only the name, which must be "udp" plus exactly one digit, and a port of at
        /// least three digits; used as the fallback when the full pattern fails.
        /// </summary>
        public const string MRC_UDP_PORT_IDENTIFIER = @"^(?<PortName>udp\d{1})\s+(?<Port>\d{3,})";

        /// <summary>
        /// Example "udp2 5602 MRUBIN 10 3 1 2L 7" gives PortName udp2, Port 5602, no IpAddress,
        /// Protocol MRUBIN, Interval 10, Token 3, Vars "1 2L 7"; Interval and Token are optional
        /// only as a pair, and Vars needs both.
        /// </summary>
        public const string MRC_UDP_PORT_PATTERN = @"^(?<PortName>udp\d{1})\s+(?<Port>\d{3,})(?:\s+(?<IpAddress>\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3}))?" +
                                                   @"\s+(?<Protocol>[a-zA-Z0-9]+)(?:\s+(?<Interval>\d+)\s+(?<Token>\d+)(?:\s+(?<Vars>(\d+L?\s*)+))?)?$";

        public MrcUdpPortSetup(MrcUdpPortKey key)
            : base(key)
        {
        }

        public string Protocol { get; set; }

        public int Interval { get; set; }

        public int Token { get; set; }

        public string Variables { get; set; }

        public override bool IsInvalid
        {
            get
            {
                // It is invalid to have Mru5+ Protocols NmeaP and MruBin without an Interval and Token.
                Mru5pProtocols protocol = MrcParseUtility.ParseMru5PlusProtocol(this.Protocol);
                // Example: a port from the short Create has Interval -1 and Token -1, so with
                // protocol MRUBIN it is invalid; a Token of 5 alone is enough to make it valid.
                return (protocol == Mru5pProtocols.MRU5P_P_MRUBIN || protocol == Mru5pProtocols.MRU5P_P_NMEAP) && this.Interval <= 0 && !(this.Token > 0);
            }
        }

        public override InterfaceDirection Direction
        {
            get
            {
                MrcUdpPortKey key = this.PortKey as MrcUdpPortKey;

                // Direction depends only on the key's port name, so it is already correct before
                // Protocol or UdpType are set.
                if (!TestIfReceivePort(key.PortName))
                {
                    return InterfaceDirection.Out;
                }

                return InterfaceDirection.In;
            }
        }

        public static MrcUdpPortSetup Create(string portName, string portNumber, string protocol)
        {
            bool receive = TestIfReceivePort(portName);
            // The port number goes into one slot of the key and "any" into the other depending on
            // direction; ToDisplayString and ToConfigString read it back from LocalPort for udp1
            // and RemotePort otherwise.
            MrcUdpPortKey key = new MrcUdpPortKey(portName, receive ? "any" : portNumber, receive ? portNumber : "any");

            MrcUdpPortSetup portSetup = new MrcUdpPortSetup(key);
            portSetup.Protocol = protocol;
            portSetup.RemoteIp = IPAddress.Broadcast.ToString();
            portSetup.UdpType = portSetup.Direction == InterfaceDirection.In ? EUdpType.BROADCAST_RX : EUdpType.BROADCAST_TX;
            // -1 marks Interval and Token as absent, so ToConfigString omits them and IsInvalid
            // treats them as missing.
            portSetup.Interval = -1;
            portSetup.Token = -1;
            portSetup.Variables = string.Empty;

            return portSetup;
        }

        public static MrcUdpPortSetup Create(string portName, string portNumber, string protocol, string ipAddress, int interval, int token, string variables)
        {
            MrcUdpPortSetup portSetup = Create(portName, portNumber, protocol);

            portSetup.RemoteIp = ipAddress;
            // The given address replaces the broadcast default, and the UDP type is recomputed
            // from it; an unparseable address yields _UNDEFINED.
            portSetup.UdpType = UdpTypeFromAddress(ipAddress, portSetup.Direction == InterfaceDirection.In);

            portSetup.Interval = interval;
            portSetup.Token = token;
            portSetup.Variables = variables;

            return portSetup;
        }

        public static MrcUdpPortSetup Parse(string candidate)
        {
            // IgnoreCase lets "UDP1" match, and TestIfReceivePort also ignores case, so such a
            // line is still treated as receiving.
            Match match = Regex.Match(candidate.Trim(), MRC_UDP_PORT_PATTERN, RegexOptions.IgnoreCase);

            if (match.Success)
            {
                bool receive = TestIfReceivePort(match.Groups["PortName"].Value);
                MrcUdpPortKey key = new MrcUdpPortKey(match.Groups["PortName"].Value, receive ? "any" : match.Groups["Port"].Value, receive ? match.Groups["Port"].Value : "any");

                MrcUdpPortSetup portSetup = new MrcUdpPortSetup(key);
                portSetup.Protocol = match.Groups["Protocol"].Value;
                // When the line has no address the port defaults to broadcast, matching what
                // Create does.
                portSetup.RemoteIp = match.Groups["IpAddress"].Length > 0 ? match.Groups["IpAddress"].Value : IPAddress.Broadcast.ToString();
                portSetup.UdpType = UdpTypeFromAddress(portSetup.RemoteIp, receive);
                portSetup.Interval = MrcPropertiesHelper.ParseIntegerFromGroup(match, "Interval");
                portSetup.Token = MrcPropertiesHelper.ParseIntegerFromGroup(match, "Token");
                portSetup.Variables = match.Groups["Vars"].Value;

                return portSetup;
            }

            // Reached for lines that carry a valid name and port but not a valid remainder, e.g.
            // "udp1 5602" with no protocol; the result gets protocol OFF.
            match = Regex.Match(candidate.Trim(), MRC_UDP_PORT_IDENTIFIER, RegexOptions.IgnoreCase);

            if (match.Success)
            {
                return Create(match.Groups["PortName"].Value, match.Groups["Port"].Value);
            }

            // Returned when even the name and port fail, for example a port of only two digits.
            return null;
        }

        public override string ToDisplayString()
        {
            if (this.IsNone)
            {
                return "none";
            }

            MrcUdpPortKey key = this.PortKey as MrcUdpPortKey;
            return string.Format(ENFormat.FrameworkCulture, "{0} {1}", key.PortName, this.Direction == InterfaceDirection.In ? key.LocalPort : key.RemotePort);
        }

        public override string ToConfigString()
        {
            if (this.IsNone)
            {
                return "none";
            }

            StringBuilder configString = new StringBuilder();

            MrcUdpPortKey key = this.PortKey as MrcUdpPortKey;
            configString.AppendFormat(ENFormat.FrameworkCulture, "{0} {1}", key.PortName, this.Direction == InterfaceDirection.In ? key.LocalPort : key.RemotePort);

            IPAddress address;
            // An unparseable RemoteIp is written as the broadcast address, so the written line
            // always has an address column.
            if (IPAddress.TryParse(this.RemoteIp, out address))
            {
                configString.AppendFormat(ENFormat.FrameworkCulture, " {0,-15}", address.ToString());
            }
            else
            {
                configString.AppendFormat(ENFormat.FrameworkCulture, " {0,-15}", IPAddress.Broadcast.ToString());
            }

            configString.AppendFormat(ENFormat.FrameworkCulture, " {0,-8}", this.Protocol);

            // Nested checks follow the pattern: interval and token are written only as a pair,
            // and variables only after a token. Either one without the other is dropped.
            if (this.Interval >= 0 && this.Token >= 0)
            {
                configString.AppendFormat(ENFormat.FrameworkCulture, " {0,4}", this.Interval);

                if (this.Token >= 0)
                {
                    configString.AppendFormat(ENFormat.FrameworkCulture, " {0,2}", this.Token);

                    if (!string.IsNullOrEmpty(this.Variables))
                    {
                        configString.AppendFormat(ENFormat.FrameworkCulture, " {0}", this.Variables);
                    }
                }
            }

            // Trim removes the padding left after the protocol column when no interval follows.
            return configString.ToString().Trim();
        }

        private static MrcUdpPortSetup Create(string portName, string portNumber)
        {
            return Create(portName, portNumber, "OFF");
        }

        /// <summary>
        /// Only udp1 is a receive port; every other name, including an unknown one, is treated as
        /// sending.
        /// </summary>
        private static bool TestIfReceivePort(string portName)
        {
            return string.Equals(portName, "udp1", StringComparison.OrdinalIgnoreCase);
        }

        private static EUdpType UdpTypeFromAddress(string address, bool receive)
        {
            IPAddress ipAddress;
            if (IPAddress.TryParse(address, out ipAddress))
            {
                // Broadcast and multicast types carry the direction, while unicast is the same for
                // both directions.
                if (IPAddressUtil.IsBroadcastAddress(ipAddress))
                {
                    return receive ? EUdpType.BROADCAST_RX : EUdpType.BROADCAST_TX;
                }
                else if (IPAddressUtil.IsMulticastAddress(ipAddress))
                {
                    return receive ? EUdpType.MULTICAST_RX : EUdpType.MULTICAST_TX;
                }
                else
                {
                    return EUdpType.UNICAST;
                }
            }

            return EUdpType._UNDEFINED;
        }
    }
}
