using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
  /// <summary>
  /// Provides access to the Heave settings.
  /// </summary>
  public class HeaveConfigModel : IHeaveConfigModel
  {
    #region privates

    bool _heaveOK = true;

    DirtyValue<int> _heaveFilter;
    DirtyValue<double> _heavePeriod;
    DirtyValue<double> _heaveDamp;
    DirtyValue<bool> _filterMode; // Filter mode
    Dictionary<int, string> _filterDataSource;

    #endregion

    /// <summary>
    /// Default constructor. Initializes fields to invalid data
    /// </summary>
    public HeaveConfigModel()
        : base()
    {
      // -1 and NaN mark values not yet loaded, as the property docs describe.
      _heaveFilter = new DirtyValue<int>(-1);
      _heavePeriod = new DirtyValue<double>(double.NaN);
      _heaveDamp = new DirtyValue<double>(double.NaN);
      _filterMode = new DirtyValue<bool>(false);
      // Keys are the stored filter option numbers. Key 2 is the one IsHeaveFilterAutomatic treats
      // as automatic.
      _filterDataSource = new Dictionary<int, string>(3);
      _filterDataSource.Add(0, "General purpose");
      _filterDataSource.Add(1, "Hydrographic survey");
      _filterDataSource.Add(2, "Automatic");
    }

    /// <summary>
    /// Returns true on read errors of the Heave data.
    /// </summary>
    public bool IsHeaveWarning
    {
      get { return !_heaveOK; }
    }

    /// <summary>
    /// Heave period. NaN if not available.
    /// </summary>
    public double HeavePeriod
    {
      get { return _heavePeriod.Value; }
      set { _heavePeriod.Value = value; }
    }

    /// <summary>
    /// Heave damping. NaN if not available.
    /// </summary>
    public double HeaveDamping
    {
      get { return _heaveDamp.Value; }
      set { _heaveDamp.Value = value; }
    }

    /// <summary>
    /// Filter Mode of the Heave system.
    /// </summary>
    public bool FilterMode
    {
      get { return _filterMode.Value; }
      set { _filterMode.Value = value; }
    }

    /// <summary>
    /// Returns an <see cref="Int32"/> filter value. Valid values are 0-3.
    /// -1 = Heave Filter not initialized.
    /// </summary>
    public int HeaveFilter
    {
      get
      {
        return _heaveFilter.Value;
      }
      set
      {
        if (value < 0 && value > 3)
        {
          throw new ArgumentOutOfRangeException("Valid range for MRU Heave filter is 0 to 3");
        }
        _heaveFilter.Value = value;
      }
    }

    /// <summary>
    /// Returns the datasource.
    /// </summary>
    public Dictionary<int, string> FilterDataSource
    {
      get { return _filterDataSource; }
    }

    /// <summary>
    /// Indicate if a Heave filter candidate is part of the automatic filtering.
    /// </summary>
    /// <param name="candidate"></param>
    /// <returns>True if automatic filter is used, false otherwise.</returns>
    public bool IsHeaveFilterAutomatic(int candidate)
    {
      // Must agree with the "Automatic" entry in FilterDataSource.
      return (candidate == 2);
    }

    public bool Load(IStorageContainer storageContainer, TaltezoProduct product)
    {
      // Starts as failed, so a store without child containers or without the filter container
      // reports a warning.
      _heaveOK = false;
      if (storageContainer.ChildContainers.Count > 0)
      {
        var heaveFilterStr = string.Empty;

        // The filter container name depends on the product, and Save must use the same name.
        if(TaltezoProductUtils.IsMrc(product))
          heaveFilterStr = "HEAVE_FILTER";
        else
          heaveFilterStr = "Filter";

        var container = storageContainer.GetChildContainer(heaveFilterStr);
        if (container != null)
        {
          var ok = true;

          _heaveFilter.InitialValue = container.GetInteger("Option", 0, out ok);
          _heaveOK = ok;
          _heaveDamp.InitialValue = container.GetDouble("Damping", double.NaN, out ok);
          _heaveOK &= ok;
          _heavePeriod.InitialValue = container.GetDouble("Period", double.NaN, out ok);
          _heaveOK &= ok;

          // The stored flag is inverted: a stored 0 gives FilterMode true, and any nonzero value
          // gives false.
          _filterMode.InitialValue = !Convert.ToBoolean(container.GetInteger("FilterMode"));

          // and validate
          if (_heaveOK)
          {
            // Only options 0 to 3 count as valid. A stored 5 still loads but raises the warning.
            _heaveOK = (_heaveFilter.Value >= 0 && _heaveFilter.Value < 4);
          }
        }
      }
      return _heaveOK;
    }

    public bool Save(IStorageContainer storageContainer, TaltezoProduct product)
    {
      // Starts true, so a missing container counts as success with nothing written.
      var saveOk = true;
      if (storageContainer.ChildContainers.Count > 0)
      {
        var heaveString = string.Empty;
        if (TaltezoProductUtils.IsMrc(product))
          heaveString = "HEAVE_FILTER";
        else
          heaveString = "Filter";

        var container = storageContainer.GetChildContainer(heaveString);
        // Saves any MRU related data.
        if (container != null)
        {
          // Unlike the Processing section, dirty values here are written without comparing them to
          // the stored value.
          if (_heaveFilter.IsDirty)
          {
            saveOk &= container.SetInteger("Option", _heaveFilter.Value);
            _heaveFilter.ResetDirtyFlag();
          }

          if (_heaveDamp.IsDirty)
          {
            saveOk &= container.SetDouble("Damping", _heaveDamp.Value);
            _heaveDamp.ResetDirtyFlag();
          }

          if (_heavePeriod.IsDirty)
          {
            saveOk &= container.SetDouble("Period", _heavePeriod.Value);
            _heavePeriod.ResetDirtyFlag();
          }

          if (_filterMode.IsDirty)
          {
            // Written inverted to match Load, so FilterMode true stores 0. This write's result
            // does not affect the returned value.
            container.SetInteger("FilterMode", Convert.ToInt32(!_filterMode.Value));
            _filterMode.ResetDirtyFlag();
          }
        }
      }
      return saveOk;
    }
  }
}
