using System;
using System.Text.RegularExpressions;
using Taltezo.Apps.MRC.MRCLibrary.Parsing;
using Taltezo.Apps.MRC.MRCLibrary.Reactive;
using Taltezo.HmiLib.Network;
using Taltezo.HmiLib.Utils;
using Taltezo.Services.i18n;

namespace Taltezo.Apps.MRC.MRCLibrary.Network
{
    /// <summary>
    /// Holds description of one Analog port on the MRC product
    /// </summary>
    public class MrcAnalogPortSetup : AnalogPortSetup
    {
        
        /// <summary>
        /// Matches only a single digit after "ana", so ana10 is captured as ana1.
        /// </summary>
        public const string ANALOG_PORT_IDENTIFIER = @"^(?<PortName>ana\d{1})";
        /// <summary>
        /// Expects channel, one-digit option, a source of up to five digits with an optional L,
        /// then gain and offset. Example: "ANA1 0 12 1.0000 0.0000".
        /// </summary>
        const string ANALOG_PORT_PATTERN = @"^(?<Channel>ANA\d+)\s+(?<Option>\d)\s+(?<Source>\d{1,5})L?\s+(?<Gain>-?\d+(?:\.\d+)?)\s+(?<Offset>-?\d+(?:\.\d+)?)$";

        public MrcAnalogPortSetup(string channel) : base(channel) {}

        /// <summary>
        /// Gets or sets SourceID
        /// </summary>
        public ushort SourceID { get; set; }
        /// <summary>
        /// Gets or sets Option
        /// </summary>
        public int Option { get; set; }

        /// <summary>
        /// Is the channel read only
        /// </summary>
        public override bool ChannelIsReadOnly
        {
            // The channel name comes from the parsed line and cannot be edited here.
            get { return true; }
        }

        /// <summary>
        /// Supported types determines if gain/offset or eventually min/max can be set 
        /// </summary>
        public override AnalogPortType SupportedTypes
        {
            get { return AnalogPortType.Function; }
        }

        /// <summary>
        /// Supported value types
        /// </summary>
        public override AnalogValueType SupportedValueTypes
        {
            get { return AnalogValueType.RadianUnsigned; }
        }

        /// <summary>
        /// Gets if the interval property is available for this port
        /// </summary>
        public override bool IntervalAvailable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Parses input string and return analog port setup if it succeeded
        /// </summary>
        /// <param name="candidate">Input to be parsed</param>
        /// <returns>Analog port setup if parsing is successful, else null</returns>
        public static MrcAnalogPortSetup Parse(string candidate)
        {
            MrcAnalogPortSetup analogPortSetup = ParseWithRegex(candidate);
            if (analogPortSetup != null)
            {
                return analogPortSetup;
            }

            // This runs only after the full pattern has failed, to find out whether the line at
            // least names a port so the error can cite the default line.
            Match match = Regex.Match(candidate.Trim(), ANALOG_PORT_IDENTIFIER, RegexOptions.IgnoreCase);
            // A ParseResult is published on every failed parse, and a successful parse publishes
            // nothing.
            ParseResult result = new ParseResult();

            if (match.Success)
            {
                string analogID = match.Groups["PortName"].Value;
                // Throws if no default configuration is held or if its GetValue does not handle an
                // unknown key.
                string defaultLine = StaticConfigHolder.GetDefaultConfigFile().GetValue(analogID);

                analogPortSetup = ParseWithRegex(analogID + " " + defaultLine);
                result.ErrorMessages.Add(string.Format("Error in analog port string ({0}). Using default instead ({1})", candidate, defaultLine));
            }    
            else
            {
                result.ErrorMessages.Add(string.Format("Error trying to parse the following text as analog port string ({0}). Cannot use any defaults, since we don't know what line this represents.", candidate));
                analogPortSetup = null;
            }

            MrcPubSub.ParseResult.OnNext(result);
            return analogPortSetup;


        }

        /// <summary>
        /// Returns null when the line does not match or when the channel has no logical name in
        /// NavEngineInterfaceMapper.
        /// </summary>
        static MrcAnalogPortSetup ParseWithRegex(string candidate)
        {
            Match match = Regex.Match(candidate.Trim(), ANALOG_PORT_PATTERN, RegexOptions.IgnoreCase);

            if (match.Success)
            {
                MrcAnalogPortSetup result = null;

                string logicalName = NavEngineInterfaceMapper.Instance.GetLogicalName(match.Groups["Channel"].Value);

                if (!string.IsNullOrEmpty(logicalName))
                {
                    // Up to five digits allows 99999, which is above ushort.MaxValue, so
                    // ushort.Parse throws OverflowException for values from 65536 to 99999.
                    ushort source = ushort.Parse(match.Groups["Source"].Value, ENFormat.FrameworkCulture);
                    int option = int.Parse(match.Groups["Option"].Value, ENFormat.FrameworkCulture);

                    // Gain - offset - select type RadianUnsigned
                    if (match.Groups["Gain"].Length > 0)
                    {
                        double gain = ENFormat.StringToDouble(match.Groups["Gain"].Value);
                        double offset = ENFormat.StringToDouble(match.Groups["Offset"].Value);

                        result = Create(logicalName, source, option, gain, offset);
                    }
                    // Min/max - type can be set to RadianSigned, RadianUnsigned or Unsigned
                    else
                    {
                        double minValue = ENFormat.StringToDouble(match.Groups["MinValue"].Value);
                        double maxValue = ENFormat.StringToDouble(match.Groups["MaxValue"].Value);

                        AnalogValueType vType = AnalogPortSetup.ParseValueType(match.Groups["MinMaxType"].Value);
                        result = Create(logicalName, source, option, minValue, maxValue, vType);
                    }
                
                    // Radian unsigned fixed value type
                    if (result != null)
                    {
                        // The value type is forced to RadianUnsigned on both branches, overriding
                        // any type that was parsed.
                        result.ValueType = AnalogValueType.RadianUnsigned;
                    }
                }

                return result;
            }

            return null;
        }

        /// <summary>
        /// Creates a Analog port setup from gain/offset
        /// </summary>
        /// <param name="channel">Channel identifier</param>
        /// <param name="source">Source identification, integer</param>
        /// <param name="option">Option identifier, integer</param>
        /// <param name="gain">Gain</param>
        /// <param name="offset">Offset</param>
        /// <returns>Analog port corresponding to parameters</returns>
        public static MrcAnalogPortSetup Create(string channel, ushort source, int option, double gain, double offset)
        {
            // Only ArgumentException, which property setters in the base class may raise, is
            // turned into null, and any other exception propagates.
            try
            {
                return new MrcAnalogPortSetup(channel) { SourceID = source, Option = option, Gain = gain, Offset = offset, Type = AnalogPortType.Function, ValueType = AnalogValueType.RadianUnsigned };
            }
            catch (ArgumentException)
            {
                return null;
            }
            
        }

        /// <summary>
        /// Creates a Analog port setup from min/max, a value type else it will return null
        /// </summary>
        /// <param name="channel">Channel identifier</param>
        /// <param name="source">Source identification, integer</param>
        /// <param name="option">Option identifier, integer</param>
        /// <param name="minValue">Minimum value</param>
        /// <param name="maxValue">Maximum value</param>
        /// <param name="type">Minimum / Maximum type </param>
        /// <returns>Analog port corresponding to parameters</returns>
        public static MrcAnalogPortSetup Create(string channel, ushort source, int option, double minValue, double maxValue, AnalogValueType type)
        {
            try
            {
                return new MrcAnalogPortSetup(channel) { SourceID = source, Option = option, MinValue = minValue, MaxValue = maxValue, ValueType = type, Type = AnalogPortType.MinMax};
            }
            catch (ArgumentException)
            {
                return null;
            }
            
        }

        /// <summary>
        /// Returns short string with values printed according to culture information
        /// </summary>
        /// <returns>Short status string of the analog port</returns>
        public override string ToDisplayString()
        {
            if (Type == AnalogPortType.Function)
            {
                return string.Format(ENFormat.FrameworkCulture, "{0}: Gain:{1:0.0000} Offset:{2:0.0000}", Channel, Gain, Offset);
            }
            return string.Format(ENFormat.FrameworkCulture, "{0}: Min:{1:0.0000} Max:{2:0.0000} Type:{3}", Channel, MinValue, MaxValue, ValueTypeToString(ValueType));
           
        }

        public override string ToConfigString()
        {
            // Maps the logical channel back to the name written in the file, which reverses the
            // lookup done during parsing.
            string physicalName = NavEngineInterfaceMapper.Instance.GetPhysicalName(Channel);
            string source = SourceID.ToString(ENFormat.FrameworkCulture);

            if (Type == AnalogPortType.Function)
            {
                // The source is right-aligned to 3 characters and the numbers to 8 characters with
                // 4 decimals. Example: "ANA1 0  12   1.0000   0.0000".
                return string.Format(ENFormat.FrameworkCulture, "{0} {1} {2,3} {3,8:0.0000} {4,8:0.0000}", physicalName, Option, source, Gain, Offset);
            }

            return string.Format(ENFormat.FrameworkCulture, "{0} {1} {2,3} {3,8:0.0000} {4,8:0.0000} {5}", physicalName, Option, source, MinValue, MaxValue, ValueTypeToShortString(ValueType));
        }
    }
}
