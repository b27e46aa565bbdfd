/*
 * Converts between the text tokens used for port protocols in configuration lines and the
 * Mru5pProtocols enum, and maps each enum value to a longer label for display.
 * ParseMru5PlusProtocol and Mru5PlusProtocolToString are inverses for the fourteen listed values,
 * so a protocol read from text and written back gives the same upper-case token. Unrecognised
 * input falls back to OFF in both directions, while the display label falls back to an empty
 * string. MrcUdpPortSetup uses the parse direction to check whether a port's protocol text needs
 * an interval and token.
 */
using System;

using Taltezo.Services.MRU;
using Taltezo.Services.Network;

namespace Taltezo.HmiLib.Network
{
    public static class MrcParseUtility
    {
        /// <summary>
        /// Matching ignores case because the candidate is upper-cased with the invariant culture
        /// first, so "bin25" gives BinaryProprietary2x; a null candidate throws
        /// NullReferenceException from that call.
        /// </summary>
        public static Mru5pProtocols ParseMru5PlusProtocol(string candidate)
        {
            switch (candidate.ToUpperInvariant())
            {
                case "OFF":
                    return Mru5pProtocols.MRU5P_P_OFF;

                case "LISTEN":
                    return Mru5pProtocols.MRU5P_P_LISTEN;

                case "MRUBIN":
                    return Mru5pProtocols.MRU5P_P_MRUBIN;

                case "NMEAP":
                    return Mru5pProtocols.MRU5P_P_NMEAP;

                // Several tokens map to members whose names differ from the token (NMEAN, BIN25,
                // BIN26, PFREE, RDID), so a new token has to be added here and in
                // Mru5PlusProtocolToString under the same member to keep the round trip.
                case "NMEAN":
                    return Mru5pProtocols.Nmea0182;

                case "SOUND":
                    return Mru5pProtocols.MRU5P_P_SOUND;

                case "TSS1":
                    return Mru5pProtocols.MRU5P_P_TSS1;

                case "EM3000":
                    return Mru5pProtocols.MRU5P_P_EM3000;

                case "ATLAS":
                    return Mru5pProtocols.MRU5P_P_ATLAS;

                case "BIN23":
                    return Mru5pProtocols.MRU5P_P_BIN23;

                case "BIN25":
                    return Mru5pProtocols.BinaryProprietary2x;

                case "BIN26":
                    return Mru5pProtocols.BinaryProprietary3x;

                case "PFREE":
                    return Mru5pProtocols.MRU5P_P_PFHEAVE;

                case "RDID":
                    return Mru5pProtocols.RdiAdcp;

                // Unknown text becomes MRU5P_P_OFF rather than an error, so a misspelled token in
                // a config line reads as a port that is switched off.
                default:
                    return Mru5pProtocols.MRU5P_P_OFF;
            }
        }

        /// <summary>
        /// Produces the upper-case token that ParseMru5PlusProtocol accepts; for example
        /// BinaryProprietary3x gives "BIN26", which parses back to BinaryProprietary3x.
        /// </summary>
        public static string Mru5PlusProtocolToString(Mru5pProtocols protocol)
        {
            switch (protocol)
            {
                case Mru5pProtocols.MRU5P_P_OFF:
                    return "OFF";
                case Mru5pProtocols.MRU5P_P_LISTEN:
                    return "LISTEN";
                case Mru5pProtocols.MRU5P_P_MRUBIN:
                    return "MRUBIN";
                case Mru5pProtocols.MRU5P_P_NMEAP:
                    return "NMEAP";
                case Mru5pProtocols.Nmea0182:
                    return "NMEAN";
                case Mru5pProtocols.MRU5P_P_SOUND:
                    return "SOUND";
                case Mru5pProtocols.MRU5P_P_TSS1:
                    return "TSS1";
                case Mru5pProtocols.MRU5P_P_EM3000:
                    return "EM3000";
                case Mru5pProtocols.MRU5P_P_ATLAS:
                    return "ATLAS";
                case Mru5pProtocols.MRU5P_P_BIN23:
                    return "BIN23";
                case Mru5pProtocols.BinaryProprietary2x:
                    return "BIN25";
                case Mru5pProtocols.BinaryProprietary3x:
                    return "BIN26";
                case Mru5pProtocols.MRU5P_P_PFHEAVE:
                    return "PFREE";
                case Mru5pProtocols.RdiAdcp:
                    return "RDID";
                // Any value not listed above is written as "OFF", which parses back as MRU5P_P_OFF
                // rather than as the original value.
                default:
                    return "OFF";
            }
        }

        /// <summary>
        /// Gives a label for display, not a config token; these labels are not accepted by
        /// ParseMru5PlusProtocol, where "NMEA normal" would fall through to MRU5P_P_OFF.
        /// </summary>
        public static string Mru5PlusProtocolToFriendlyString(Mru5pProtocols protocol)
        {
            string result = string.Empty;

            switch (protocol)
            {
                case Mru5pProtocols.MRU5P_P_ATLAS:
                    result = "ATLAS";
                    break;

                case Mru5pProtocols.MRU5P_P_BIN23:
                    result = "Seapath Binary 23";
                    break;

                case Mru5pProtocols.BinaryProprietary2x:
                    result = "Seapath Binary 25";
                    break;

                case Mru5pProtocols.BinaryProprietary3x:
                    result = "Seapath Binary 26";
                    break;

                case Mru5pProtocols.MRU5P_P_EM3000:
                    result = "Simrad EM 3000";
                    break;

                case Mru5pProtocols.MRU5P_P_LISTEN:
                    result = "Listen";
                    break;

                case Mru5pProtocols.MRU5P_P_MRUBIN:
                    result = "MRU normal";
                    break;

                case Mru5pProtocols.MRU5P_P_NMEAP:
                    result = "NMEA proprietary";
                    break;

                case Mru5pProtocols.Nmea0182:
                    result = "NMEA normal";
                    break;

                case Mru5pProtocols.MRU5P_P_OFF:
                    result = "Off";
                    break;

                case Mru5pProtocols.MRU5P_P_PFHEAVE:
                    result = "PFreeHeave";
                    break;

                case Mru5pProtocols.MRU5P_P_SOUND:
                    result = "Sounder";
                    break;

                case Mru5pProtocols.MRU5P_P_TSS1:
                    result = "TSS1";
                    break;

                case Mru5pProtocols.RdiAdcp:
                    result = "RDI ADCP";
                    break;

                // An unlisted value leaves result as string.Empty, so callers get an empty label
                // rather than "Off".
                default:
                    break;
            }

            return result;
        }
    }
}
