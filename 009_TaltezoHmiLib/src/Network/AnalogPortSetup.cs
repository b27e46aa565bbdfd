/*
 * Converts one-line analog port config strings to typed setups and back for three device families.
 * AnalogPortSetup.Parse hands a line to the Mrc, Vms and Seapath parsers in turn. Each matches its
 * own regex, maps the physical channel to a logical name through NavEngineInterfaceMapper, and
 * builds a setup only when a name comes back. ToConfigString maps the logical channel back to its
 * physical name and writes the settings as a space-separated line, while ToDisplayString builds
 * text for showing. Subclasses narrow the supported modes and value types and say whether the
 * channel is read-only and whether a poll interval applies.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Taltezo.HmiLib.Network
{
    using Services;
    using Services.i18n;
    using Utils;

    public abstract class AnalogPortSetup : PortSetup
    {
        /// <summary>
        /// The key holds the logical channel, and Channel and AnalogPortKey read it back from
        /// PortKey, so a setup's channel is fixed at construction.
        /// </summary>
        protected AnalogPortSetup(string channel)
        {
            PortKey = new AnalogPortKey(channel);
        }

        /// <summary>
        /// Port are never invalid
        /// </summary>
        public override bool IsInvalid
        {
            get { return false; }
        }

        /// <summary>
        /// What type the port are
        /// </summary>
        public AnalogPortType Type { get; set; }
        /// <summary>
        /// Reads through AnalogPortKey, so it throws NullReferenceException if PortKey holds a key
        /// that is not an AnalogPortKey.
        /// </summary>
        public string Channel
        {
            get { return AnalogPortKey.Channel; }
        }

        /// <summary>
        /// Mrc16 requires the port setup in order to work.
        /// </summary>
        public virtual bool ChannelIsReadOnly
        {
            // Base default; the Mrc and Seapath setups return true.
            get { return false; }
        }

        /// <summary>
        /// What interviall in ms to poll the port
        /// </summary>
        public int Interval { get; set; }

        /// <summary>
        /// Base default. The Mrc and Seapath setups return false, while Vms keeps true and stores
        /// its parsed poll interval in Interval.
        /// </summary>
        public virtual bool IntervalAvailable
        {
            get { return true; }
        }

        /// <summary>
        /// The Gain used in functional mode
        /// </summary>
        public double Gain { get; set; }

        /// <summary>
        /// The Offset used in functional mode
        /// </summary>
        public double Offset { get; set; }

        /// <summary>
        /// Whether the port reads current or voltage. ParseValueType and ValueTypeToShortString
        /// convert it to and from the "a"/"v" letters used in config strings.
        /// </summary>
        public AnalogValueType ValueType { get; set; }
        
        /// <summary>
        /// The min value in minMax mode
        /// </summary>
        public double MinValue { get; set; }

        /// <summary>
        /// The max value in minMax Mode
        /// </summary>
        public double MaxValue { get; set; }

        /// <summary>
        /// Gets the portkey
        /// </summary>
        public AnalogPortKey AnalogPortKey
        {
            // The as-cast gives null rather than throwing when PortKey is of another key type.
            get { return PortKey as AnalogPortKey; }
        }

        /// <summary>
        /// A flags value: the base allows both modes together, and each subclass narrows it to a
        /// single mode.
        /// </summary>
        public virtual AnalogPortType SupportedTypes
        {
            get { return AnalogPortType.MinMax | AnalogPortType.Function; }
        }

        /// <summary>
        /// The base allows both value types; the Mrc and Seapath setups narrow this to Voltage.
        /// </summary>
        public virtual AnalogValueType SupportedValueTypes
        {
            get { return AnalogValueType.Current | AnalogValueType.Voltage; }
        }

        /// <summary>
        /// parses the config strings form the PortConfigController
        /// </summary>
        /// <param name="candidate"></param>
        /// <returns></returns>
        public static AnalogPortSetup Parse(string candidate)
        {
            // Parsers run in the order Mrc, Vms, Seapath, and the first non-null result wins. A
            // line whose pattern matches but whose channel has no logical name yields null and
            // falls through to the next parser. If none succeed the result is null, and a null
            // candidate throws from Trim in the first parser.
            AnalogPortSetup result = null;
         
            result = MrcAnalogPortSetup.Parse(candidate);

            if (result == null)
            {
                result = VmsAnalogPortSetup.Parse(candidate);
            }

            if (result == null)
            {
                result = SeapathAnalogPortSetup.Parse(candidate);
            }

            return result;
        }

        public static AnalogValueType ParseValueType(string candidate)
        {
            // Case-insensitive, so "A" and "a" give Current and "V" and "v" give Voltage. Any
            // other text, including empty, throws ArgumentException, and null throws
            // NullReferenceException from ToLowerInvariant.
            switch (candidate.ToLowerInvariant())
            {
                case "a":
                    {
                        return AnalogValueType.Current;
                    }
                case "v":
                    {
                        return AnalogValueType.Voltage;
                    }
                default:
                    {
                        throw new ArgumentException("Could not parse.", "candidate");
                    }
            }
        }

        public static string ValueTypeToString(AnalogValueType minMaxType)
        {
            // Any value other than Current, including a combined flag value, is reported as
            // "Voltage".
            return minMaxType == AnalogValueType.Current ? "Current" : "Voltage";
        }

        public static string ValueTypeToShortString(AnalogValueType minMaxType)
        {
            // Follows the same rule as ValueTypeToString with the short letters, so the output
            // parses back through ParseValueType.
            return minMaxType == AnalogValueType.Current ? "a" : "v";
        }
    }

    /// <summary>
    /// Setup with a read-only channel, function mode and voltage only, and no poll interval. It
    /// also carries a source id and a one-digit input option that appear in its config line.
    /// </summary>
    public class MrcAnalogPortSetup : AnalogPortSetup
    {
        #region Private constants

        /// <summary>
        /// Example: "ANA3 1 120L 2.5 -0.5" gives channel ANA3, option 1, source 120 (the optional L
        /// is dropped), gain 2.5 and offset -0.5. Source takes one to five digits.
        /// </summary>
        private const string ANALOG_PORT_PATTERN = @"^(?<Channel>ANA\d+)\s+(?<Option>\d)\s+(?<Source>\d{1,5})L?\s+(?<Gain>-?\d+(?:\.\d+)?)\s+(?<Offset>-?\d+(?:\.\d+)?)$";

        #endregion

        public MrcAnalogPortSetup(string channel) : base(channel)
        {
          
        }

        public ushort SourceID { get; set; }

        /// <summary>
        /// The input option used for the port
        /// </summary>
        /// <remarks>
        /// Mrc16 require the port to be setup in order to work. The actual sourcesetup is not a part of the PortController
        /// configuration. The configuration pages handle this, and updates the PortInfo object directly.
        /// </remarks>
        public int Option { get; set; }

        /// <summary>
        /// Mrc16 requires the port setup in order to work.
        /// </summary>
        public override bool ChannelIsReadOnly
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Mrc16 supports only functional mode.
        /// </summary>
        public override AnalogPortType SupportedTypes
        {
            get { return AnalogPortType.Function; }
        }

        /// <summary>
        /// Mrc16 supports only voltage
        /// </summary>
        public override AnalogValueType SupportedValueTypes
        {
            get { return AnalogValueType.Voltage; }
        }

        /// <summary>
        /// Mrc16 dont have any polling interval.
        /// </summary>
        public override bool IntervalAvailable
        {
            get { return false; }
        }

        /// <summary>
        /// Parses a string to MrcAnalogPortSetup
        /// </summary>
        /// <param name="candidate"></param>
        /// <returns></returns>
        public static MrcAnalogPortSetup Parse(string candidate)
        {
            // The line is trimmed and matched case-insensitively, so " ana3 1 120 2.5 -0.5 "
            // matches too; a null candidate throws NullReferenceException.
            Match m = Regex.Match(candidate.Trim(), ANALOG_PORT_PATTERN, RegexOptions.IgnoreCase);

            if (m.Success )
            {
                MrcAnalogPortSetup result = null;
                // The raw channel text, e.g. ANA3, is mapped to a logical name, and a null or
                // empty answer makes Parse return null.
                string channel = NavEngineInterfaceMapper.Instance.GetLogicalName(m.Groups["Channel"].Value);

                if (!string.IsNullOrEmpty(channel))
                {
                    // A five-digit source above 65535 makes ushort.Parse throw OverflowException.
                    ushort source = ushort.Parse(m.Groups["Source"].Value, NumberStyles.Integer,
                                           ENFormat.FrameworkCulture);
                    int input = int.Parse(m.Groups["Option"].Value, NumberStyles.Integer,
                                          ENFormat.FrameworkCulture);
                    if (m.Groups["Gain"].Length > 0)
                    {
                        double gain = ENFormat.StringToDouble(m.Groups["Gain"].Value);
                        double offset = ENFormat.StringToDouble(m.Groups["Offset"].Value);
                        // Create returns null when construction throws ArgumentException, so
                        // result can still be null here.
                        result = Create(channel, source, input, gain, offset);
                    }
                    else
                    {
                        double minValue = ENFormat.StringToDouble(m.Groups["MinValue"].Value);
                        double maxValue = ENFormat.StringToDouble(m.Groups["MaxValue"].Value);
                        AnalogValueType aType = ParseValueType(m.Groups["MinMaxType"].Value);
                        result = Create(channel, source, input, minValue, maxValue, aType);
                    }

                    if (result != null)
                    {
                        // The value type is set to Voltage whichever branch ran, in line with
                        // SupportedValueTypes.
                        result.ValueType = AnalogValueType.Voltage;
                    }

                }

                return result;
            }

            return null;
        }

        /// <summary>
        /// Builds a function-mode voltage setup; an ArgumentException thrown while constructing
        /// gives null instead.
        /// </summary>
        public static MrcAnalogPortSetup Create(string channel, ushort source, int option, double gain, double offset)
        {
            try
            {
                return new MrcAnalogPortSetup(channel) { SourceID = source, Option = option, Gain= gain, Offset = offset, Type = AnalogPortType.Function, ValueType = AnalogValueType.Voltage};
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        /// <summary>
        /// Min/max overload: Type is MinMax and ValueType comes from the argument.
        /// </summary>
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

        public override string ToDisplayString()
        {
            if (Type == AnalogPortType.Function)
            {
                // Four decimals in the framework culture: channel "X", gain 2.5, offset -0.5 gives
                // "X: Gain:2.5000 Offset:-0.5000".
                return string.Format(ENFormat.FrameworkCulture, "{0}: Gain:{1:0.0000} Offset:{2:0.0000}", Channel, Gain, Offset);
            }
            else
            {
                return string.Format(ENFormat.FrameworkCulture, "{0}: Min:{1:0.0000} Max:{2:0.0000} Type:{3}", Channel, MinValue, MaxValue, ValueTypeToString(ValueType));
            }
        }
        
        public override string ToConfigString()
        {
            // Config lines carry the physical channel name, so the logical name is mapped back,
            // the reverse of the lookup in Parse.
            string channel = NavEngineInterfaceMapper.Instance.GetPhysicalName(Channel);
            string source = SourceID.ToString(ENFormat.FrameworkCulture);

            if (Type == AnalogPortType.Function)
            {
                // Source is right-aligned to width 3, and gain and offset to width 8 with four
                // decimals. With physical name ANA3, option 1, source 5, gain 2.5 and offset -0.5
                // the line is "ANA3 1   5   2.5000  -0.5000", which the pattern reads back because
                // it allows runs of whitespace.
                return string.Format(ENFormat.FrameworkCulture, "{0} {1} {2,3} {3,8:0.0000} {4,8:0.0000}", channel, Option, source, Gain, Offset);
            }
            else
            {
                // The min/max layout adds the "a" or "v" letter after the two values.
                return string.Format(ENFormat.FrameworkCulture, "{0} {1} {2,3} {3,8:0.0000} {4,8:0.0000} {5}", channel, Option, source, MinValue, MaxValue, ValueTypeToShortString(this.ValueType));
            }
        }
    }

    /// <summary>
    /// Setup with a read-only channel, function mode and voltage only, and no poll interval. Its
    /// parsed config lines name the channel as AnalogOut followed by digits.
    /// </summary>
    public class SeapathAnalogPortSetup : AnalogPortSetup
    {
        #region Private constants

        private const string ANALOG_PORT_PATTERN = @"^AnalogOut(?<Channel>\d+)\s+(?:(?<Gain>-?\d+(?:\.\d+)?)\s+(?<Offset>-?\d+(?:\.\d+)?)\s+(?<ValueType>a|v))|(?:(?<MinValue>-?\d+(?:\.\d+)?)\s+(?<MaxValue>-?\d+(?:\.\d+)?)\s+(?<ValueType>a|v))$";
        #endregion

        #region

        /// <summary>
        /// Constructs a new <see cref="SeapathAnalogPortSetup"/> instance.
        /// </summary>           
        public SeapathAnalogPortSetup(string channel) : base(channel)
        {
        }

        /// <summary> 
        /// Seapath requires the port setup in order to work.
        /// </summary>
        public override bool ChannelIsReadOnly
        {
            get { return true; }
        }

        /// <summary>
        /// Seapath supports only functional mode.
        /// </summary>
        public override AnalogPortType SupportedTypes
        {
            get { return AnalogPortType.Function; }
        }

        /// <summary>
        /// Seapath supports only voltage
        /// </summary>
        public override AnalogValueType SupportedValueTypes
        {
            get { return AnalogValueType.Voltage; }
        }

        /// <summary>
        /// Seapath dont have any polling interval.
        /// </summary>
        public override bool IntervalAvailable
        {
            get { return false; }
        }

        /// <summary>
        /// Parses string to SeapathAnalogPortSetup
        /// </summary>
        /// <param name="candidate"></param>
        /// <returns></returns>
        public static SeapathAnalogPortSetup Parse(string candidate)
        {
            Match m = Regex.Match(candidate.Trim(), ANALOG_PORT_PATTERN, RegexOptions.IgnoreCase);

            if (m.Success )
            {
                SeapathAnalogPortSetup result = null;
                // The digits after AnalogOut get an "adc" prefix before lookup, so "AnalogOut2" is
                // looked up as "adc2"; no logical name gives null.
                string channel = NavEngineInterfaceMapper.Instance.GetLogicalName("adc" + m.Groups["Channel"].Value);

                if (!string.IsNullOrEmpty(channel))
                {
                    // A captured Gain selects a function setup; otherwise the min/max values build
                    // a min/max setup. The value letter is parsed in both branches.
                    if (m.Groups["Gain"].Length > 0)
                    {
                        double gain = ENFormat.StringToDouble(m.Groups["Gain"].Value);
                        double offset = ENFormat.StringToDouble(m.Groups["Offset"].Value);
                        AnalogValueType aType = ParseValueType(m.Groups["ValueType"].Value);

                        result = CreateFunctionSetup(channel, gain, offset, aType);
                    }
                    else
                    {
                        double minValue = ENFormat.StringToDouble(m.Groups["MinValue"].Value);
                        double maxValue = ENFormat.StringToDouble(m.Groups["MaxValue"].Value);
                        AnalogValueType aType = ParseValueType(m.Groups["ValueType"].Value);
                        result = CreateMinMaxSetup(channel, minValue, maxValue, aType);
                    }
                }

                return result;
            }

            return null;
        }

        public static SeapathAnalogPortSetup CreateFunctionSetup(string channel, double gain, double offset, AnalogValueType type)
        {
            try
            {
                // Function mode keeps the parsed value type here instead of forcing Voltage as the
                // Mrc parser does. An ArgumentException during construction gives null.
                return new SeapathAnalogPortSetup(channel) { Gain = gain, Offset = offset, ValueType = type, Type = AnalogPortType.Function};
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        public static SeapathAnalogPortSetup CreateMinMaxSetup(string channel, double minValue, double maxValue, AnalogValueType type)
        {
            try
            {
                // Same null-on-ArgumentException rule as CreateFunctionSetup, with Type set to
                // MinMax.
                return new SeapathAnalogPortSetup(channel) { MinValue = minValue, MaxValue = maxValue, ValueType = type, Type = AnalogPortType.MinMax};
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        public override string ToDisplayString()
        {
            if (this.Type == AnalogPortType.Function)
            {
                // Short labels: channel "X", gain 1, offset 0 and Voltage give "X: g:1.0000,
                // o:0.0000, type:Voltage".
                return string.Format(ENFormat.FrameworkCulture, "{0}: g:{1:0.0000}, o:{2:0.0000}, type:{3}", this.Channel, this.Gain, this.Offset, AnalogPortSetup.ValueTypeToString(this.ValueType));
            }
            else
            {
                return string.Format(ENFormat.FrameworkCulture, "{0}: min:{1:0.0000}, max:{2:0.000}, type:{3}", this.Channel, this.MinValue, this.MaxValue, AnalogPortSetup.ValueTypeToString(this.ValueType));
            }
        }


        public override string ToConfigString()
        {
            string channel = NavEngineInterfaceMapper.Instance.GetPhysicalName(Channel);

            // Both modes write the same four fields: channel, two four-decimal numbers and the
            // value letter. For example "adc2 1.0000 0.0000 v" results when the mapper returns
            // adc2.
            if (this.Type == AnalogPortType.Function)
            {
                return string.Format(ENFormat.FrameworkCulture, "{0} {1:0.0000} {2:0.0000} {3}", channel, this.Gain, this.Offset, ValueTypeToShortString(ValueType));
            }
            else
            {
                return string.Format(ENFormat.FrameworkCulture, "{0} {1:0.0000} {2:0.0000} {3}", channel, this.MinValue, this.MaxValue, ValueTypeToShortString(ValueType)); 
            }
        }

        #endregion Overrides
    }

    /// <summary>
    /// Setup that keeps the base's writable channel, poll interval and both value types but
    /// supports only min/max mode.
    /// </summary>
    public class VmsAnalogPortSetup : AnalogPortSetup
    {
        #region Private constants

        /// <summary>
        /// Example: "ADC2 500 4 20 a" gives channel ADC2, poll interval 500, min 4, max 20 and
        /// value type Current.
        /// </summary>
        private const string ANALOG_PORT_PATTERN = @"^(?<Channel>ADC\d+)\s+(?<PollInterval>\d+)\s+(?<MinValue>-?\d+(?:\.\d+)?)\s+(?<MaxValue>-?\d+(?:\.\d+)?)\s+(?<MinMaxType>a|v)$";
        #endregion

        /// <summary>
        /// Constructs a new <see cref="VmsAnalogPortSetup"/> instance.
        /// </summary>           
        public VmsAnalogPortSetup(string channel) : base(channel)
        {
        }

        /// <summary>
        /// Vms supports only MinMax
        /// </summary>
        public override AnalogPortType SupportedTypes
        {
            get { return AnalogPortType.MinMax; }
        }

        /// <summary>
        /// Parses string to VmsAnalogPortSetup
        /// </summary>
        /// <param name="candidate"></param>
        /// <returns></returns>
        public static VmsAnalogPortSetup Parse(string candidate)
        {
            Match m = Regex.Match(candidate.Trim(), ANALOG_PORT_PATTERN, RegexOptions.IgnoreCase);

            if (m.Success)
            {
                // Unlike the Seapath parser, the matched channel text, e.g. ADC2, is looked up
                // unchanged; no logical name gives null.
                string channel = NavEngineInterfaceMapper.Instance.GetLogicalName(m.Groups["Channel"].Value);

                if (!string.IsNullOrEmpty(channel))
                {
                    // A poll interval above int.MaxValue makes int.Parse throw OverflowException.
                    int pollInterval = int.Parse(m.Groups["PollInterval"].Value, NumberStyles.Integer, ENFormat.FrameworkCulture);
                    double minValue = ENFormat.StringToDouble(m.Groups["MinValue"].Value);
                    double maxValue = ENFormat.StringToDouble(m.Groups["MaxValue"].Value);
                    AnalogValueType aType = ParseValueType(m.Groups["MinMaxType"].Value);

                    return Create(channel, pollInterval, minValue, maxValue, aType);
                }

                return null;
            }

            return null;
        }

        public static VmsAnalogPortSetup Create(string channel, int pollInterval, double minValue, double maxValue, AnalogValueType type)
        {
            try
            {
                // The parsed interval goes into Interval and Type is always MinMax; an
                // ArgumentException during construction gives null.
                return new VmsAnalogPortSetup(channel) { Interval = pollInterval, MinValue = minValue, MaxValue = maxValue, ValueType = type, Type = AnalogPortType.MinMax};
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        public override string ToDisplayString()
        {
            // Current values go through Conversion.Current.FormatCurrent and every other value
            // type through Conversion.Voltage.FormatVoltage. ValueTypeToString supplies the type
            // label.
            if (ValueType == AnalogValueType.Current)
            {
                return string.Format(ENFormat.FrameworkCulture, "{0}: min:{1}, max:{2}, type:{3}",
                    Channel, Services.Conversion.Current.FormatCurrent(MinValue, 2, true),
                    Services.Conversion.Current.FormatCurrent(MaxValue, 2, true), AnalogPortSetup.ValueTypeToString(ValueType));
            }
            else
            {
                return string.Format(ENFormat.FrameworkCulture, "{0}: min:{1}, max:{2}, type:{3}",
                    Channel, Services.Conversion.Voltage.FormatVoltage(MinValue, 2, false),
                    Services.Conversion.Voltage.FormatVoltage(MaxValue, 2, false), AnalogPortSetup.ValueTypeToString(ValueType));
                        
            }
        }

        public override string ToConfigString()
        {
            string channel = NavEngineInterfaceMapper.Instance.GetPhysicalName(Channel);

            // Example: physical name ADC2, interval 500, min 4, max 20 and Current give "ADC2 500
            // 4.0000 20.0000 a", which the parse pattern matches again.
            return string.Format(ENFormat.FrameworkCulture, "{0} {1} {2:0.0000} {3:0.0000} {4}", channel, this.Interval, this.MinValue, 
                this.MaxValue, ValueTypeToShortString(ValueType)); 
        }
    }
}
