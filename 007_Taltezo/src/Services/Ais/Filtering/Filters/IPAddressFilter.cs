/*
 * Passes AIS data only when the sender's IP address matches one of a configured list of address
 * patterns. SetConfiguration splits the "address" string on semicolons and parses it into the
 * addresses array. TransmitSentences then compares the source against each entry byte by byte,
 * treating 255 as a wildcard byte. Until a non-empty list is configured, the filter passes
 * nothing.
 */
using System;
using System.Collections;
using System.Net;
using Taltezo.Services.Nmea;
using Taltezo.UI.Controls.AisFilters;



namespace Taltezo.Services.Ais.Filtering.Filters {
    /* Configuration: address : xx.xx.xx.xx */

    public class IPAddressFilter : GroupedFilter {

        private IPAddress[] addresses;
        /// <summary>
        /// Keeps the raw text so Configuration returns exactly what was set, including entries that
        /// failed to parse.
        /// </summary>
        private string filterstring;


        public IPAddressFilter() {
            addresses = new IPAddress[0];
            filterstring = "";
        }


        public override bool TransmitSentences(NmeaSentence[] sentences, AisMessage msg, IPAddress source) {
            if (addresses == null || addresses.Length == 0) {
                return false;
            }

            foreach (IPAddress address in addresses) {
                if (AddressMatch(address, source))
                    return true;
            }

            return false;
        }


        /// <summary>
        /// A pattern byte of 255 matches any source byte, so pattern a.b.255.255 matches every
        /// source a.b.x.y but no source whose first two bytes differ.
        /// </summary>
        protected bool AddressMatch(IPAddress pattern, IPAddress address) {
            byte[] match = pattern.GetAddressBytes();
            byte[] addr = address.GetAddressBytes();

            // Mixing an IPv4 pattern with an IPv6 source gives arrays of different length; such
            // a pair never matches.
            if (match.Length != addr.Length)
                return false;

            for (int i = 0; i < match.Length; i++) {
                if (match[i] == 255)
                    continue;

                if (match[i] != addr[i])
                    return false;
            }

            return true;
        }


        public override void SetConfiguration(IDictionary settings) {
            if (settings == null)
                return;

            // A missing key or a non-string value gives null, which leaves the previous address
            // list in place.
            filterstring = settings["address"] as string;

            if (filterstring != null) {
                ArrayList adds = new ArrayList();
                foreach (string str in filterstring.Split(";".ToCharArray())) {
                    // Entries that IPAddress.Parse rejects are dropped silently, such as the empty
                    // piece left by a trailing semicolon.
                    try { // 255.255.255.255
                        IPAddress add = IPAddress.Parse(str);
                        adds.Add(add);
                    }
                    catch {
                    }
                }
                addresses = new IPAddress[adds.Count];
                adds.CopyTo(addresses);
            }
        }


        public override FilterControl EditorControl {
            get {
                return new IPAddressControl();
            }
        }


        public override bool Configurable {
            get { return true; }
        }


        public override IDictionary Configuration {
            get {
                Hashtable s = new Hashtable();

                s["address"] = filterstring;

                return s;
            }
        }
    }
}
