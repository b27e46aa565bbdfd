/*
 * Converts between configuration strings and the port setup, interface type, boolean, telegram
 * type and mode type values the submodels use. ParseNetworkInterface runs a port setup parser and
 * wraps its result in a ParsedInterface that tells a none or disabled port apart from an
 * unrecognised one. FindIOTypeFromPortSetup then maps a setup to an interface type. The remaining
 * methods come in parse and format pairs whose string forms match each other.
 */
using System;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.HmiLib.Network;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
  /// <summary>
  /// A class containing utility for parsing strings
  /// </summary>
  public static class ParseUtilities
  {
    /// <summary>
    /// Signature for a function that turns a text into a PortSetup; the two-argument
    /// ParseNetworkInterface accepts any such parser.
    /// </summary>
    public delegate PortSetup PortSetupParser(string candidate);

    /// <summary>
    /// Parses a string to a <see cref="PortSetup"/>. Parse string is created from the HmiLib Default parsing library.
    /// </summary>
    /// <param name="p"></param>
    /// <returns></returns>
    public static ParsedInterface ParseNetworkInterface(string p)
    {
      return ParseNetworkInterface(PortSetupString.Parse, p);
    }

    /// <summary>
    /// Parses a string to a <see cref="PortSetup"/>
    /// </summary>
    /// <param name="parser"></param>
    /// <param name="p"></param>
    /// <returns></returns>
    public static ParsedInterface ParseNetworkInterface(PortSetupParser parser, string p)
    {
      if (parser == null) throw new ArgumentNullException("parser", "Has to be a valid parser");

      var retVal = new ParsedInterface();
      var candidate = parser(p);

      // The order of checks matters. The three concrete setup types are accepted first. Next, a
      // text that is empty, starts with "disabled" or ends with "none" (ignoring case) becomes a
      // "NONE" setup flagged IsNone and not undefined, even if the parser returned an
      // UndefinedPortSetup for it. Only after that is a parser-produced UndefinedPortSetup kept as
      // undefined, and any other result is replaced by an UndefinedPortSetup holding the raw text.
      if (candidate is SerialPortSetup)
      {
        retVal.PortSetup = candidate;
        retVal.IsUndefined = false; // Not undefined interface
      }
      else if (candidate is UdpPortSetup)
      {
        retVal.PortSetup = candidate;
        retVal.IsUndefined = false; // Not undefined interface
      }
      else if (candidate is AnalogPortSetup)
      {
        retVal.PortSetup = candidate;
        retVal.IsUndefined = false;
      }
      else if (p.ToLower().EndsWith("none") || p.ToLower().StartsWith("disabled") || p == "")
      {
        retVal.PortSetup = new UndefinedPortSetup("NONE");
        retVal.PortSetup.IsNone = true;
        retVal.IsUndefined = false;
      }
      else if (candidate is UndefinedPortSetup)
      {
        retVal.PortSetup = candidate;
        retVal.IsUndefined = true;
      }
      else
      {
        retVal.PortSetup = new UndefinedPortSetup(p);
        retVal.IsUndefined = true;
      }

      return retVal;
    }

    /// <summary>
    /// Tries to find an <see cref="InterfaceType"/> from a <see cref="PortSetup"/>.
    /// </summary>
    /// <param name="portSetup"></param>
    /// <returns></returns>
    public static InterfaceType FindIOTypeFromPortSetup(PortSetup portSetup)
    {
      var retVal = InterfaceType.Undefined;

      if (portSetup is SerialPortSetup)
      {
        var candidate = portSetup as SerialPortSetup;

        // A serial setup whose port key is marked none counts as Undefined, the same as a null or
        // unknown setup.
        if (candidate.SerialPortKey.IsNone)
        {
          retVal = InterfaceType.Undefined;
        }
        else
        {
          retVal = InterfaceType.Serial;
        }
      }
      else if (portSetup is UdpPortSetup)
      {        
        retVal = InterfaceType.Ethernet;        
      }
      else if (portSetup is AnalogPortSetup)
      {
        retVal = InterfaceType.Analog;        
      }

      return retVal;
    }

    /// <summary>
    /// Splits the first three characters into one-character strings, e.g. "8N1" gives "8", "N" and
    /// "1". A string shorter than three characters makes Substring throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static string[] SplitParity(string parity)
    {
      return new[]
               {
                 parity.Substring(0, 1),
                 parity.Substring(1, 1),
                 parity.Substring(2, 1)
               };
    }

    /// <summary>
    /// Only "0" reads as false. Null, empty or any other text, such as "false", reads as true.
    /// </summary>
    public static bool ParseBooleanFromString(string candidate)
    {
      if (string.Equals(candidate, "0", StringComparison.OrdinalIgnoreCase))
      {
        return false;
      }
      // Default is true
      return true;
    }

    public static string BooleanToString(bool candidate)
    {
      if (candidate)
      {
        return "1";
      }
      return "0";
    }

    public static TelegramOutProperties.TelegramType ParseTelegramTypeFromString(string candidate)
    {
      // Only "0" means timer driven; any other text, including null, is event driven, which
      // matches TelegramTypeToString.
      if (string.Equals(candidate, "0", StringComparison.OrdinalIgnoreCase))
      {
        return TelegramOutProperties.TelegramType.TIMER_DRIVEN;
      }
      return TelegramOutProperties.TelegramType.EVENT_DRIVEN;
    }

    public static string TelegramTypeToString(TelegramOutProperties.TelegramType candidate)
    {
      if (candidate == TelegramOutProperties.TelegramType.EVENT_DRIVEN)
      {
        return "1";
      }
      return "0";
    }

    public static TelegramOutProperties.ModeType ParseModeTypeFromString(string candidate)
    {
      // Matching ignores case through ToLower, so the upper-case texts written by ModeTypeToString
      // read back to the same mode. Unknown text gives Normal.
      if (candidate.ToLower().Equals("engineering"))
      {
        return TelegramOutProperties.ModeType.Engineering;
      }
      if (candidate.ToLower().Equals("heavy_lift"))
      {
        return TelegramOutProperties.ModeType.HeavyLift;
      }
      return TelegramOutProperties.ModeType.Normal;
    }

    public static string ModeTypeToString(TelegramOutProperties.ModeType candidate)
    {
      switch(candidate)
      {
        case TelegramOutProperties.ModeType.Engineering:
          return "ENGINEERING";
        case TelegramOutProperties.ModeType.HeavyLift:
          return "HEAVY_LIFT";
        default:
          return "NORMAL";
      }
    }
  }
}
