/*
 * Wraps an MRC analog output port setup and exposes its Option, its source variable and a display
 * interface name. Option 0 means the output is off: Enable turns 0 into 1, Disable sets 0, and
 * IsDisabled also reports an invalid port setup. Load runs the base load, forces the direction to
 * Out, and resolves the stored SourceID through Mru5pLookup, with the Description version choosing
 * the analog-1 mapping. If no source is found, Load switches Option off. Save writes Option and
 * SourceID back into the port setup and replaces the portsetup parameter's text with the setup's
 * config string.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.Network;
using Taltezo.Services.Sensors;
using Taltezo.Services.MRU;
using Taltezo.Services.Statistics;

#endregion

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
  /// <summary>
  /// Describes the properties of a MRC analog communication
  /// </summary>
  public class MrcAnalogProperties : SharedProperties
  {
    /// <summary>
    /// Matches whole channel ids such as "ANA3" and captures the digits.
    /// </summary>
    private const string CHANNEL_PATTERN = @"^ANA(?<ChannelID>\d+)$";

    #region Properties

    private Taltezo.HmiLib.Network.MrcAnalogPortSetup InternalPortSetup
    {
      // Null when the port setup is not an MrcAnalogPortSetup; Option then reads 0 and ignores
      // writes.
      get { return PortSetup.Value as MrcAnalogPortSetup; }
    }

    public int Option
    {
      get
      {
        if (InternalPortSetup != null)
          return InternalPortSetup.Option;
        return 0;
      }
      set
      {
        if (InternalPortSetup != null)
          InternalPortSetup.Option = value;
      }
    }

    public ISensorVariable Source { get; set; }

    public bool SourceIsRemapped { get; private set; }

    public override bool IsDisabled
    {
      get
      {
        string tmp = string.Empty;
        // The message from CheckPortSetupInvalidity is discarded; only its result counts.
        return Option == 0 || CheckPortSetupInvalidity(out tmp);
      }
    }

    #endregion // Properties

    #region Methods

    public override bool Enable(out string message)
    {
      message = string.Empty;
      // A nonzero option that was already chosen is kept; only 0 becomes 1.
      if (Option == 0)
        Option = 1;

      return true;
    }

    public override bool Disable(out string message)
    {
      message = string.Empty;
      Option = 0;

      return true;
    }

    #endregion // Methods

    #region Properties

    public override bool AllowUserEdit
    {
      get
      {
        return true;
      }
    }

    #endregion // Properties

    #region Import/Export

    public override bool Load(
      IStorageContainer container, 
      IDictionary<string, IStorageContainer> externals, 
      out string error)
    {
      if (base.Load(container, externals, out error))
      {
        // The direction is forced to Out whatever the base load read.
        Direction = NetworkDirection.Out;

        bool isAnalog1 = false;
        // externals must not be null here, since ContainsKey is called on it directly.
        if (externals.ContainsKey("Description"))
        {
          IStorageContainer description = externals["Description"];
          int version = description.GetInteger("Version");

          // Only Version 1 counts as analog 1; a missing Description or any other version gives
          // false.
          isAnalog1 = version == 1;
        }

        if (InternalPortSetup != null)
        {
          InterfaceName = ParseInterfaceName(InternalPortSetup.Channel);

          bool isRemapped;
          // While SourceIsRemapped is still true from an earlier Load, false is passed instead of
          // isAnalog1; Save clears the flag.
          Source = Mru5pLookup.GetVariable(InternalPortSetup.SourceID, SourceIsRemapped ? false : isAnalog1, out isRemapped);

          SourceIsRemapped = isRemapped;

          // A source that cannot be resolved disables the output by setting Option to 0.
          if (Source == null)
            Option = 0;

          return true;
        }
      }
      // Also reached when the base load succeeded but the port setup is not an analog setup.
      return false;
    }

    public override bool Save(IStorageContainer container, IDictionary<string, IStorageContainer> externals)
    {
      if (base.Save(container, externals))
      {
        foreach (IStorageParameter parameter in container.Parameters)
        {
          // Lower-casing lets "PortSetup" in any case match the case label.
          string identifier = parameter.Identifier.ToLower();

          switch (identifier)
          {
            case "portsetup":
              if (InternalPortSetup != null)
              {
                InterfaceName = ParseInterfaceName(InternalPortSetup.Channel);
                InternalPortSetup.Option = Option;
                if (Source != null)
                  InternalPortSetup.SourceID = Source.Id;
                else
                  InternalPortSetup.SourceID = 0;
                // The parameter text is rebuilt from the updated setup. The dirty flag is then
                // reset and the remap flag cleared, so the next Load applies the version rule
                // again.
                parameter.Value = PortSetup.Value.ToConfigString();
                PortSetup.ResetDirtyFlag();
                SourceIsRemapped = false;
              }
              break;
          }
        }
        return true;
      }

      return false;
    }

    private static string ParseInterfaceName(string channelID)
    {
      string result = channelID;

      Match m = Regex.Match(channelID, CHANNEL_PATTERN, RegexOptions.IgnoreCase);

      if (m.Success)
      {
        // For example, "ana2" becomes "Analog #2"; ids that do not match are returned unchanged.
        result = "Analog #" + m.Groups["ChannelID"].Value;
      }

      return result;
    }

    #endregion // Import/Export
  }
}
