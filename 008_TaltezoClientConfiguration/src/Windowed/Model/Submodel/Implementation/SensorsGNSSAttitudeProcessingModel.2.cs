/*
 * Holds two angle limits for attitude processing and moves them to and from an IStorageContainer
 * as doubles. InitModel reads both keys and Save writes both, so the key names must match in the
 * two methods for values to round-trip.
 */
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
    public class SensorsGNSSAttitudeProcessingModel : ISensorsGNSSAttitudeProcessingModel
    {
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

        #region ISensorsGNSSAttitudeProcessingModel Members

        /// <summary>
        /// The result is ORed, so this reports true when at least one of the two SetDouble calls
        /// reports true.
        /// </summary>
        public bool Save(IStorageContainer container)
        {
            bool result = false;
            result = container.SetDouble("MaxPitchRollAngles", MaxAngel);
            result |= container.SetDouble("MaxAveragePitchRollAngles", AverageAngel);
            return result;
        }

        /// <summary>
        /// The translator parameter is not used; success depends only on neither value read back
        /// being NaN.
        /// </summary>
        public bool InitModel(IStorageContainer container, IReferencePointTranslator translator)
        {
            _maxAngle = container.GetDouble("MaxPitchRollAngles");
            _averageAngle = container.GetDouble("MaxAveragePitchRollAngles");

            return !double.IsNaN(_maxAngle) && !double.IsNaN(_averageAngle);
        }

        #endregion
    }
}
