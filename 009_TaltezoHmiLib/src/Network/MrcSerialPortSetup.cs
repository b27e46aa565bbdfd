/*
 * Describes an MRC serial port as one line: port, baud, a combined data-bits/parity/stop-bits
 * word, protocol and optional interval, token and variables. Parse reads that line into a setup
 * and falls back to default settings when only the port name is readable. ToConfigString writes
 * the same layout back, so its output parses again, and IsInvalid and Direction derive their
 * answers from the stored protocol and port name.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using Taltezo.Services.i18n;
using Taltezo.Services.MRU;

namespace Taltezo.HmiLib.Network {
	public class MrcSerialPortSetup : SerialPortSetup, IMrcPortSetup {
		#region consts
		public const string MRC_SERIAL_PORT_IDENTIFIER = @"^(?<PortName>com\d{1})";
		/// <summary>
		/// Example: "com1 9600 8n1 MRUBIN 100 2 1 2L 3" gives port com1, baud 9600, 8 data bits,
		/// parity n, 1 stop bit, protocol MRUBIN, interval 100, token 2 and vars "1 2L 3"; the port
		/// name takes exactly one digit.
		/// </summary>
		public const string MRC_SERIAL_PORT_PATTERN = @"^(?<PortName>com\d{1})\s+(?<BaudRate>\d{2,})\s+(?<DataBits>[5-8]{1})(?<Parity>[eon]{1})(?<StopBits>[12]{1})\s+(?<Protocol>[a-zA-Z0-9]+)(?:\s+(?<Interval>\d+)\s+(?<Token>\d+)(?:\s+(?<Vars>(\d+L?\s*)+))?)?$";
		#endregion

		public MrcSerialPortSetup(SerialPortKey key) : base(key) {}

		#region public properties
		public string Protocol { get; set; }
		public int Interval { get; set; }
		public int Token { get; set; }
		public string Variables { get; set; }

		public override InterfaceDirection Direction {
			get {
				// Decided by name prefix only: names starting with com1 or com2, in any case, are
				// InOut, and every other port is In.
				if (SerialPortKey.PortName.ToLower().StartsWith("com1") || SerialPortKey.PortName.ToLower().StartsWith("com2"))
					return InterfaceDirection.InOut;
				else
					return InterfaceDirection.In;
			}
		}

		/// <summary>
		/// Only the MruBin and NmeaP protocols can be invalid, and only when neither a positive
		/// interval nor a positive token is set. Example: Interval -1, Token -1 is invalid;
		/// Interval 0, Token 5 is not.
		/// </summary>
		public override bool IsInvalid { 
			get {
				Mru5pProtocols protocol = MrcParseUtility.ParseMru5PlusProtocol(Protocol);
				if (protocol == Mru5pProtocols.MRU5P_P_MRUBIN || protocol == Mru5pProtocols.MRU5P_P_NMEAP)
					return (Interval <= 0 && !(Token > 0));
				else
					return false;
			}
		}
		#endregion

		#region public static methods
		public static MrcSerialPortSetup Parse(string candidate) {
			// The candidate must not be null, as Trim is called on it; IgnoreCase lets "COM1" and
			// "8N1" match.
			Match m = Regex.Match(candidate.Trim(), MRC_SERIAL_PORT_PATTERN, RegexOptions.IgnoreCase);
			if(m.Success) {
				string portName = m.Groups["PortName"].Value;
				SerialPortKey key = new SerialPortKey(portName);

				return new MrcSerialPortSetup(key) {
					BaudRate = ParseBaudRate(m.Groups["BaudRate"].Value),
					Parity = ParseParity(m.Groups["Parity"].Value),
					DataBits = byte.Parse(m.Groups["DataBits"].Value),
					StopBits = byte.Parse(m.Groups["StopBits"].Value),
					ElectricalInterface = EElectricalInterface.Fixed,
					Protocol = m.Groups["Protocol"].Value,
					Interval = MrcPropertiesHelper.ParseIntegerFromGroup(m, "Interval"),
					Token = MrcPropertiesHelper.ParseIntegerFromGroup(m, "Token"),
					Variables = m.Groups["Vars"].Value
				};
			}

			// Fallback when the full line doesn't match: text starting with com and a digit gives
			// that port with 9600, n, 8, 1 and protocol OFF; anything else returns null.
			m = Regex.Match(candidate.Trim(), MRC_SERIAL_PORT_IDENTIFIER, RegexOptions.IgnoreCase);
			if (m.Success) {
				return Create(m.Groups["PortName"].Value);
			}

			return null;
		}

		public static MrcSerialPortSetup Create(string logicalPortName, EBaudRate baudRate, EParity parity, byte dataBits, byte stopBits) {
			SerialPortKey key = new SerialPortKey(logicalPortName);
			// Interval and Token of -1 make ToConfigString stop after the protocol; this type's
			// factories always set the interface to Fixed.
			return new MrcSerialPortSetup(key) { BaudRate = baudRate, Parity = parity, DataBits = dataBits, StopBits = stopBits, Protocol = "OFF", Interval = -1, Token = -1, Variables = string.Empty, ElectricalInterface = EElectricalInterface.Fixed };
		}

		public static MrcSerialPortSetup Create(string logicalPortName, EBaudRate baudRate, EParity parity, byte dataBits, byte stopBits, string protocol, int interval, int token, string vars) {
			SerialPortKey key = new SerialPortKey(logicalPortName);
			return new MrcSerialPortSetup(key) { BaudRate = baudRate, Parity = parity, DataBits = dataBits, StopBits = stopBits, Protocol = protocol, Interval = interval, Token = token, Variables = vars, ElectricalInterface = EElectricalInterface.Fixed };
		}
		#endregion
		#region public methods

		/// <summary>
		/// Ascii version of the string to use with config files.
		/// </summary>
		/// <returns>the ascii string</returns>
		public override string ToConfigString() {
			if (IsNone) {
				return "none";
			}

			StringBuilder b = new StringBuilder();

			// Unlike the base layout, this writes data bits, parity and stop bits as one word, so
			// Parse can read it back; baud is right-aligned in six columns and protocol
			// left-aligned in eight. Example: com1, 9600, 8, n, 1, MRUBIN, interval 100, token 2
			// gives "com1   9600 8n1 MRUBIN    100  2".
			b.AppendFormat(ENFormat.FrameworkCulture, "{0} {1,6} {2}{3}{4} {5,-8}", SerialPortKey.PortName, BaudRateToString(BaudRate), DataBits, ParityToString(Parity), StopBits, Protocol); // pad separately the port name, baud rate and protocol because of the use of culture (package rendering issues)

			// The nesting follows the pattern. A negative interval drops token and variables, and
			// a negative token drops interval and variables.
			if (Interval >= 0 && Token >= 0) {
				b.AppendFormat(ENFormat.FrameworkCulture, " {0,4}", Interval);

				if (Token >= 0) {
					b.AppendFormat(ENFormat.FrameworkCulture, " {0,2}", Token);

					if (!string.IsNullOrEmpty(Variables)) {
						b.AppendFormat(ENFormat.FrameworkCulture, " {0}", Variables);
					}
				}
			}

			return b.ToString();
		}

		/// <summary>
		/// String representation for ui usage.
		/// </summary>
		/// <returns></returns>
		public override string ToDisplayString() {

			if (IsNone) {
				return "none";
			}

			// Omits protocol, interval, token and variables; only the port and line settings are
			// shown.
			return string.Format(ENFormat.FrameworkCulture, "{0} {1} {2}{3}{4}", SerialPortKey.PortName, BaudRateToString(BaudRate), DataBits, ParityToString(Parity), StopBits);
		}
		#endregion

		#region static conversion methods

		private static MrcSerialPortSetup Create(string logicalPortName) {
			return Create(logicalPortName, EBaudRate.BAUD_9600, EParity.NONE, 8, 1);
		}
		#endregion // static conversion methods
	}
}
