/*
 * Keeps the measurement configuration as a fixed pool of observation variables read from child
 * containers whose identifiers start with "OV", split into an active list of enabled entries and a
 * free list of disabled ones that NewObservationVariable and DeleteObservationVariable move
 * entries between. LoadSensors and LoadLocations fill the sensor and location tables, and Load
 * then adds an unconfigured placeholder for each index an observation uses that is not already
 * there. Running Load first would let the later loaders clear those placeholders.
 * UpdateMeasurements and DeleteObservationVariable set a dirty flag that only a successful Save
 * clears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Controller;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity.VMS;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Sensors;
using Taltezo.Services.Statistics;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
  public class MeasurementsModel : IMeasurementsModel
  {
    #region fields
    private ISensorRules _sensorRules;

    /// <summary>
    /// An observation sits in exactly one of these two lists; Save writes both.
    /// </summary>
    private List<IObservationVariableModelObject> _activeMeasurements;
    private List<IObservationVariableModelObject> _freeMeasurements;

    /// <summary>
    /// Keyed by sensor class and index; entries are only ever added with the trusted class, either
    /// loaded sensors or placeholders from Load.
    /// </summary>
    private Dictionary<SensorKey<SensorClass>, SensorModelObject> _sensors;
    /// <summary>
    /// Keyed by location index, holding loaded locations or placeholders from Load.
    /// </summary>
    private Dictionary<uint, LocationModelObject> _locations;

    /// <summary>
    /// Set by UpdateMeasurements and DeleteObservationVariable, cleared only when Save succeeds;
    /// NewObservationVariable leaves it unchanged.
    /// </summary>
    private bool _isDirty;
    #endregion

    #region constructor
    public MeasurementsModel()
    {
      _sensorRules = new SensorRules();
      _activeMeasurements = new List<IObservationVariableModelObject>();
      _freeMeasurements = new List<IObservationVariableModelObject>();
      _sensors = new Dictionary<SensorKey<SensorClass>, SensorModelObject>();
      _locations = new Dictionary<uint, LocationModelObject>();
    }
    #endregion

    #region properties

    public IEnumerable<SensorModelObject> Sensors
    {
      get { return _sensors.Values; }
    }

    public IEnumerable<LocationModelObject> Locations
    {
      get { return _locations.Values; }
    }

    public IEnumerable<IObservationVariableModelObject> Measurements
    {
      // The wrapper stops callers adding or removing entries, but the observation objects it
      // returns can still be changed.
      get { return _activeMeasurements.AsReadOnly(); }
    }

    public int StatisticsWindow { get; set; }

    public ISensorRules SensorRules
    {
      get { return _sensorRules; }
    }

    /// <summary>
    /// Counts every child whose identifier contains "OV" followed by digits, including disabled and
    /// deletion-marked ones, so it is the pool size rather than the active count.
    /// </summary>
    public int MaxMeasurements { get; private set; }

    #endregion

    #region methods

    /// <summary>
    /// Entries are matched to active ones by OvIndex, ignoring case; updates with no active match,
    /// including those for free entries, are dropped. The result is the accumulated flag, so true
    /// may also mean an earlier unsaved change.
    /// </summary>
    public bool UpdateMeasurements(IEnumerable<IObservationVariableModelObject> updatedMeasurements)
    {
      foreach (IObservationVariableModelObject measurment in updatedMeasurements)
      {
        IObservationVariableModelObject obs = _activeMeasurements
          .FirstOrDefault(obs1 => string.Equals(obs1.OvIndex, measurment.OvIndex, StringComparison.OrdinalIgnoreCase));

        if (obs != null)
        {
          if (CompareAndUpdate(obs, measurment))
          {
            _isDirty = true;
          }
        }
      }
      return _isDirty;
    }

    /// <summary>
    /// Each sensor's status comes from the child of statusContainer with the same identifier. On
    /// the first failed load it returns false with the table partly filled. Only enabled trusted
    /// sensors are kept, and two with the same index make Dictionary.Add throw.
    /// </summary>
    public bool LoadSensors(IStorageContainer storageContainer, IStorageContainer statusContainer)
    {
      _sensors.Clear();

      foreach (IStorageContainer sensorContainer in storageContainer.ChildContainers)
      {
        SensorModelObject sensorModelObject = new SensorModelObject();
        IStorageContainer sensorStatusContainer = statusContainer.GetChildContainer(sensorContainer.Identifier);
        if (!sensorModelObject.Load(sensorContainer, sensorStatusContainer))
        {
          return false;
        }
        if (sensorModelObject.Enabled && sensorModelObject.Source == SensorClass.SENSOR_CLASS__TRUSTED)
        {
          var key = new SensorKey<SensorClass>(sensorModelObject.Source, sensorModelObject.Index);
          _sensors.Add(key, sensorModelObject);
        }
      }
      return true;
    }

    /// <summary>
    /// Locations load with a default reference point translator; only enabled ones are kept, and a
    /// repeated Index makes Dictionary.Add throw.
    /// </summary>
    public bool LoadLocations(IStorageContainer storageContainer)
    {
      _locations.Clear();

      foreach (IStorageContainer locationContainer in storageContainer.ChildContainers)
      {
        LocationModelObject locationModelObject = new LocationModelObject(locationContainer.Identifier);

        if (!locationModelObject.Load(locationContainer, new DefaultReferencePointTranslator()))
        {
          return false;
        }
        if (locationModelObject.Enabled)
        {
          _locations.Add(locationModelObject.Index, locationModelObject);
        }
      }
      return true;
    }

    public bool Load(IStorageContainer storageContainer)
    {
      if (storageContainer != null)
      {
        // Regex.IsMatch is not anchored, so an identifier such as "XOV12" also counts.
        MaxMeasurements = storageContainer.ChildContainers.Count(childContainer =>
          Regex.IsMatch(childContainer.Identifier, "OV\\d+", RegexOptions.IgnoreCase));

        bool result = false;
        // This read's success flag is what Load returns, so a missing StatisticsWindow entry
        // yields 1200 and false even when every observation loads.
        StatisticsWindow = storageContainer.GetInteger("StatisticsWindow", 1200, out result);

        _activeMeasurements.Clear();
        _freeMeasurements.Clear();

        foreach (IStorageContainer measurementContainer in storageContainer.ChildContainers)
        {
          // Non-OV children and those marked for deletion are left out of both lists.
          if (!IsOvContainer(measurementContainer) || measurementContainer.MarkedForDeletion)
          {
            continue;
          }

          IObservationVariableModelObject observation = new ObservationVariableModelObject();
          if (!observation.Load(measurementContainer))
          {
            return false;
          }

          // A placeholder keeps the table complete for lookups; CheckForErrors still rejects it
          // through IsConfigured.
          var key = new SensorKey<SensorClass>(SensorClass.SENSOR_CLASS__TRUSTED, observation.SensorIndex);
          if (!_sensors.ContainsKey(key))
          {
            _sensors.Add(key, new UnconfiguredSensorModelObject(observation.SensorIndex, SensorClass.SENSOR_CLASS__TRUSTED));
          }

          if (!_locations.ContainsKey(observation.LocationIndex))
          {
            _locations.Add(observation.LocationIndex, new UnconfiguredLocationModelObject(observation.LocationIndex));
          }

          if (observation.Enabled)
          {
            _activeMeasurements.Add(observation);
          }
          else
          {
            _freeMeasurements.Add(observation);
          }
        }
        return result;
      }
      return false;
    }

    /// <summary>
    /// StatisticsWindow is written first; each observation then goes into the existing child named
    /// by its OvIndex. A missing child or a failed save stops at once with earlier entries already
    /// written and the dirty flag still set.
    /// </summary>
    public bool Save(IStorageContainer storageContainer)
    {
      if (storageContainer != null)
      {
        if (storageContainer.SetInteger("StatisticsWindow", StatisticsWindow))
        {
          // Union removes duplicates through the OvIndex-based Equals, so each observation is
          // written once.
          foreach (IObservationVariableModelObject observation in _activeMeasurements.Union(_freeMeasurements))
          {
            IStorageContainer observationContainer = storageContainer.GetChildContainer(observation.OvIndex);
            if (observationContainer != null)
            {
              if (!observation.Save(observationContainer))
              {
                return false;
              }
            }
            else
            {
              return false;
            }
          }
          _isDirty = false;
          return true;
        }
        return false;
      }
      return false;
    }

    /// <summary>
    /// Returns true when a problem is found, with message naming the first one; false means no
    /// problem.
    /// </summary>
    public bool CheckForErrors(out string message)
    {
      message = string.Empty;
      foreach (IObservationVariableModelObject measurement in _activeMeasurements)
      {
        // An active entry can be disabled by UpdateMeasurements without moving to the free list,
        // and this check skips such entries.
        if (measurement.Enabled)
        {
          var key = new SensorKey<SensorClass>(SensorClass.SENSOR_CLASS__TRUSTED, measurement.SensorIndex);
          if (!_sensors.ContainsKey(key) || !_sensors[key].IsConfigured)
          {
            message = "Sensor used was not found";
            return true;
          }
          if (!_locations.ContainsKey(measurement.LocationIndex) || !_locations[measurement.LocationIndex].IsValid)
          {
            message = "Location used was not found";
            return true;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Takes the first free entry, or returns null when the pool is used up. Enabled stays as it
    /// was (false for entries from the free list) and the dirty flag is not set.
    /// </summary>
    public IObservationVariableModelObject NewObservationVariable()
    {
      if (_freeMeasurements.Count > 0)
      {
        IObservationVariableModelObject observation = _freeMeasurements[0];
        _freeMeasurements.RemoveAt(0);
        _activeMeasurements.Add(observation);
        return observation;
      }
      return null;
    }

    /// <summary>
    /// Does nothing when no active entry has the same OvIndex; otherwise the entry is disabled and
    /// returned to the free pool.
    /// </summary>
    public void DeleteObservationVariable(IObservationVariableModelObject observation)
    {
      IObservationVariableModelObject obs = _activeMeasurements
        .FirstOrDefault(obs1 => string.Equals(obs1.OvIndex, observation.OvIndex, StringComparison.OrdinalIgnoreCase));
      if (obs != null)
      {
        obs.Enabled = false;
        _activeMeasurements.Remove(obs);
        _freeMeasurements.Add(obs);
        _isDirty = true;
      }
    }
    #endregion

    #region help_methods
    /// <summary>
    /// A plain prefix test, so it accepts more identifiers than the digit pattern counted in Load,
    /// for example "OVX".
    /// </summary>
    private static bool IsOvContainer(IStorageContainer storageContainer)
    {
      return storageContainer != null &&
        storageContainer.Identifier.StartsWith("OV", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Copies each differing field onto the old object and reports whether any changed. Variable is
    /// compared by Id but replaced by reference; limits are compared with Equals.
    /// </summary>
    private static bool CompareAndUpdate(IObservationVariableModelObject oldMeasurement, IObservationVariableModelObject newMeasurement)
    {
      bool isDirty = false;
      if (oldMeasurement.Enabled != newMeasurement.Enabled)
      {
        oldMeasurement.Enabled = newMeasurement.Enabled;
        isDirty = true;
      }
      if (oldMeasurement.SensorIndex != newMeasurement.SensorIndex)
      {
        oldMeasurement.SensorIndex = newMeasurement.SensorIndex;
        isDirty = true;
      }
      if (oldMeasurement.LocationIndex != newMeasurement.LocationIndex)
      {
        oldMeasurement.LocationIndex = newMeasurement.LocationIndex;
        isDirty = true;
      }
      if (oldMeasurement.Variable.Id != newMeasurement.Variable.Id)
      {
        oldMeasurement.Variable = newMeasurement.Variable;
        isDirty = true;
      }
      if (oldMeasurement.StatisticType != newMeasurement.StatisticType)
      {
        oldMeasurement.StatisticType = newMeasurement.StatisticType;
        isDirty = true;
      }
      if (!oldMeasurement.WarningLimit.Equals(newMeasurement.WarningLimit))
      {
        oldMeasurement.WarningLimit = newMeasurement.WarningLimit;
        isDirty = true;
      }
      if (!oldMeasurement.AlarmLimit.Equals(newMeasurement.AlarmLimit))
      {
        oldMeasurement.AlarmLimit = newMeasurement.AlarmLimit;
        isDirty = true;
      }
      return isDirty;
    }
    #endregion

    #region inner_classes
    private class ObservationVariableModelObject : IObservationVariableModelObject, ICloneable
    {

      #region constructor
      public ObservationVariableModelObject()
      {
        Enabled = true;
        // uint.MaxValue marks an index that Load has not set yet.
        SensorIndex = uint.MaxValue;
        LocationIndex = uint.MaxValue;
        SensorType = SensorClass.SENSOR_CLASS__TRUSTED;
        Variable = null;
        StatisticType = StatisticType.RealTime;
        WarningLimit = new MinMaxValue<double>();
        AlarmLimit = new MinMaxValue<double>();
      }
      #endregion

      #region properties
      public bool Enabled { get; set; }

      /// <summary>
      /// Set only by Load or Clone; it is the identity used by Equals, ToString and the lookups in
      /// the outer class.
      /// </summary>
      public string OvIndex { get; private set; }

      public uint SensorIndex { get; set; }

      public uint LocationIndex { get; set; }

      public ISensorVariable Variable { get; set; }

      public StatisticType StatisticType { get; set; }

      public MinMaxValue<double> WarningLimit { get; set; }

      public MinMaxValue<double> AlarmLimit { get; set; }

      protected SensorClass SensorType { get; set; }
      #endregion

      #region methods
      /// <summary>
      /// Limits are copied into new MinMaxValue objects while Variable is shared with the source.
      /// </summary>
      public object Clone()
      {
        return new ObservationVariableModelObject
        {
          Enabled = Enabled,
          OvIndex = OvIndex,
          SensorIndex = SensorIndex,
          LocationIndex = LocationIndex,
          SensorType = SensorType,
          Variable = Variable,
          StatisticType = StatisticType,
          WarningLimit = new MinMaxValue<double>(WarningLimit),
          AlarmLimit = new MinMaxValue<double>(AlarmLimit)
        };
      }

      /// <summary>
      /// Returns true only when every read counted succeeds. Each limit pair reuses result, so only
      /// the maximum's read counts; a missing minimum becomes NaN without affecting the result.
      /// </summary>
      public bool Load(IStorageContainer storageContainer)
      {
        bool loaded = false;
        if (storageContainer != null)
        {
          bool result = false;

          OvIndex = storageContainer.Identifier;
          // A negative stored index makes Convert.ToUInt32 throw OverflowException.
          SensorIndex = Convert.ToUInt32(storageContainer.GetInteger("SensorIndex", 0, out result));
          loaded = result;
          LocationIndex = Convert.ToUInt32(storageContainer.GetInteger("LocationIndex", 0, out result));
          loaded &= result;
          // Only a stored 1 enables the observation; 0, 2 or a missing entry all disable it.
          Enabled = storageContainer.GetInteger("Enable", 0, out result) == 1 ? true : false;
          loaded &= result;
          // The stored type code is converted to a variable ID before its read flag is checked, so
          // a missing entry still converts the default 0.
          var enm = MeasurementConversionUtility.ConvertMeasurementID(storageContainer.GetInteger("Type", 0, out result));
          Variable = SensorVariableMapper.GetVariable((ushort)enm);
          loaded &= result;
          int value = storageContainer.GetInteger("ValueType", 0, out result);
          StatisticType = (StatisticType)value;
          loaded &= result;
          double limitMin = storageContainer.GetDouble("WarningLimitMin", double.NaN, out result);
          double limitMax = storageContainer.GetDouble("WarningLimitMax", double.NaN, out result);
          WarningLimit = new MinMaxValue<double>(limitMin, limitMax);
          loaded &= result;
          double alarmMin = storageContainer.GetDouble("AlarmLimitMin", double.NaN, out result);
          double alarmMax = storageContainer.GetDouble("AlarmLimitMax", double.NaN, out result);
          AlarmLimit = new MinMaxValue<double>(alarmMin, alarmMax);
          loaded &= result;
        }
        return loaded;
      }

      /// <summary>
      /// SensorType is written but its result does not count. Variable must be set, as its Id is
      /// read.
      /// </summary>
      public bool Save(IStorageContainer storageContainer)
      {
        bool result = false;
        if (storageContainer != null)
        {
          result = storageContainer.SetInteger("Enable", Enabled ? 1 : 0);
          // An index above int.MaxValue makes Convert.ToInt32 throw; for example the unset marker
          // uint.MaxValue (4294967295) on an object that was never loaded.
          result &= storageContainer.SetInteger("SensorIndex", Convert.ToInt32(SensorIndex));
          result &= storageContainer.SetInteger("LocationIndex", Convert.ToInt32(LocationIndex));
          storageContainer.SetInteger("SensorType", (int)SensorType);
          result &= storageContainer.SetInteger("Type", MeasurementConversionUtility.ConvertSensorVariableID((SensorVariableID)Variable.Id));
          result &= storageContainer.SetInteger("ValueType", (int)StatisticType);
          result &= storageContainer.SetDouble("WarningLimitMin", WarningLimit.Minimum);
          result &= storageContainer.SetDouble("WarningLimitMax", WarningLimit.Maximum);
          result &= storageContainer.SetDouble("AlarmLimitMin", AlarmLimit.Minimum);
          result &= storageContainer.SetDouble("AlarmLimitMax", AlarmLimit.Maximum);
        }
        return result;
      }

      /// <summary>
      /// Two observations are equal when their OvIndex matches ignoring case; the Union in Save
      /// relies on this.
      /// </summary>
      public override bool Equals(object obj)
      {
        var casted = obj as ObservationVariableModelObject;
        return casted != null && string.Equals(casted.OvIndex, OvIndex, StringComparison.OrdinalIgnoreCase);
      }

      public override int GetHashCode()
      {
        return OvIndex.GetHashCode();
      }

      public override string ToString()
      {
        return OvIndex;
      }
      #endregion
    }
    #endregion
  }
}
