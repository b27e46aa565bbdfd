using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Taltezo.Services.GeoLib;
using Taltezo.Services.i18n;
using Taltezo.Services.Utils;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
	/// <summary>
	/// Encapsulates the state of one output telegram and related properties.
	/// </summary>
	public class TelegramOutProperties : SharedProperties
	{
        #region Instance singleton

        /// <summary>
        /// This class is a singleton, but declared as private, so the singleton 
        /// pattern is not enforced...
        /// </summary>
        private class TelegramOutSharedProperties
        {
            // "binary message token" is a global parameter, valid for all telegram
            // formats
            DirtyValue<byte> _binaryMessageToken = new DirtyValue<byte>();
            /// <summary>
            /// The instance holds the token that all telegrams share and is created on first
            /// access.
            /// </summary>
            private static TelegramOutSharedProperties _instance = null;

            public TelegramOutSharedProperties() { }

            /// <summary>
            /// Unique message token which is added at the beginning of telegrams.
            /// </summary>
            public DirtyValue<byte> BinaryMessageToken { get { return _binaryMessageToken; } }

            /// <summary>
            /// Retrieves the singleton instance of this class.
            /// </summary>
            public static TelegramOutSharedProperties Instance
            {
                get
                {
                    // The instance is created on first access and kept for the life of the
                    // process, so every TelegramOutProperties sees the same token object.
                    if (_instance == null) _instance = new TelegramOutSharedProperties();
                    return _instance;
                }
            }

            /// <summary>
            /// Loads the specific parameter from a storage container. 
            /// </summary>
            /// <param name="container">The parent container.</param>
            /// <returns>True when load succeeds</returns>
            public System.Boolean LoadBinaryMessageToken(IStorageContainer container)
            {
                System.Boolean success = false;
                IStorageContainer receiver = container.Parent;
                // The token is read from the parent of the given container, so one stored value is
                // shared by every output telegram. A missing entry loads as 0 and the method
                // returns false.
                BinaryMessageToken.InitialValue = System.Convert.ToByte(receiver.GetInteger("Token", 0, out success));
                return success;
            }

            /// <summary>
            /// Save the specific parameter in the parent storage container. 
            /// </summary>
            /// <param name="container">Container to save</param>
            /// <returns>True when save succeeds or nothing is to be saved</returns>
            public bool SaveBinaryMessageToken(IStorageContainer container)
            {
                IStorageContainer receiver = container.Parent;
                // A clean token is not written and counts as success. Only a dirty token is
                // written, to the parent container, as an integer.
                return (!BinaryMessageToken.IsDirty || receiver.SetInteger("Token",
                            System.Convert.ToInt32(BinaryMessageToken.Value)));
            }
        }

        #endregion
        
        #region Classes, enums, constants etc...

        /// <summary>
        /// Default NMEA talker identifier.
        /// </summary>
        public const String TALKER_DEFAULT_STRING = "default";

        /// <summary>
        /// Retrieves all NMEA telegram types used inside this class. Note, 
        /// due to limitations of the NmeaType enumerator, only a selected 
        /// number of NMEA telegrams may be referenced by this enum.
        /// </summary>
        public enum TelegramOutFormat
        {
            /// <summary>
            /// No telegram output at all.
            /// </summary>
            Disabled = 0, // avoid accidental wrong instatiation
            /// <summary>
            /// Format based on NMEA telegrams.
            /// </summary>
            NMEA = 1,
            /// <summary>
            /// Format based on Simrad EM1000/950 protocol.
            /// </summary>
            SimradEM1000_950 = 2,
            /// <summary>
            /// Seapath binary.
            /// </summary>
            SeapathBinary3 = 3,
            /// <summary>
            /// Format based on Simrad EM3000/Hipap protocol.
            /// </summary>
            SimradEM3000_Hipap = 6,
            /// <summary>
            /// Calibration data (obsolete).
            /// </summary>
            Calibration = 7,
            /// <summary>
            /// EchoSounder 9 telegram.
            /// </summary>
            EchoSounder_9 = 9,
            /// <summary>
            /// DVL (Doppler velocity log) telegram.
            /// </summary>
            RDI_ADCP = 10,
            /// <summary>
            /// Seapath binary.
            /// </summary>
            SeapathBinary11 = 11,
            /// <summary>
            /// Lehmkuhl.
            /// </summary>
            LehmkuhlGyroRepeater = 12,
            /// <summary>
            /// NMEA 1PPS. 
            /// </summary>
            NMEA_ZDA_1PPS = 13,
            /// <summary>
            /// Trimble 1PPS. 
            /// </summary>
            Trimble_1PPS = 14,
            /// <summary>
            /// Seapath binary.
            /// </summary>
            SeapathBinary15 = 15,
            /// <summary>
            /// Atlas Fansweep.
            /// </summary>
            AtlasFansweep = 16,
            /// <summary>
            /// EchoSounder 18 telegram.
            /// </summary>
            EchoSounder18 = 18,
            Submetrix = 19,
            /// <summary>
            /// Seapath binary, wrong HDG output during alignment.
            /// </summary>
            SeapathBinary_WrongHDG = 21,
            /// <summary>
            /// Seapath binary, extended with GNSS accuracies.
            /// </summary>
            SeapathBinary_wAcc = 22,
            /// <summary>
            /// Seapath binary, with improved timestamps.
            /// </summary>
            SeapathBinary_BetterTime = 23,
            /// <summary>
            /// Telegram with Free Heave.
            /// </summary>
            PFreeHeave = 24,
            /// <summary>
            /// Raw data from all available IMUs
            /// </summary>
            ImuRaw = 25,
            ABBDP = 40,
            GEM80P = 41,
            SYLEDIS = 42,
            CRYPT_FUG = 43,
            ARABB = 50,
            FANBEAM = 52,
            
            /// <summary>
            /// GECO Relative position telegram.
            /// </summary>
            GECO_Relative = 61,
            /// <summary>
            /// GECO Absolute position telegram.
            /// </summary>
            GECO_Absolute = 62,
            /// <summary>
            /// Spectra protocol.
            /// </summary>
            SPECTRA = 63,
            /// <summary>
            /// RTCM V3 telegram.
            /// </summary>
            RTCM_v3 = 80,
            /// <summary>
            /// Column fmt for Seapath production test.
            /// </summary>
            SeapathProdTest = 100,
            /// <summary>
            /// CTP_Telegram format.
            /// </summary>
            CTP_Telegram = 101,
            /// <summary>
            /// Reduced column fmt for Seapath production test.
            /// </summary>
            SeapathProdTest_reduced = 102,
            /// <summary>
            /// Multiple GNSS fix format.
            /// </summary>
            MultipleGNSS = 103
        };

        /// <summary>
        /// Telegram types, which describe behaviour.
        /// </summary>
        public enum TelegramType { _UNKNOWN = 0, EVENT_DRIVEN = 1, TIMER_DRIVEN = 2 };

        #region Output telegram options

        /// <summary>
        /// Output telegram options. Some options are deprecated and obsolete,
        /// for instance NMEA does not require class B information anymore.
        /// </summary>
        [Flags]
        public enum TelegramOutOptions : uint
        {
            /// <summary>
            /// No options.
            /// </summary>
            None = 0,

            /// <summary>
            /// Output residuals on Ashtech RRE format (GRS).
            /// </summary>
            OutputResiduals = 0x01,
            /// <summary>
            /// Send VHW message after VTG using ground speed from VTG.
            /// </summary>
            CopyVTGtoVHW = 0x02,
            /// <summary>
            /// Output empty fields in HDT message even when accuracy is mediocre.
            /// </summary>
            EmptyFieldsInHDT = 0x04,
            /// <summary>
            /// Use inertial roll, pitch and heave only (do not use GNSS data). 
            /// Causes invalid HDT message when no inertial sensors are enabled.
            /// </summary>
            InertialRPHOnly = 0x08,
            /// <summary>
            /// Use time from dataset in ZDA message.
            /// </summary>
            UTCFromZDA = 0x10,
            /// <summary>
            /// Deprecated. Disable additional GNS messages when diffcorr is used for both GPS and GLONASS.
            /// </summary>
            NoExtraGNSMessage = 0x20,
            /// <summary>
            /// Limit correction age to 9.9 sec in field 13 of GGA message.
            /// </summary>
            FixedGGACorrAgeLimit = 0x40,
            /// <summary>
            /// Use GNSS solution only.
            /// </summary>
            GNSSSolutionOnly = 0x80,
            /// <summary>
            /// Set GGA quality indicator (field 6) to 5 if converged HP, XP or G2.
            /// </summary>
            ForceGQIWhenHPXPG2 = 0x100,
            /// <summary>
            /// Freeze NMEA position if invalid, i.e. output the last valid positions.
            /// </summary>
            FreezeNmeaPosWhenInvalid = 0x200,
            /// <summary>
            /// Use current GNSS info if only integrated position is valid (?).
            /// </summary>
            UseCurrentGNSSInfo = 0x400,
            /// <summary>
            /// Allow more than 12 satelites in GGA message.
            /// </summary>
            IgnoreGGASatLimit = 0x800,
            /// <summary>
            /// Use DQI (0-9) as GGA quality indicator (field 6).
            /// </summary>
            UseModifiedDQI = 0x1000,
            /// <summary>
            /// Deprecated. Use external attitude for lever arm compensation and
            /// vel decomposition.
            /// </summary>
            UseExternalAttitude = 0x2000,
            /// <summary>
            /// Reduce the range to the ellipsoid for GIN III compatibility
            /// (GECO telegrams only).
            /// </summary>
            ReduceEllipsoidRange = 0x00008000,
            /// <summary>
            /// Modify the longitude in RTK-4 NMEA messages to avoid problems in GIN III.
            /// </summary>
            DpGga = 0x00010000,
            /// <summary>
            /// Send each NMEA telegram in separate UDP dg:s.
            /// </summary>
            UdpSep = 0x00040000
        };

        #endregion

        #endregion
        
        #region Constructor

        public TelegramOutProperties() : base()
		{
		}

        #endregion

        #region Outputformat support

        /// <summary>
        /// Constant for unsupported formats. 
        /// </summary>
        public const String UnsupportedFormat = "Output";

        /// <summary>
        /// Returns true if "formatdescr" string is recognized
        /// as a valid format string.
        /// </summary>
        /// <param name="formatdescr">The format string to test.</param>
        /// <returns>True if "formatdescr" is a valid string name.</returns>
        public bool IsValidFormat(String formatdescr)
		{
			// An unrecognised string parses to Disabled, which is always valid, so this returns
			// true for unknown text as well.
			return IsValidFormat(ParseFormatFromString(formatdescr));
		}

        /// <summary>
        /// Verifies whether the inferred output format is supported by the
        /// product currently connected to.
        /// </summary>
        /// <param name="fmt">The format to check for.</param>
        /// <returns>True if the format is supported.</returns>
        public bool IsValidFormat(TelegramOutFormat fmt)
		{
			// Disabled, NMEA, 1PPS ZDA and ABBDP are accepted for every product. Every other
			// format depends on the product type, and unlisted values are rejected.
			switch (fmt)
			{
                case TelegramOutFormat.Disabled:
                case TelegramOutFormat.NMEA:
                case TelegramOutFormat.NMEA_ZDA_1PPS:
                case TelegramOutFormat.ABBDP:
                    return true;

				case TelegramOutFormat.SeapathBinary3:
				case TelegramOutFormat.SimradEM3000_Hipap:
				case TelegramOutFormat.EchoSounder_9:
				case TelegramOutFormat.RDI_ADCP:
				case TelegramOutFormat.SeapathBinary11:
				case TelegramOutFormat.LehmkuhlGyroRepeater:
				case TelegramOutFormat.Trimble_1PPS:
				case TelegramOutFormat.AtlasFansweep:
				case TelegramOutFormat.EchoSounder18:
				case TelegramOutFormat.SeapathBinary_BetterTime:
                case TelegramOutFormat.PFreeHeave:
                case TelegramOutFormat.ImuRaw:
                case TelegramOutFormat.RTCM_v3:
					// These formats are accepted only when the connected product is a Seapath.
					return Taltezo.Services.Utils.TaltezoProductUtils.IsSeapath(Product);
				
                case TelegramOutFormat.GECO_Relative:
				case TelegramOutFormat.GECO_Absolute:
				case TelegramOutFormat.SPECTRA:
					// These formats are accepted only when the connected product is a Seadiff.
					return Taltezo.Services.Utils.TaltezoProductUtils.IsSeadiff(Product);

				case TelegramOutFormat.FANBEAM:
					// This format is accepted only when the connected product is a Radius.
					return Taltezo.Services.Utils.TaltezoProductUtils.IsRadius(Product);

				case TelegramOutFormat.SimradEM1000_950:
				case TelegramOutFormat.Submetrix:
				case TelegramOutFormat.SeapathBinary_WrongHDG:
				case TelegramOutFormat.SeapathBinary_wAcc:
				case TelegramOutFormat.GEM80P:
				case TelegramOutFormat.SYLEDIS:
				case TelegramOutFormat.CRYPT_FUG:
				case TelegramOutFormat.ARABB:
				case TelegramOutFormat.SeapathProdTest:
				case TelegramOutFormat.CTP_Telegram:
				case TelegramOutFormat.SeapathProdTest_reduced:
				case TelegramOutFormat.MultipleGNSS:
				default:
					return false;
			}
		}

        #region Database support

        /// <summary>
        /// The cast from int to the enum never throws, so this returns true for any number.
        /// </summary>
        public bool FormatSelectable(Int32 telegramOutFormat)
        {
            Boolean success = false;

            try
            {
                var format = (TelegramOutFormat)telegramOutFormat;
                success = true;
            }
            catch
            {
                // we are unable to validate input format, return false
            }
            return success;
        }

        #endregion
        #region Static helpers

        /// <summary>
        /// Describes if a specific telegram format is binary or uses ASCII for data transmission.
        /// </summary>
        /// <param name="fmt">The output format.</param>
        /// <returns>True if it is a binary format.</returns>
        public static bool FormatIsBinary(TelegramOutFormat fmt)
		{
			switch (fmt)
			{
                case TelegramOutFormat.SeapathBinary3:
                case TelegramOutFormat.SeapathBinary11:
				case TelegramOutFormat.SeapathBinary_WrongHDG:
				case TelegramOutFormat.SeapathBinary_wAcc:
				case TelegramOutFormat.SeapathBinary_BetterTime:
				case TelegramOutFormat.ImuRaw:
					return true;
				default:
					return false;
			}
		}
        public static bool FormatIsNMEA(TelegramOutFormat fmt)
        {
            switch (fmt)
            {
                case TelegramOutFormat.NMEA:
                case TelegramOutFormat.LehmkuhlGyroRepeater:
                case TelegramOutFormat.NMEA_ZDA_1PPS:
                    return true;
                default:
                    return false;
            }
        }

        public static bool FormatNeedsNmeaSelection(TelegramOutFormat fmt)
        {
            // Only 1PPS ZDA skips the message selection, and every other format, including
            // non-NMEA ones, returns true.
            if (fmt == TelegramOutFormat.NMEA_ZDA_1PPS)
                return false;
            else
                return true;
        }

        /// <summary>
        /// A set of output telegrams has fixed timing, i.e. timing is 
        /// not adjustable for the user.
        /// </summary>
        /// <param name="fmt">Ouput format.</param>
        /// <param name="eventDriven">True when the implicit trigger is event driven.</param>
        /// <returns>True when the telegram format has implicit timing.</returns>
        public static bool FormatHasFixedTiming(TelegramOutFormat fmt, out bool eventDriven)
        {
            // eventDriven is always false on return, including for fixed-timing formats.
            eventDriven = false;
            switch (fmt)
            {
                case TelegramOutFormat.NMEA_ZDA_1PPS:
                case TelegramOutFormat.GECO_Relative:
                case TelegramOutFormat.GECO_Absolute:
                case TelegramOutFormat.SPECTRA:
                    eventDriven = false;
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Tells if an output format contains data for Heave.
        /// </summary>
        /// <param name="fmt">The output format to test.</param>
        /// <param name="nmeaTypes">Selected NMEA telegrams</param>
        /// <returns>True when heave is among output data.</returns>
        public static bool FormatContainsHeave(TelegramOutFormat fmt, ICollection<NmeaType> nmeaTypes)
        {
            switch (fmt)
            {
                case TelegramOutFormat.NMEA:
                    // For plain NMEA, heave is present only when P23 is among the selected
                    // messages. The collection must not be null in this case.
                    if (nmeaTypes.Contains(NmeaType.P23)) return true;
                    break;
                case TelegramOutFormat.SimradEM1000_950:
                case TelegramOutFormat.SeapathBinary3:
                case TelegramOutFormat.SimradEM3000_Hipap:
                case TelegramOutFormat.EchoSounder_9:
                case TelegramOutFormat.SeapathBinary11:
                case TelegramOutFormat.SeapathBinary15:
                case TelegramOutFormat.AtlasFansweep:
                case TelegramOutFormat.EchoSounder18:
                case TelegramOutFormat.Submetrix:
                case TelegramOutFormat.SeapathBinary_WrongHDG:
                case TelegramOutFormat.SeapathBinary_wAcc:
                case TelegramOutFormat.SeapathBinary_BetterTime:
				case TelegramOutFormat.PFreeHeave:
                    return true;
                default:
                    break;
            }
            return false;
        }


        /// <summary>
        /// Converts a string to a telegram out format. Incorrect strings
        /// are converted to TelegramOutFormat.Disabled.
        /// </summary>
        /// <param name="telegramOutFormatString">The output telegram string</param>
		/// <returns>Corresponding output format</returns>
		public static TelegramOutFormat ParseFormatFromString(String telegramOutFormatString)
		{
            TelegramOutFormat fmt = TelegramOutFormat.Disabled;
			if (!String.IsNullOrEmpty(telegramOutFormatString))
			{
				// Every enum value is compared with its display name, ignoring case. A string that
				// matches nothing, or a null or empty string, gives Disabled.
				foreach (TelegramOutFormat format in Enum.GetValues(typeof(TelegramOutFormat)))
				{
					// Formats without a display name are compared against "Output <number>", so
					// "Output 15" parses as SeapathBinary15.
					if (telegramOutFormatString.Equals(TelegramOutFormatToString(format),
                        StringComparison.InvariantCultureIgnoreCase))
					{
						fmt = format;
					}
				}
			}
			return fmt;
		}

        public static TelegramOutFormat ParseFormatFromValueString(String telegramOutFormatString)
        {
            int tmp = 0;
            // The value is parsed with the framework culture and cast without a range check. Text
            // that is not a number gives Disabled.
            if (int.TryParse(telegramOutFormatString, NumberStyles.Integer, ENFormat.FrameworkCulture, out tmp))
                return (TelegramOutFormat)tmp;
            else
                return TelegramOutFormat.Disabled;
        }

        public static int ConvertTelegramOutFormat(TelegramOutFormat tof)
        {
            return (int)tof;
        }

        #endregion

        #endregion

        #region Properties

        public override bool AllowUserEdit
        {
            get
            {
                // A valid output telegram must be chosen.
                Boolean allowEdit = true;

                // The checks accumulate into one flag, so editing is allowed only when the format,
                // the NMEA selection and the options all pass.
                if (!IsValidFormat(Output.Value))
                    allowEdit = false;

                // NMEA output requires valid NMEA telegram selection.
                if (FormatIsNMEA(Output.Value) && !ValidateNMEATelegrams())
                    allowEdit = false;

                // more complex option checks

                if (!ValidateOptions())
                    allowEdit = false;

                return allowEdit;
            }
        }

        public bool ValidateOptions()
        {
            // only seapath
            if (!Taltezo.Services.Utils.TaltezoProductUtils.IsSeapath(Product))
            {
                // These options are allowed only on Seapath products. If any of them is set on
                // another product, validation fails.
                if (0 != (Options.Value & (TelegramOutOptions.OutputResiduals | TelegramOutOptions.CopyVTGtoVHW | TelegramOutOptions.EmptyFieldsInHDT | TelegramOutOptions.InertialRPHOnly | TelegramOutOptions.UseCurrentGNSSInfo)))
                    return false;
            }

            // seapath and gnss
            if (!Taltezo.Services.Utils.TaltezoProductUtils.SupportsIMU(Product))
            {
                // GNSSSolutionOnly needs a product that supports an IMU.
                if (0 != (Options.Value & TelegramOutOptions.GNSSSolutionOnly))
                    return false;
            }

            // gnss relative or dp
            if (!Taltezo.Services.Utils.TaltezoProductUtils.SupportsRelPos(Product))
            {
                // ReduceEllipsoidRange needs a product that supports relative positioning.
                if (0 != (Options.Value & TelegramOutOptions.ReduceEllipsoidRange))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Contains NMEA telegrams that are actually valid for selected product. For instance, 
        /// GIN II does not support relative positioning, and therefore PSKRB and PKONR messages 
        /// are currently not available as options.
        /// </summary>
        /// <param name="tgm">NMEA telegram to validate.</param>
        /// <returns>True when tgm is a valid NMEA telegram.</returns>
        public static bool IsValidNMEA(NmeaType tgm)
        {
            // The generic position telegrams are valid for every product. Relative-position and
            // attitude telegrams depend on the product, and _UNKNOWN is never valid.
            switch (tgm)
            {
                case NmeaType.ALL:
                case NmeaType.GGA:
                case NmeaType.GLL:
                case NmeaType.VTG:
                case NmeaType.GST:
                case NmeaType.GSA:
                case NmeaType.GRS:
                case NmeaType.VBW:
                case NmeaType.GBS:
                case NmeaType.GNS:
                case NmeaType.ZDA:
                case NmeaType.DTM:
                case NmeaType.RMC:
                case NmeaType.GSV:
                    return true;

                // smartphone solution
                case NmeaType.PSKRB:
                case NmeaType.PKONR:
                    return Taltezo.Services.Utils.TaltezoProductUtils.SupportsRelPos(Product);

                // attitude (or at least GIN II)
                case NmeaType.HDT:
                case NmeaType.P20:
                case NmeaType.P21:
                case NmeaType.P22:
                case NmeaType.P23:
                case NmeaType.P24:
                case NmeaType.ROT:
                    return Taltezo.Services.Utils.TaltezoProductUtils.IsSeapath(Product);

                case NmeaType._UNKNOWN:
                default:
                    return false;
            }
        }

        private bool ValidateNMEATelegrams()
        {
            // One invalid telegram rejects the whole selection. An empty selection passes.
            foreach (NmeaType tgm in NmeaMessage.Value)
                if (!IsValidNMEA(tgm)) return false;
            return true;
        }

        #endregion

        #region Telegram format

        private static Dictionary<TelegramOutFormat, String> _fmtDictionary;

        /// <summary>
        /// Converts the telegram out format to s string. This method
        /// is somewhat similar to the corresponding parsing method.
        /// </summary>
        /// <param name="fmt">The format to be converted.</param>
        /// <returns>A string description of the format.</returns>
        public static String TelegramOutFormatToString(TelegramOutFormat fmt)
        {
            InitializeTelegramOutFormat();
            if (!_fmtDictionary.ContainsKey(fmt))
            {
                // Formats missing from the table are shown as "Output <n>", for example "Output
                // 15" for SeapathBinary15. StringToTelegramOutFormat reads this form back.
                return String.Format("{0} {1}", UnsupportedFormat, (int)fmt);
            }
            return _fmtDictionary[fmt];
        }

        public static TelegramOutFormat StringToTelegramOutFormat(String candidate)
        {
            TelegramOutFormat value = TelegramOutFormat.Disabled;

            InitializeTelegramOutFormat();

            try
            {
                // try for normal format
                KeyValuePair<TelegramOutFormat, String> item = _fmtDictionary.First(cand => string.Equals(cand.Value, candidate, StringComparison.OrdinalIgnoreCase));
                value = item.Key;
            }
            catch (InvalidOperationException)
            {
                // fall back: try for the string output format n
                Match m = Regex.Match(candidate, "^" + UnsupportedFormat + @"\s+(\d+)$");
                if (m.Success)
                {
                    // The number is cast without a range check. Digits too large for Int32 throw
                    // OverflowException, which is not caught.
                    value = (TelegramOutFormat)Int32.Parse(m.Groups[1].Value, NumberStyles.Integer, ENFormat.FrameworkCulture);
                }
            }

            return value;
        }

        private static void InitializeTelegramOutFormat()
        {
            // The table is built on first use and never rebuilt. Every format added to the enum
            // also needs an entry here, or it will show as "Output <n>".
            if (_fmtDictionary == null)
            {
                _fmtDictionary = new Dictionary<TelegramOutFormat, String>();
                _fmtDictionary.Add(TelegramOutFormat.Disabled, "Disabled");
                _fmtDictionary.Add(TelegramOutFormat.NMEA, "NMEA");
                _fmtDictionary.Add(TelegramOutFormat.SimradEM1000_950, "Simrad EM1000/950");
                _fmtDictionary.Add(TelegramOutFormat.SeapathBinary3, "Seapath binary 3");
                _fmtDictionary.Add(TelegramOutFormat.SimradEM3000_Hipap, "Simrad EM3000/Hipap");
                _fmtDictionary.Add(TelegramOutFormat.EchoSounder_9, "Echo sounder 9");
                _fmtDictionary.Add(TelegramOutFormat.RDI_ADCP, "RDI ADCP");
                _fmtDictionary.Add(TelegramOutFormat.SeapathBinary11, "Seapath binary 11");
                _fmtDictionary.Add(TelegramOutFormat.LehmkuhlGyroRepeater, "Lehmkuhl gyro repeater");
                _fmtDictionary.Add(TelegramOutFormat.NMEA_ZDA_1PPS, "1PPS NMEA ZDA");
                _fmtDictionary.Add(TelegramOutFormat.Trimble_1PPS, "1PPS Trimble");
                _fmtDictionary.Add(TelegramOutFormat.AtlasFansweep, "Atlas Fansweep");
                _fmtDictionary.Add(TelegramOutFormat.EchoSounder18, "Echo sounder 18");
                _fmtDictionary.Add(TelegramOutFormat.Submetrix, "Submetrix");
                _fmtDictionary.Add(TelegramOutFormat.SeapathBinary_WrongHDG, "Seapath binary 21");
                _fmtDictionary.Add(TelegramOutFormat.SeapathBinary_wAcc, "Seapath binary 22");
                _fmtDictionary.Add(TelegramOutFormat.SeapathBinary_BetterTime, "Seapath binary 23");
				_fmtDictionary.Add(TelegramOutFormat.PFreeHeave, "PFreeHeave");
                _fmtDictionary.Add(TelegramOutFormat.ImuRaw, "IMU raw data");
                _fmtDictionary.Add(TelegramOutFormat.ABBDP, "ABBDP");
                _fmtDictionary.Add(TelegramOutFormat.GEM80P, "GEM80P");
                _fmtDictionary.Add(TelegramOutFormat.SYLEDIS, "SYLEDIS");
                _fmtDictionary.Add(TelegramOutFormat.CRYPT_FUG, "Encrypted Drametix");
                _fmtDictionary.Add(TelegramOutFormat.ARABB, "ARABB");
                _fmtDictionary.Add(TelegramOutFormat.FANBEAM, "FANBEAM");
                _fmtDictionary.Add(TelegramOutFormat.GECO_Relative, "GECO Relative");
                _fmtDictionary.Add(TelegramOutFormat.GECO_Absolute, "GECO Absolute");
                _fmtDictionary.Add(TelegramOutFormat.SPECTRA, "SPECTRA/GIN III");
                _fmtDictionary.Add(TelegramOutFormat.RTCM_v3, "RTCM v3");
                _fmtDictionary.Add(TelegramOutFormat.SeapathProdTest, "Column fmt for Seapath production test");
                _fmtDictionary.Add(TelegramOutFormat.CTP_Telegram, "CTP telegram");
                _fmtDictionary.Add(TelegramOutFormat.SeapathProdTest_reduced, "Red. col. fmt for Seapath prod. test");
                _fmtDictionary.Add(TelegramOutFormat.MultipleGNSS, "Multiple GNSS fix");
            }
        }

        #endregion

        #region NMEA Options
        public static TelegramOutOptions ParseTelegramOutOptions(String telegramOutOptions)
        {
            if (!String.IsNullOrEmpty(telegramOutOptions))
            {
                // Only a single option is recognised, by its description text after trimming and
                // ignoring case. Combined flags or unknown text give None.
                foreach (TelegramOutOptions option in Enum.GetValues(typeof(TelegramOutOptions)))
                {
                    if (telegramOutOptions.Trim().Equals(TelegramOutOptionsToString(option), StringComparison.OrdinalIgnoreCase))
                        return option;
                }
            }
            return TelegramOutOptions.None;
        }

		public static String TelegramOutOptionsToString(TelegramOutOptions telegramOut)
        {
		    // Options that are not listed, and combinations of flags, return an empty string.
		    switch (telegramOut)
		    {
                // None maps to an empty string, so ParseTelegramOutOptions never matches it by
                // text and returns None through the fallback instead.
                case TelegramOutOptions.None: return "";
                case TelegramOutOptions.OutputResiduals: return "Output residuals on Ashtech RRE format (GRS)";
                case TelegramOutOptions.CopyVTGtoVHW: return "Send VHW message after VTG using ground speed from VTG";
                case TelegramOutOptions.EmptyFieldsInHDT: return "Output empty fields in HDT message even when accuracy is reduced";
                case TelegramOutOptions.InertialRPHOnly: return "Use inertial roll, pitch and heave only";
                case TelegramOutOptions.UTCFromZDA: return "Use time from dataset in ZDA message";
                case TelegramOutOptions.NoExtraGNSMessage: return "Disable additional GNS messages when diffcorr is used for both GPS and GLONASS";
                case TelegramOutOptions.FixedGGACorrAgeLimit: return "Limit correction age to 9.9 sec in GGA";
                case TelegramOutOptions.GNSSSolutionOnly: return "Use GNSS solution only";
                case TelegramOutOptions.ForceGQIWhenHPXPG2: return "Set GGA quality indicator to 5 if converged HP, XP or G2";
                case TelegramOutOptions.FreezeNmeaPosWhenInvalid: return "Freeze NMEA position if invalid";
                case TelegramOutOptions.UseCurrentGNSSInfo: return "Use current GNSS info if only integrated position is valid";
                case TelegramOutOptions.IgnoreGGASatLimit: return "Allow more than 12 satelites in GGA message";
                case TelegramOutOptions.UseModifiedDQI: return "Use modified quality indicator in GGA message";
                case TelegramOutOptions.UseExternalAttitude: return "Use external attitude for lever arm compensation and vel decomposition";
                case TelegramOutOptions.ReduceEllipsoidRange: return "Reduce the range to the ellipsoid for GIN III compatibility";
                case TelegramOutOptions.DpGga: return "USE DQI(0-9) as GGA quality indicator";
                case TelegramOutOptions.UdpSep: return "Send each NMEA telegram in separate UDP datagram";
                default: return string.Empty;
            }
        }

        #endregion

        #region Data

        public DirtyValue<DatumType> Datum { get { return _datum; } }
        DirtyValue<DatumType> _datum = new DirtyValue<DatumType>();

        public DirtyValue<bool> File { get { return _file; } }
        DirtyValue<bool> _file = new DirtyValue<bool>();

        public DirtyValue<double> Interval { get { return _interval; } }
        DirtyValue<double> _interval = new DirtyValue<double>();

        public DirtyValue<String> MonitoringPoint { get { return _measPoint; } }
        DirtyValue<String> _measPoint = new DirtyValue<String>();

        public DirtyValue<ICollection<NmeaType>> NmeaMessage { get { return _nmeaMsg; } }
        DirtyValue<ICollection<NmeaType>> _nmeaMsg = new DirtyValue<ICollection<NmeaType>>();

        public DirtyValue<String> NmeaTalker { get { return _nmeaTalker; } }
        DirtyValue<String> _nmeaTalker = new DirtyValue<String>();

        public DirtyValue<ushort> NmeaTimePrec { get { return _nmeaTimePrec; } }
        DirtyValue<ushort> _nmeaTimePrec = new DirtyValue<ushort>();

        public DirtyValue<TelegramOutOptions> Options { get { return _options; } }
        DirtyValue<TelegramOutOptions> _options = new DirtyValue<TelegramOutOptions>();

        public DirtyValue<TelegramOutFormat> Output { get { return _output; } }
        DirtyValue<TelegramOutFormat> _output = new DirtyValue<TelegramOutFormat>();

        public DirtyValue<TelegramType> Type { get { return _type; } }
        DirtyValue<TelegramType> _type = new DirtyValue<TelegramType>();

        // pass-through
        public DirtyValue<Byte> BinaryMessageToken { get { return TelegramOutSharedProperties.Instance.BinaryMessageToken; } }

        /// <summary>
        /// Summarizes several aspects needed to decide if an output telegram is disabled.
        /// </summary>
        public override Boolean IsDisabled
        {
            get
            {
                String dum = null;
                // file logging allowed even when port setup is "None"
                Boolean tmpFileOutput = (PortSetup.Value.IsNone && File.Value);
                // A telegram is disabled if it has no format, has not been enabled, or has an
                // invalid port that is not covered by file output.
                return (Output.Value == TelegramOutFormat.Disabled) || 
                    (!EnableFlagStatus) || (CheckPortSetupInvalidity(out dum) && !tmpFileOutput);
            }
        }
        #endregion

        #region Methods

        #region IStorageParameterContainer interface Implementation

        public override Boolean Load(IStorageContainer container, IDictionary<String, IStorageContainer> externals, out String error)
        {
            error = String.Empty;
            Boolean success = true;
            // The base load may set error, but success here depends only on the parameters handled
            // below and on the token.
            base.Load(container, externals, out error);
            foreach (IStorageParameter param in container.Parameters)
            {
                switch (param.Identifier)
                {
                    case "Datum":
                        Datum.InitialValue = Taltezo.Services.GeoLib.Datum.Parse(param.Value.ToString());
                        break;
                    case "File":
                        File.InitialValue = ParseUtilities.ParseBooleanFromString(param.Value.ToString());
                        break;
                    case "Interval":
                        Interval.InitialValue = ENFormat.StringToDouble(param.Value.ToString());
                        break;
                    case "MeasPoint":
                        MonitoringPoint.InitialValue = param.Value.ToString();
                        break;
                    case "NmeaMsg":
                        String errorMessage = String.Empty;
                        NmeaMessage.InitialValue = LoadNmeaSelection(param.Value.ToString(), out errorMessage);
                        // Each failing parameter overwrites error, so only the last failure's
                        // message is kept.
                        if (!String.IsNullOrEmpty(errorMessage))
                        {
                            error = errorMessage;
                            success = false;
                        }
                        break;
                    case "NmeaTalker":
                        String talker = ValueToDisplay(param.Value.ToString());
                        // if default, refurbish from above
                        if (String.Equals(talker, TALKER_DEFAULT_STRING, StringComparison.OrdinalIgnoreCase))
                        {
                            Boolean talkerFound = false;
                            // The stored value "default" is replaced by the parent's
                            // NmeaDefaultTalker, or by "GP" if that entry is missing. The loaded
                            // value is then the real talker and never the literal "default".
                            NmeaTalker.InitialValue = ValueToDisplay(container.Parent.GetString("NmeaDefaultTalker", "GP", out talkerFound));
                        }
                        else
                            NmeaTalker.InitialValue = talker;
                        break;
                    case "NmeaTimePrec":
                        String tmp = param.Value.ToString();
                        ushort val = 0;
                        // A value that does not parse falls back to a precision of 2.
                        if (ushort.TryParse(tmp, out val)) NmeaTimePrec.InitialValue = val;
                        else NmeaTimePrec.InitialValue = 2;
                        break;

                    case "Options":
                        Boolean optionsParsed = false;
                        Options.InitialValue = LoadOptions(param.Value.ToString(), out optionsParsed);
                        if (!optionsParsed)
                        {
                            error = "Unable to parse options: " + param.Value.ToString();
                            success = false;
                        }
                        break;
                    // The parameter identifier for the output format is the same string as
                    // UnsupportedFormat, "Output".
                    case UnsupportedFormat:
                        int tmpi = 0;
                        // The format is stored as its numeric value. Any integer is cast without a
                        // range check, so unknown numbers become enum values that have no name.
                        if (int.TryParse(param.Value.ToString(), out tmpi))
                            Output.InitialValue = (TelegramOutFormat)tmpi;
                        else
                            Output.InitialValue = TelegramOutFormat.Disabled;
                        break;
                    case "Type":
                        Type.InitialValue = ParseUtilities.ParseTelegramTypeFromString(param.Value.ToString());
                        break;
                }
            }

            // binary message token parameter loading
            success &= LoadBinaryMessageToken(container);

            // set direction
            Direction = NetworkDirection.Out;
            return success;
        }

        #region Token methods

        protected virtual Boolean LoadBinaryMessageToken(IStorageContainer container)
        {
            // container shall be set to parent's parent
            return TelegramOutSharedProperties.Instance.LoadBinaryMessageToken(container);
        }

        #endregion

        #region Helpers

        private static TelegramOutOptions LoadOptions(String candidate, out bool success)
        {
            TelegramOutOptions options = TelegramOutOptions.None;
            success = true;
            if (!String.IsNullOrEmpty(candidate))
            {
                try
                {
                    // Both forms are accepted, a "0x"-prefixed hexadecimal value and a plain
                    // decimal value. An empty string gives None and still counts as success.
                    if (candidate.StartsWith("0x", StringComparison.InvariantCultureIgnoreCase))
                        options = (TelegramOutOptions)UInt32.Parse(candidate.Substring(2), System.Globalization.NumberStyles.HexNumber);
                    else
                        options = (TelegramOutOptions)UInt32.Parse(candidate);
                }
                catch (FormatException)
                {
                    success = false;
                    return TelegramOutOptions.None;
                }
            }

            return options;
        }

        #endregion
        protected override bool AcceptEmpty(IStorageParameter parameter)
        {
            // An empty Options value is accepted when loading, and LoadOptions turns it into None.
            if (String.Equals(parameter.Identifier, "Options", StringComparison.OrdinalIgnoreCase))
                return true;
            return base.AcceptEmpty(parameter);
        }
        #region NMEA talkers/msg

        private static ICollection<NmeaType> LoadNmeaSelection(String candidate, out String errorMessage)
        {
            errorMessage = string.Empty;
            ICollection<NmeaType> selection = null;
            // The "not defined" marker loads as an empty selection. SaveNmeaSelection writes the
            // same marker for an empty list, so the two round-trip.
            if (String.Equals(candidate, NAVENGINE_NOT_DEFINED, StringComparison.OrdinalIgnoreCase))
                selection = new List<NmeaType>(0);
            else
            {
                // Telegram names are separated by spaces, and repeated spaces are ignored.
                String[] telegrams = candidate.Split(new Char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                selection = new List<NmeaType>(telegrams.Length);
                foreach (String telegram in telegrams)
                {
                    NmeaType value = NmeaTypeConversion.ParseNmeaTypeShort(telegram);
                    if (value != NmeaType._UNKNOWN)
                    {
                        selection.Add(NmeaTypeConversion.ParseNmeaTypeShort(telegram));
                    }
                    else
                    {
                        // Parsing stops at the first unknown name. The names read so far are still
                        // returned and used as the initial value, together with the error.
                        errorMessage = "Unable to parse NMEA selection";
                        return selection;
                    }
                }
            }
            return selection;
        }
        #endregion 

        public override Boolean Save(IStorageContainer container, IDictionary<String, IStorageContainer> externals)
        {
            Boolean success = base.Save(container, externals);
            foreach (IStorageParameter param in container.Parameters)
            {
                switch (param.Identifier)
                {
                    case "Datum":
                        if (Datum.IsDirty)
                        {
                            param.Value = Taltezo.Services.GeoLib.Datum.ToString(Datum.Value);
                            Datum.ResetDirtyFlag();
                        }
                        break;
                    case "File":
                        if (File.IsDirty)
                        {
                            param.Value = ParseUtilities.BooleanToString(File.Value);
                            File.ResetDirtyFlag();
                        }
                        break;
                    case "Interval":
                        // Nothing is written when the stored value already equals the new one, and
                        // then the dirty flag also stays set.
                        if (Interval.IsDirty && !ValueIsEqual(param, Interval.Value))
                        {
                            // The pattern "0.0##" keeps one to three decimals, so 1 is written as
                            // "1.0" and 0.1234 as "0.123".
                            param.Value = ENFormat.DoubleToString(Interval.Value, "0.0##");
                            Interval.ResetDirtyFlag();
                        }
                        break;
                    case "MeasPoint":
                        if (MonitoringPoint.IsDirty)
                        {
                            param.Value = MonitoringPoint.Value;
                            MonitoringPoint.ResetDirtyFlag();
                        }
                        break;
                    case "NmeaMsg":
                        // The message list is written only while the format is plain NMEA. For
                        // other formats a dirty selection stays dirty and the stored value is left
                        // untouched.
                        if (NmeaMessage.IsDirty && Output.Value == TelegramOutFormat.NMEA)
                        {
                            param.Value = SaveNmeaSelection(NmeaMessage.Value);
                            NmeaMessage.ResetDirtyFlag();
                        }
                        break;
                    case "NmeaTalker":
                        // Talker and time precision are written for every format that FormatIsNMEA
                        // accepts, which is wider than the check used for the message list.
                        if (NmeaTalker.IsDirty && (FormatIsNMEA(Output.Value)))
                        {
                            String defTalker = container.Parent.GetString("NmeaDefaultTalker");
                            // A talker equal to the parent's default is written back as "default",
                            // so it follows later changes to the default. The comparison ignores
                            // case.
                            if (String.Equals(NmeaTalker.Value, defTalker, StringComparison.OrdinalIgnoreCase))
                                param.Value = TALKER_DEFAULT_STRING;
                            else
                                param.Value = ValueToConfig(NmeaTalker.Value);
                            NmeaTalker.ResetDirtyFlag();
                        }
                        break;
                    case "NmeaTimePrec":
                        if (NmeaTimePrec.IsDirty && (FormatIsNMEA(Output.Value)) && !ValueIsEqual( param, NmeaTimePrec.Value) )
                        {
                            param.Value = NmeaTimePrec.Value.ToString();
                            NmeaTimePrec.ResetDirtyFlag();
                        }
                        break;
                    case "Options":
                        if (Options.IsDirty)
                        {
                            // Options are written whenever they are dirty, whatever the format.
                            param.Value = SaveOptions(Options.Value);
                            Options.ResetDirtyFlag();
                        }
                        break;
                    case UnsupportedFormat:
                        if (Output.IsDirty)
                        {
                            // The format is written as its number, matching what Load reads.
                            param.Value = ((int)Output.Value).ToString();
                            Output.ResetDirtyFlag();
                        }
                        break;
                    case "Type":
                        if (Type.IsDirty)
                        {
                            param.Value = ParseUtilities.TelegramTypeToString(Type.Value);
                            Type.ResetDirtyFlag();
                        }
                        break;
                }
            }

            // binary message token parameter saving
            success &= SaveBinaryMessageToken(container);
            
            return success;
        }

        protected virtual Boolean SaveBinaryMessageToken(IStorageContainer container)
        {
            return TelegramOutSharedProperties.Instance.SaveBinaryMessageToken(container);
        }

        #region Helpers

        private static String SaveNmeaSelection(ICollection<NmeaType> candidate)
        {
            StringBuilder sb = new StringBuilder();
            foreach (NmeaType value in candidate)
            {
                if (sb.Length > 0) sb.Append(" ");
                sb.Append(NmeaTypeConversion.NmeaTypeToShortString(value));
            }
            // An empty selection is written as the "not defined" marker and never as an empty
            // string.
            if (sb.Length > 0) return sb.ToString();
            else return NAVENGINE_NOT_DEFINED;
        }

        private static String SaveOptions(TelegramOutOptions candidate)
        {
            // Options are always written as hexadecimal with a "0x" prefix. For example,
            // OutputResiduals | UTCFromZDA (0x11) is written as "0x11". LoadOptions reads this
            // form back.
            String valStr = ((UInt32)candidate).ToString("X", ENFormat.FrameworkCulture);
            return "0x" + valStr;
        } 
        #endregion

        #endregion

        /// <summary>
        /// This mirrors IsValidFormat for the current format and product.
        /// </summary>
        public bool IsValidOutputFormat { get { return IsValidFormat(Output.Value); } }

        /// <summary>
        /// Enables the telegram. Has to be called before the output can be activated.
        /// Does not imply that the output actually is enabled, use IsDisabled for 
        /// telegram status.
        /// </summary>
        /// <param name="message">Reason if output were not enabled.</param>
        /// <returns></returns>
        public override Boolean Enable(out String message)
        {
            message = String.Empty;
            //PortSetup must not be None if not logging to file
            bool validPortAndFileSetup = !CheckPortSetupInvalidity(out message) || (PortSetup.Value.IsNone && File.Value);
            if (validPortAndFileSetup)
            {
                // telegram must not be disabled
                if (Output.Value == TelegramOutFormat.NMEA)
                {
                    // Plain NMEA needs at least one selected message. Other NMEA-like formats are
                    // not checked here.
                    if (NmeaMessage.Value.Count == 0)
                    {
                        message = "NMEA format requires one or more messages to be selected";
                        return false;
                    }
                }
                else if (Output.Value == TelegramOutFormat.Disabled)
                {
                    message = "Interface cannot be enabled before out format is set";
                    return false;
                }
            }
            else
            {
                message = "Either the interface's port setup has to be defined or logging to file needs to be enabled";
                return false;
            }
            // The enable flag is set only after all checks pass, and it stays set. Whether the
            // telegram is actually active is decided by IsDisabled.
            EnableFlagStatus = true;
            return true;
        }

        /// <summary>
        /// Creates a dictionary of the telegram out formats for database use.
        /// </summary>
        /// <returns>Dictionary of string keys and int values.</returns>
        public static IDictionary<String, String> CreateTelegramOutFormatDictionary()
        {
            // add formats equal to those of TelegramOutFormat
            IDictionary<String, String> fmtDict = new Dictionary<String, String>();

            TelegramOutFormat fmt = TelegramOutFormat.Disabled;

            // Each product family gets its own list of formats, checked in this order. Any other
            // product gets an empty dictionary.
            if (Taltezo.Services.Utils.TaltezoProductUtils.IsDPS(Product))
            {
                #region DPS - telegrams

                fmt = TelegramOutFormat.Disabled;
                // Keys are display names and values are the numeric codes as strings, for example
                // "NMEA" maps to "1".
                fmtDict.Add(TelegramOutFormatToString(fmt), ConvertTelegramOutFormat(fmt).ToString());

                fmt = TelegramOutFormat.NMEA;
                fmtDict.Add(TelegramOutFormatToString(fmt), ConvertTelegramOutFormat(fmt).ToString());

                fmt = TelegramOutFormat.ABBDP;
                fmtDict.Add(TelegramOutFormatToString(fmt), ConvertTelegramOutFormat(fmt).ToString());

                #endregion
            }
            else if (Taltezo.Services.Utils.TaltezoProductUtils.IsSeapath(Product))
            {
                #region Seapath - telegrams

                // This list matches the Seapath branch of IsValidFormat plus the formats that are
                // always allowed, apart from ABBDP.
                fmt = TelegramOutFormat.Disabled;
                fmtDict.Add(TelegramOutFormatToString(fmt), ConvertTelegramOutFormat(fmt).ToString());

                fmt = TelegramOutFormat.NMEA;
                fmtDict.Add(TelegramOutFormatToString(fmt), ConvertTelegramOutFormat(fmt).ToString());

                fmt = TelegramOutFormat.NMEA_ZDA_1PPS;
                fmtDict.Add(TelegramOutFormatToString(fmt), ConvertTelegramOutFormat(fmt).ToString());

                fmt = TelegramOutFormat.SeapathBinary3;
                fmtDict.Add(TelegramOutFormatToString(fmt), ConvertTelegramOutFormat(fmt).ToString());

                fmt = TelegramOutFormat.SimradEM3000_Hipap;
                fmtDict.Add(TelegramOutFormatToString(fmt), ConvertTelegramOutFormat(fmt).ToString());

                fmt = TelegramOutFormat.EchoSounder_9;
                fmtDict.Add(TelegramOutFormatToString(fmt), ConvertTelegramOutFormat(fmt).ToString());

                fmt = TelegramOutFormat.RDI_ADCP;
                fmtDict.Add(TelegramOutFormatToString(fmt), ConvertTelegramOutFormat(fmt).ToString());

                fmt = TelegramOutFormat.SeapathBinary11;
                fmtDict.Add(TelegramOutFormatToString(fmt), ConvertTelegramOutFormat(fmt).ToString());

                fmt = TelegramOutFormat.LehmkuhlGyroRepeater;
                fmtDict.Add(TelegramOutFormatToString(fmt), ConvertTelegramOutFormat(fmt).ToString());

                fmt = TelegramOutFormat.Trimble_1PPS;
                fmtDict.Add(TelegramOutFormatToString(fmt), ConvertTelegramOutFormat(fmt).ToString());

                fmt = TelegramOutFormat.AtlasFansweep;
                fmtDict.Add(TelegramOutFormatToString(fmt), ConvertTelegramOutFormat(fmt).ToString());

                fmt = TelegramOutFormat.EchoSounder18;
                fmtDict.Add(TelegramOutFormatToString(fmt), ConvertTelegramOutFormat(fmt).ToString());

                fmt = TelegramOutFormat.RTCM_v3;
                fmtDict.Add(TelegramOutFormatToString(fmt), ConvertTelegramOutFormat(fmt).ToString());

                fmt = TelegramOutFormat.SeapathBinary_BetterTime;
                fmtDict.Add(TelegramOutFormatToString(fmt), ConvertTelegramOutFormat(fmt).ToString());
                
                fmt = TelegramOutFormat.PFreeHeave;
				fmtDict.Add(TelegramOutFormatToString(fmt), ConvertTelegramOutFormat(fmt).ToString());
                
                fmt = TelegramOutFormat.ImuRaw;
                fmtDict.Add(TelegramOutFormatToString(fmt), ConvertTelegramOutFormat(fmt).ToString());

                #endregion
            }
            else if (Taltezo.Services.Utils.TaltezoProductUtils.IsSeadiff(Product))
            {
                #region Seadiff - telegrams

                fmt = TelegramOutFormat.Disabled;
                fmtDict.Add(TelegramOutFormatToString(fmt), ConvertTelegramOutFormat(fmt).ToString());

                fmt = TelegramOutFormat.NMEA;
                fmtDict.Add(TelegramOutFormatToString(fmt), ConvertTelegramOutFormat(fmt).ToString());

                fmt = TelegramOutFormat.GECO_Relative;
                fmtDict.Add(TelegramOutFormatToString(fmt), ConvertTelegramOutFormat(fmt).ToString());

                fmt = TelegramOutFormat.GECO_Absolute;
                fmtDict.Add(TelegramOutFormatToString(fmt), ConvertTelegramOutFormat(fmt).ToString());

                fmt = TelegramOutFormat.SPECTRA;
                fmtDict.Add(TelegramOutFormatToString(fmt), ConvertTelegramOutFormat(fmt).ToString());

                #endregion
            }
            else if (Taltezo.Services.Utils.TaltezoProductUtils.IsRadius(Product))
            {
                #region Radius - telegrams

                fmt = TelegramOutFormat.Disabled;
                fmtDict.Add(TelegramOutFormatToString(fmt), ConvertTelegramOutFormat(fmt).ToString());

                fmt = TelegramOutFormat.NMEA;
                fmtDict.Add(TelegramOutFormatToString(fmt), ConvertTelegramOutFormat(fmt).ToString());

                // FANBEAM is offered here, and IsValidFormat accepts it for Radius products.
                fmt = TelegramOutFormat.FANBEAM;
                fmtDict.Add(TelegramOutFormatToString(fmt), ConvertTelegramOutFormat(fmt).ToString());
                
                #endregion
            }

            return fmtDict;
        }

        #endregion
    }
}
