/*
 * Reads and writes a serial port setting held as one whitespace-separated text line of port, baud
 * rate, parity, data bits and stop bits. TryParse checks the text against a pattern and fills the
 * five properties. Equals and GetHashCode treat the port name without regard to case, and ToString
 * writes the fields back in the same order.
 */
using System;
using System.Text.RegularExpressions;
using Taltezo.Services.i18n;
using Taltezo.HmiLib.Network;

namespace Taltezo.HmiLib.Utils
{
    public class SerialPortString
    {
        /// <summary>
        /// Anchored at both ends, so extra text fails the match: "com" plus one to three digits, a
        /// baud rate of at least two digits, one parity letter e, o or n, data bits 5 to 8, and
        /// stop bits 1 or 2.
        /// </summary>
        private const string PATTERN = @"^(?<PortName>com\d{1,3})\s+(?<BaudRate>\d{2,})\s+(?<Parity>[eon]{1})\s+(?<DataBits>[5-8]{1})\s+(?<StopBits>[12]{1})$";

        public string Port { get; set; }
        public SerialPortSetup.EBaudRate BaudRate { get; set; }
        public SerialPortSetup.EParity Parity { get; set; }
        public byte DataBits { get; set; }
        public byte StopBits { get; set; }

        public static bool TryParse(string serialPortString, out SerialPortString setup)
        {
            // IgnoreCase lets "COM3 9600 N 8 1" match as well as the lowercase form.
            Match match = Regex.Match(serialPortString, PATTERN, RegexOptions.IgnoreCase);
            if (match.Success)
            {
                // Port keeps the case the caller typed, which is why equality and hashing ignore
                // case.
                setup = new SerialPortString
                            {
                                Port = match.Groups["PortName"].Value,
                                BaudRate = SerialPortSetup.ParseBaudRate(match.Groups["BaudRate"].Value),
                                Parity = SerialPortSetup.ParseParity(match.Groups["Parity"].Value),
                                DataBits = byte.Parse(match.Groups["DataBits"].Value, System.Globalization.NumberStyles.Integer, ENFormat.FrameworkCulture),
                                StopBits = byte.Parse(match.Groups["StopBits"].Value, System.Globalization.NumberStyles.Integer, ENFormat.FrameworkCulture),
                            };

                return true;
            }
            
            setup = null;
            return false;
        }

        public override bool Equals(object obj)
        {
            if (obj is SerialPortString)
            {
                SerialPortString other = obj as SerialPortString;
                // A port compared ordinally without case makes "COM1" equal "com1".
                if(!string.Equals(Port, other.Port, StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
                
                if(BaudRate != other.BaudRate)
                {
                    return false;
                }

                if (Parity != other.Parity)
                {
                    return false;
                }

                if (DataBits != other.DataBits)
                {
                    return false;
                }

                if (StopBits != other.StopBits)
                {
                    return false;
                }

                return true;
            }
            
            return false;
        }

        public override int GetHashCode()
        {
            // Hashing uses the same case-insensitive comparer as Equals, so values that compare
            // equal also hash equal; a null port hashes to 0.
            int portHash = Port == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(Port);
            return portHash ^ BaudRate.GetHashCode() ^ Parity.GetHashCode() ^DataBits.GetHashCode() ^ StopBits.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format(ENFormat.FrameworkCulture, "{0} {1} {2} {3} {4}", Port, SerialPortSetup.BaudRateToString(BaudRate), SerialPortSetup.ParityToString(Parity), DataBits, StopBits);
        }
    }
}
