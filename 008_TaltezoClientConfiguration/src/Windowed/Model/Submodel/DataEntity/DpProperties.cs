/*
 * Models the settings of a heading interface fed from the DP, read from and written back to a
 * storage container as parameters whose names carry an "In" prefix. Load lets the base class read
 * its part first and then maps each known identifier into the dirty-tracked fields. Save writes
 * its own parameters first and then hands the container to the base. The format is a plain enum,
 * and its numeric code is what is stored, parsed and offered in the name dictionary. Enable
 * refuses to go on while the format is Disabled.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.i18n;


namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
    /// <summary>
    /// Gets output handling from TelegramOutProperties and exposes input settings through
    /// ITelegramInProperties, which fits the InOut direction it reports.
    /// </summary>
    public class DpProperties : TelegramOutProperties, ITelegramInProperties
    {
        /// <summary>
        /// Member values are the stored codes and are not consecutive (NMEA_THS is 11, NMEA_PABBS
        /// is 20), so convert through the int value and never by position.
        /// </summary>
        public enum DpFormat
        {
            Disabled = 0,
            NMEA_HDT = 1,
            NMEA_THS = 11,
            Robertson = 2,
            NMEA_HDM = 4,
            NMEA_PSXN10 = 5,
            EM3000 = 6,
            NMEA_HRC = 7,
            NMEA_PSXN23 = 8,
            NMEA_PABBS = 20,
            NMEA_PSALS_PSALB = 21,
            NMEA_PCEGS = 22
        }

        /// <summary>
        /// A plain field, not a DirtyValue, so changes to it are not tracked and Save writes it on
        /// every call.
        /// </summary>
        private DpFormat _format;
        private readonly DirtyValue<int> _timeout;
        private readonly DirtyValue<int> _priority;
        /// <summary>
        /// Becomes true only when Load finds an "InPriority" value that parses as an integer.
        /// </summary>
        private bool _priorityAvailable;
        private readonly DirtyValue<bool> _checksum;
        private readonly DirtyValue<double> _interval;
        private readonly DirtyValue<bool> _ignoreDpTarget;

        public DpProperties(TelegramOutProperties.IOutputParser parser) : base(parser)
        {
            _timeout = new DirtyValue<int>();
            // Priority starts at an explicit 0. The other values take their DirtyValue defaults,
            // and the format field defaults to Disabled.
            _priority = new DirtyValue<int>(0);
            _checksum = new DirtyValue<bool>();
            _interval = new DirtyValue<double>();
            _ignoreDpTarget = new DirtyValue<bool>();
            _priorityAvailable = false;
        }

        /// <summary>
        /// Each DirtyValue is rebuilt from the original's current Value, so the copy shares no
        /// tracking objects with it. PriorityAvailable starts false here whatever the original
        /// holds.
        /// </summary>
        protected DpProperties(DpProperties original) : base(original)
        {
            _timeout = new DirtyValue<int>(original.Timeout.Value);
            _priority = new DirtyValue<int>(original.Priority.Value);
            _checksum = new DirtyValue<bool>(original.CheckSumRequired.Value);
            _interval = new DirtyValue<double>(original.ExtInterval.Value);
            _ignoreDpTarget = new DirtyValue<bool>(original.IgnoreDpTarget.Value);
            _format = original.Format;
            _priorityAvailable = false;
        }

        public override string Info
        {
            get { return "For use when heading input is supplied from the DP"; }
        }

        public DpFormat Format
        {
            get { return _format;  }
            set { _format = value; }
        }

        public DirtyValue<int> Timeout
        {
            get { return _timeout; }
        }

        public DirtyValue<int> Priority
        {
            get { return _priority; }
        }

        public bool PriorityAvailable
        {
            get { return _priorityAvailable; }
        }

        public DirtyValue<bool> CheckSumRequired
        {
            get { return _checksum; } 
        }

        public DirtyValue<double> ExtInterval
        {
            get { return _interval; }
        }

        public DirtyValue<bool> IgnoreDpTarget
        {
            get { return _ignoreDpTarget; }
        }

        public override bool IsDisabled
        {
            get
            {
                // A Disabled format is enough on its own, as is a disabled state reported by the
                // base class.
                return Format == DpFormat.Disabled || base.IsDisabled;
            }
        }

        public override bool AllowUserEdit { get { return true; } }

        public override NetworkDirection Direction { get { return NetworkDirection.InOut; } }

        /// <summary>
        /// Text that is not an integer yields Disabled. Any integer is cast without checking that
        /// it names a member, so "3" gives the value 3, which no member has.
        /// </summary>
        public static DpFormat ParseDpFormatFromString(string candidate)
        {
            var result = DpFormat.Disabled;
            int value = 0;
            if (Int32.TryParse(candidate, NumberStyles.Integer, ENFormat.FrameworkCulture, out value))
            {
                result = (DpFormat)value;
            }
            return result;
        }

        public static string DpFormatToString(DpFormat candidate)
        {
            // Writes the numeric code, so NMEA_THS becomes "11", which ParseDpFormatFromString
            // reads back to the same member.
            return ((int)candidate).ToString(ENFormat.FrameworkCulture);
        }

        public static bool DpFormatSupportsChecksumRequired(string candidate)
        {
            DpFormat format = ParseDpFormatFromString(candidate);
            // Only Robertson ("2") returns false. Text that does not parse maps to Disabled and so
            // returns true.
            return (format != DpFormat.Robertson);
        }

        public override bool Load(IStorageContainer container, IDictionary<string, IStorageContainer> externals, out string error)
        {
            // Only the base result is returned; parse failures in the loop below do not change it.
            var result = base.Load(container, externals, out error);

            int value = 0;
            foreach (var parameter in container.Parameters)
            {
                // Identifiers not listed here are skipped by this loop.
                switch (parameter.Identifier)
                {
                    case "InPortSetup":
                        var ps = ParseUtilities.ParseNetworkInterface(parameter.Value.ToString());
                        PortSetup.InitialValue = ps.PortSetup;
                        IsUndefinedPortSetup = ps.IsUndefined;
                        // IOType is read from PortSetup.Value only after InitialValue has been
                        // assigned from the parsed setup.
                        IOType = ParseUtilities.FindIOTypeFromPortSetup(PortSetup.Value);
                        break;
                    case "InType":
                        Format = ParseDpFormatFromString(parameter.Value.ToString());
                        break;
                    case "InInterval":
                        ExtInterval.InitialValue = ENFormat.StringToDouble(parameter.Value.ToString());
                        break;
                    case "InPriority":
                        value = 0;
                        // A value that does not parse leaves both Priority and PriorityAvailable
                        // as they were.
                        if (Int32.TryParse(parameter.Value.ToString(), NumberStyles.Integer, ENFormat.FrameworkCulture, out value))
                        {
                            Priority.InitialValue = value;
                            _priorityAvailable = true;
                        }
                        break;
                    case "InCheckSum":
                        CheckSumRequired.InitialValue = ParseUtilities.ParseBooleanFromString(parameter.Value.ToString());
                        break;
                    case "InTimeout":
                        value = 0;
                        // Likewise, a timeout that does not parse keeps the previous Timeout.
                        if (Int32.TryParse(parameter.Value.ToString(), NumberStyles.Integer, ENFormat.FrameworkCulture, out value))
                        {
                            Timeout.InitialValue = value;
                        }
                        break;
                    case "IgnoreDPTarget":
                        IgnoreDpTarget.InitialValue = ParseUtilities.ParseBooleanFromString(parameter.Value.ToString());
                        break;
                }
            }
            return result;
        }

        protected override bool LoadBinaryMessageToken(IStorageContainer container)
        {
            // no in-message parameter for DP input
            return true;
        }

        public override bool Save(IStorageContainer container, IDictionary<string, IStorageContainer> externals)
        {
            bool result = false;

            // Own parameters are written before base.Save runs, and only the base result is
            // returned.
            foreach (IStorageParameter param in container.Parameters)
            {
                switch (param.Identifier)
                {
                    case "PortSetup":
                        // The generic "PortSetup" parameter always gets the fixed text "DP". The
                        // actual setup goes to "InPortSetup".
                        param.Value = "DP";
                        break;
                    case "InPortSetup":
                        if (PortSetup.IsDirty)
                        {
                            param.Value = SharedProperties.PreparePortSetupForSave(this);
                            PortSetup.ResetDirtyFlag();
                        }
                        break;
                    case "InType":
                        // Written unconditionally because Format has no dirty tracking.
                        param.Value = DpFormatToString(Format);
                        break;
                    case "InInterval":
                        // Written only when dirty and different from the stored value. If the
                        // value is dirty but equal, the dirty flag stays set. "0.0#" keeps one or
                        // two decimals, so 1 is written with one decimal and 1.25 with two.
                        if (ExtInterval.IsDirty && !SharedProperties.ValueIsEqual(param, ExtInterval.Value))
                        {
                            param.Value = ENFormat.DoubleToString(ExtInterval.Value, "0.0#");
                            ExtInterval.ResetDirtyFlag();
                        }
                        break;
                    case "InPriority":
                        if (Priority.IsDirty && !SharedProperties.ValueIsEqual(param, Priority.Value))
                        {
                            param.Value = Priority.Value.ToString(ENFormat.FrameworkCulture);
                            Priority.ResetDirtyFlag();
                        }
                        break;
                    case "InCheckSum":
                        // Boolean flags are written whenever they are dirty, without comparing
                        // against the stored value.
                        if (CheckSumRequired.IsDirty)
                        {
                            param.Value = ParseUtilities.BooleanToString(CheckSumRequired.Value);
                            CheckSumRequired.ResetDirtyFlag();
                        }
                        break;
                    case "InTimeout":
                        if (Timeout.IsDirty && !SharedProperties.ValueIsEqual(param, Timeout.Value))
                        {
                            param.Value = Timeout.Value.ToString(ENFormat.FrameworkCulture);
                            Timeout.ResetDirtyFlag();
                        }
                        break;
                    case "IgnoreDPTarget":
                        if (IgnoreDpTarget.IsDirty)
                        {
                            param.Value = ParseUtilities.BooleanToString(IgnoreDpTarget.Value);
                            IgnoreDpTarget.ResetDirtyFlag();
                        }
                        break;
                }
            }

            result = base.Save(container, externals);
            return result;
        }

        public override object Clone()
        {
            return new DpProperties(this);
        }

        protected override bool SaveBinaryMessageToken(IStorageContainer container)
        {
            // no in-message parameter for DP input
            return true;
        }

        public override bool Enable(out string message)
        {
            bool result = false;
            message = string.Empty;

            // A Disabled format fails with this class's own message before the base class is
            // asked. Otherwise base.Enable decides both the result and the message.
            if (Format == DpFormat.Disabled)
            {
                result = false;
                message = "Interface cannot be enabled before format is set";
            }
            else
            {
                result = base.Enable(out message);
            }

            return result;

        }

        /// <summary>
        /// Maps display names to stored codes, for example "NMEA THS" to "11", and covers all
        /// twelve DpFormat members. Add throws if a name is repeated.
        /// </summary>
        public static IDictionary<string, string> CreateDpFormatDictionary()
        {
            IDictionary<string, string> dpFormatNameDictionary = new Dictionary<string, string>();
            dpFormatNameDictionary.Add("Disabled", DpFormatToString(DpFormat.Disabled));
            dpFormatNameDictionary.Add("NMEA HDT", DpFormatToString(DpFormat.NMEA_HDT));
            dpFormatNameDictionary.Add("NMEA THS", DpFormatToString(DpFormat.NMEA_THS));
            dpFormatNameDictionary.Add("Robertson", DpFormatToString(DpFormat.Robertson));
            dpFormatNameDictionary.Add("NMEA HDM", DpFormatToString(DpFormat.NMEA_HDM));
            dpFormatNameDictionary.Add("NMEA PSXN10", DpFormatToString(DpFormat.NMEA_PSXN10));
            dpFormatNameDictionary.Add("EM3000", DpFormatToString(DpFormat.EM3000));
            dpFormatNameDictionary.Add("NMEA HRC", DpFormatToString(DpFormat.NMEA_HRC));
            dpFormatNameDictionary.Add("NMEA PSXN23", DpFormatToString(DpFormat.NMEA_PSXN23));
            dpFormatNameDictionary.Add("NMEA PABBS", DpFormatToString(DpFormat.NMEA_PABBS));
            dpFormatNameDictionary.Add("NMEA PSALS/PSALB", DpFormatToString(DpFormat.NMEA_PSALS_PSALB));
            dpFormatNameDictionary.Add("NMEA PCEGS", DpFormatToString(DpFormat.NMEA_PCEGS));

            return dpFormatNameDictionary;
        }

        public static bool CanIgnoreDpTarget(string format)
        {
            var parsed = ParseDpFormatFromString(format);
            // True only for NMEA_PSALS_PSALB, whose code is "21". Unparsable text maps to Disabled
            // and gives false.
            return parsed == DpFormat.NMEA_PSALS_PSALB;
        }
    }
}
