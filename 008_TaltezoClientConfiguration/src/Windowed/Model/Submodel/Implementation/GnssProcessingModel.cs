/*
 * Holds the GNSS processing settings of one configuration section as dirty-tracked values, read
 * from and written back to a storage container whose identifier is "Processing". LoadData sets
 * each value's initial value from stored integers and doubles, turning the height aiding and iono
 * activity integers into enums. The properties change only the current values. SaveData writes
 * back only the values that are dirty and differ from what the container already holds, then
 * clears their dirty flags.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.HmiLib.VesselShape.Common.Utility;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
  public class GnssProcessingModel : IGnssProcessingModel
  {
    private readonly DirtyValue<HeightAidingType> _aidMode;
    private readonly DirtyValue<double> _aidedHeight;
    private readonly DirtyValue<double> _elevationMaskAngle;
    private readonly DirtyValue<double> _integrityAccLim;
    private readonly DirtyValue<IonoActivityLevel> _ionoActivityLevel;
    /// <summary>
    /// Display texts for the two height aiding modes offered, keyed by mode. It is filled once in
    /// the constructor, and HeightAidingModeDataSet returns this same dictionary instance.
    /// </summary>
    private readonly Dictionary<HeightAidingType, string> _dataSet;

    public GnssProcessingModel()
    {
      _aidMode = new DirtyValue<HeightAidingType>();
      _aidedHeight = new DirtyValue<double>();
      _elevationMaskAngle = new DirtyValue<double>();
      _integrityAccLim = new DirtyValue<double>();
      _ionoActivityLevel = new DirtyValue<IonoActivityLevel>();

      _dataSet = new Dictionary<HeightAidingType, string>(2);
      _dataSet.Add(HeightAidingType.Off, TextConverters.HeightAidingModeToString(HeightAidingType.Off));
      _dataSet.Add(HeightAidingType.Filter, TextConverters.HeightAidingModeToString(HeightAidingType.Filter));
    }

    #region IGnssProcessingModel Members

    public HeightAidingType AidModeSetting
    {
      get { return _aidMode.Value; }
      set { _aidMode.Value = value; }
    }

    public double AidedHeight
    {
      get { return _aidedHeight.Value; }
      set { _aidedHeight.Value = value; }
    }

    public double ElevationMaskAngle
    {
      get { return _elevationMaskAngle.Value; }
      set { _elevationMaskAngle.Value = value; }
    }

    public IonoActivityLevel IonoActivityLevel
    {
      get { return _ionoActivityLevel.Value; }
      set { _ionoActivityLevel.Value = value; }
    }

    public double IntegrityAccLimit
    {
      get { return _integrityAccLim.Value; }
      set { _integrityAccLim.Value = value; }
    }

    public IDictionary<HeightAidingType, string> HeightAidingModeDataSet
    {
      get { return _dataSet; }
    }

    /// <summary>
    /// Returns false and leaves every value untouched when the container is not the "Processing"
    /// section, compared ignoring case. Otherwise each key is read with a fallback default: 0 for
    /// height aiding, aided height and iono mode, and 10.0 for the elevation mask and the integrity
    /// limit. The result is true only if every read reported success.
    /// </summary>
    public bool LoadData(IStorageContainer storageContainer)
    {
      var ok = false;

      // check the right section
      if (string.Equals(storageContainer.Identifier, "Processing", StringComparison.InvariantCultureIgnoreCase))
      {
        bool tmpOk = false;
        _aidMode.InitialValue = TextConverters.ParseHeightAidingMode(storageContainer.GetInteger("HeightAiding", 0, out tmpOk));
        ok = tmpOk;

        _aidedHeight.InitialValue = storageContainer.GetDouble("AidedHeight", 0.0, out tmpOk);
        ok &= tmpOk;

        _elevationMaskAngle.InitialValue = storageContainer.GetDouble("GpsElevationMask", 10.0, out tmpOk);
        ok &= tmpOk;

        // The stored integer goes through ConvertIonoActivityLevel, so an unknown code such as 5
        // loads as Normal.
        _ionoActivityLevel.InitialValue = ConvertIonoActivityLevel(storageContainer.GetInteger("IonoActivityMode", 0, out tmpOk));
        ok &= tmpOk;

        _integrityAccLim.InitialValue = storageContainer.GetDouble("IntegrityAccLimit", 10.0, out tmpOk);
        ok &= tmpOk;
      }
      return ok;
    }

    /// <summary>
    /// Returns false when the container is another section. Otherwise the height aiding block sets
    /// ok first, either to true or to the write result, and each later block combines into it with
    /// &amp;=. A value that is not dirty, or that equals the stored one, is not written.
    /// </summary>
    public bool SaveData(IStorageContainer storageContainer)
    {
      var ok = false;

      if (string.Equals(storageContainer.Identifier, "Processing", StringComparison.InvariantCultureIgnoreCase))
      {
        // Heigh mode
        if (_aidMode.IsDirty)
        {
          // The enum is written in its integer form. A stored value that is already equal counts
          // as success without a write.
          var tmpValue = TextConverters.HeightAidingModeToInt(_aidMode.Value);
          // only save on changes
          if (ValueComparison.ValueHasChanged(tmpValue, storageContainer, "HeightAiding"))
            ok = storageContainer.SetInteger("HeightAiding", tmpValue);
          else
            ok = true;
          _aidMode.ResetDirtyFlag();
        }
        else
        {
          ok = true;
        }

        // Aided height
        if (_aidedHeight.IsDirty)
        {
          if (ValueComparison.ValueHasChanged(_aidedHeight.Value, storageContainer, "AidedHeight"))
          {
            ok &= storageContainer.SetDouble("AidedHeight", _aidedHeight.Value);
            _aidedHeight.ResetDirtyFlag();
          }
        }

        // Gps elevation mask angle
        if (_elevationMaskAngle.IsDirty)
        {
          if (ValueComparison.ValueHasChanged(_elevationMaskAngle.Value, storageContainer, "GpsElevationMask"))
          {
            ok &= storageContainer.SetDouble("GpsElevationMask", _elevationMaskAngle.Value);
            _elevationMaskAngle.ResetDirtyFlag();
          }
        }

        // Integrity limit
        if (_integrityAccLim.IsDirty)
        {
          if (ValueComparison.ValueHasChanged(_integrityAccLim.Value, storageContainer, "IntegrityAccLimit"))
          {
            ok &= storageContainer.SetDouble("IntegrityAccLimit", _integrityAccLim.Value);
            _integrityAccLim.ResetDirtyFlag();
          }
        }

        // Iono activity level
        if (_ionoActivityLevel.IsDirty)
        {
          // The level is saved in the same 0/1/2 integer form that LoadData reads, e.g. Medium is
          // written as 1.
          var tmpValue = ConvertIonoActivityLevel(_ionoActivityLevel.Value);
          if (ValueComparison.ValueHasChanged(tmpValue, storageContainer, "IonoActivityMode"))
            ok &= storageContainer.SetInteger("IonoActivityMode", tmpValue);
          _ionoActivityLevel.ResetDirtyFlag();
        }

      }
      return ok;
    }

    /// <summary>
    /// Maps 2 to High and 1 to Medium. 0 and any other value, including negatives, fall back to
    /// Normal.
    /// </summary>
    private static IonoActivityLevel ConvertIonoActivityLevel(int candidate)
    {
      var retVal = IonoActivityLevel.Normal;
      switch (candidate)
      {
        case 2:
          retVal = IonoActivityLevel.High;
          break;
        case 1:
          retVal = IonoActivityLevel.Medium;
          break;
        case 0:
        default:
          retVal = IonoActivityLevel.Normal;
          break;
      }
      return retVal;
    }

    /// <summary>
    /// Inverse of the integer overload: High gives 2, Medium 1, and Normal or any other value 0. A
    /// load followed by a save therefore keeps codes 0 to 2 unchanged.
    /// </summary>
    private static int ConvertIonoActivityLevel(IonoActivityLevel candidate)
    {
      var retVal = 0;
      switch (candidate)
      {
        case IonoActivityLevel.High:
          retVal = 2;
          break;
        case IonoActivityLevel.Medium:
          retVal = 1;
          break;
        case IonoActivityLevel.Normal:
        default:
          retVal = 0;
          break;
      }
      return retVal;
    }

    #endregion
  }
}
