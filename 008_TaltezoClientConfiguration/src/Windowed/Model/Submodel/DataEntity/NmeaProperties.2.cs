/*
 * Holds NMEA channel settings (simulation flag and interval, several sentence filters, heading
 * talker id and interface type) and maps them to and from named storage parameters. Filters are
 * stored as space-separated short codes. LoadCollection splits the text and parses each token, and
 * SaveCollection joins the tokens made by the matching to-string function, so each parse/format
 * pair must agree on the codes. Parameter identifiers are matched case-sensitively here, unlike in
 * the MRC classes. When the interface type is Ethernet, Save also writes the UDP address and port
 * from the port setup. AcceptEmpty lists the parameters that may be stored empty, including the
 * filters and the talker id.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Text;

using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Nmea;
using Taltezo.Services.Sensors;
using Taltezo.Services.MRU;
using Taltezo.Services.i18n;
using Taltezo.HmiLib.Network;

#endregion // Using Directives

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
  /// <summary>
  /// Describes the properties of a NMEA communication
  /// </summary>
  internal class NmeaProperties : SharedProperties, ISimulation
  {
    /// <summary>
    /// The same separator joins filter tokens in SaveCollection and splits them in LoadCollection.
    /// </summary>
    private const char SPLITTER = ' ';

    /// <summary>
    /// Converts one stored token to a value; LoadCollection uses it.
    /// </summary>
    private delegate T StringParser<T>(string candidate);
    /// <summary>
    /// Converts one value to its stored token; SaveCollection uses it.
    /// </summary>
    private delegate string TypeParser<T>(T candidate);

    #region Properties

    public int SimulationInterval { get; set; }
    
    public bool Simulate { get; set; }

    public ICollection<NmeaType> NmeaFilter { get; set; }

    public ICollection<XdrName> XdrFilter { get; set; }

    public MWV.Reference MwvFilter { get; set; }

    public ICollection<MRU5DataFormat> MiscFilter { get; set; }

    public string HeadingTalkerID { get; set; }

    public override bool AllowUserEdit
    {
      get { return true; }
    }

    #endregion // Properties

    #region Constructor

    public NmeaProperties(NetworkDirection direction)
    {
      Direction = direction;
    }

    #endregion // Constructor

    #region Import/Export

    public override bool Load(
      IStorageContainer container, 
      IDictionary<string, IStorageContainer> externals, 
      out string error)
    {
      // The base result is returned, but the parameters are read even when the base load failed.
      bool result = base.Load(container, externals, out error);

      foreach (IStorageParameter parameter in container.Parameters)
      {
        switch (parameter.Identifier)
        {
          case "SimulationDataInterval":
            // A value that is not an integer in ENFormat.FrameworkCulture makes Convert throw.
            SimulationInterval = Convert.ToInt32(parameter.Value, ENFormat.FrameworkCulture);
            break;
          case "SimulateData":
            Simulate = Convert.ToBoolean(parameter.Value, ENFormat.FrameworkCulture);
            break;
          case "NmeaFilter":
            NmeaFilter = LoadCollection<NmeaType>(parameter.Value.ToString(), NmeaTypeConversion.ParseNmeaTypeShort);
            break;
          case "XdrFilter":
            XdrFilter = LoadCollection<XdrName>(parameter.Value.ToString(), ParseXdrType);
            break;
          case "MwvFilter":
            MwvFilter = ParseMwvType(parameter.Value.ToString());
            break;
          case "HeadingTalkerID":
            HeadingTalkerID = parameter.Value.ToString();
            break;
          case "InterfaceType":
            // Matching ignores case, so "ethernet" is accepted; an unknown name throws.
            IOType = (InterfaceType)Enum.Parse(typeof(InterfaceType), parameter.Value.ToString(), true);
            break;
          case "MiscFilter":
            MiscFilter = LoadCollection<MRU5DataFormat>(parameter.Value.ToString(), VmsMruProperties.ParseMruFormat);
            break;
        }
      }
      return result;
    }

    private ICollection<T> LoadCollection<T>(string candidate, StringParser<T> parser)
    {
      char[] splitter = { SPLITTER };
      // RemoveEmptyEntries drops doubled spaces, so "HUM  TEMP" gives two tokens and an empty
      // string gives an empty list rather than null.
      string[] parts = candidate.Split(splitter, StringSplitOptions.RemoveEmptyEntries);
      ICollection<T> collection = new List<T>(parts.Length);
      foreach (string part in parts)
      {
        if (part.Length == 0)
          continue;
        collection.Add(parser(part));
      }
      return collection;
    }

    public static XdrName ParseXdrType(string candidate)
    {
      foreach (XdrName xdr in Enum.GetValues(typeof(XdrName)))
      {
        // Codes match ignoring case, so "press" gives Pressure.
        if (String.Equals(candidate, XdrTypeToShortString(xdr), StringComparison.OrdinalIgnoreCase))
          return xdr;
      }
      // An unrecognised token becomes default(XdrName) and is still added to the filter.
      return default(XdrName);
    }

    public static MWV.Reference ParseMwvType(string candidate)
    {
      foreach (MWV.Reference mwv in Enum.GetValues(typeof(MWV.Reference)))
      {
        if (String.Equals(candidate, MwvTypeToShortString(mwv), StringComparison.OrdinalIgnoreCase))
          return mwv;
      }
      // Unknown or empty text falls back to Relative.
      return MWV.Reference.Relative;
    }

    public static string XdrTypeToShortString(XdrName xdr)
    {
      switch (xdr)
      {
        case XdrName.Humidity:     return "HUM";
        case XdrName.Pressure:     return "PRESS";
        case XdrName.Temperature:  return "TEMP";
        // Other members give an empty token, which SaveCollection still writes and LoadCollection
        // drops on reload.
        default:                   return string.Empty;
      }
    }

    public static string MwvTypeToShortString(MWV.Reference mwvRef)
    {
      switch (mwvRef)
      {
        case MWV.Reference.Relative:    return "Relative";
        case MWV.Reference.Theoretical: return "Theoretical";
        default:                        return string.Empty;
      }
    }

    public static string XdrTypeToString(XdrName xdr)
    {
      // For example, Humidity gives "Humidity - Humidity XDR filter".
      return string.Format("{0} - {1}", xdr, GetXdrDescription(xdr));
    }

    public static string GetXdrDescription(XdrName xdr)
    {
      switch (xdr)
      {
        case XdrName.Humidity:     return "Humidity XDR filter";
        case XdrName.Pressure:     return "Pressure XDR filter";
        case XdrName.Temperature:  return "Temperature XDR filter";
        default:                   return "n/a";
      }
    }

    public override bool Save(IStorageContainer container, IDictionary<string, IStorageContainer> externals)
    {
      bool result = base.Save(container, externals);

      UdpPortSetup udpPortSetup = null;

      // Only Ethernet uses a UDP setup; otherwise UdpAddress and UdpPort are skipped and keep
      // their stored values.
      if (IOType == InterfaceType.Ethernet)
        udpPortSetup = PortSetup.Value as UdpPortSetup;

      foreach (IStorageParameter parameter in container.Parameters)
      {
        switch (parameter.Identifier)
        {
          case "SimulationDataInterval":
            parameter.Value = SimulationInterval.ToString(ENFormat.FrameworkCulture);
            break;
          case "SimulateData":
            parameter.Value = Simulate.ToString(ENFormat.FrameworkCulture);
            break;
          case "NmeaFilter":
            parameter.Value = SaveCollection<NmeaType>(NmeaFilter, NmeaTypeConversion.NmeaTypeToShortString);
            break;
          case "XdrFilter":
            parameter.Value = SaveCollection<XdrName>(XdrFilter, XdrTypeToShortString);
            break;
          case "MwvFilter":
            parameter.Value = MwvTypeToShortString(MwvFilter);
            break;
          case "HeadingTalkerID":
            parameter.Value = HeadingTalkerID;
            break;
          case "UdpAddress":
            if (udpPortSetup == null)
              continue;

            parameter.Value = udpPortSetup.RemoteIp;
            break;
          case "UdpPort":
            if (udpPortSetup == null)
              continue;

            // Inbound channels store the local port, and outbound channels store the remote port.
            parameter.Value = Direction == NetworkDirection.In ? udpPortSetup.UdpPortKey.LocalPort : udpPortSetup.UdpPortKey.RemotePort;
            break;
          case "InterfaceType":
            parameter.Value = IOType.ToString();
            break;
          case "MiscFilter":
            parameter.Value = SaveCollection<MRU5DataFormat>(MiscFilter, VmsMruProperties.MruFormatToShortString);
            break;
        }
      }
      return result;
    }

    private string SaveCollection<T>(ICollection<T> candidate, TypeParser<T> parser)
    {
      StringBuilder builder = new StringBuilder();
      // Filters must be set before Save, because a null collection makes foreach throw.
      foreach (T type in candidate)
      {
        // A separator goes only between items, so Humidity and Temperature give "HUM TEMP".
        if (builder.Length > 0)
          builder.Append(SPLITTER);
        builder.Append(parser(type));
      }
      return builder.ToString();
    }

    #endregion // Import/Export

    #region Overriden

    protected override bool AcceptEmpty(IStorageParameter parameter)
    {
      // These identifiers may be stored empty, including every value that Save can write as an
      // empty string.
      if (String.Equals(parameter.Identifier, "HeadingTalkerID", StringComparison.OrdinalIgnoreCase))
        return true;
      if (String.Equals(parameter.Identifier, "NmeaFilter", StringComparison.OrdinalIgnoreCase))
        return true;
      if (String.Equals(parameter.Identifier, "XdrFilter", StringComparison.OrdinalIgnoreCase))
        return true;
      if (String.Equals(parameter.Identifier, "MwvFilter", StringComparison.OrdinalIgnoreCase))
        return true;
      if (String.Equals(parameter.Identifier, "Description", StringComparison.OrdinalIgnoreCase))
        return true;
      if (String.Equals(parameter.Identifier, "MiscFilter", StringComparison.OrdinalIgnoreCase))
        return true;
      if (String.Equals(parameter.Identifier, "MonitoringPoint", StringComparison.OrdinalIgnoreCase))
        return true;
      if (String.Equals(parameter.Identifier, "NetworkInterface", StringComparison.OrdinalIgnoreCase))
        return true;

      return base.AcceptEmpty(parameter);
    }

    #endregion
  }

}
