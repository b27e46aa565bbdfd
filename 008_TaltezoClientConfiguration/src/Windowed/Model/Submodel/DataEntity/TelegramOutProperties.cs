/*
 * Holds the editable settings of one outgoing telegram channel and moves them between the program
 * and a storage container. Each setting is wrapped in a DirtyValue, so Save writes back only the
 * entries that changed. Load walks the container's parameters by identifier and turns stored text
 * into enums, flag sets, numbers and NMEA message lists. Save walks the same parameters and writes
 * the dirty values back in their stored form. The output format is read and written through an
 * IOutputParser that CreateParser picks per product, while display names come from a lazily built
 * static table. Static helpers classify formats, options and NMEA messages against the current
 * Product, and the binary message token sits on the parent container, shared by all instances
 * through one lazily created holder.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
  using System;
  using System.Collections.Generic;
  using System.Globalization;
  using System.Linq;
  using System.Text;
  using System.Text.RegularExpressions;
  using Taltezo.ClientConfiguration.Common;
  using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
  using Taltezo.HmiLib.VesselShape.Model;
  using Taltezo.Services.i18n;
  using Taltezo.Services.Utils;
  using Taltezo.Services.GeoLib;

  /// <summary>
  /// A channel's telegram output settings on top of the shared base settings. Clone goes through
  /// the protected copy constructor, so a subclass that overrides Clone can reuse that constructor.
  /// </summary>
  public class TelegramOutProperties : SharedProperties, ICloneable
  {
    /// <summary>
    /// Stored in place of the NMEA talker when the talker equals the parent container's
    /// NmeaDefaultTalker. Load turns it back into that parent value, so the channel follows later
    /// changes of the default.
    /// </summary>
    public const string TALKER_DEFAULT_STRING = "default";

    /// <summary>
    /// Load sets InitialValue on each DirtyValue. Save writes a parameter only while its value
    /// IsDirty, and resets the flag for most of them.
    /// </summary>
    private readonly DirtyValue<DatumType> _datum;
    private readonly DirtyValue<string> _sensor;
    private readonly DirtyValue<bool> _file;
    private readonly DirtyValue<double> _interval;
    private readonly DirtyValue<string> _measPoint;
    private readonly DirtyValue<ICollection<NmeaType>> _nmeaMsg;
    private readonly DirtyValue<string> _nmeaTalker;
    private readonly DirtyValue<ushort> _nmeaTimePrec;
    private readonly DirtyValue<TelegramOutOptionsNavEngine> _optionsNavEngine;
    private readonly DirtyValue<TelegramOutOptionsHms> _optionsHms;
    private readonly DirtyValue<TelegramOutFormat> _output;
    private readonly DirtyValue<TelegramType> _type;
    private readonly DirtyValue<UtmZoneMode> _utmZoneMode;
    private readonly DirtyValue<int> _utmZone;
    private readonly DirtyValue<double> _utmZoneOffset;
    private readonly DirtyValue<bool> _utmFalseEasting;
    private readonly DirtyValue<bool> _utmFalseNorthing;
    private readonly DirtyValue<ModeType> _mode;          // Channel Mode

    /// <summary>
    /// Maps each format to the name shown to users. It is built on first use by
    /// InitializeTelegramOutFormat and shared by every instance. Two names occur twice, FANBEAM and
    /// ABBDP, once for the plain variant and once for the radius variant.
    /// </summary>
    private static Dictionary<TelegramOutFormat, string> _fmtDictionary;

    /// <summary>
    /// The numbers are the codes NavEngineOutputParser reads and writes, since it casts stored
    /// integers straight to this enum. The VMS and HMS parsers map their own codes onto a few of
    /// these members. Gaps in the numbering are not members, but a cast can still produce them.
    /// </summary>
    public enum TelegramOutFormat
    {
      Disabled                   =   0,
      NMEA                       =   1,
      SimradEM1000_950           =   2,
      SeapathBinary3             =   3,  // Seapath binary 3
      SimradEM3000_Hipap         =   6,  // Seapath binary 6
      Calibration                =   7,
      EchoSounder_9              =   9,  // Seapath binary 9
      RDI_ADCP                   =  10,
      SeapathBinary11            =  11,  // Seapath binary 11
      LehmkuhlGyroRepeater       =  12,
      NMEA_ZDA_1PPS              =  13,
      Trimble_1PPS               =  14,
      SeapathBinary15            =  15,  // Seapath binary 15
      AtlasFansweep              =  16,  // Seapath binary 16
      EchoSounder18              =  18,  // Seapath binary 18
      Submetrix                  =  19,
      SeapathBinary_WrongHDG     =  21,  // g_tgmSapBinary21 would be better
      SeapathBinary_wAcc         =  22,  // g_tgmSapBinary22 would be better
      SeapathBinary23            =  23,  // Seapath binary 23
      DelayedHeave               =  24,  // Delayed heave
      ImuRaw                     =  25,  // IMU Data
      SeapathBinary26            =  26,  // g_tgmSapBinary26 (MruData) would be better
      SeapathBinary27            =  27,  // g_tgmSapBinary27 (GnssOutput) would be better

      ABBDP                      =  40,  // ABBDP
      ARABB                      =  41,  // ARABB
      SYLEDIS                    =  42,
      CRYPT_FUG                  =  43,
      FANBEAM                    =  52,
      GECO_Relative              =  61,
      GECO_Absolute              =  62,
      SPECTRA                    =  63,

      RTCM_v3                    =  80,

      SeapathProdTest            = 100,
      CTP_Telegram               = 101,
      SeapathProdTest_reduced    = 102,
      MultipleGNSS               = 103, 

      PSXRAD                     = 120,
      FBEAM_RADIUS               = 121,
      ARTEMIS                    = 122,
      ABBDP_RADIUS               = 123,
      FBEAM_MDL                  = 124,
      FBEAM_MDL_CS               = 125,

      VMM_MRU                    = 130,  // g_tgmVmsCoreOutFormatVmsMru would be better
      MOTION_ASCII               = 131,  // g_tgmVmsCoreOutFormatMotionAscii would be better
      HMS_MRU                    = 132,  // g_tgmHmsCoreOutFormatHmsMru would be better
      Metar                      = 133,  // g_tgmHmsCoreOutFormatMetar would be better
    };

    /// <summary>
    /// Bit flags stored as one hex or decimal number in the Options parameter for non-HMS products,
    /// and several can be set at once. Only single flags have a text in TelegramOutOptionsToString.
    /// </summary>
    [Flags]
    public enum TelegramOutOptionsNavEngine : uint
    {
      None                         = 0,
      OutputResiduals              = 0x01,
      CopyVTGtoVHW                 = 0x02,
      EmptyFieldsInHDTandTHS       = 0x04,
      InertialRPHOnly              = 0x08,
      UTCFromZDA                   = 0x10,
      NoExtraGNSMessage            = 0x20,
      FixedGGACorrAgeLimit         = 0x40,
      GNSSSolutionOnly             = 0x80,
      ForceGQIWhenHPXPG2           = 0x100,
      FreezeNmeaPosWhenInvalid     = 0x200,
      UseCurrentGNSSInfo           = 0x400,
      IgnoreGGASatLimit            = 0x800,
      UseModifiedDQI               = 0x1000,
      UseExternalAttitude          = 0x2000,
      ReduceEllipsoidRange         = 0x8000,
      DpGga                        = 0x10000,
      UdpSep                       = 0x40000,
      QualIndToEstimatedIfMruOnly  = 0x20000,
      NoRelativeDataInARABB        = 0x80000,
      TwoDecimalsInVTGandRMC       = 0x100000,
      OutputHeading                = 0x200000,
      NoPosOutputIfInvalidPos      = 0x400000,
    };

    /// <summary>
    /// Bit flags stored in the Options parameter when the product is HMS. Bit 0x01 has no member.
    /// </summary>
    [Flags]
    public enum TelegramOutOptionsHms : uint
    {
      None                         = 0,
      OutputRelativeWind           = 0x02,
      OutputPressureQnh            = 0x04,
      OutputPressureQfe            = 0x08,
      OutputPressureRaw            = 0x10,
      OutputTemperature            = 0x20,
      OutputHumidity               = 0x40,
    };

    public enum TelegramType
    {
      _UNKNOWN           = 0,
      EVENT_DRIVEN       = 1,
      TIMER_DRIVEN       = 2,
    };

    public enum ModeType
    {
      Normal             = 0,
      Engineering        = 1,
      HeavyLift          = 2,
    };

    /// <summary>
    /// Holds a setting that belongs to the parent container rather than to one channel. Every
    /// TelegramOutProperties reads and writes the same object through Instance.
    /// </summary>
    private class TelegramOutSharedProperties
    {
      private readonly DirtyValue<byte> _binaryMessageToken;
      /// <summary>
      /// Created on the first access to Instance and kept from then on.
      /// </summary>
      private static TelegramOutSharedProperties _instance;

      public TelegramOutSharedProperties()
      {
        _binaryMessageToken = new DirtyValue<byte>();
      }

      public DirtyValue<byte> BinaryMessageToken
      {
        get { return _binaryMessageToken; }
      }

      public static TelegramOutSharedProperties Instance
      {
        get
        {
          if (_instance == null)
            _instance = new TelegramOutSharedProperties();
          return _instance;
        }
      }

      /// <summary>
      /// Reads Token from the parent of the channel container, falling back to 0, and returns
      /// whether the parameter existed. Convert.ToByte throws OverflowException for a stored value
      /// outside 0..255, for example 300.
      /// </summary>
      public bool LoadBinaryMessageToken(IStorageContainer container)
      {
        // Try to read parameter from Container, if not defined then use Parent container and if not defined here default value defined in "Model/DataDefinition/ClientConfiguration.xml".
        bool parameterFound;
        IStorageContainer parentContainer = container.Parent;
        BinaryMessageToken.InitialValue = Convert.ToByte(parentContainer.GetInteger("Token", 0, out parameterFound));
        return parameterFound;
      }

      /// <summary>
      /// Returns true without writing while the token is unchanged. Otherwise it returns the result
      /// of writing Token into the parent container.
      /// </summary>
      public bool SaveBinaryMessageToken(IStorageContainer container)
      {
        IStorageContainer parentContainer = container.Parent;
        return !BinaryMessageToken.IsDirty || parentContainer.SetInteger("Token", Convert.ToInt32(BinaryMessageToken.Value));
      }
    }

    /// <summary>
    /// Converts between the product-specific text stored in the Output parameter and
    /// TelegramOutFormat. Load uses Parse and Save uses ToString, so a format survives a save and
    /// reload only if both methods map it.
    /// </summary>
    public interface IOutputParser
    {
      TelegramOutFormat Parse(string native);
      string ToString(TelegramOutFormat format);
    }

    /// <summary>
    /// Uses the enum's own numbers: "6" parses to SimradEM3000_Hipap, and SimradEM3000_Hipap writes
    /// "6". Any integer is cast, even one with no member, and text that is not an integer becomes
    /// Disabled.
    /// </summary>
    class NavEngineOutputParser : IOutputParser
    {
      public TelegramOutFormat Parse(string native)
      {
        int ident;
        if (int.TryParse(native, out ident))
          return (TelegramOutFormat)ident;
        return TelegramOutFormat.Disabled;
      }

      public string ToString(TelegramOutFormat format)
      {
        return ((int)format).ToString();
      }
    }

    /// <summary>
    /// Maps the VMS codes 2, 3 and 100 to VMM_MRU, HMS_MRU and MOTION_ASCII. Every other code
    /// becomes Disabled and every other format is written as "0", so NMEA, for example, is saved as
    /// "0" and reloads as Disabled.
    /// </summary>
    class VmsCoreOutputParser : IOutputParser
    {
      public TelegramOutFormat Parse(string native)
      {
        int ident;
        if (int.TryParse(native, out ident))
          switch (ident)
          {
            case 2: return TelegramOutFormat.VMM_MRU;
            case 3: return TelegramOutFormat.HMS_MRU;
            case 100: return TelegramOutFormat.MOTION_ASCII;
            default: return TelegramOutFormat.Disabled;
          }
        return TelegramOutFormat.Disabled;
      }

      public string ToString(TelegramOutFormat format)
      {
        switch (format)
        {
          case TelegramOutFormat.VMM_MRU: return "2";
          case TelegramOutFormat.HMS_MRU: return "3";
          case TelegramOutFormat.MOTION_ASCII: return "100";
          default: return "0";
        }
      }
    }

    /// <summary>
    /// Same scheme as the VMS parser, plus code 1 for NMEA and code 101 for Metar.
    /// </summary>
    class HmsCoreOutputParser : IOutputParser
    {
      public TelegramOutFormat Parse(string native)
      {
        int ident;
        if (int.TryParse(native, out ident))
          switch (ident)
          {
            case 1: return TelegramOutFormat.NMEA;
            case 2: return TelegramOutFormat.VMM_MRU;
            case 3: return TelegramOutFormat.HMS_MRU;
            case 100: return TelegramOutFormat.MOTION_ASCII;
            case 101: return TelegramOutFormat.Metar;
            default: return TelegramOutFormat.Disabled;
          }
        return TelegramOutFormat.Disabled;
      }

      public string ToString(TelegramOutFormat format)
      {
        switch (format)
        {
          case TelegramOutFormat.NMEA: return "1";
          case TelegramOutFormat.VMM_MRU: return "2";
          case TelegramOutFormat.HMS_MRU: return "3";
          case TelegramOutFormat.MOTION_ASCII: return "100";
          case TelegramOutFormat.Metar: return "101";
          default: return "0";
        }
      }
    }

    /// <summary>
    /// Used in two ways: as the storage identifier of the format parameter in Load and Save, and as
    /// the prefix of the fallback display text. For example, a value with no display name, such as
    /// 200, shows as "Output 200".
    /// </summary>
    public const string UnsupportedFormat = "Output";

    /// <summary>
    /// The parser fixes how Output is read and written for this product. It is copied by the
    /// copy constructor.
    /// </summary>
    public TelegramOutProperties(IOutputParser parser)
    {
      // Each DirtyValue starts from its default constructor. Load later sets the initial values
      // from storage.
      _datum = new DirtyValue<DatumType>();
      _sensor = new DirtyValue<string>();
      _file = new DirtyValue<bool>();
      _interval = new DirtyValue<double>();
      _measPoint = new DirtyValue<string>();
      _nmeaMsg = new DirtyValue<ICollection<NmeaType>>();
      _nmeaTalker = new DirtyValue<string>();
      _nmeaTimePrec = new DirtyValue<ushort>();
      _optionsNavEngine = new DirtyValue<TelegramOutOptionsNavEngine>();
      _optionsHms = new DirtyValue<TelegramOutOptionsHms>();
      _output = new DirtyValue<TelegramOutFormat>();
      _type = new DirtyValue<TelegramType>();
      _utmZoneMode = new DirtyValue<UtmZoneMode>();
      _utmZone = new DirtyValue<int>();
      _utmZoneOffset = new DirtyValue<double>();
      _utmFalseEasting = new DirtyValue<bool>();
      _utmFalseNorthing = new DirtyValue<bool>();
      _mode = new DirtyValue<ModeType>();
      // The parser stays for the object's lifetime. OutputParser has a private setter and is set
      // only here and in the copy constructor.
      OutputParser = parser;
    }

    /// <summary>
    /// Builds each DirtyValue from the original's current Value, so edits not yet saved are carried
    /// over. It also reuses the original's parser and runs the base class copy.
    /// </summary>
    protected TelegramOutProperties(TelegramOutProperties original)
      : base(original)
    {
      _datum = new DirtyValue<DatumType>(original.Datum.Value);
      _sensor = new DirtyValue<string>(original.Sensor.Value);
      _file = new DirtyValue<bool>(original.File.Value);
      _interval = new DirtyValue<double>(original.Interval.Value);
      _measPoint = new DirtyValue<string>(original.MonitoringPoint.Value);
      _nmeaMsg = new DirtyValue<ICollection<NmeaType>>(original.NmeaMessage.Value);
      _nmeaTalker = new DirtyValue<string>(original.NmeaTalker.Value);
      _nmeaTimePrec = new DirtyValue<ushort>(original.NmeaTimePrec.Value);
      _optionsNavEngine = new DirtyValue<TelegramOutOptionsNavEngine>(original.OptionsNavEngine.Value);
      _optionsHms = new DirtyValue<TelegramOutOptionsHms>(original.OptionsHms.Value);
      _output = new DirtyValue<TelegramOutFormat>(original.Output.Value);
      _type = new DirtyValue<TelegramType>(original.Type.Value);
      _utmZoneMode = new DirtyValue<UtmZoneMode>(original.UtmOptZoneMode.Value);
      _utmZone = new DirtyValue<int>(original.UtmOptZone.Value);
      _utmZoneOffset = new DirtyValue<double>(original.UtmOptZoneOffset.Value);
      _utmFalseEasting = new DirtyValue<bool>(original.UtmOptFalseEasting.Value);
      _utmFalseNorthing = new DirtyValue<bool>(original.UtmOptFalseNorthing.Value);
      _mode = new DirtyValue<ModeType>(original.Mode.Value);
      OutputParser = original.OutputParser;
    }

    /// <summary>
    /// VMS is tested before HMS, so a product that passes both tests gets the VMS parser. Any
    /// product that is neither uses the NavEngine numbering.
    /// </summary>
    public static IOutputParser CreateParser(TaltezoProduct product)
    {
      if (TaltezoProductUtils.IsVMS(product))
        return new VmsCoreOutputParser();
      else
        if (TaltezoProductUtils.IsHMS(product))
          return new HmsCoreOutputParser();
        else
          return new NavEngineOutputParser();
    }

    /// <summary>
    /// Takes a display name, not a stored code. Text that matches no display name parses to
    /// Disabled, and Disabled is always valid, so this overload returns true for unknown text.
    /// </summary>
    public bool IsValidFormat(string formatdescr)
    {
      return IsValidFormat(ParseFormatFromString(formatdescr));
    }

    /// <summary>
    /// Decides per format whether the current Product may use it. Formats not listed, such as
    /// SimradEM1000_950 or SYLEDIS, are never valid. Example: HMS_MRU is valid for a VMS or HMS
    /// product, but Metar only for HMS.
    /// </summary>
    public bool IsValidFormat(TelegramOutFormat fmt)
    {
      switch (fmt)
      {
        case TelegramOutFormat.Disabled:
        case TelegramOutFormat.NMEA:
          return true;

        // Previously available for SgTm only
        case TelegramOutFormat.SimradEM3000_Hipap:
        case TelegramOutFormat.SeapathBinary3:
        case TelegramOutFormat.EchoSounder_9:
        case TelegramOutFormat.RDI_ADCP:
        case TelegramOutFormat.SeapathBinary11:
        case TelegramOutFormat.LehmkuhlGyroRepeater:
        case TelegramOutFormat.Trimble_1PPS:
        case TelegramOutFormat.AtlasFansweep:
        case TelegramOutFormat.EchoSounder18:
        case TelegramOutFormat.SeapathBinary23:
        case TelegramOutFormat.DelayedHeave:
        case TelegramOutFormat.ImuRaw:
        case TelegramOutFormat.SeapathBinary26:
        case TelegramOutFormat.SeapathBinary27:
        case TelegramOutFormat.RTCM_v3:
          // Seapath and MRC products share this whole group, RTCM_v3 included.
          return TaltezoProductUtils.IsSeapath(Product) || TaltezoProductUtils.IsMrc(Product);

        // Previously available for Sgtm only
        case TelegramOutFormat.GECO_Relative:
        case TelegramOutFormat.GECO_Absolute:
        case TelegramOutFormat.SPECTRA:
          return TaltezoProductUtils.IsSeadiff(Product);

        // For TP08 and NMEA zda
        case TelegramOutFormat.NMEA_ZDA_1PPS:
          return true; // Available for all products

        // Previously available for DPs only
        case TelegramOutFormat.ABBDP:
          return true; // Available for all products
        case TelegramOutFormat.ARABB:
          // ARABB needs a DPS product other than FusionMRU, the same rule
          // CreateTelegramOutFormatDictionary applies to its DPS list.
          return TaltezoProductUtils.IsDPS(Product) && Product != TaltezoProduct.FusionMRU; // Not available for FusionMRU

        // For radius products
        case TelegramOutFormat.PSXRAD:
        case TelegramOutFormat.FBEAM_RADIUS:
        case TelegramOutFormat.ARTEMIS:
        case TelegramOutFormat.ABBDP_RADIUS:
        case TelegramOutFormat.FBEAM_MDL:
        case TelegramOutFormat.FBEAM_MDL_CS:
          return TaltezoProductUtils.IsRadius(Product);

        // Previously available for Sgskd, DP, old Pln only
        case TelegramOutFormat.VMM_MRU:
        case TelegramOutFormat.HMS_MRU:
          return TaltezoProductUtils.IsVMS(Product) || TaltezoProductUtils.IsHMS(Product);

        // Previously Available for Sgskd
        case TelegramOutFormat.Metar:
          return TaltezoProductUtils.IsHMS(Product);

        default:
          return false;
      }
    }

    public bool FormatSelectable(int telegramOutFormat)
    {
      bool retVal = false;
      try
      {
        retVal = true;
      }
      catch { }
      return retVal;
    }

    //
    // Test whether the format argument corresponds to a binary format.
    //
    public static bool FormatIsBinary(TelegramOutFormat fmt)
    {
      // SeapathBinary15, AtlasFansweep and EchoSounder18 are not in this list, so they count as
      // non-binary.
      switch (fmt)
      {
        case TelegramOutFormat.SeapathBinary3:
        case TelegramOutFormat.SeapathBinary11:
        case TelegramOutFormat.SeapathBinary_WrongHDG:
        case TelegramOutFormat.SeapathBinary_wAcc:
        case TelegramOutFormat.SeapathBinary23:
        case TelegramOutFormat.ImuRaw:
        case TelegramOutFormat.SeapathBinary26:
        case TelegramOutFormat.SeapathBinary27:
          return true;
        default:
          return false;
      }
    }

    //
    // Test whether the format argument corresponds to an NMEA format.
    //
    public static bool FormatIsNMEA(TelegramOutFormat fmt)
    {
      // LehmkuhlGyroRepeater and NMEA_ZDA_1PPS count as NMEA here. Save therefore writes the
      // talker and time precision for them too, while only plain NMEA writes the message
      // selection.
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

    /// <summary>
    /// Returns true for every format except the three listed, Disabled included, so callers also
    /// get true for formats that carry no NMEA messages.
    /// </summary>
    public static bool FormatNeedsNmeaSelection(TelegramOutFormat fmt)
    {
      switch (fmt)
      {
        case TelegramOutFormat.NMEA_ZDA_1PPS:
        case TelegramOutFormat.ABBDP:
        case TelegramOutFormat.ARABB:
          return false;
        default:
          return true;
      }
    }

    //
    // Test whether the format argument is associated with a fixed timing
    // Returns: True if the format has fixed timing
    //          False if the format has individual timing or is disabled
    //
    public static bool FormatHasFixedTiming(TelegramOutFormat fmt, out bool eventDriven)
    {
      // eventDriven is false on every path, the four fixed-timing formats included.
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
    /// Only the NMEA case reads nmeaTypes, so the collection must be non-null for NMEA and is
    /// ignored otherwise. Example: NMEA with {GGA, P23} gives true, NMEA with {GGA} gives false,
    /// and DelayedHeave gives true whatever the collection holds.
    /// </summary>
    public static bool FormatContainsHeave(TelegramOutFormat fmt, ICollection<NmeaType> nmeaTypes)
    {
      switch (fmt)
      {
        case TelegramOutFormat.NMEA:
          if (nmeaTypes.Contains(NmeaType.P23))
            return true;
          return false;
        case TelegramOutFormat.SimradEM1000_950:
        case TelegramOutFormat.SimradEM3000_Hipap:
        case TelegramOutFormat.SeapathBinary3:
        case TelegramOutFormat.EchoSounder_9:
        case TelegramOutFormat.SeapathBinary11:
        case TelegramOutFormat.SeapathBinary15:
        case TelegramOutFormat.AtlasFansweep:
        case TelegramOutFormat.EchoSounder18:
        case TelegramOutFormat.Submetrix:
        case TelegramOutFormat.SeapathBinary_WrongHDG:
        case TelegramOutFormat.SeapathBinary_wAcc:
        case TelegramOutFormat.SeapathBinary23:
        case TelegramOutFormat.DelayedHeave:
        case TelegramOutFormat.SeapathBinary26:
        case TelegramOutFormat.SeapathBinary27:
          return true;
        default:
          return false;
      }
    }

    /// <summary>
    /// Compares display names, ignoring case, across enum members in ascending value order. For
    /// non-radius products the first match wins. For radius products the loop keeps going, so a
    /// duplicated name resolves to the higher value: "FANBEAM" gives FBEAM_RADIUS (121) rather than
    /// FANBEAM (52), and "ABBDP" gives ABBDP_RADIUS (123). Null, empty or unmatched text gives
    /// Disabled.
    /// </summary>
    public static TelegramOutFormat ParseFormatFromString(string telegramOutFormatString)
    {
      TelegramOutFormat format = TelegramOutFormat.Disabled;
      if (!string.IsNullOrEmpty(telegramOutFormatString))
        foreach (TelegramOutFormat candidate in Enum.GetValues(typeof(TelegramOutFormat)))
          if (telegramOutFormatString.Equals(TelegramOutFormatToString(candidate), StringComparison.InvariantCultureIgnoreCase))
          {
            format = candidate;
            if (!TaltezoProductUtils.IsRadius(Product))
              break;
          }
      return format;
    }

    /// <summary>
    /// Parses the numeric form instead, such as "62" for GECO_Absolute. Any integer is cast without
    /// checking that the member exists, and non-numeric text gives Disabled.
    /// </summary>
    public static TelegramOutFormat ParseFormatFromValueString(string telegramOutFormatString)
    {
      int value;
      if (int.TryParse(telegramOutFormatString, NumberStyles.Integer, ENFormat.FrameworkCulture, out value))
        return (TelegramOutFormat)value;
      return TelegramOutFormat.Disabled;
    }

    /// <summary>
    /// Rejects NavEngine option bits the current product cannot use. Five bits need a Seapath
    /// product, GNSSSolutionOnly needs IMU support, and ReduceEllipsoidRange needs
    /// relative-position support. Example: a non-Seapath product with options 0x400 fails the first
    /// test. HMS option bits are not checked here.
    /// </summary>
    public bool ValidateOptions()
    {
      if (!TaltezoProductUtils.IsSeapath(Product) &&
        (OptionsNavEngine.Value & (TelegramOutOptionsNavEngine.OutputResiduals |
                                  TelegramOutOptionsNavEngine.CopyVTGtoVHW |
                                  TelegramOutOptionsNavEngine.EmptyFieldsInHDTandTHS |
                                  TelegramOutOptionsNavEngine.InertialRPHOnly |
                                  TelegramOutOptionsNavEngine.UseCurrentGNSSInfo)) != 0)
        return false;

      if (!TaltezoProductUtils.SupportsIMU(Product) && (OptionsNavEngine.Value & (TelegramOutOptionsNavEngine.GNSSSolutionOnly)) != 0)
        return false;

      if (!TaltezoProductUtils.SupportsRelPos(Product) && (OptionsNavEngine.Value & TelegramOutOptionsNavEngine.ReduceEllipsoidRange) != 0)
        return false;
      return true;
    }

    /// <summary>
    /// Filter that defines which NMEA messages is available. From the specification:
    /// 
    /// seapath nmea messages will not be included in the new navigation engine. 
    /// We are not sure if rmc messages will be; it contains the same information as the GGA-message
    /// and nobody have ever requested it before or even proposed it. The other messages
    /// in the list below should be included in the new navigation engine.
    /// </summary>
    /// <param name="tgm"></param>
    /// <returns></returns>
    public static bool IsValidNMEA(NmeaType tgm)
    {
      // The first group is accepted for every product, the later groups depend on product tests,
      // and _UNKNOWN or any unlisted type is rejected.
      switch (tgm)
      {
        case NmeaType.ALL:  // No, this is not a type as such, but used in the DataEntities. (NmeaType ALL is is subsitute by  NmeaType.ZDA, NmeaType.GGA, and so fort at in the Model, IPC)
        case NmeaType.ZDA:
        case NmeaType.GGA:
        case NmeaType.GLL:
        case NmeaType.VTG:
        case NmeaType.GST:
        case NmeaType.GSA:
        case NmeaType.GRS:
        case NmeaType.VBW:
        case NmeaType.GBS:
        case NmeaType.GNS:
        case NmeaType.DTM:
        case NmeaType.RMC:
        case NmeaType.GSV:
          return true;

        case NmeaType.PSKRB:
        case NmeaType.PKONR:
          // Relative-position messages. PSKPS additionally excludes FusionMRU.
          return TaltezoProductUtils.SupportsRelPos(Product);

        case NmeaType.PSKPS:
          return TaltezoProductUtils.SupportsRelPos(Product) && Product != TaltezoProduct.FusionMRU;

        case NmeaType.P20:
        case NmeaType.P21:
        case NmeaType.P22:
        case NmeaType.P23:
        case NmeaType.P24:
        case NmeaType.P25:
        case NmeaType.P26:
        case NmeaType.P27:
        case NmeaType.ROT:
          return TaltezoProductUtils.IsSeapath(Product);
        case NmeaType.HDT:
        case NmeaType.THS:
          // HDT and THS are also the messages whose selection sets OutputHeading for DARPS in
          // Save.
          return TaltezoProductUtils.Is5D(Product) || TaltezoProductUtils.IsSeapath(Product) || TaltezoProductUtils.SupportsHeadingLink(Product);
        case NmeaType.HDM:
          return TaltezoProductUtils.IsVMS(Product) || TaltezoProductUtils.IsHMS(Product);
        case NmeaType.MWV:
          return TaltezoProductUtils.IsHMS(Product);
        case NmeaType.XDR:
          return TaltezoProductUtils.IsHMS(Product);
        case NmeaType._UNKNOWN:
        default:
          return false;
      }
    }

    /// <summary>
    /// Returns true when the format is not an NMEA format or no selection is set. Otherwise it
    /// fails on the first selected type that IsValidNMEA rejects.
    /// </summary>
    private bool ValidateNMEATelegrams()
    {
      if (FormatIsNMEA(Output.Value) && NmeaMessage.Value != null)
        foreach (NmeaType nmeaMessage in NmeaMessage.Value)
        {
          if (!IsValidNMEA(nmeaMessage))
            return false;
        }
      return true;
    }

    /// <summary>
    /// For a value with no display name it falls back to the UnsupportedFormat prefix plus the
    /// number. For example, a cast value of 200 gives "Output 200", which StringToTelegramOutFormat
    /// can read back.
    /// </summary>
    public static string TelegramOutFormatToString(TelegramOutFormat fmt)
    {
      InitializeTelegramOutFormat();

      if (!_fmtDictionary.ContainsKey(fmt))
        return string.Format("{0} {1}", UnsupportedFormat, (int)fmt);
      else
        return _fmtDictionary[fmt];
    }

    /// <summary>
    /// Reverses TelegramOutFormatToString. It first searches the display names, ignoring case, and
    /// takes the first matching entry the dictionary enumerates. When First finds nothing, it tries
    /// the "Output &lt;number&gt;" pattern instead.
    /// </summary>
    public static TelegramOutFormat StringToTelegramOutFormat(string candidate)
    {
      TelegramOutFormat format = TelegramOutFormat.Disabled;

      InitializeTelegramOutFormat();

      try
      {
        // If we know the string, we find the right enum for that string.
        var kvp = _fmtDictionary.First(cand => string.Equals(cand.Value, candidate, StringComparison.OrdinalIgnoreCase));
        format = kvp.Key;
      }
      catch (InvalidOperationException)
      {
        // If we don't know this string then we match the modified UnsupportedFormat string, before checking if it has any numbers on it.
        Match match = Regex.Match(candidate, "^" + UnsupportedFormat + @"\s+(\d+)$");
        // The pattern is case-sensitive and anchored, so "Output 200" gives value 200 while
        // "output 200" or "Output 200x" leave Disabled. int.Parse throws OverflowException for
        // digits beyond the int range, and that exception is not caught here.
        if (match.Success)
          format = (TelegramOutFormat)int.Parse(match.Groups[1].Value, System.Globalization.NumberStyles.Integer, ENFormat.FrameworkCulture);
      }

      return format;
    }

    /// <summary>
    /// Builds the table once, on the first call of either conversion method. Names that end in " *"
    /// match during parsing only when the text includes that suffix.
    /// </summary>
    private static void InitializeTelegramOutFormat()
    {
      if (_fmtDictionary == null)
      {
        _fmtDictionary = new Dictionary<TelegramOutFormat, string>();

        _fmtDictionary.Add(TelegramOutFormat.Disabled, "Disabled");
        _fmtDictionary.Add(TelegramOutFormat.NMEA, "NMEA");
        _fmtDictionary.Add(TelegramOutFormat.SimradEM1000_950, "Simrad EM1000/950");
        _fmtDictionary.Add(TelegramOutFormat.SeapathBinary3, "Seapath binary 3 *");
        _fmtDictionary.Add(TelegramOutFormat.SimradEM3000_Hipap, "Simrad EM3000/Hipap *");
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
        _fmtDictionary.Add(TelegramOutFormat.SeapathBinary23, "Seapath binary 23");
        _fmtDictionary.Add(TelegramOutFormat.DelayedHeave, "PFreeHeave");
        _fmtDictionary.Add(TelegramOutFormat.ImuRaw, "IMU raw data");
        _fmtDictionary.Add(TelegramOutFormat.SeapathBinary26, "Seapath binary 26");
        _fmtDictionary.Add(TelegramOutFormat.SeapathBinary27, "Seapath binary 27");

        // DP-SYSTEMS --------------------------------------------------------
        _fmtDictionary.Add(TelegramOutFormat.ABBDP, "ABBDP");
        _fmtDictionary.Add(TelegramOutFormat.ARABB, "ARABB");
        _fmtDictionary.Add(TelegramOutFormat.SYLEDIS, "SYLEDIS");
        _fmtDictionary.Add(TelegramOutFormat.CRYPT_FUG, "Encrypted Drametix");
        _fmtDictionary.Add(TelegramOutFormat.FANBEAM, "FANBEAM");

        // SGSKD -------------------------------------------------------------
        _fmtDictionary.Add(TelegramOutFormat.GECO_Relative, "GECO Relative");
        _fmtDictionary.Add(TelegramOutFormat.GECO_Absolute, "GECO Absolute");
        _fmtDictionary.Add(TelegramOutFormat.SPECTRA, "SPECTRA/GIN III");
        _fmtDictionary.Add(TelegramOutFormat.RTCM_v3, "RTCM v3");

        _fmtDictionary.Add(TelegramOutFormat.SeapathProdTest, "Column fmt for Seapath production test");
        _fmtDictionary.Add(TelegramOutFormat.CTP_Telegram, "CTP telegram");
        _fmtDictionary.Add(TelegramOutFormat.SeapathProdTest_reduced, "Red. col. fmt for Seapath prod. test");
        _fmtDictionary.Add(TelegramOutFormat.MultipleGNSS, "Multiple GNSS fix");

        // Radius ------------------------------------------------------------
        _fmtDictionary.Add(TelegramOutFormat.PSXRAD, "PSXRAD");
        // Shares its text with the FANBEAM entry, just as ABBDP_RADIUS shares its text with ABBDP.
        // The keys differ, so Add succeeds, but a lookup by name has to pick one of each pair.
        _fmtDictionary.Add(TelegramOutFormat.FBEAM_RADIUS, "FANBEAM");
        _fmtDictionary.Add(TelegramOutFormat.ARTEMIS, "Artemis");
        _fmtDictionary.Add(TelegramOutFormat.ABBDP_RADIUS, "ABBDP");
        _fmtDictionary.Add(TelegramOutFormat.FBEAM_MDL, "FANBEAM MDL");
        _fmtDictionary.Add(TelegramOutFormat.FBEAM_MDL_CS, "FANBEAM MDL CS");

        // HMS CORE ----------------------------------------------------------
        _fmtDictionary.Add(TelegramOutFormat.MOTION_ASCII, "Motion sensor data ASCII");
        _fmtDictionary.Add(TelegramOutFormat.HMS_MRU, "HMS MRU *");
        _fmtDictionary.Add(TelegramOutFormat.VMM_MRU, "VMM MRU");
        _fmtDictionary.Add(TelegramOutFormat.Metar, "Metar");
      }
    }

    /// <summary>
    /// Matches one option description, trimmed and ignoring case, and returns that single flag.
    /// Combined flags and unmatched text give None. Example: "  Freeze NMEA position if invalid "
    /// gives FreezeNmeaPosWhenInvalid.
    /// </summary>
    public static TelegramOutOptionsNavEngine ParseTelegramOutOptionsNavEngine(string telegramOutOptions)
    {
      if (!string.IsNullOrEmpty(telegramOutOptions))
        foreach (TelegramOutOptionsNavEngine to in Enum.GetValues(typeof(TelegramOutOptionsNavEngine)))
          if (telegramOutOptions.Trim().Equals(TelegramOutOptionsToString(to), StringComparison.OrdinalIgnoreCase))
            return to;
      return TelegramOutOptionsNavEngine.None;
    }

    /// <summary>
    /// Same matching, applied to the HMS option texts.
    /// </summary>
    public static TelegramOutOptionsHms ParseTelegramOutOptionsHms(string telegramOutOptions)
    {
      if (!string.IsNullOrEmpty(telegramOutOptions))
        foreach (TelegramOutOptionsHms to in Enum.GetValues(typeof(TelegramOutOptionsHms)))
          if (telegramOutOptions.Trim().Equals(TelegramOutOptionsToString(to), StringComparison.OrdinalIgnoreCase))
            return to;
      return TelegramOutOptionsHms.None;
    }

    /// <summary>
    /// Returns text only for a single flag. None, combinations such as 0x03, and values with no
    /// case all give the empty string.
    /// </summary>
    public static string TelegramOutOptionsToString(TelegramOutOptionsNavEngine telegramOut)
    {
      switch (telegramOut)
      {
        case TelegramOutOptionsNavEngine.None:
          return "";

        case TelegramOutOptionsNavEngine.IgnoreGGASatLimit:
          return "Allow more than 12 satelites in GGA message";

        case TelegramOutOptionsNavEngine.CopyVTGtoVHW:
          return "Send VHW message after VTG using ground speed from VTG";

        case TelegramOutOptionsNavEngine.UseCurrentGNSSInfo:
          return "Use current GNSS info if only integrated position is valid";

        case TelegramOutOptionsNavEngine.NoExtraGNSMessage:
          return "Disable additional GNS messages when diffcorr is used for both GPS and GLONASS";

        case TelegramOutOptionsNavEngine.UseExternalAttitude:
          return "Use external attitude for lever arm compensation";

        case TelegramOutOptionsNavEngine.FreezeNmeaPosWhenInvalid:
          return "Freeze NMEA position if invalid";

        case TelegramOutOptionsNavEngine.InertialRPHOnly:
          return "Use inertial roll, pitch and heave only";

        case TelegramOutOptionsNavEngine.FixedGGACorrAgeLimit:
          return "Limit correction age to 9.9 sec in GGA";

        case TelegramOutOptionsNavEngine.UseModifiedDQI:
          return "Use modified quality indicator in GGA message";

        case TelegramOutOptionsNavEngine.EmptyFieldsInHDTandTHS:
          return "Output empty fields in NMEA HDT and NMEA THS messages also for reduced accuracy";

        case TelegramOutOptionsNavEngine.OutputResiduals:
          return "Output residuals on Ashtech RRE format (GRS)";

        case TelegramOutOptionsNavEngine.ReduceEllipsoidRange:
          return "Reduce the range to the ellipsoid for GIN III compatibility";

        case TelegramOutOptionsNavEngine.ForceGQIWhenHPXPG2:
          return "Set GGA quality indicator to 5 if converged high precision";

        case TelegramOutOptionsNavEngine.UTCFromZDA:
          return "Use time from dataset in ZDA message";

        case TelegramOutOptionsNavEngine.GNSSSolutionOnly:
          return "Use GNSS solution only";

        case TelegramOutOptionsNavEngine.DpGga:
          return "USE DQI(0-9) as GGA quality indicator";

        case TelegramOutOptionsNavEngine.UdpSep:
          return "Send each NMEA telegram in separate UDP datagram";

        case TelegramOutOptionsNavEngine.QualIndToEstimatedIfMruOnly:
          return "Set NMEA quality indicator to estimated if running on MRU only";

        case TelegramOutOptionsNavEngine.NoRelativeDataInARABB:
          return "Do not send relative data in ARABB message";

        case TelegramOutOptionsNavEngine.TwoDecimalsInVTGandRMC:
          return "Use 2 decimals instead of 1 for velocity in NMEA VTG and RMC";

        case TelegramOutOptionsNavEngine.OutputHeading:
          return "Output heading from heading link in NMEA HDT and NMEA THS";

        case TelegramOutOptionsNavEngine.NoPosOutputIfInvalidPos:
          return "Stop GGA, GLL, GNS and RMC output if invalid position";

        default:
          return "";
      }
    }

    public static string TelegramOutOptionsToString(TelegramOutOptionsHms telegramOut)
    {
      switch (telegramOut)
      {
        case TelegramOutOptionsHms.None:
          return "";

        case TelegramOutOptionsHms.OutputRelativeWind:
          return "Output relative wind instead of theoretical in NMEA MWV";

        case TelegramOutOptionsHms.OutputPressureQnh:
          return "Output pressure (QNH) in NMEA XDR";

        case TelegramOutOptionsHms.OutputPressureQfe:
          return "Output pressure (QFE) in NMEA XDR";

        case TelegramOutOptionsHms.OutputPressureRaw:
          return "Output pressure (RAW) in NMEA XDR";

        case TelegramOutOptionsHms.OutputTemperature:
          return "Output temperature in NMEA XDR";

        case TelegramOutOptionsHms.OutputHumidity:
          return "Output humidity in NMEA XDR";

        default:
          return "";
      }
    }

    #region Public Properties

    public DirtyValue<DatumType> Datum
    { get { return _datum; } }

    public DirtyValue<string> Sensor
    { get { return _sensor; } }

    public DirtyValue<bool> File
    { get { return _file; } }

    public DirtyValue<double> Interval
    { get { return _interval; } }

    public DirtyValue<string> MonitoringPoint
    { get { return _measPoint; } }

    /// <summary>
    /// Enable and the DARPS branch of Save call Count and Contains on this collection, so those
    /// paths need it set.
    /// </summary>
    public DirtyValue<ICollection<NmeaType>> NmeaMessage
    { get { return _nmeaMsg; } }

    public DirtyValue<string> NmeaTalker
    { get { return _nmeaTalker; } }

    public DirtyValue<ushort> NmeaTimePrec
    { get { return _nmeaTimePrec; } }

    public DirtyValue<TelegramOutOptionsNavEngine> OptionsNavEngine
    { get { return _optionsNavEngine; } }

    public DirtyValue<TelegramOutOptionsHms> OptionsHms
    { get { return _optionsHms; } }

    public DirtyValue<TelegramOutFormat> Output
    { get { return _output; } }

    protected IOutputParser OutputParser { get; private set; }

    public DirtyValue<TelegramType> Type
    { get { return _type; } }

    /// <summary>
    /// Returns the shared holder's value, so every channel sees and edits the same token. Any
    /// instance's Save writes it while it is dirty.
    /// </summary>
    public DirtyValue<byte> BinaryMessageToken
    { get { return TelegramOutSharedProperties.Instance.BinaryMessageToken; } }

    // UTM Options, Type = NMEA and Binary Type = NavEngine message type selection
    public DirtyValue<UtmZoneMode> UtmOptZoneMode
    { get { return _utmZoneMode; } }

    public DirtyValue<int> UtmOptZone
    { get { return _utmZone; } }

    public DirtyValue<double> UtmOptZoneOffset
    { get { return _utmZoneOffset; } }

    public DirtyValue<bool> UtmOptFalseEasting
    { get { return _utmFalseEasting; } }

    public DirtyValue<bool> UtmOptFalseNorthing
    { get { return _utmFalseNorthing; } }

    // Channel Mode
    public DirtyValue<ModeType> Mode
    { get { return _mode; } }

    // Specific CTP Properties
    // Break down decision to have a disabled component: Verify first PortSetup disability then check for specific properties disability flag
    public override bool IsDisabled
    {
      // The channel is disabled when no format is chosen, when Enable has not set the enable flag,
      // or when the port setup is invalid. The port setup test is waived when the port setup is
      // none and file output is on.
      get
      {
        string error;
        bool exception = PortSetup.Value.IsNone && File.Value;  // If port setup is none, disabling then depends on whether file output is enabled
        return Output.Value == TelegramOutFormat.Disabled ||   // You cannot enable without telegram type setup
          !EnableFlagStatus ||
          (CheckPortSetupInvalidity(out error) && !exception);
      }
    }

    // Validate the output format
    public bool IsValidOutputFormat
    {
      get
      {
        return IsValidFormat(Output.Value);
      }
    }
    #endregion

    /// <summary>
    /// Calls base.Load first and ignores its return value, then maps each stored parameter by
    /// identifier. An error text from a later parameter replaces an earlier one, and retVal stays
    /// false once any step fails. Unknown identifiers are ignored.
    /// </summary>
    public override bool Load(IStorageContainer container, IDictionary<string, IStorageContainer> externals, out string error)
    {
      error = string.Empty;
      bool retVal = true;
      base.Load(container, externals, out error);

      // Load parameters
      foreach (IStorageParameter parameter in container.Parameters)
      {
        switch (parameter.Identifier)
        {
          case "Datum":
            Datum.InitialValue = Taltezo.Services.GeoLib.Datum.Parse(parameter.Value.ToString());
            break;
          case "File":
            File.InitialValue = ParseUtilities.ParseBooleanFromString(parameter.Value.ToString());
            break;
          case "Interval":
            Interval.InitialValue = ENFormat.StringToDouble(parameter.Value.ToString());
            break;
          // Either identifier fills MonitoringPoint, and Save writes it back under whichever of
          // the two the container holds.
          case "MeasPoint":   case "LocationIndex":
            MonitoringPoint.InitialValue = parameter.Value.ToString();
            break;
          case "SensorIndex":
            Sensor.InitialValue = parameter.Value.ToString();
            break;
          case "NmeaMsg":
            string nmeaMessageError = string.Empty;
            // On a bad token the partial list is still stored, and the error message is reported.
            NmeaMessage.InitialValue = LoadNmeaSelection(parameter.Value.ToString(), out nmeaMessageError);
            if (!string.IsNullOrEmpty(nmeaMessageError))
            {
              error = nmeaMessageError;
              retVal = false;
            }
            break;
          case "NmeaTalker":
            // The literal "default" is replaced by the parent's NmeaDefaultTalker, or by "GP" when
            // the parent lacks it, so the value held here is an actual talker.
            string talker = SharedProperties.ValueToDisplay(parameter.Value.ToString());
            if (string.Equals(talker, TALKER_DEFAULT_STRING, StringComparison.OrdinalIgnoreCase))
            {
              bool parameterFound;
              IStorageContainer storage = container.Parent;
              talker = SharedProperties.ValueToDisplay(storage.GetString("NmeaDefaultTalker", "GP", out parameterFound));
            }
            NmeaTalker.InitialValue = talker;
            break;
          case "NmeaTimePrec":
            string precision = parameter.Value.ToString();
            ushort x;
            // Text that is not a ushort, such as "-1" or "two", gives a precision of 2.
            if (ushort.TryParse(precision, out x))
              NmeaTimePrec.InitialValue = x;
            else
              NmeaTimePrec.InitialValue = 2;
            break;
          case "Options":
            // HMS products keep their options in OptionsHms and all other products use
            // OptionsNavEngine. The field that is not chosen is left unset.
            if (TaltezoProductUtils.IsHMS(Product))
            {
              bool optionsHmsRead;
              OptionsHms.InitialValue = LoadOptionsHms(parameter.Value.ToString(), out optionsHmsRead);
              if (!optionsHmsRead)
              {
                error = "Unable to parse options: " + parameter.Value.ToString();
                retVal = false;
              }
            }
            else
            {
              bool optionsNavEngineRead;
              OptionsNavEngine.InitialValue = LoadOptionsNavEngine(parameter.Value.ToString(), out optionsNavEngineRead);
              if (!optionsNavEngineRead)
              {
                error = "Unable to parse options: " + parameter.Value.ToString();
                retVal = false;
              }
              else if (TaltezoProductUtils.IsDARPS(Product))
              {
                // For DARPS the OutputHeading bit is dropped after loading. Save sets it again
                // from whether HDT or THS is selected, so the bit follows the message selection
                // rather than the stored options.
                OptionsNavEngine.InitialValue = OptionsNavEngine.Value & ~TelegramOutOptionsNavEngine.OutputHeading;
              }
            }
            break;
          case "UtmMode":
            int zoneMode;
            // Unparsable text skips the parameter and keeps the previous mode. Codes other than 0,
            // 1 and 2 fall back to CM.
            if (!int.TryParse(parameter.Value.ToString(), out zoneMode))
              continue;
            switch (zoneMode)
            {
              case 0: _utmZoneMode.InitialValue = UtmZoneMode.CM; break;
              case 1: _utmZoneMode.InitialValue = UtmZoneMode.Manual; break;
              case 2: _utmZoneMode.InitialValue = UtmZoneMode.UPS; break;
              default: _utmZoneMode.InitialValue = UtmZoneMode.CM; break;
            }
            break;
          case "UtmZone":
            int zone;
            // An unparsable zone leaves the previous value.
            if (int.TryParse(parameter.Value.ToString(), out zone))
              _utmZone.InitialValue = zone;
            break;
          case "UtmOffset":
            _utmZoneOffset.InitialValue = ENFormat.StringToDouble(parameter.Value.ToString(), 2);
            break;
          case "UtmFalseEast":
            _utmFalseEasting.InitialValue = ParseUtilities.ParseBooleanFromString(parameter.Value.ToString());
            break;
          case "UtmFalseNorth":
            _utmFalseNorthing.InitialValue = ParseUtilities.ParseBooleanFromString(parameter.Value.ToString());
            break;
          case UnsupportedFormat:
            // The Output parameter holds the product-specific code, so the parser from the
            // constructor decides the format. For example, "3" is HMS_MRU with the VMS parser but
            // SeapathBinary3 with the NavEngine parser.
            Output.InitialValue = OutputParser.Parse(parameter.Value.ToString());
            break;
          case "Type":
            Type.InitialValue = ParseUtilities.ParseTelegramTypeFromString(parameter.Value.ToString());
            break;
          case "Mode":
            Mode.InitialValue = ParseUtilities.ParseModeTypeFromString(parameter.Value.ToString());
            break;
          default:
            break;
        }
      }

      // Load optional parameters
      retVal &= LoadBinaryMessageToken(container);

      // A missing Token parameter makes Load return false, even though the token then takes its
      // default of 0.
      return retVal;
    }

    /// <summary>
    /// Virtual so a subclass can keep the token elsewhere. Save calls the matching
    /// SaveBinaryMessageToken.
    /// </summary>
    protected virtual bool LoadBinaryMessageToken(IStorageContainer container)
    {
      return TelegramOutSharedProperties.Instance.LoadBinaryMessageToken(container);
    }

    /// <summary>
    /// A "0x" prefix in any case selects hex, otherwise the text is read as decimal, so "0x2000"
    /// and "8192" both give UseExternalAttitude. Null or empty text counts as success with None.
    /// Malformed text reports failure, while a number too large for uint raises OverflowException,
    /// which is not caught.
    /// </summary>
    private static TelegramOutOptionsNavEngine LoadOptionsNavEngine(string candidate, out bool success)
    {
      TelegramOutOptionsNavEngine retVal = TelegramOutOptionsNavEngine.None;
      success = true;

      if (!string.IsNullOrEmpty(candidate))
      {
        try
        {
          if (candidate.StartsWith("0x", StringComparison.InvariantCultureIgnoreCase))
            retVal = (TelegramOutOptionsNavEngine)uint.Parse(candidate.Substring(2), NumberStyles.HexNumber);
          else
            retVal = (TelegramOutOptionsNavEngine)uint.Parse(candidate);
        }
        catch (FormatException)
        {
          // Returning None with success false lets Load report the raw text as an error.
          success = false;
          return TelegramOutOptionsNavEngine.None;
        }
      }

      return retVal;
    }

    /// <summary>
    /// Same parsing for HMS options, for example "0x24" gives OutputPressureQnh together with
    /// OutputTemperature.
    /// </summary>
    private static TelegramOutOptionsHms LoadOptionsHms(string candidate, out bool success)
    {
      TelegramOutOptionsHms retVal = TelegramOutOptionsHms.None;
      success = true;

      if (!string.IsNullOrEmpty(candidate))
      {
        try
        {
          if (candidate.StartsWith("0x", StringComparison.InvariantCultureIgnoreCase))
            retVal = (TelegramOutOptionsHms)uint.Parse(candidate.Substring(2), NumberStyles.HexNumber);
          else
            retVal = (TelegramOutOptionsHms)uint.Parse(candidate);
        }
        catch (FormatException)
        {
          success = false;
          return TelegramOutOptionsHms.None;
        }
      }

      return retVal;
    }

    /// <summary>
    /// Returns an empty list for the NAVENGINE_NOT_DEFINED marker, compared ignoring case.
    /// Otherwise it parses space-separated short names. A token that parses to _UNKNOWN stops
    /// parsing and returns only the types before it, together with an error message.
    /// </summary>
    private static ICollection<NmeaType> LoadNmeaSelection(string candidate, out string errorMessage)
    {
      errorMessage = string.Empty;
      ICollection<NmeaType> retVal = null;
      if (string.Equals(candidate, NAVENGINE_NOT_DEFINED, StringComparison.OrdinalIgnoreCase))
        retVal = new List<NmeaType>(0);
      else
      {
        string[] tokens = candidate.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        retVal = new List<NmeaType>(tokens.Length);
        foreach (string token in tokens)
        {
          NmeaType type = NmeaTypeConversion.ParseNmeaTypeShort(token);
          if (type != NmeaType._UNKNOWN)
            retVal.Add(NmeaTypeConversion.ParseNmeaTypeShort(token));
          else
          {
            errorMessage = "Unable to parse NMEA selection";
            return retVal;
          }

        }
      }
      return retVal;
    }

    /// <summary>
    /// An empty Options value is allowed because both options loaders treat empty text as None with
    /// success.
    /// </summary>
    protected override bool AcceptEmpty(IStorageParameter parameter)
    {
      if (string.Equals(parameter.Identifier, "Options", StringComparison.OrdinalIgnoreCase))
        return true;
      return base.AcceptEmpty(parameter);
    }

    /// <summary>
    /// Calls base.Save first, then walks the container's parameters and writes each dirty setting
    /// back in stored form. Identifiers not handled here are left as they are, and no parameters
    /// are added. The result is false if the base save or the token save fails.
    /// </summary>
    public override bool Save(IStorageContainer container, IDictionary<string, IStorageContainer> externals)
    {
      bool retVal = base.Save(container, externals);

      // Set once the NMEA selection has been written, because writing it clears NmeaMessage's
      // dirty flag. The Options case reads it, so the DARPS heading bit is still refreshed when
      // Options comes after NmeaMsg in the parameter order.
      bool forcedNmea = false;
      foreach (IStorageParameter parameter in container.Parameters)
      {
        switch (parameter.Identifier)
        {
          case "Datum":
            if (Datum.IsDirty)
            {
              parameter.Value = Taltezo.Services.GeoLib.Datum.ToString(Datum.Value);
              Datum.ResetDirtyFlag();
            }
            break;
          case "File":
            if (File.IsDirty)
            {
              parameter.Value = ParseUtilities.BooleanToString(File.Value);
              File.ResetDirtyFlag();
            }
            break;
          case "Interval":
            // Skips the write when the stored value already equals the current one. The "0.0##"
            // pattern keeps one to three decimals, so 1 becomes "1.0" and 0.12345 becomes "0.123".
            if (Interval.IsDirty && !ValueIsEqual<double>(parameter, Interval.Value))
            {
              parameter.Value = ENFormat.DoubleToString(Interval.Value, "0.0##");
              Interval.ResetDirtyFlag();
            }
            break;
          case "MeasPoint":   case "LocationIndex":
            if (MonitoringPoint.IsDirty)
            {
              parameter.Value = MonitoringPoint.Value;
              MonitoringPoint.ResetDirtyFlag();
            }
            break;
          case "SensorIndex":
            if (Sensor.IsDirty)
            {
              parameter.Value = Sensor.Value;
              Sensor.ResetDirtyFlag();
            }
            break;
          case "NmeaMsg":
            // The selection is written only for plain NMEA output. For any other format a changed
            // selection stays dirty and is not written.
            if (NmeaMessage.IsDirty && Output.Value == TelegramOutFormat.NMEA)
            {
              forcedNmea = true;
              parameter.Value = SaveNmeaSelection(NmeaMessage.Value);
              NmeaMessage.ResetDirtyFlag();
            }
            break;
          case "NmeaTalker":
            if (NmeaTalker.IsDirty && FormatIsNMEA(Output.Value))
            {
              // A talker equal to the parent's default is stored as TALKER_DEFAULT_STRING, which
              // mirrors the replacement in Load.
              string defaultTalker = container.Parent.GetString("NmeaDefaultTalker");
              if (string.Equals(NmeaTalker.Value, defaultTalker, StringComparison.OrdinalIgnoreCase))
                parameter.Value = TALKER_DEFAULT_STRING;
              else
                parameter.Value = SharedProperties.ValueToConfig(NmeaTalker.Value);
              NmeaTalker.ResetDirtyFlag();
            }
            break;
          case "NmeaTimePrec":
            if (NmeaTimePrec.IsDirty && FormatIsNMEA(Output.Value) && !ValueIsEqual<ushort>(parameter, NmeaTimePrec.Value))
            {
              parameter.Value = NmeaTimePrec.Value.ToString();
              NmeaTimePrec.ResetDirtyFlag();
            }
            break;
          case "Options":
            // For DARPS the OutputHeading bit is derived from the message selection. With HDT or
            // THS selected, options 0x2000 are saved as "0x202000"; without them the bit is
            // cleared. NmeaMessage.Value must be set on this path.
            if ((NmeaMessage.IsDirty || forcedNmea) && TaltezoProductUtils.IsDARPS(Product))
            {
              if (NmeaMessage.Value.Contains(NmeaType.HDT) || NmeaMessage.Value.Contains(NmeaType.THS))
              {
                parameter.Value = SaveOptionsNavEngine(OptionsNavEngine.Value | TelegramOutOptionsNavEngine.OutputHeading);
                OptionsNavEngine.ResetDirtyFlag();
              }
              else
              {
                parameter.Value = SaveOptionsNavEngine(OptionsNavEngine.Value & ~TelegramOutOptionsNavEngine.OutputHeading);
                OptionsNavEngine.ResetDirtyFlag();
              }
            }
            else if (TaltezoProductUtils.IsHMS(Product))
            {
              // HMS options are written as hex only when they changed.
              if (OptionsHms.IsDirty)
              {
                parameter.Value = SaveOptionsHms(OptionsHms.Value);
                OptionsHms.ResetDirtyFlag();
              }
            }
            else if (OptionsNavEngine.IsDirty)
            {
              parameter.Value = SaveOptionsNavEngine(OptionsNavEngine.Value);
              OptionsNavEngine.ResetDirtyFlag();
            }
            break;
          case "UtmMode":
            if (!UtmOptZoneMode.IsDirty)
              continue;
            // Writes the codes 0, 1 and 2 that Load reads back. A mode with no code writes nothing
            // and clears the dirty flag.
            switch (UtmOptZoneMode.Value)
            {
              case UtmZoneMode.CM: parameter.Value = "0"; break;
              case UtmZoneMode.Manual: parameter.Value = "1"; break;
              case UtmZoneMode.UPS: parameter.Value = "2"; break;
              default: UtmOptZoneMode.ResetDirtyFlag(); break;
            }
            break;
          case "UtmZone":
            if (UtmOptZone.IsDirty)
              parameter.Value = UtmOptZone.Value.ToString();
            break;
          case "UtmOffset":
            if (UtmOptZoneOffset.IsDirty)
              parameter.Value = ENFormat.DoubleToString(UtmOptZoneOffset.Value, "0.00");
            break;
          case "UtmFalseEast":
            // These booleans are written as "1" or "0" directly, whereas File goes through
            // ParseUtilities.BooleanToString.
            if (UtmOptFalseEasting.IsDirty)
              parameter.Value = UtmOptFalseEasting.Value ? "1" : "0";
            break;
          case "UtmFalseNorth":
            if (UtmOptFalseNorthing.IsDirty)
              parameter.Value = UtmOptFalseNorthing.Value ? "1" : "0";
            break;
          case UnsupportedFormat:
            if (Output.IsDirty)
            {
              // Writes the parser's native code, not the enum number, so with the VMS parser an
              // NMEA format is written as "0".
              parameter.Value = OutputParser.ToString(Output.Value);
              Output.ResetDirtyFlag();
            }
            break;
          case "Type":
            if (Type.IsDirty)
            {
              parameter.Value = ParseUtilities.TelegramTypeToString(Type.Value);
              Type.ResetDirtyFlag();
            }
            break;
          case "Mode":
            if (Mode.IsDirty)
            {
              parameter.Value = ParseUtilities.ModeTypeToString(Mode.Value);
              Mode.ResetDirtyFlag();
            }
            break;
          default:
            break;
        }
      }

      // Runs after all channel parameters and writes the shared token into the parent container,
      // whichever channel changed it.
      retVal &= SaveBinaryMessageToken(container);

      return retVal;
    }

    /// <summary>
    /// Virtual counterpart of LoadBinaryMessageToken.
    /// </summary>
    protected virtual bool SaveBinaryMessageToken(IStorageContainer container)
    {
      return TelegramOutSharedProperties.Instance.SaveBinaryMessageToken(container);
    }

    //
    // String(s) stored in SystemConfig.xml must _NOT_ be localized. 
    //
    private static string SaveNmeaSelection(ICollection<NmeaType> candidate)
    {
      // Joins the short names with single spaces, so a two-message selection becomes two names
      // separated by one space. An empty selection gives "None" for HMS products and the
      // NAVENGINE_NOT_DEFINED marker for all others.
      StringBuilder stb = new StringBuilder();
      foreach (NmeaType tgm in candidate)
      {
        if (stb.Length > 0)
          stb.Append(" ");
        stb.Append(NmeaTypeConversion.NmeaTypeToShortString(tgm));
      }
      return stb.Length != 0 ? stb.ToString() : (TaltezoProductUtils.IsHMS(Product) ? "None" : NAVENGINE_NOT_DEFINED);
    }

    /// <summary>
    /// Writes uppercase hex with a "0x" prefix, using the framework culture, so None becomes "0x0"
    /// and OutputHeading becomes "0x200000". LoadOptionsNavEngine reads this form back.
    /// </summary>
    private static string SaveOptionsNavEngine(TelegramOutOptionsNavEngine candidate)
    {
      uint value = (uint)candidate;
      string hex = value.ToString("X", ENFormat.FrameworkCulture);
      return "0x" + hex;
    }

    /// <summary>
    /// Same form for HMS options, for example OutputHumidity becomes "0x40".
    /// </summary>
    private static string SaveOptionsHms(TelegramOutOptionsHms candidate)
    {
      uint value = (uint)candidate;
      string hex = value.ToString("X", ENFormat.FrameworkCulture);
      return "0x" + hex;
    }

    /// <summary>
    /// Checks in order: first the port setup or file output, then at least one message for NMEA,
    /// then that a format is chosen. Only on success does it set EnableFlagStatus, which IsDisabled
    /// reads. Formats other than NMEA and Disabled need no further check.
    /// </summary>
    public override bool Enable(out string message)
    {
      message = string.Empty;

      // Valid when CheckPortSetupInvalidity reports no problem, or when the port setup is none and
      // file output is on, since && binds tighter than ||. On failure the message it returned is
      // replaced by a fixed text.
      bool isPortSetupValid = !CheckPortSetupInvalidity(out message) || PortSetup.Value.IsNone && File.Value;
      if (!isPortSetupValid)
      {
        message = "Either the interface's port setup has to be defined or logging to file needs to be enabled";
        return false;
      }
      else
        if (Output.Value == TelegramOutFormat.NMEA)
      {
        // An empty selection, including the empty list loaded from the not-defined marker, blocks
        // enabling.
        if (NmeaMessage.Value.Count == 0)
        {
          message = "NMEA format requires one or more messages to be selected";
          return false;
        }
      }
        else
        if (Output.Value == TelegramOutFormat.Disabled)
        {
          message = "Interface cannot be enabled before out format is set";
          return false;
        }

      EnableFlagStatus = true;
      return true;
    }

    /// <summary>
    /// Virtual so subclasses can return their own type. The copy carries the current values through
    /// the copy constructor.
    /// </summary>
    public virtual object Clone()
    {
      return new TelegramOutProperties(this);
    }

    /// <summary>
    /// Keys are display names and values are the enum numbers as text, not the parser's stored
    /// codes. The first product test that passes picks the list, so DPS wins over Seapath, and a
    /// product matching none gets an empty dictionary. Dictionary.Add throws on a repeated display
    /// name, so each list can hold FANBEAM and ABBDP at most once.
    /// </summary>
    public static IDictionary<string, string> CreateTelegramOutFormatDictionary()
    {
      IDictionary<string, string> result = new Dictionary<string, string>();
      TelegramOutFormat format;

      // The basic set of formats, can be overruled in the products and/or base classes.

      if (TaltezoProductUtils.IsDPS(Product))
      {
        format = TelegramOutFormat.Disabled; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString());
        format = TelegramOutFormat.NMEA; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString());
        format = TelegramOutFormat.ABBDP; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString());
        if (Product != TaltezoProduct.FusionMRU)
        {
          // Like in MEMD, ARABB is not valid for FusionMRU
          format = TelegramOutFormat.ARABB; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString());
        }
      }
      else if (TaltezoProductUtils.IsSeapath(Product))
      {
        format = TelegramOutFormat.Disabled; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString());
        format = TelegramOutFormat.NMEA; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString());
        format = TelegramOutFormat.NMEA_ZDA_1PPS; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString());
        format = TelegramOutFormat.SeapathBinary3; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString());
        format = TelegramOutFormat.SimradEM3000_Hipap; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString());
        format = TelegramOutFormat.EchoSounder_9; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString());
        format = TelegramOutFormat.RDI_ADCP; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString());
        format = TelegramOutFormat.SeapathBinary11; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString());
        format = TelegramOutFormat.LehmkuhlGyroRepeater; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString());
        format = TelegramOutFormat.Trimble_1PPS; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString());
        format = TelegramOutFormat.AtlasFansweep; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString());
        format = TelegramOutFormat.EchoSounder18; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString());
        format = TelegramOutFormat.RTCM_v3; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString());
        format = TelegramOutFormat.SeapathBinary23; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString());
        format = TelegramOutFormat.DelayedHeave; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString());
        format = TelegramOutFormat.ImuRaw; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString());
        format = TelegramOutFormat.SeapathBinary26; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString());
        format = TelegramOutFormat.SeapathBinary27; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString());
      }
      else if (TaltezoProductUtils.IsSeadiff(Product))
      {
        format = TelegramOutFormat.Disabled; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString());
        format = TelegramOutFormat.NMEA; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString());
        format = TelegramOutFormat.GECO_Relative; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString());
        format = TelegramOutFormat.GECO_Absolute; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString());
        format = TelegramOutFormat.SPECTRA; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString());
      }
      else if (TaltezoProductUtils.IsRadius(Product))
      {
        format = TelegramOutFormat.Disabled; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString());

        // Radius
        format = TelegramOutFormat.PSXRAD; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString());
        format = TelegramOutFormat.FBEAM_RADIUS; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString());
        format = TelegramOutFormat.ARTEMIS; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString());
        format = TelegramOutFormat.ABBDP_RADIUS; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString());
        format = TelegramOutFormat.FBEAM_MDL; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString());
        format = TelegramOutFormat.FBEAM_MDL_CS; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString());

      }
      else if (TaltezoProductUtils.IsVMS(Product))
      {
        // VMS gets a single entry, with no Disabled choice.
        format = TelegramOutFormat.HMS_MRU; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString(ENFormat.FrameworkCulture));
      }
      else if (TaltezoProductUtils.IsHMS(Product))
      {
        format = TelegramOutFormat.Disabled; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString(ENFormat.FrameworkCulture));
        format = TelegramOutFormat.VMM_MRU; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString(ENFormat.FrameworkCulture));
        format = TelegramOutFormat.HMS_MRU; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString(ENFormat.FrameworkCulture));
        format = TelegramOutFormat.NMEA; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString(ENFormat.FrameworkCulture));
        format = TelegramOutFormat.Metar; result.Add(TelegramOutFormatToString(format), ConvertTelegramOutFormat(format).ToString(ENFormat.FrameworkCulture));
      }

      return result;
    }

    /// <summary>
    /// Returns the enum number unchanged, for example 62 for GECO_Absolute.
    /// </summary>
    public static int ConvertTelegramOutFormat(TelegramOutFormat tof)
    {
      return (int)tof;
    }

    /// <summary>
    /// Editing is allowed only when three checks pass: the format is valid for the product, the
    /// NMEA selection passes IsValidNMEA, and the NavEngine options pass ValidateOptions. All three
    /// checks run every time.
    /// </summary>
    public override bool AllowUserEdit
    {
      get
      {
        bool retVal = true;
        if (!IsValidFormat(Output.Value))
          retVal = false;
        if (FormatIsNMEA(Output.Value) && !ValidateNMEATelegrams())
          retVal = false;
        if (!ValidateOptions())
          retVal = false;

        return retVal;
      }
    }

    // not all product system ids has modifiable sets yet. These products should be limited to outbound messages only.
    public override NetworkDirection Direction
    {
      // Always Out for this class, whatever the product or format.
      get { return NetworkDirection.Out; }
    }

  }
}
