using System.Collections.Generic;
using System.Globalization;
using Taltezo.ClientConfiguration.Common;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Conversion;
using Taltezo.Services.i18n;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
    /// <summary>
    /// Gyro properties
    /// </summary>
    public class GyroProperties : ExternalAttitudeSensorProperties
    {
        /// <summary>
        /// Each setting is held in a DirtyValue so that Save writes back only the values whose
        /// IsDirty is set.
        /// </summary>
        private readonly DirtyValue<GyroFormat> _format;
        /// <summary>
        /// Held in radians; storage keeps degrees, converted in Load and Save.
        /// </summary>
        private readonly DirtyValue<double> _fixedHeading;
        private readonly DirtyValue<int> _nmeaInterval;

        /// <summary>
        /// Constructor
        /// </summary>
        public GyroProperties()
        {
            _format = new DirtyValue<GyroFormat>();
            _fixedHeading = new DirtyValue<double>();
            _nmeaInterval = new DirtyValue<int>();
        }

        /// <summary>
        /// Access the type dirty value container
        /// </summary>
        public DirtyValue<GyroFormat> Format { get { return _format; } }

        /// <summary>
        /// Gets a value indicating whether the heading is considered fixed
        /// </summary>
        public bool HeadingIsFixed { get { return Format.Value == GyroFormat.FixedHdg; } }
        /// <summary>
        /// Access the fixed heading (RAD) dirty value container
        /// </summary>
        public DirtyValue<double> FixedHeading { get { return _fixedHeading; } }
        /// <summary>
        /// Access the nmea request interval dirty value container
        /// </summary>
        public DirtyValue<int> NmeaInterval { get { return _nmeaInterval; } }

        /// <summary>
        /// Disabling due to either no port setup and not having a fixed gyro
        /// setting, or not having connection type defined.
        /// </summary>
        public override bool IsDisabled
        {
            get
            {
                // Receives the port-check message, which is not needed here.
                string dummy;
                // True when no port is set and the format is FixedHdg. In that case an invalid
                // port setup alone does not disable the gyro; a Disabled format or a cleared
                // enable flag still does.
                bool disableDueToNoPortSetupAndNotSetFixed =
                    PortSetup.Value.IsNone && HeadingIsFixed;
                return Format.Value == GyroFormat.Disabled
                       || !EnableFlagStatus
                       || (CheckPortSetupInvalidity(out dummy) && !disableDueToNoPortSetupAndNotSetFixed);
            }
        }
        #region Format Handling
        /// <summary>
        /// Different gyro formats
        /// </summary>
        public enum GyroFormat
        {
            /// <summary>
            /// No output from the gyro
            /// </summary>
            Disabled = 0,
            /// <summary>
            /// NMEA HDT gyro output
            /// </summary>
            NMEA_HDT = 1,
            /// <summary>
            /// Robertson gyro output
            /// </summary>
            Robertson = 2,
            /// <summary>
            /// NMEA HDM gyro output
            /// </summary>
            NMEA_HDM = 4,
            /// <summary>
            /// NMEAPSXN,10 gyro output
            /// </summary>
            NMEA_PSXN10 = 5,
            /// <summary>
            /// EM3000 format
            /// </summary>
            EM3000 = 6,
            /// <summary>
            /// NMEAHRC format fot TSS 335 and TSS 350
            /// </summary>
            NMEA_HRC = 7,
            /// <summary>
            /// NMEAPSXN,23 gyro output
            /// </summary>
            NMEA_PSXN23 = 8,
            /// <summary>
            /// Fixed Heading.
            /// </summary>
            FixedHdg = 9
        }

        /// <summary>
        /// Parses the specified candidate gyro format
        /// </summary>
        /// <param name="candidate">The gyro format string (matching GyroFormat enum values in UI)
        /// to parse</param>
        /// <returns>A gyro format from the given candidate</returns>
        public static GyroFormat ParseGyroFormatFromString(string candidate)
        {
            // A null or unparsable string gives Disabled.
            var result = GyroFormat.Disabled;

            var number = 0;
            if (int.TryParse(candidate, NumberStyles.Integer, ENFormat.FrameworkCulture, out number))
            {
                // The cast accepts any integer, so a number with no named member, such as 3,
                // yields an unnamed GyroFormat rather than Disabled.
                result = (GyroFormat)number;
            }

            return result;
        }

        /// <summary>
        /// Converts <see cref="GyroFormat"/> to user readable string
        /// </summary>
        /// <param name="candidate"><see cref="GyroFormat"/> to convert</param>
        /// <returns>user readable string corresponding to gyro format</returns>
        public static string GyroFormatToFriendlyString(GyroFormat candidate)
        {
            var candidateToString = string.Empty;
            // These texts become the keys of CreateFormatDictionary, so they must stay unique. A
            // value with no case here returns an empty string.
            switch (candidate)
            {
                case GyroFormat.Disabled:
                    candidateToString = "Disabled";
                    break;
                case GyroFormat.NMEA_HDT:
                    candidateToString = "NMEA HDT";
                    break;
                case GyroFormat.Robertson:
                    candidateToString = "Robertson";
                    break;
                case GyroFormat.NMEA_HDM:
                    candidateToString = "NMEA HDM";
                    break;
                case GyroFormat.NMEA_PSXN10:
                    candidateToString = "NMEA PSXN10";
                    break;
                case GyroFormat.EM3000:
                    candidateToString = "EM3000";
                    break;
                case GyroFormat.NMEA_HRC:
                    candidateToString = "NMEA HRC";
                    break;
                case GyroFormat.NMEA_PSXN23:
                    candidateToString = "NMEA PSXN23";
                    break;
                case GyroFormat.FixedHdg:
                    candidateToString = "Fixed heading";
                    break;
            }

            return candidateToString;
        }

        /// <summary>
        /// Converts <see cref="GyroFormat"/> to string
        /// </summary>
        /// <param name="candidate"><see cref="GyroFormat"/> to convert</param>
        /// <returns>string corresponding to gyro format</returns>
        public static string GyroFormatToString(GyroFormat candidate)
        {
            // Formats are stored by their enum number, e.g. NMEA_HDM becomes "4", so renumbering
            // members changes the meaning of saved configurations.
            return ((int)candidate).ToString(ENFormat.FrameworkCulture);
        }

        /// <summary>
        /// Determines whether supplied gyro format supports checksum
        /// in talker configuration.
        /// </summary>
        /// <param name="candidate">the gyro type to query</param>
        /// <returns><code>true</code> if checksum setting is required in talker configuration</returns>
        public static bool GyroFormatSupportsChecksumRequired(string candidate)
        {
            var type = ParseGyroFormatFromString(candidate);
            // Every other format returns true, including Disabled and strings that fail to parse.
            return !(type == GyroFormat.Robertson || type == GyroFormat.EM3000);
        }

        /// <summary>
        /// Determines whether supplied gyro format is considered a fixed heading gyro
        /// </summary>
        /// <param name="candidate">the gyro format to query</param>
        /// <returns><code>true</code> if gyro format is considered a fixed heading gyro type</returns>
        public static bool GyroFormatIsFixedHeading(string candidate)
        {
            var type = ParseGyroFormatFromString(candidate);
            return type == GyroFormat.FixedHdg;
        }
        #endregion

        /// <summary>
        /// Loads gyro from given source.
        /// </summary>
        /// <param name="container">Storage to load from</param>
        /// <param name="externals">The external resources (probably not used in this model)</param>
        /// <param name="error">the error message in case of error</param>
        /// <returns>True if succesful</returns>
        public override bool Load(IStorageContainer container, IDictionary<string, IStorageContainer> externals, out string error)
        {
            // The base class loads its own parameters first, and its result is what this method
            // returns.
            var result = base.Load(container, externals, out error);

            // Only the identifiers below are read; a parameter missing from the container leaves
            // its field untouched.
            foreach (var parameter in container.Parameters)
            {
                switch (parameter.Identifier)
                {
                    case "Type":
                        Format.InitialValue = ParseGyroFormatFromString(parameter.Value.ToString());
                        break;
                    case "FixedHeading":
                        double fixedHeading = ENFormat.StringToDouble(parameter.Value.ToString());
                        // Storage holds degrees; e.g. "90" loads as about 1.5708 rad.
                        FixedHeading.InitialValue = Units.DegToRad(fixedHeading);
                        break;
                    case "NmeaInterval":
                        int value;
                        if (int.TryParse(parameter.Value.ToString(), NumberStyles.Integer, ENFormat.FrameworkCulture, out value))
                        {
                            NmeaInterval.InitialValue = value;
                        }
                        else
                        {
                            // A non-numeric interval loads as 0 instead of failing the load.
                            NmeaInterval.InitialValue = 0;
                        }
                        break;
                }
            }

            // A gyro is always an input, whatever direction the base class loaded.
            Direction = NetworkDirection.In;
            return result;
        }
        /// <summary>
        /// Saves gyro to storage.
        /// </summary>
        /// <param name="container">Storage to save to</param>
        /// <param name="externals">The external resources (probably not used in this model)</param>
        /// <returns>True if succesful</returns>
        public override bool Save(IStorageContainer container, IDictionary<string, IStorageContainer> externals)
        {
            var result = base.Save(container, externals);

            // Only parameters already present in the container are updated; none are added here.
            foreach (var parameter in container.Parameters)
            {
                switch (parameter.Identifier)
                {
                    case "Type":
                        if (Format.IsDirty)
                        {
                            parameter.Value = GyroFormatToString(Format.Value);
                            Format.ResetDirtyFlag();
                        }
                        break;
                    case "FixedHeading":
                        if (FixedHeading.IsDirty)
                        {
                            double fixedHeading = Units.RadToDeg(FixedHeading.Value);
                            // One decimal place: 1.5708 rad saves as "90.0", so finer headings are
                            // rounded on save.
                            parameter.Value = ENFormat.DoubleToString(fixedHeading, "0.0");
                            FixedHeading.ResetDirtyFlag();
                        }
                        break;
                    case "NmeaInterval":
                        if (NmeaInterval.IsDirty)
                        {
                            if (!ValueIsEqual(parameter, NmeaInterval.Value))
                            {
                                parameter.Value = NmeaInterval.Value.ToString(ENFormat.FrameworkCulture);
                                NmeaInterval.ResetDirtyFlag();
                            }
                        }
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// User is allowed to edit properties
        /// </summary>
        public override bool AllowUserEdit
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Tries to enable the model object
        /// </summary>
        /// <param name="message">message that describes reason for failed enabling</param>
        /// <returns>True if enabling succeeded</returns>
        public override bool Enable(out string message)
        {
            // Check: portsetup has to be defined if not fixed then ok
            message = string.Empty;
            bool disableDueToNoPortSetupAndNotSetFixed =
                PortSetup.Value.IsNone && HeadingIsFixed;

            // Passes when the port setup is valid, or when no port is set but the heading is
            // fixed. On failure the port-check message is replaced by the one below.
            bool ok = (!CheckPortSetupInvalidity(out message)) || disableDueToNoPortSetupAndNotSetFixed;

            // Port setup is checked before format, so a gyro failing both reports the port
            // message.
            if (ok)
            {
                // Check FormatType as well
                if (Format.Value == GyroFormat.Disabled)
                {
                    message = "Interface cannot be enabled before format is set";
                    return false;
                }
            }
            else
            {
                message = "Either the interface's port setup has to be defined or heading has to be set fixed";
                return false;
            }

            // The enable flag is set only after both checks pass; on failure it keeps its previous
            // value.
            EnableFlagStatus = true;
            return (ok);
        }

        /// <summary>
        /// Create dictionary with gyro format type overload with string and int
        /// </summary>
        /// <param name="product">TalteZo product</param>
        /// <returns>list with product names</returns>
        public static IDictionary<string, string> CreateFormatDictionary(TaltezoProduct product)
        {
            // Maps friendly names to the stored numeric strings; Add throws if two names collide.
            IDictionary<string, string> list = new Dictionary<string, string>();
            list.Add(GyroFormatToFriendlyString(GyroFormat.Disabled), GyroFormatToString(GyroFormat.Disabled));
            list.Add(GyroFormatToFriendlyString(GyroFormat.NMEA_HDT), GyroFormatToString(GyroFormat.NMEA_HDT));
            list.Add(GyroFormatToFriendlyString(GyroFormat.Robertson), GyroFormatToString(GyroFormat.Robertson));
            list.Add(GyroFormatToFriendlyString(GyroFormat.NMEA_HDM), GyroFormatToString(GyroFormat.NMEA_HDM));
            list.Add(GyroFormatToFriendlyString(GyroFormat.NMEA_PSXN10), GyroFormatToString(GyroFormat.NMEA_PSXN10));
            list.Add(GyroFormatToFriendlyString(GyroFormat.EM3000), GyroFormatToString(GyroFormat.EM3000));
            list.Add(GyroFormatToFriendlyString(GyroFormat.NMEA_HRC), GyroFormatToString(GyroFormat.NMEA_HRC));
            list.Add(GyroFormatToFriendlyString(GyroFormat.NMEA_PSXN23), GyroFormatToString(GyroFormat.NMEA_PSXN23));
            // Fixed heading is not offered for 5D products.
            if (!TaltezoProductUtils.Is5D(product))
            {
                list.Add(GyroFormatToFriendlyString(GyroFormat.FixedHdg), GyroFormatToString(GyroFormat.FixedHdg));
            }

            return list;
        }
    }
}
