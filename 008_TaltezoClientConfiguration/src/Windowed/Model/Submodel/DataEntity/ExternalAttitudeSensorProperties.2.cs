/*
 * Common storage handling for external attitude sensor settings: priority, checksum requirement
 * and timeout, each held as a DirtyValue. Load lets the base class read its parameters first, then
 * takes initial values from matching container parameters. Save lets the base class write first,
 * then writes back only values whose dirty flag is set and clears the flag afterwards.
 */
using System.Collections.Generic;
using System.Globalization;
using Taltezo.ClientConfiguration.Common;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
  public abstract class ExternalAttitudeSensorProperties : SensorProperties, ITelegramInProperties, ISharedProperties
  {
    // members
    private DirtyValue<int> _timeout;
    private DirtyValue<int> _priority;
    /// <summary>
    /// Becomes true only when a Priority parameter parses as an integer during Load.
    /// </summary>
    private bool _priorityAvailable;
    private DirtyValue<bool> _checksum;


    public ExternalAttitudeSensorProperties()
    {
      _timeout = new DirtyValue<int>();
      // Priority starts at 0, while timeout and checksum keep the DirtyValue defaults.
      _priority = new DirtyValue<int>(0);
      _priorityAvailable = false;
      _checksum = new DirtyValue<bool>();
    }

    public DirtyValue<int> Timeout
    {
      get
      {
        return _timeout;
      }
    }

    public DirtyValue<int> Priority
    {
      get
      {
        return _priority;
      }
    }

    public bool PriorityAvailable
    {
      get
      {
        return _priorityAvailable;
      }
    }

    public DirtyValue<bool> CheckSumRequired
    {
      get
      {
        return _checksum;
      }
    }

    public override bool Load(IStorageContainer container, IDictionary<string, IStorageContainer> externals, out string error)
    {
      bool rtn = base.Load(container, externals, out error);

      foreach (IStorageParameter parameter in container.Parameters)
        switch (parameter.Identifier)
        {
          case "Priority":
            {
              int value = 0;
              // An unparsable priority skips to the next parameter and leaves PriorityAvailable
              // false. For example, "3" sets 3, while "high" is ignored.
              if (!int.TryParse(parameter.Value.ToString(), NumberStyles.Integer, ENFormat.FrameworkCulture, out value))
                continue;

              Priority.InitialValue = value;
              _priorityAvailable = true;
              break;
            }
          case "CheckSum":
            { 
              CheckSumRequired.InitialValue = ParseUtilities.ParseBooleanFromString(parameter.Value.ToString());
              break;
            }
          case "Timeout":
            {
              int value = 0;
              // An unparsable timeout leaves the previous initial value in place.
              if (int.TryParse(parameter.Value.ToString(), NumberStyles.Integer, ENFormat.FrameworkCulture, out value))
              {
                Timeout.InitialValue = value;
              }
              break;
            }
        }

      return rtn;
    }

    public override bool Save(IStorageContainer container, IDictionary<string, IStorageContainer> externals)
    {
      bool rtn = base.Save(container, externals);

      foreach (IStorageParameter parameter in container.Parameters)
      {
        switch (parameter.Identifier)
        {
          case "Priority":
            {
              // Skipped when the value is not dirty or already equals the stored text. In the
              // equal case, the dirty flag stays set.
              if (!Priority.IsDirty || SharedProperties.ValueIsEqual(parameter, Priority.Value))
                continue;

              parameter.Value = Priority.Value.ToString(ENFormat.FrameworkCulture);
              Priority.ResetDirtyFlag();
              break;
            }
          case "CheckSum":
            { 
              // maintain the dirty parts...
              if (!CheckSumRequired.IsDirty)
                continue;

              // Unlike priority and timeout, the checksum is written whenever it is dirty, with no
              // comparison against the stored value.
              parameter.Value = ParseUtilities.BooleanToString(CheckSumRequired.Value);
              CheckSumRequired.ResetDirtyFlag();

              break;
            }
          case "Timeout":
            {
              if (!Timeout.IsDirty || SharedProperties.ValueIsEqual(parameter, Timeout.Value))
                continue;

              // Formatted with the same culture Load parses with, so a saved value reads back
              // unchanged.
              parameter.Value = Timeout.Value.ToString(ENFormat.FrameworkCulture);
              Timeout.ResetDirtyFlag();
              break;
            }
        }
      }

      return rtn;
    }
  }
}
