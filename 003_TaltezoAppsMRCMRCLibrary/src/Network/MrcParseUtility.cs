/*
 * Translates Mru5pProtocols values to and from the short protocol tokens used in configuration
 * text, and to display names. ParseMru5PlusProtocol and Mru5PlusProtocolToString are inverses for
 * the fourteen listed tokens, so "bin25" parses to BinaryProprietary2x and writes back as "BIN25".
 * Unknown input to either of those two falls back to the off protocol rather than failing.
 */
using Taltezo.Services.MRU;

namespace Taltezo.Apps.MRC.MRCLibrary.Network
{
    public static class MrcParseUtility
    {
        /// <summary>
        /// Matching is case-insensitive; candidate must not be null, because ToUpperInvariant is
        /// called on it directly.
        /// </summary>
        public static Mru5pProtocols ParseMru5PlusProtocol(string candidate)
        {
            // The invariant culture keeps matching stable under any current culture; a
            // culture-specific upper-casing could turn the i in "listen" into a character that
            // matches no case.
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
                // Any unrecognised or empty token, such as "NMEA", yields MRU5P_P_OFF, the same
                // value as an explicit "OFF", so callers cannot tell the two apart from the
                // result.
                default:
                    return Mru5pProtocols.MRU5P_P_OFF;
            }
        }

        /// <summary>
        /// Produces the token form accepted by ParseMru5PlusProtocol, so its output parses back to
        /// the same value for every listed member.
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
                // Enum members not listed here are written as "OFF", which parses back as
                // MRU5P_P_OFF rather than the original value.
                default:
                    return "OFF";
            }
        }

        /// <summary>
        /// Gives a human-readable name for display; these names are not accepted by
        /// ParseMru5PlusProtocol, for example "Seapath Binary 25" would parse as off.
        /// </summary>
        public static string Mru5PlusProtocolToFriendlyString(Mru5pProtocols protocol)
        {
            // Starts empty so that any member without a case returns an empty string instead of a
            // fallback name.
            string retVal = string.Empty;

            switch (protocol)
            {
                case Mru5pProtocols.MRU5P_P_ATLAS:
                    retVal = "ATLAS";
                    break;
                case Mru5pProtocols.MRU5P_P_BIN23:
                    retVal = "Seapath Binary 23";
                    break;
                case Mru5pProtocols.BinaryProprietary2x:
                    retVal = "Seapath Binary 25";
                    break;
                case Mru5pProtocols.BinaryProprietary3x:
                    retVal = "Seapath Binary 26";
                    break;
                case Mru5pProtocols.MRU5P_P_EM3000:
                    retVal = "Simrad EM 3000";
                    break;
                case Mru5pProtocols.MRU5P_P_LISTEN:
                    retVal = "Listen";
                    break;
                case Mru5pProtocols.MRU5P_P_MRUBIN:
                    retVal = "MRU normal";
                    break;
                case Mru5pProtocols.MRU5P_P_NMEAP:
                    retVal = "NMEA proprietary";
                    break;
                case Mru5pProtocols.Nmea0182:
                    retVal = "NMEA normal";
                    break;
                case Mru5pProtocols.MRU5P_P_OFF:
                    retVal = "Off";
                    break;
                case Mru5pProtocols.MRU5P_P_PFHEAVE:
                    retVal = "PFreeHeave";
                    break;
                case Mru5pProtocols.MRU5P_P_SOUND:
                    retVal = "Sounder";
                    break;
                case Mru5pProtocols.MRU5P_P_TSS1:
                    retVal = "TSS1";
                    break;
                case Mru5pProtocols.RdiAdcp:
                    retVal = "RDI ADCP";
                    break;
            }
            return retVal;
        }


    }
}
