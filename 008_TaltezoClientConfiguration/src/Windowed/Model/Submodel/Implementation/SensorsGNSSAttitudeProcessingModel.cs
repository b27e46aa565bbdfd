/*
 * Holds the maximum and the average pitch and roll angle limits as plain fields. InitModel reads
 * them from a container under two keys, and Save writes them back under the same keys.
 */
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
  public class SensorsGNSSAttitudeProcessingModel : ISensorsGNSSAttitudeProcessingModel
  {
    #region ISensorsGNSSAttitudeProcessingModel Members
    double _maxAngle;
    double _averageAngle;

    public double MaxAngel
    {
      get
      {
        return _maxAngle;
      }
      set
      {
        _maxAngle = value;
      }
    }

    public double AverageAngel
    {
      get
      {
        return _averageAngle;
      }
      set
      {
        _averageAngle = value;
      }
    }

    public bool Save(IStorageContainer container)
    {
      bool retVal = false;
      // Because of |=, the result is true when at least one of the two writes succeeded, even if
      // the other failed.
      retVal = container.SetDouble("MaxPitchRollAngles", MaxAngel);
      retVal |= container.SetDouble("MaxAveragePitchRollAngles", AverageAngel);

      return retVal;
    }

    /// <summary>
    /// Both values are overwritten from the container. The model counts as initialised only when
    /// neither value read is NaN.
    /// </summary>
    public bool InitModel(IStorageContainer container, IReferencePointTranslator translator)
    {//translator not of use
      _maxAngle = container.GetDouble("MaxPitchRollAngles");
      _averageAngle = container.GetDouble("MaxAveragePitchRollAngles");

      return !double.IsNaN(_maxAngle) && !double.IsNaN(_averageAngle);
    }

    #endregion
  }
}
