/*
 * Holds the attitude-processing limits and the GLONASS option, reading and writing them in a
 * storage container whose identifier is AttitudeProcessing, compared without regard to case.
 * LoadData fills the three fields from the keys MaxRollPitch, MaxAverageRollPitch and UseGlonass.
 * SaveData writes back only the values that differ from what the container already holds. Both
 * return false for a null container or for one with another identifier.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
	using System.Collections.Generic;
	using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
	using Taltezo.HmiLib.VesselShape.Common.Utility;
	using Taltezo.HmiLib.VesselShape.Model;
	using Taltezo.Services.Utils;

	public class GnssAttitudeProcessingModel : IGnssAttitudeProcessingModel {

		private double _maxPitchRollAngles;

		private double _averagePitchRollAngles;

		private RtkGlonassOption _glonassOption;

		public double MaxPitchRollAngles {
			get { return _maxPitchRollAngles; }
			set {
				if (_maxPitchRollAngles != value) {
					_maxPitchRollAngles = value;
				}
			}
		}

		public double AveragePitchRollAngles {
			get { return _averagePitchRollAngles; }
			set {
				if (_averagePitchRollAngles != value) {
					_averagePitchRollAngles = value;
				}
			}
		}

		public RtkGlonassOption GlonassOption {
			get { return _glonassOption; }
			set {
				if (_glonassOption != value) {
					_glonassOption = value;
				}
			}
		}

		/// <summary>
		/// Attitude processing is offered only where the product utility reports support for dual
		/// receivers.
		/// </summary>
		public bool SupportsAttitudeProcessing(TaltezoProduct product) {
			return TaltezoProductUtils.SupportsDualReceivers(product);
		}

		/// <summary>
		/// Returns true only when all three reads succeed. A missing key still yields its default
		/// of 15, 7 or 0, so once the identifier matches the fields are always replaced.
		/// </summary>
		public bool LoadData(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals) {
			bool isLoaded = false;

			if (storageContainer != null) {
				if (string.Equals(storageContainer.Identifier, "AttitudeProcessing", System.StringComparison.InvariantCultureIgnoreCase)) {
					bool success = false;

					_maxPitchRollAngles = storageContainer.GetDouble("MaxRollPitch", 15, out success);
					isLoaded = success;

					_averagePitchRollAngles = storageContainer.GetDouble("MaxAverageRollPitch", 7, out success);
					isLoaded &= success;

					// The stored integer is cast to RtkGlonassOption as it is.
					_glonassOption = (RtkGlonassOption)storageContainer.GetInteger("UseGlonass", 0, out success);
					isLoaded &= success;
				}
			}
			return isLoaded;
		}
		public bool SaveData(IStorageContainer storageContainer) {
			bool isSaved = false;

			if (storageContainer != null) {
				if (string.Equals(storageContainer.Identifier, "AttitudeProcessing", System.StringComparison.InvariantCultureIgnoreCase)) {
					// An unchanged value counts as saved, so isSaved starts true and any later
					// failed write clears it. For example, if only UseGlonass changed and its
					// write fails, the result is false.
					if (ValueComparison.ValueHasChanged(_maxPitchRollAngles, storageContainer, "MaxRollPitch")) {
						isSaved = storageContainer.SetDouble("MaxRollPitch", _maxPitchRollAngles);
					} else {
						isSaved = true;
					}

					if (ValueComparison.ValueHasChanged(_averagePitchRollAngles, storageContainer, "MaxAverageRollPitch")) {
						isSaved &= storageContainer.SetDouble("MaxAverageRollPitch", _averagePitchRollAngles);
					}

					if (ValueComparison.ValueHasChanged((int)_glonassOption, storageContainer, "UseGlonass")) {
						isSaved &= storageContainer.SetInteger("UseGlonass", (int)_glonassOption);
					}
				}
			}
			return isSaved;
		}
	}
}
