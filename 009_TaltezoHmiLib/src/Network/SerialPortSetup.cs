/*
 * Models a general serial port setup and its conversion to and from the one-line text used in
 * config files. Parse reads a line such as "com2 19200 n 8 1 rs-422" and maps the physical port
 * name to a logical one through NavEngineInterfaceMapper. It maps baud, parity and interface
 * through the static conversion methods. ToConfigString looks the physical name up again and
 * writes the same field order, while ToDisplayString shows the logical name; a name with no
 * mapping is carried as the base INVALID name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Taltezo.Services.i18n;
using Taltezo.Services.Conversion;
using Taltezo.Services.Win32;
using Taltezo.HmiLib.Utils;

namespace Taltezo.HmiLib.Network
{
    public class SerialPortSetup : PortSetup
    {
        #region consts

        /// <summary>
        /// Accepts an optional leading "async", a port named none, comN or ttyXN, then baud,
        /// parity, data bits and stop bits separated by spaces. The optional interface group takes
        /// only the 232 and 422 forms, or a word starting with n, which ParseElectricalInterface
        /// turns into Unknown.
        /// </summary>
        public const string SERIAL_PORT_PATTERN = @"^\s*(?:async\s+)?(?<PortName>none|(?:com|tty[a-z]{1,2})\d{1,3})\s+(?<BaudRate>\d{2,})\s+(?<Parity>[eon]{1})\s+(?<DataBits>[5-8]{1})\s+(?<StopBits>[12]{1})\s*(?<ElectricalInterface>n\S*|rs-?(?:232|422))?\s*$";
        /// <summary>
        /// Because the group is repeated with *, an empty string matches as well.
        /// </summary>
        public const string SERIAL_PORT_INFO_PATTERN = @"^(?<PortName>none|(?:com|tty[a-z]{1,2})\d{1,3})*$";

        #endregion // consts

        #region fields

        private EBaudRate _baudRate;
        private EParity _parity;
        private byte _dataBits;
        private byte _stopBits;
        private EElectricalInterface _electricalInterface;

        #endregion // fields

        #region enums

        /// <summary>
        /// Each member name carries the rate after a five-character prefix that BaudRateToString
        /// strips. Declaration order isn't rate order (28000, 48000 and 96000 come after 256000),
        /// so don't rank speeds by member value.
        /// </summary>
        public enum EBaudRate
        {
            _UNDEFINED = 0,
            BAUD_150,
            BAUD_300,
            BAUD_600,
            BAUD_1200,
            BAUD_1800,
            BAUD_2400,
            BAUD_4800,
            BAUD_7200,
            BAUD_9600,
            BAUD_14400,
            BAUD_19200,
            BAUD_38400,
            BAUD_56000,
            BAUD_57600,
            BAUD_115200,
            BAUD_128000,
            /// <summary>
            /// The lowercase prefix is still five characters long, so BaudRateToString yields
            /// "256000".
            /// </summary>
            baud_256000,
            BAUD_28000,
            BAUD_48000,
            BAUD_96000
        }

        public enum EParity
        {
            _UNDEFINED = 0,
            NONE = 1,
            ODD = 2,
            EVEN = 3
        }

        public enum EElectricalInterface
        {
            Unknown = 0,
            RS232 = 1,
            RS422 = 2,
            /// <summary>
            /// Fixed, like Unknown, is written with no interface token by both string methods.
            /// </summary>
            Fixed = 3,
            RS485 = 4,
        }

        #endregion // enums

        #region constructor

        /// <summary>
        /// Instances come from the Create and Parse factories or from subclasses; the key stored
        /// here is what SerialPortKey casts back.
        /// </summary>
        protected SerialPortSetup(SerialPortKey key)
        {
            PortKey = key;
        }

        #endregion // constructor

        #region public properties

        /// <summary>
        /// Baud rate for the port.
        /// </summary>
        public EBaudRate BaudRate { get => _baudRate; set => _baudRate = value; }
        /// <summary>
        /// Parity of the port.
        /// </summary>
        public EParity Parity { get => _parity; set => _parity = value; }
        /// <summary>
        /// Number of data bits of the port.
        /// </summary>
        public byte DataBits { get => _dataBits; set => _dataBits = value; }
        /// <summary>
        /// Number of stop bits of the port.
        /// </summary>
        public byte StopBits { get => _stopBits; set => _stopBits = value; }
        public EElectricalInterface ElectricalInterface { get => _electricalInterface; set => _electricalInterface = value; }

        public SerialPortKey SerialPortKey
        {
            get
            {
                // Null when PortKey isn't a SerialPortKey; the members that read PortName then
                // throw.
                return PortKey as SerialPortKey;
            }
        }

        public override bool IsInvalid { get => IsPortInvalid(SerialPortKey.PortName); }

        public static bool IsPortInvalid(string port)
        {
            // A case-insensitive comparison against the base INVALID name.
            return string.Equals(port, INVALID, StringComparison.OrdinalIgnoreCase);
        }

        #endregion // public properties


        #region public static methods

        public static SerialPortSetup Create()
        {
            SerialPortKey key = new SerialPortKey("none");
            // The only factory in this class that sets IsNone, which makes both string methods
            // return just none.
            return new SerialPortSetup(key) { IsNone = true, BaudRate = EBaudRate.BAUD_9600, Parity = EParity.NONE, StopBits = 1, DataBits = 8, ElectricalInterface = EElectricalInterface.Unknown };
        }

        public static SerialPortSetup Create(string logicalPortName, EBaudRate baudRate, EParity parity, byte dataBits, byte stopBits, EElectricalInterface electrialInterface)
        {
            SerialPortKey key = new SerialPortKey(logicalPortName);
            SerialPortSetup instance = new SerialPortSetup(key);
            instance.BaudRate = baudRate;
            instance.Parity = parity;
            instance.DataBits = dataBits;
            instance.StopBits = stopBits;
            instance.ElectricalInterface = electrialInterface;

            // An unset interface becomes Fixed when the logical name begins with GNSS, MRU or
            // IALA, matched case-sensitively, so such ports print no interface token.
            if (instance.ElectricalInterface == EElectricalInterface.Unknown)
            {
                if (logicalPortName.StartsWith("GNSS") || logicalPortName.StartsWith("MRU") || logicalPortName.StartsWith("IALA"))
                {
                    instance.ElectricalInterface = EElectricalInterface.Fixed;
                }
            }

            return instance;
        }

        public static SerialPortSetup Parse(string candidate)
        {
            Match m = Regex.Match(candidate.Trim(), SERIAL_PORT_PATTERN, RegexOptions.IgnoreCase);

            if (m.Success)
            {
                string physicalName = m.Groups["PortName"].Value;
                // Turns the physical name, such as com2, into a logical one; an unmapped name
                // becomes INVALID so IsInvalid reports it. IsNone is not set here.
                string logicalName = NavEngineInterfaceMapper.Instance.GetLogicalName(true, physicalName);
                if (string.IsNullOrEmpty(logicalName)) logicalName = INVALID;
                SerialPortKey key = new SerialPortKey(logicalName);

                // Example: "async com2 19200 n 8 1 rs-422" gives BAUD_19200, NONE, 8 data bits, 1
                // stop bit and RS422; with no interface token, the empty group parses to Unknown.
                return new SerialPortSetup(key)
                {
                    BaudRate = ParseBaudRate(m.Groups["BaudRate"].Value),
                    Parity = ParseParity(m.Groups["Parity"].Value),
                    DataBits = byte.Parse(m.Groups["DataBits"].Value),
                    StopBits = byte.Parse(m.Groups["StopBits"].Value),
                    ElectricalInterface = ParseElectricalInterface(m.Groups["ElectricalInterface"].Value)
                };
            }

            return null;
        }

        #endregion // public static methods

        #region public methods

        /// <summary>
        /// Getting the string for SerialPortSetup
        /// </summary>
        /// <returns>the string</returns>
        public override string ToDisplayString()
        {
            // A port named none in any case, or an IsNone setup, prints NONE. The interface is
            // appended with a leading space only when it is neither Unknown nor Fixed.
            if (string.Equals(SerialPortKey.PortName, "NONE", StringComparison.OrdinalIgnoreCase))
                return "NONE";
            else
            {
                if (!IsNone)
                {
                    return string.Format(ENFormat.FrameworkCulture, "{0} {1} {2} {3} {4}{5}", 
                    SerialPortKey.PortName, BaudRateToString(BaudRate), ParityToString(Parity), DataBits, StopBits, ElectricalInterface != EElectricalInterface.Unknown && ElectricalInterface != EElectricalInterface.Fixed ? " " + ElectricalInterfaceToString(ElectricalInterface) : string.Empty);
                }
                else return "NONE";
            }
        }

        public override string ToConfigString()
        {
            if (IsNone)
            {
                return "none";
            }

            // The name written is none, the lowercase INVALID name, or the physical name from the
            // mapper; Parse applies the reverse lookup when reading it back.
            string physicalName = string.Empty;
            if (string.Equals(SerialPortKey.PortName, "none", StringComparison.OrdinalIgnoreCase))
            {
                physicalName = "none";
            }
            else if (IsInvalid)
            {
                physicalName = INVALID.ToLowerInvariant();
            }
            else
            {
                physicalName = NavEngineInterfaceMapper.Instance.GetPhysicalName(SerialPortKey.PortName);
            }
            // Uses the same field order as SERIAL_PORT_PATTERN. Example: physical name com2 with
            // BAUD_19200, NONE, 8, 1 and RS422 is written "com2 19200 n 8 1 rs-422"; with Fixed
            // the line ends at "1".
            return string.Format(ENFormat.FrameworkCulture, "{0} {1} {2} {3} {4}{5}", 
				physicalName, BaudRateToString(BaudRate), ParityToString(Parity), DataBits, StopBits, ElectricalInterface != EElectricalInterface.Unknown && ElectricalInterface != EElectricalInterface.Fixed ? " " + ElectricalInterfaceToString(ElectricalInterface) : string.Empty);
        }

        /// <summary>
        /// Ascii version of the string to use with config files.
        /// </summary>
        /// <returns>the ascii string</returns>
        public override string ToString()
        {
            return ToConfigString();
        }

        #endregion // public methods


        #region static conversion methods

        public static EBaudRate ParseBaudRate(string baudRateString)
        {
            // Trimmed and lowercased before the match; any unlisted text, including an empty
            // string, gives _UNDEFINED, and a null argument throws.
            switch (baudRateString.Trim().ToLower())
            {
                case "150": return EBaudRate.BAUD_150;
                case "300": return EBaudRate.BAUD_300;
                case "600": return EBaudRate.BAUD_600;
                case "1200": return EBaudRate.BAUD_1200;
                case "1800": return EBaudRate.BAUD_1800;
                case "2400": return EBaudRate.BAUD_2400;
                case "4800": return EBaudRate.BAUD_4800;
                case "7200": return EBaudRate.BAUD_7200;
                case "9600": return EBaudRate.BAUD_9600;
                case "14400": return EBaudRate.BAUD_14400;
                case "19200": return EBaudRate.BAUD_19200;
                case "38400": return EBaudRate.BAUD_38400;
                case "56000": return EBaudRate.BAUD_56000;
                case "57600": return EBaudRate.BAUD_57600;
                case "115200": return EBaudRate.BAUD_115200;
                case "128000": return EBaudRate.BAUD_128000;
                case "256000": return EBaudRate.baud_256000;
                case "28000": return EBaudRate.BAUD_28000;
                case "48000": return EBaudRate.BAUD_48000;
                case "96000": return EBaudRate.BAUD_96000;
                default: return EBaudRate._UNDEFINED;
            }
        }

        public static string BaudRateToString(EBaudRate baudRate)
        {
            if (baudRate == EBaudRate._UNDEFINED)
                return "";
            // Drops the five-character prefix, so BAUD_9600 becomes "9600"; _UNDEFINED gives an
            // empty string instead.
            return baudRate.ToString().Remove(0, 5);
        }

        public static EParity ParseParity(string parityString)
        {
            // Only the first letter counts, in any case: "n", "None" and "NONE" all give NONE;
            // null or empty input gives _UNDEFINED.
            char initial = string.IsNullOrEmpty(parityString) ? '\0' : parityString.ToLower()[0];
            switch (initial)
            {
                case 'n': return EParity.NONE;
                case 'e': return EParity.EVEN;
                case 'o': return EParity.ODD;
                default: return EParity._UNDEFINED;
            }
        }

        public static string ParityToString(EParity parity)
        {
            switch (parity)
            {
                // Returns single lowercase letters, the form both port patterns read; _UNDEFINED
                // gives an empty string.
                case EParity.NONE: return "n";
                case EParity.EVEN: return "e";
                case EParity.ODD: return "o";
                default: return "";
            }
        }

        /// <summary>
        /// Returns full names for display; _UNDEFINED gives an empty string.
        /// </summary>
        public static string ParityToUpperFirstLetterString(EParity parity)
        {
            switch (parity)
            {
                case EParity.NONE: return "None";
                case EParity.EVEN: return "Even";
                case EParity.ODD: return "Odd";
                default: return "";
            }
        }

        public static EElectricalInterface ParseElectricalInterface(string eiString)
        {
            // Accepts each type with or without the hyphen; anything else, including empty text,
            // gives Unknown. A null argument throws.
            switch (eiString.Trim().ToLower())
            {
                case "rs232":
                case "rs-232":
                    return EElectricalInterface.RS232;
                case "rs422":
                case "rs-422":
                    return EElectricalInterface.RS422;
                case "rs485":
                case "rs-485":
                    return EElectricalInterface.RS485;
                default:
                    return EElectricalInterface.Unknown;
            }
        }

        public static string ElectricalInterfaceToString(EElectricalInterface ei)
        {
            // Returns the hyphenated form; Fixed and Unknown give an empty string.
            switch (ei)
            {
                case EElectricalInterface.RS232:
                    return "rs-232";
                case EElectricalInterface.RS422:
                    return "rs-422";
                case EElectricalInterface.RS485:
                    return "rs-485";
                case EElectricalInterface.Unknown:
                default:
                    break;
            }

            return string.Empty;
        }

        #endregion // static conversion methods
    }

}
