/*
 * Turns a port description string into a SerialPortKey or UdpPortKey, using one of two pairs of
 * regular expressions chosen by PortKeyFormat. The candidate is lowercased and tried against the
 * serial pattern first, then the UDP pattern, and only the captured port name or network fields go
 * into the key. One shared instance is created lazily through Instance.
 */
using System;
using Taltezo.Services.i18n;

namespace Taltezo.HmiLib.Network
{
    public class PortKeyParser
    {
        private static PortKeyParser _instance;

        /// <summary>
        /// Constructor
        /// </summary>
        protected PortKeyParser()
        { }

        /// <summary>
        /// Implement Singleton pattern on PortKeyParser.
        /// </summary>
        public static PortKeyParser Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new PortKeyParser();

                return _instance;
            }
        }

        /// <summary>
        /// Parses a string candidate for key-based identification of ports.
        /// <para>E.g.: COM1, TTYA, UDP Any 14000 10000, COM1, UDP 14000 for async format</para>
        /// <para>E.g.: TTYA, COM1, UDP 14000/10000, UDP 14000/0 for pcfmt format</para> 
        /// </summary>
        /// <param name="candidate">The string which shall be parsed for such ports</param>
        /// <param name="format">The format to parse to</param>
        /// <returns>A resulting (derived) type of PortKey or null</returns>
        public PortKey Parse(string candidate, PortKeyFormat format)
        {
            PortKey ret = null;
            string serialRx = null;
            string udpRx = null;

            if (format == PortKeyFormat.Configuration)
            {
                serialRx = @"^\s*(?:async\s+)?(?<PortName>none|(?:com|tty[a-z]{1,2})\d{1,3})\s+(?<BaudRate>\d{2,})\s+(?<Parity>[eon]{1})\s+(?<DataBits>[5-8]{1})\s+(?<StopBits>[12]{1})\s*(?<ElectricalInterface>n\S*|rs-?(?:232|422))?\s*$";
                udpRx = @"^udp\s+(?<UdpType>uc|bctx|bcrx|mctx|mcrx)\s+(?<NetworkInterface>(?:ether|eth|lan)\d{1}|any)\s+(?<RemoteAddress>(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)|any)\s+(?<LocalPort>\d{3,}|any)\s+(?<RemotePort>\d{3,}|any)(?: \d*)?$";
            }
            else
            {
                // Other strings are short, e.g. "tty2" or "udp eth0:14000/0", where a port of 0 is
                // turned into "any" below.
                serialRx = @"^(?<PortName>none|(?:com|tty[a-z]{1,2})\d{1,3})*$";
                udpRx = @"^udp\s+((?<NetworkInterface>(?:ether|eth|lan)\d{1})\:)?(?<LocalPort>0|\d{3,})/(?<RemotePort>0|\d{3,})$";
            }

            // Lowercasing lets the all-lowercase patterns match input in any letter case; a null
            // candidate throws here.
            string candidateLower = candidate.ToLower(ENFormat.FrameworkCulture);
            System.Text.RegularExpressions.Match m =
                System.Text.RegularExpressions.Regex.Match(candidateLower, serialRx);

            if (m.Success)
                ret = new SerialPortKey(m.Groups["PortName"].Value);
            else
            {
                m = System.Text.RegularExpressions.Regex.Match(candidateLower, udpRx);

                if (m.Success)
                {
                    {
                        // Example: "udp eth0:14000/0" gives interface "eth0", local "14000" and
                        // remote "any"; without an interface prefix the interface becomes "any".
                        string networkInterface = String.IsNullOrEmpty(m.Groups["NetworkInterface"].Value) ? "any" :
                            m.Groups["NetworkInterface"].Value;
                        string remotePort = String.Compare(m.Groups["RemotePort"].Value, "0", StringComparison.OrdinalIgnoreCase) == 0 ? "any" :
                            m.Groups["RemotePort"].Value;
                        string localPort = String.Compare(m.Groups["LocalPort"].Value, "0", StringComparison.OrdinalIgnoreCase) == 0 ? "any" :
                            m.Groups["LocalPort"].Value;
                        // UdpPortKey takes the remote port before the local port, the reverse of
                        // the capture order.
                        ret = new UdpPortKey(networkInterface, remotePort, localPort);
                    }
                }
            }

            // Null when neither pattern matches.
            return ret;
        }
    }
}
