/*
 * Models a gyro heading input whose format decides how the interface behaves. FixedHdg lets it run
 * without a port setup by using a stored heading, and a positive NMEA interval makes it
 * bidirectional. Load and Save run the base class first and then handle "Type", "FixedHeading" and
 * "NmeaInterval". The fixed heading is held in radians in memory and in degrees in storage. On
 * success Enable sets EnableFlagStatus, which IsDisabled checks together with the format and the
 * port setup.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Conversion;
using Taltezo.Services.i18n;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
    public class GyroProperties : ExternalAttitudeSensorProperties, ICloneable
    {
        /// <summary>
        /// Codes are the stored values and agree with DpFormat for every shared name. FixedHdg and
        /// USE_COG exist only here.
        /// </summary>
        public enum GyroFormat
        {
            Disabled = 0,
            NMEA_HDT = 1,
            Robertson = 2,
            NMEA_HDM = 4,
            NMEA_PSXN10 = 5,
            EM3000 = 6,
            NMEA_HRC = 7,
            NMEA_PSXN23 = 8,
            FixedHdg = 9,
            USE_COG = 10,
            NMEA_THS = 11,
            NMEA_PABBS = 20,
            NMEA_PCEGS = 22
        }

        private readonly DirtyValue<GyroFormat> _format;
        /// <summary>
        /// Held in radians. Load and Save convert it from and to degrees.
        /// </summary>
        private readonly DirtyValue<double> _fixedHeading;
        /// <summary>
        /// An interval of 0 or less keeps the interface input-only (see Direction).
        /// </summary>
        private readonly DirtyValue<int> _nmeaInterval;

        public GyroProperties()
		{
			_format = new DirtyValue<GyroFormat>();
		    _fixedHeading = new DirtyValue<double>();
		    _nmeaInterval = new DirtyValue<int>();
        }

        protected GyroProperties(GyroProperties original) : base(original)
        {
            // As in the base copy constructors, each DirtyValue is rebuilt from the original's
            // Value.
            _format = new DirtyValue<GyroFormat>(original.Format.Value);
            _fixedHeading = new DirtyValue<double>(original.FixedHeading.Value);
            _nmeaInterval = new DirtyValue<int>(original.NmeaInterval.Value);
        }

        public DirtyValue<GyroFormat> Format
		{
			get { return _format; }
		}

		public bool HeadingIsFixed
		{
			get
			{
				return Format.Value == GyroFormat.FixedHdg;
			}
		}

		public DirtyValue<double> FixedHeading
		{
			get { return _fixedHeading; }
		}

        public DirtyValue<int> NmeaInterval
        {
            get { return _nmeaInterval; }
        }

		public override bool IsDisabled
		{
			get
			{
                string message;

				// A fixed heading needs no port, so a missing port setup is excused only for that
				// format.
				bool canIgnorePortSetup = (PortSetup.Value.IsNone && HeadingIsFixed);

				// For example, FixedHdg with no port and the enable flag set is not disabled even
				// if the port check reports a problem. An NMEA format with the same port state is
				// disabled.
				return Format.Value == GyroFormat.Disabled || !EnableFlagStatus || (CheckPortSetupInvalidity(out message) && !canIgnorePortSetup);
			}
		}

        public override NetworkDirection Direction
        {
            get
            {
                // Zero or a negative value gives In, and that includes the 0 that Load stores for
                // unparsable text. A value of 1 gives InOut.
                if (NmeaInterval.Value <= 0)
                {
                    return NetworkDirection.In;
                }
                else
                {
                    return NetworkDirection.InOut;
                }
            }
        }

		public static GyroFormat ParseGyroFormatFromString(string candidate)
		{
			var result = GyroFormat.Disabled;
			int value = 0;
			// Text that is not an integer yields Disabled. Any integer is cast unchecked, so "3"
			// gives a value with no member name.
			if (Int32.TryParse(candidate, System.Globalization.NumberStyles.Integer, ENFormat.FrameworkCulture, out value))
			{
				result = (GyroFormat)value;
			}
			return result;
		}

        public static string GyroFormatToFriendlyString(GyroFormat candidate)
        {
            string result = string.Empty;
            // USE_COG and undefined values have no case and fall through to "Unknown".
            switch (candidate)
            {
                case GyroFormat.Disabled:
                    result = "Disabled";
                    break;
                case GyroFormat.NMEA_HDT:
                    result = "NMEA HDT";
                    break;
                case GyroFormat.NMEA_THS:
                    result = "NMEA THS";
                    break;
                case GyroFormat.Robertson:
                    result = "Robertson";
                    break;
                case GyroFormat.NMEA_HDM:
                    result = "NMEA HDM";
                    break;
                case GyroFormat.NMEA_PSXN10:
                    result = "NMEA PSXN10";
                    break;
                case GyroFormat.EM3000:
                    result = "EM3000";
                    break;
                case GyroFormat.NMEA_HRC:
                    result = "NMEA HRC";
                    break;
                case GyroFormat.NMEA_PSXN23:
                    result = "NMEA PSXN23";
                    break;
                case GyroFormat.FixedHdg:
                    result = "Fixed heading";
                    break;
                case GyroFormat.NMEA_PABBS:
                    result = "NMEA PABBS";
                    break;
                case GyroFormat.NMEA_PCEGS:
                    result = "NMEA PCEGS";
                    break;
                default:
                    result = "Unknown";
                    break;
            }

            return result;

        }

        public static string GyroFormatToString(GyroFormat candidate)
        {
            return ((int)candidate).ToString(ENFormat.FrameworkCulture);
        }

        public static bool GyroFormatSupportsChecksumRequired(string candidate)
        {
            GyroFormat format = ParseGyroFormatFromString(candidate);
            // Robertson ("2") and EM3000 ("6") are the only formats that return false.
            return format != GyroFormat.Robertson && format != GyroFormat.EM3000;
        }

        public static bool GyroFormatIsFixedHeading(string candidate)
        {
            GyroFormat format = ParseGyroFormatFromString(candidate);
            return format == GyroFormat.FixedHdg;
        }


        public override bool Load(IStorageContainer container, IDictionary<string, IStorageContainer> externals, out string error)
		{
			bool result = base.Load(container, externals, out error);

			double fixedHeading = 0.0;
			int value = 0;
			foreach (IStorageParameter param in container.Parameters)
			{
				switch (param.Identifier)
				{
					case "Type":
						Format.InitialValue = ParseGyroFormatFromString(param.Value.ToString());
						break;
					case "FixedHeading":
                        // Stored in degrees and converted on read, so "90" becomes about 1.5708
                        // radians.
                        fixedHeading = ENFormat.StringToDouble(param.Value.ToString());
						FixedHeading.InitialValue = Units.DegToRad(fixedHeading);
						break;
                    case "NmeaInterval":
                        // Text that is not an integer sets the interval to 0, which makes
                        // Direction report In.
                        if (Int32.TryParse(param.Value.ToString(), System.Globalization.NumberStyles.Integer, ENFormat.FrameworkCulture, out value))
                        {
                            NmeaInterval.InitialValue = value;
                        }
					    else
					    {
					        NmeaInterval.InitialValue = 0;
					    }
                        break;
				}
			}
			return result;
		}

        public override bool Save(IStorageContainer container, IDictionary<string, IStorageContainer> externals)
		{
			bool result = base.Save(container, externals);

			double fHeading;

			foreach (IStorageParameter param in container.Parameters)
			{
				switch (param.Identifier)
				{
					case "Type":
						// Type is written only when dirty, unlike DpProperties, which writes its
						// format on every save.
						if (Format.IsDirty)
						{
							param.Value = GyroFormatToString(Format.Value);
							Format.ResetDirtyFlag();
						}
						break;
					case "FixedHeading":
						if (FixedHeading.IsDirty)
						{
							// Converted back to degrees with one decimal, so π/2 radians is
							// written as 90.0.
							fHeading = Units.RadToDeg(FixedHeading.Value);
							param.Value = ENFormat.DoubleToString(fHeading, "0.0");
							FixedHeading.ResetDirtyFlag();
						}
						break;
                    case "NmeaInterval":
                        // Written only when dirty and different from the stored value; otherwise
                        // the dirty flag stays set.
                        if (NmeaInterval.IsDirty && !SharedProperties.ValueIsEqual<int>(param, NmeaInterval.Value))
                        {
                            param.Value = NmeaInterval.Value.ToString(ENFormat.FrameworkCulture);
                            NmeaInterval.ResetDirtyFlag();
                        }
                        break;
				}
			}

			return result;
		}

		public override bool AllowUserEdit { get { return true; } }

        public override bool Enable(out string message)
		{
			bool result = true;
			message = string.Empty;

			// A false result from CheckPortSetupInvalidity counts as a usable port. Its out
			// message is kept when Enable succeeds.
			bool portSetupValidationResult = CheckPortSetupInvalidity(out message);
			// The inner format check is reached only with a usable port, or with no port and a
			// fixed heading. Any other case fails with the port-setup message whatever the format
			// is.
			if (!portSetupValidationResult || (PortSetup.Value.IsNone && HeadingIsFixed))
			{
				if (Format.Value == GyroFormat.Disabled)
				{
					message = "Interface cannot be enabled before format is set";
					result = false;
				}
			}
			else
			{
                message = "Either the interface's port setup has to be defined or heading has to be set fixed";
				result = false;
			}

			if (result == true)
			{
				// Only success touches the flag; a failed call leaves EnableFlagStatus as it was.
				EnableFlagStatus = true;
			}

			return result;
		}

        public static IDictionary<string, string> CreateFormatDictionary(TaltezoProduct product)
        {
            // Keys are friendly names and values the stored codes. USE_COG has no entry, so twelve
            // of the thirteen formats are offered.
            IDictionary<string, string> gyroFormatDictionary = new Dictionary<string, string>();
            gyroFormatDictionary.Add(GyroFormatToFriendlyString(GyroFormat.Disabled), GyroFormatToString(GyroFormat.Disabled));
            gyroFormatDictionary.Add(GyroFormatToFriendlyString(GyroFormat.NMEA_HDT), GyroFormatToString(GyroFormat.NMEA_HDT));
            gyroFormatDictionary.Add(GyroFormatToFriendlyString(GyroFormat.NMEA_THS), GyroFormatToString(GyroFormat.NMEA_THS));
            gyroFormatDictionary.Add(GyroFormatToFriendlyString(GyroFormat.Robertson), GyroFormatToString(GyroFormat.Robertson));
            gyroFormatDictionary.Add(GyroFormatToFriendlyString(GyroFormat.NMEA_HDM), GyroFormatToString(GyroFormat.NMEA_HDM));
            gyroFormatDictionary.Add(GyroFormatToFriendlyString(GyroFormat.NMEA_PSXN10), GyroFormatToString(GyroFormat.NMEA_PSXN10));
            gyroFormatDictionary.Add(GyroFormatToFriendlyString(GyroFormat.EM3000), GyroFormatToString(GyroFormat.EM3000));
            gyroFormatDictionary.Add(GyroFormatToFriendlyString(GyroFormat.NMEA_HRC), GyroFormatToString(GyroFormat.NMEA_HRC));
            gyroFormatDictionary.Add(GyroFormatToFriendlyString(GyroFormat.NMEA_PSXN23), GyroFormatToString(GyroFormat.NMEA_PSXN23));
            gyroFormatDictionary.Add(GyroFormatToFriendlyString(GyroFormat.FixedHdg), GyroFormatToString(GyroFormat.FixedHdg));
            gyroFormatDictionary.Add(GyroFormatToFriendlyString(GyroFormat.NMEA_PABBS), GyroFormatToString(GyroFormat.NMEA_PABBS));
            gyroFormatDictionary.Add(GyroFormatToFriendlyString(GyroFormat.NMEA_PCEGS), GyroFormatToString(GyroFormat.NMEA_PCEGS));

            return gyroFormatDictionary;
        }


        public object Clone()
        {
            return new GyroProperties(this);
        }
    }
}
