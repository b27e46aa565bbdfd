/*
 * Extends the MRC properties with UDP details: a frame flag and an Ethernet interface name. Load
 * reads "frame" as a boolean, then requires an MrcUdpPortSetup and names the interface from its
 * port name. Save rewrites the port setup's remote IP from the "Network" external container.
 * Broadcast and multicast setups get the subnet broadcast address. Unicast setups keep their last
 * octet but take the rest of the configured local IP.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Sensors;
using Taltezo.HmiLib.Network;
using Taltezo.Services.Network;

#endregion // Using Directives

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
  /// <summary>
  /// Describes the properties of a MRC Udp communication
  /// </summary>
  public class MrcUdpProperties : MrcProperties
  {
    /// <summary>
    /// Matches a final octet of one to three digits, with its leading dot, at the end of an
    /// address.
    /// </summary>
    private const string PATTERN = @"\.\d{1,3}$";

    #region Properties

    public bool UseFrame { get; set; }

    public override bool ReadOnlyPortSetup
    {
      get
      {
        // Inbound port setups are read-only.
        return Direction == NetworkDirection.In;
      }
    }

    #endregion // Properties

    #region Import/Export

    public override bool Load(
      IStorageContainer container, 
      IDictionary<string, IStorageContainer> externals, 
      out string error)
    {
      if(base.Load(container, externals, out error))
      {
        foreach (IStorageParameter parameter in container.Parameters)
        {
          string identifier = parameter.Identifier.ToLower();

          switch (identifier)
          {
            case "frame":
              // Any value other than "FRM" in any case, including an empty one, means false.
              UseFrame = string.Equals(parameter.Value.ToString(), "FRM", StringComparison.OrdinalIgnoreCase);
              break;
          }
        }

        MrcUdpPortSetup udpPortSetup = PortSetup.Value as MrcUdpPortSetup;
        if (udpPortSetup != null)
        {
          MrcUdpPortKey portKey = udpPortSetup.PortKey as MrcUdpPortKey;
          // PortName must have at least three characters; they are dropped, so "abc1" gives
          // "Ethernet #1".
          InterfaceName = "Ethernet #" + portKey.PortName.Substring(3);
          IOType = InterfaceType.Ethernet;
          return true;
        }
        else return false;
      }
      else return false;
    }

    public override bool Save(IStorageContainer container, IDictionary<string, IStorageContainer> externals)
    {
      // The base result is returned, but the loop below runs even when the base save failed.
      bool result = base.Save(container, externals);

      foreach (IStorageParameter parameter in container.Parameters)
      {
        string identifier = parameter.Identifier.ToLower();

        switch (identifier)
        {
          case "portsetup":
            MrcUdpPortSetup udpPortSetup = PortSetup.Value as MrcUdpPortSetup;
            // continue skips only this parameter; the loop still handles the others.
            if (udpPortSetup == null || !externals.ContainsKey("Network"))
              continue;

            IStorageContainer network = externals["Network"];
            bool containerValid;
            string ip = network.GetString("IpAddress", string.Empty, out containerValid);
            // Only the validity of the IpAddress read decides this; the mask is read later with a
            // default of 255.255.255.0.
            if (!containerValid)
              continue;

            if (UdpPortSetup.IsMulticast(udpPortSetup.UdpType) || UdpPortSetup.IsBroadCast(udpPortSetup.UdpType))
            {
              udpPortSetup.RemoteIp = IPAddressUtil.ToIP(IPAddressUtil.FromIP(ip) | ~IPAddressUtil.FromIP(network.GetString("IpMask", "255.255.255.0", out containerValid)));
              parameter.Value = udpPortSetup.ToConfigString();
            }
            else if (udpPortSetup.UdpType == UdpPortSetup.EUdpType.UNICAST)
            {
              Match match = Regex.Match(udpPortSetup.RemoteIp, PATTERN);
              if (match.Success)
              {
                udpPortSetup.RemoteIp = Regex.Replace(ip, PATTERN, match.Value);
                parameter.Value = udpPortSetup.ToConfigString();
              }
            }
            
            break;
          case "frame":
            // False is written as an empty value, which AcceptEmpty allows for Frame.
            parameter.Value = UseFrame ? "FRM" : string.Empty;
            break;
        }
      }

      return result;
    }

    #endregion // Import/Export

    #region Overriden

    protected override bool AcceptEmpty(IStorageParameter parameter)
    {
      // The identifier is compared case-insensitively.
      if (String.Equals(parameter.Identifier, "Frame", StringComparison.OrdinalIgnoreCase))
        return true;
      else
        return base.AcceptEmpty(parameter);
    }

    #endregion
  }
}
