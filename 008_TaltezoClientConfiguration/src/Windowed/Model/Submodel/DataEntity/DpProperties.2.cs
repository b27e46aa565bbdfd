/*
 * Holds the properties of a DP interface: an input side with port setup, format, interval,
 * priority, checksum and timeout, on top of the outgoing telegram properties it inherits. Most
 * input values are DirtyValue wrappers. Load sets their initial values from the In-prefixed
 * container parameters, and Save writes back only the dirty ones, some of them only when they also
 * differ from the stored text, and then resets their dirty flags. The format is stored as its
 * integer code. A Disabled format both marks the interface disabled and blocks enabling it. Static
 * helpers convert formats to and from text and build the table of display names.
 */
using System.Collections;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.ClientConfiguration.Common;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.Network;
using Taltezo.Services.Utils;
using Taltezo.Services.i18n;
using System.Globalization;
using Taltezo.HmiLib.Utils;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
    public class DpProperties : TelegramOutProperties, ITelegramInProperties, ISharedProperties
	{
		public DpProperties() : base()
		{
            // Priority starts at 0, while the other values start from their wrappers' defaults.
            // PriorityAvailable stays false until Load parses a priority.
            _timeout = new DirtyValue<int>();
            _priority = new DirtyValue<int>(0);
            _checksum = new DirtyValue<bool>();
            _interval = new DirtyValue<double>();
            _priorityAvailable = false;
		}

        /// <summary>
        /// The codes are explicit and not contiguous: 3 and 9 to 19 have no member. The integer
        /// code is what gets stored.
        /// </summary>
        public enum DpFormat : int
        {
            Disabled = 0,
            NMEA_HDT = 1,
            Robertson = 2,
            NMEA_HDM = 4,
            NMEA_PSXN10 = 5,
            EM3000 = 6,
            NMEA_HRC = 7,
            NMEA_PSXN23 = 8,
            NMEA_PABBS = 20,
            NMEA_PSALS = 21,
            NMEA_PCEGS = 22,
        }

        public override string Info { get { return "Only for use when heading input is supplied from the DP"; } }

        private DpFormat _format;
        /// <summary>
        /// Format is a plain field with no dirty tracking, so Save writes it every time.
        /// </summary>
        public DpFormat Format { get { return _format; } set { _format = value; } } 
        private DirtyValue<int> _timeout;
        public DirtyValue<int> Timeout { get { return _timeout; } }
		private DirtyValue<int> _priority;
        public DirtyValue<int> Priority { get { return _priority; } } 
        private bool _priorityAvailable;
        /// <summary>
        /// This is true only after a stored priority has parsed as an integer, which lets callers
        /// tell a loaded priority from the default 0.
        /// </summary>
        public bool PriorityAvailable { get { return _priorityAvailable; } }
        private DirtyValue<bool> _checksum;
        public DirtyValue<bool> CheckSumRequired { get { return _checksum; } } 
        private DirtyValue<double> _interval;
        public DirtyValue<double> ExtInterval { get { return _interval; } }

        // INTERFACE
        public override bool IsDisabled { get { return Format == DpFormat.Disabled || base.IsDisabled; } }

        public override bool AllowUserEdit { get { return true; } }




        public static DpFormat ParseDpFormatFromString(string candidate)
        {
            DpFormat result = DpFormat.Disabled;
            int formInt = 0;
            // Text that is not an integer, such as an empty string or "HDT", gives Disabled. An
            // integer with no named member, such as "3", is still cast and yields an unnamed
            // value.
            if (int.TryParse(candidate, NumberStyles.Integer, ENFormat.FrameworkCulture, out formInt))
                result = (DpFormat)formInt;
            return result;
        }

        public static string DpFormatToString(DpFormat candidate)
        {
            // Writes the numeric code, so NMEA_PSXN10 becomes "5", which ParseDpFormatFromString
            // reads back as the same member.
            return ((int)candidate).ToString(ENFormat.FrameworkCulture);
        }

        public static bool DpFormatSupportsChecksumRequired(string candidate)
        {
            DpFormat format = ParseDpFormatFromString(candidate);
            // Every format except Robertson counts as supporting the checksum option, including
            // Disabled and unparsable text. For example, "2" gives false and "1" gives true.
            return format != DpFormat.Robertson;
        }

        // INTERFACE
        public override bool Load(IStorageContainer container, IDictionary<string, IStorageContainer> externals, out string error)
        {
            // The base loads first, so the input values parsed below are set after its own.
            bool ok = base.Load(container, externals, out error);

            ParsedInterface def;
            
            int timeout, priority;
            foreach (IStorageParameter param in container.Parameters)
            {
                switch (param.Identifier)
                {
                    case "InPortSetup":
                        // The port setup, the undefined flag and the IO type all come from this
                        // one parameter. The IO type is derived from PortSetup.Value after the
                        // initial value is assigned.
                        def = ParseUtilities.ParseNetworkInterface(param.Value.ToString());
                        PortSetup.InitialValue = def.PortSetup;
                        IsUndefinedPortSetup = def.IsUndefined;
                        IOType = ParseUtilities.FindIOTypeFromPortSetup(PortSetup.Value);
                        break;
                    case "InType":
                        Format = ParseDpFormatFromString(param.Value.ToString());
                        break;
                    case "InInterval":
                        ExtInterval.InitialValue = ENFormat.StringToDouble(param.Value.ToString());
                        break;
                    case "InPriority":
                        priority = 0;
                        // A priority that fails to parse leaves both the priority value and
                        // PriorityAvailable untouched.
                        if (int.TryParse(param.Value.ToString(), NumberStyles.Integer, ENFormat.FrameworkCulture, out priority))
                        {
                            Priority.InitialValue = priority;
                            _priorityAvailable = true;
                        }
                        break;
                    case "InCheckSum":
                        CheckSumRequired.InitialValue = ParseUtilities.ParseBooleanFromString(param.Value.ToString());
                        break;
                    case "InTimeout":
                        timeout = 0;
                        // An unparsable timeout keeps the previous value.
                        if (int.TryParse(param.Value.ToString(), NumberStyles.Integer, ENFormat.FrameworkCulture, out timeout))
                        {
                            Timeout.InitialValue = timeout;
                        }
                        break;
                }
            } // for 
            // Direction is set after the loop, so it ends as InOut whatever the base Load set.
            Direction = NetworkDirection.InOut;
            return ok;
        }

        // INTERFACE
        protected override bool LoadBinaryMessageToken(IStorageContainer container)
        {
            // Returning true without reading anything means this interface loads no binary message
            // token and never fails on it.
            return true;
        }

        // INTERFACE
        public override bool Save(IStorageContainer container, IDictionary<string, IStorageContainer> externals)
        {
            bool ok = false;
            foreach (IStorageParameter param in container.Parameters)
            {
                switch (param.Identifier)
                {
                    case "PortSetup":
                        // The PortSetup parameter always receives the fixed text "DP", while the
                        // actual port settings go to InPortSetup.
                        param.Value = "DP";
                        break;
                    case "InPortSetup":
                        // 'continue' moves on to the next parameter, so the stored port setup text
                        // stays as it is unless it was edited.
                        if (!PortSetup.IsDirty) continue;
                        param.Value = SharedProperties.PreparePortSetupForSave(this);
                        PortSetup.ResetDirtyFlag();
                        break;
                    case "InType":
                        param.Value = DpFormatToString(Format);
                        break;
                    case "InInterval":
                        // The value is written only when it is dirty and differs from the stored
                        // text. A dirty value equal to the stored one is skipped, and its dirty
                        // flag stays set.
                        if (!ExtInterval.IsDirty || SharedProperties.ValueIsEqual(param, ExtInterval.Value)) continue;
                        // The format "0.0#" keeps one or two decimals, so 2 is written as "2.0"
                        // and 0.126 as "0.13".
                        param.Value = ENFormat.DoubleToString(ExtInterval.Value, "0.0#");
                        ExtInterval.ResetDirtyFlag();
                        break;
                    case "InPriority":
                        if (!Priority.IsDirty || SharedProperties.ValueIsEqual(param, Priority.Value)) continue;
                        param.Value = Priority.Value.ToString(ENFormat.FrameworkCulture);
                        Priority.ResetDirtyFlag();
                        break;
                    case "InCheckSum":
                        // The checksum is compared only by its dirty flag, not with the stored
                        // value.
                        if (!CheckSumRequired.IsDirty) continue;
                        param.Value = ParseUtilities.BooleanToString(CheckSumRequired.Value);
                        CheckSumRequired.ResetDirtyFlag();
                        break;
                    case "InTimeout":
                        if (Timeout.IsDirty && !SharedProperties.ValueIsEqual(param, Timeout.Value))
                        {
                            param.Value = Timeout.Value.ToString(ENFormat.FrameworkCulture);
                            Timeout.ResetDirtyFlag();
                        }
                        break;
                }
            }
            // The base Save runs after the input parameters are written, and only its result is
            // returned.
            ok = base.Save(container, externals);
            return ok;
        }

        // INTERFACE
        protected override bool SaveBinaryMessageToken(IStorageContainer container)
        {
            return true;
        }

        // INTERFACE
        public override bool Enable(out string message)
        {
            bool ok = false;
            message = string.Empty;
            // Enabling is refused with a message while the format is Disabled; otherwise the base
            // class decides.
            if (Format == DpFormat.Disabled)
            {
                ok = false;
                message = "Interface cannot be enabled before format is set";
            }
            else
            {
                ok = base.Enable(out message);
            }
            return ok;
        }



        /// <summary>
        /// Keys are display names and values are the stored numeric codes, so "NMEA HDT" maps to
        /// "1". Each display name may appear only once, because Dictionary.Add throws on a
        /// duplicate key.
        /// </summary>
        public static IDictionary<string, string> CreateDpFormatDictionary()
        {
            IDictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("Disabled", DpFormatToString(DpFormat.Disabled));
            dict.Add("NMEA HDT", DpFormatToString(DpFormat.NMEA_HDT));
            dict.Add("Robertson", DpFormatToString(DpFormat.Robertson));
            dict.Add("NMEA HDM", DpFormatToString(DpFormat.NMEA_HDM));
            dict.Add("NMEA PSXN10", DpFormatToString(DpFormat.NMEA_PSXN10));
            dict.Add("EM3000", DpFormatToString(DpFormat.EM3000));
            dict.Add("NMEA HRC", DpFormatToString(DpFormat.NMEA_HRC));
            dict.Add("NMEA PSXN23", DpFormatToString(DpFormat.NMEA_PSXN23));
            dict.Add("NMEA PABBS", DpFormatToString(DpFormat.NMEA_PABBS));
            dict.Add("NMEA PSALS", DpFormatToString(DpFormat.NMEA_PSALS));
            dict.Add("NMEA PCEGS", DpFormatToString(DpFormat.NMEA_PCEGS));
            return dict;
        }
    }
}
