/*
 * Holds one observation point's settings (a sensor variable, a statistic type, and warning and
 * alarm thresholds) and copies them to and from a child storage container named by the context
 * name. Load and Save use the same child name and keys, so Save's output can be read back by Load.
 * The variable is written as its numeric Id and resolved back through SensorVariableMapper. The
 * numeric ID is never stored; it is parsed from the context name on each read.
 * ParentMonitoringPointId and ContextName are fixed at construction, while the other values come
 * from the setters or from Load.
 */
#region Using Directives

using System;
using System.Text.RegularExpressions;
using System.Globalization;

using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Sensors;
using Taltezo.Services.Statistics;
using Taltezo.Services.i18n;

#endregion // Using Directives

namespace Taltezo.ClientConfiguration.Windowed.Model.DataEntity.VMS
{
  public class MonitoringObservationPointModelObject : IMonitoringObservationPointModelObject
  {
    /// <summary>
    /// Group 2 captures the digits after the first "MOP." in the context name, so "A.MOP.12" yields
    /// 12.
    /// </summary>
    private const string PATTERN = @"(MOP\.)(\d+)";

    private string _contextName;
    private int _parentMonitoringPointId;
    private ISensorVariable _variable;
    private StatisticType _valueType;
    private double _warningValue;
    private double _alarmValue;

    /// <summary>
    /// Constructor
    /// </summary>
    public MonitoringObservationPointModelObject(string contextName, int parentMonitoringPointId)
    {
      _contextName = contextName;
      _parentMonitoringPointId = parentMonitoringPointId;
    }

    #region IMonitoringObservationPointModelObject Members

    public int ID
    {
      get
      {
        // The context name must not be null, because Regex.Match throws ArgumentNullException on
        // null input.
        Match m = Regex.Match(_contextName, PATTERN);
        if (m.Success)
        {
          // A digit run too large for int makes Convert.ToInt32 throw OverflowException.
          return Convert.ToInt32(m.Groups[2].Value, CultureInfo.InvariantCulture);
        }
        // A context name without "MOP." followed by digits gives ID 0.
        return 0;
      }
    }

    public int ParentMonitoringPointId
    {
      get { return _parentMonitoringPointId; }
    }

    public Taltezo.Services.Sensors.ISensorVariable Variable
    {
      get { return _variable; }
      set { _variable = value; }
    }

    public StatisticType ValueType
    {
      get { return _valueType; }
      set { _valueType = value; }
    }

    public double WarningValue
    {
      get { return _warningValue; }
      set { _warningValue = value; }
    }

    public double AlarmValue
    {
      get { return _alarmValue; }
      set { _alarmValue = value; }
    }

    public string ContextName
    {
      get { return _contextName; }
    }

    /// <summary>
    /// Loads the contents of the specified storage container into this object. 
    /// </summary>
    public bool Load(IStorageContainer container)
    {
      if (container != null)
      {
        // Load does not pass the second argument that Save passes; when no child is returned, Load
        // returns false and leaves every field unchanged.
        IStorageContainer observationPoint = container.GetChildContainer(_contextName);

        if (observationPoint != null)
        {
          string variable = observationPoint.GetString("ObsVariable");
          if (!string.IsNullOrEmpty(variable))
          {
            _variable = ParseSensorVariable(variable);
          }
          else
          {
            _variable = null;
          }

          string valueType = observationPoint.GetString("ThresholdType");
          if (!string.IsNullOrEmpty(valueType))
          {
            // Enum.Parse is case-sensitive here and throws on an unknown name, so the stored text
            // must match a StatisticType member exactly, as Save writes it.
            _valueType = (StatisticType)Enum.Parse(typeof(StatisticType), valueType);
          }
          else
          {
            // A missing or empty ThresholdType resets the type to the enum default instead of
            // keeping the previous value.
            _valueType = default(StatisticType);
          }

          _warningValue = observationPoint.GetDouble("Warning");
          _alarmValue = observationPoint.GetDouble("Alarm");

          return true;
        }
      }
      return false;
    }
    /// <summary>
    /// Saves the contents of this object into the specified storage container. 
    /// </summary>
    public bool Save(IStorageContainer container)
    {
      if (container != null)
      {
        // Unlike Load, this call passes true; if it still yields null, Save returns false and
        // writes nothing.
        IStorageContainer outputPoint = container.GetChildContainer(_contextName, true);
        if (outputPoint != null)
        {
          // The variable is stored by its numeric ID, which ParseSensorVariable reads back as a
          // ushort. A null variable is stored as an empty string, which Load reads back as null.
          outputPoint.SetString("ObsVariable", _variable != null ? _variable.Id.ToString() : string.Empty);
          outputPoint.SetString("ThresholdType", _valueType.ToString());
          outputPoint.SetDouble("Warning", _warningValue);
          outputPoint.SetDouble("Alarm", _alarmValue);

          return true;
        }
      }
      return false;
    }

    private ISensorVariable ParseSensorVariable(string candidate)
    {
      ISensorVariable var = null;
      // Parse variable
      ushort variableId = 0;
      // Only text that parses as a ushort reaches the mapper, so "abc" or "70000" leave the
      // variable null.
      if (ushort.TryParse(candidate, System.Globalization.NumberStyles.Integer, ENFormat.FrameworkCulture, out variableId))
        var = SensorVariableMapper.GetVariable(variableId);
      return var;
    }
    #endregion
  }
}
