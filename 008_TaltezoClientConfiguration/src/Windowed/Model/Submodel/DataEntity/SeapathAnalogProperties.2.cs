/*
 * Holds the settings of one analog output interface, where the output variable is stored as the
 * integer code of an AnalogOutput member. Load reads that code, a measurement point, and gain and
 * offset from a storage container, builds a port setup from them, and fixes the interface as an
 * analog output. Save writes the variable and measurement point back and reconciles gain and
 * offset with the port setup. The static helpers convert between AnalogOutput members, their
 * numeric code strings and display names. A stored code of "0" makes IsDisabled true and makes
 * Enable refuse.
 */
using Taltezo.HmiLib.Network;
using System.Collections.Generic;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
    public class SeapathAnalogProperties : SharedProperties
    {
        private const string CHANNEL_PATTERN = "^#?AnalogOut(?<ChannelNumber>\\d+)$";

        /// <summary>
        /// VRU/MRU measurement point, where receiver and respectively the signal is expected to be.
        /// </summary>
        public string MeasurementPoint { get; set; }

        public string Variable { get; set; }

        /// <summary>
        /// Member order sets the stored codes: Disabled is 0, Roll 1, up to Heave_velocity at 8, so
        /// reordering members changes what Load and Save exchange with the container.
        /// </summary>
        public enum AnalogOutput
        {
            Disabled = 0,
            Roll,
            Pitch,
            Heave,
            Mod_roll,
            Sin_mod_roll,
            Sin_pitch,
            Constant,
            Heave_velocity,
        }

        /// <summary>
        /// Experimental. Overriding the <see cref="SharedProperties.IsDisabled"/> in order to make the
        /// gui display this configuration the 'disabled way', though a configuration exists.
        /// </summary>
        public override bool IsDisabled
        {
            get
            {
                // The code is compared as text, so Variable "0" counts as disabled; other values
                // defer to the shared disabled state.
                if (string.Equals(Variable, AnalogFormatToString(AnalogOutput.Disabled), System.StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
                else
                {
                    return base.IsDisabled;
                }
            }
        }
        /// <summary>
        /// Experimental. Overriding the <see cref="SharedProperties.Enable"/> in order to make the
        /// gui display this configuration the 'disabled way', though a configuration exists.
        /// </summary>
        public override bool Enable(out string message)
        {
            // Refuses without calling the base, so the shared enabled state is left as it was
            // while the variable is "0".
            if (string.Equals(Variable, AnalogFormatToString(AnalogOutput.Disabled), System.StringComparison.OrdinalIgnoreCase))
            {
                message = "Analog interface cannot be enabled when variable is set to disabled.";
                return false;
            }

            return base.Enable(out message);
        }

        /// <summary>
        /// Yields null when the current port setup is not a SeapathAnalogPortSetup, for example the
        /// UndefinedPortSetup that Load assigns on failure; Save then leaves Gain and Offset
        /// untouched.
        /// </summary>
        SeapathAnalogPortSetup InternalPortSetup
        {
            get { return base.PortSetup.Value as SeapathAnalogPortSetup; }
        }

        public override bool AllowUserEdit
        {
            get { return false; }
        }

        public override bool Load(HmiLib.VesselShape.Model.IStorageContainer container, IDictionary<string, HmiLib.VesselShape.Model.IStorageContainer> externals, out string error)
        {
            bool loaded = false;

            // When the base load fails, nothing here is read and the base error is returned as it
            // is.
            if (base.Load(container, externals, out error))
            {
                loaded = true;

                string gain = string.Empty; 
                string offset = string.Empty;

                // Parameters with other identifiers are ignored; if an identifier repeats, the
                // last occurrence wins.
                foreach (var item in container.Parameters)
                {
                    switch (item.Identifier)
                    {
                        case "Output":
                            Variable = item.Value.ToString();
                            break;
                        case "MeasPoint":
                            MeasurementPoint = item.Value.ToString();
                            break;
                        case "Gain":
                            gain = item.Value.ToString();
                            break;
                        case "Offset":
                            offset = item.Value.ToString();
                            break;
                        default:
                            break;
                    }
                }

                //Port setup:
                if (string.IsNullOrEmpty(gain) == false &&
                    string.IsNullOrEmpty(offset) == false)
                {
                    // For a container named AnalogOut2 with gain "1.5" and offset "0", the parsed
                    // text is "AnalogOut2 1.5 0 v".
                    SeapathAnalogPortSetup port = SeapathAnalogPortSetup.Parse(container.Identifier + " " + gain + " " + offset + " v");
                    if (port != null)
                    {
                        PortSetup.InitialValue = port;
                    }
                    else
                    {
                        loaded = false;
                        error = "SeapathAnalogProperties: Post setup is undefined";
                        PortSetup.InitialValue = new UndefinedPortSetup("none");
                    }
                }
                else
                {
                    loaded = false;
                    error = "SeapathAnalogProperties: Post setup is undefined";
                    PortSetup.InitialValue = new UndefinedPortSetup("none");
                }

                //Shared properties
                InterfaceName = container.Identifier;
                IOType = InterfaceType.Analog;
                Direction = NetworkDirection.Out;
            }

            return loaded;
        }

        public override bool Save(HmiLib.VesselShape.Model.IStorageContainer container, IDictionary<string, HmiLib.VesselShape.Model.IStorageContainer> externals)
        {
            bool saved = false;

            if (base.Save(container, externals))
            {
                saved = true;

                // Read once before the loop so that Gain and Offset work with the same setup
                // object.
                SeapathAnalogPortSetup analog = InternalPortSetup;

                foreach (var item in container.Parameters)
                {
                    switch (item.Identifier)
                    {
                        case "Output":
                            item.Value = Variable;
                            break;
                        case "MeasPoint":
                            item.Value = MeasurementPoint;
                            break;
                        case "Gain":
                            // Only a differing value is touched. With Gain 1.5 and a stored "1.2",
                            // the item becomes "1.50" under the "0.00#" format.
                            if (analog != null && ValueIsEqual<double>(item, analog.Gain) == false)
                            {
                                // A NaN gain means the setup has no value, so the container's text
                                // is parsed back into the setup instead of writing NaN out.
                                if (double.IsNaN(analog.Gain) == false)
                                {
                                    item.Value = Taltezo.Services.i18n.ENFormat.DoubleToString(analog.Gain, "0.00#");
                                }
                                else
                                {
                                    analog.Gain = Taltezo.Services.i18n.ENFormat.StringToDouble(item.Value.ToString()); // Setup container is the master
                                }
                            }
                            break;
                        case "Offset":
                            // Same reconciliation as Gain. For example, Offset 0.125 is written as
                            // "0.125", since the optional third decimal place is kept.
                            if (analog != null && ValueIsEqual<double>(item, analog.Offset) == false)
                            {
                                if (double.IsNaN(analog.Offset) == false)
                                {
                                    item.Value = Taltezo.Services.i18n.ENFormat.DoubleToString(analog.Offset, "0.00#");
                                }
                                else
                                {
                                    analog.Offset = Taltezo.Services.i18n.ENFormat.StringToDouble(item.Value.ToString()); // Setup container is the master
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
            }

            return saved;
        }

        /// <summary>
        /// Seapath specific formatting of analog output.
        /// </summary>
        public static IDictionary<string, string> CreateFormatDictionary()
        {
            // Keys are the display names and values are the code strings, for example "Heave
            // velocity" maps to "8". Each display name appears once, which Add requires.
            IDictionary<string, string> dictionary = new Dictionary<string, string>();

            dictionary.Add(AnalogFormatToFriendlyString(AnalogOutput.Disabled), AnalogFormatToString(AnalogOutput.Disabled));
            dictionary.Add(AnalogFormatToFriendlyString(AnalogOutput.Constant), AnalogFormatToString(AnalogOutput.Constant));
            dictionary.Add(AnalogFormatToFriendlyString(AnalogOutput.Heave), AnalogFormatToString(AnalogOutput.Heave));
            dictionary.Add(AnalogFormatToFriendlyString(AnalogOutput.Heave_velocity), AnalogFormatToString(AnalogOutput.Heave_velocity));
            dictionary.Add(AnalogFormatToFriendlyString(AnalogOutput.Mod_roll), AnalogFormatToString(AnalogOutput.Mod_roll));
            dictionary.Add(AnalogFormatToFriendlyString(AnalogOutput.Pitch), AnalogFormatToString(AnalogOutput.Pitch));
            dictionary.Add(AnalogFormatToFriendlyString(AnalogOutput.Roll), AnalogFormatToString(AnalogOutput.Roll));
            dictionary.Add(AnalogFormatToFriendlyString(AnalogOutput.Sin_mod_roll), AnalogFormatToString(AnalogOutput.Sin_mod_roll));
            dictionary.Add(AnalogFormatToFriendlyString(AnalogOutput.Sin_pitch), AnalogFormatToString(AnalogOutput.Sin_pitch));

            return dictionary;
        }

        /// <summary>
        /// Text that is not an integer, such as "Roll" or an empty string, gives Disabled. Any
        /// integer is cast as it stands, so "42" yields an AnalogOutput of 42 that matches no named
        /// member.
        /// </summary>
        public static AnalogOutput ParseAnalogOutputFromString(string candidate)
        {
            AnalogOutput value = AnalogOutput.Disabled;

            int number = 0;
            if (int.TryParse(candidate, System.Globalization.NumberStyles.Integer, Taltezo.Services.i18n.ENFormat.FrameworkCulture, out number))
            {
                value = (AnalogOutput)number;
            }

            return value;
        }

        /// <summary>
        /// Produces the stored code, for example Heave gives "3", using the framework culture so
        /// the text does not vary with the machine's locale.
        /// </summary>
        public static string AnalogFormatToString(AnalogOutput candidate)
        {
            return ((int)candidate).ToString(Taltezo.Services.i18n.ENFormat.FrameworkCulture);
        }

        public static string AnalogFormatToFriendlyString(AnalogOutput candidate)
        {
            string value = string.Empty;

            // A value with no named member falls through to the empty string.
            switch (candidate)
            {
                case AnalogOutput.Disabled:
                    value = "Disabled";
                    break;
                case AnalogOutput.Roll:
                    value = "Roll";
                    break;
                case AnalogOutput.Pitch:
                    value = "Pitch";
                    break;
                case AnalogOutput.Heave:
                    value = "Heave";
                    break;
                case AnalogOutput.Mod_roll:
                    value = "Mod. roll";
                    break;
                case AnalogOutput.Sin_mod_roll:
                    value = "sin(mod. roll)";
                    break;
                case AnalogOutput.Sin_pitch:
                    value = "sin(-pitch)";
                    break;
                case AnalogOutput.Constant:
                    value = "Constant";
                    break;
                case AnalogOutput.Heave_velocity:
                    value = "Heave velocity";
                    break;
                default:
                    break;
            }

            return value;
        }

        /// <summary>
        /// The text is parsed as a code first, so "3" and "8" return true, while "1" or non-numeric
        /// text such as "Heave" return false.
        /// </summary>
        public static bool SupportsMultipleMonitoringPoints(string output)
        {
            AnalogOutput candidate = ParseAnalogOutputFromString(output);

            switch (candidate)
            {
                case SeapathAnalogProperties.AnalogOutput.Heave:
                case SeapathAnalogProperties.AnalogOutput.Heave_velocity:
                    return true;
                default:
                    return false;
            }
        }
    }
}
