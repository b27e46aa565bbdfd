/*
 * Holds the Iala search mode, frequency and MSK bit rate, loaded from and saved to the Mode,
 * Frequency and Bitrate keys. The stored semi-auto mode has no entry of its own in the editable
 * sets. Load shows it as Manual with bit rate Auto, and Save turns that pair back into semi-auto
 * with the bit rate first read from storage. Frequency and bit rate are written only after being
 * changed through their properties, while Mode is written whenever it differs from the stored
 * value.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
	using System.Collections.Generic;

	using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
	using Taltezo.HmiLib.VesselShape.Common.Utility;
	using Taltezo.HmiLib.VesselShape.Model;
	using Taltezo.Services.Utils;

	public class IalaModel : IIalaModel {

		#region IIalaModel Members

		public IalaSearchMode SearchMode { get; set; }

		/// <summary>
		/// Setting a different value marks the frequency for saving. Load assigns the field
		/// directly, so a loaded value is not marked.
		/// </summary>
		public double Frequency {
			set {
				if (_frequency != value) {
					_frequency = value;
					_frequencyChanged = true;
				}
			}
			get { return _frequency; }
		}

		public MskBitRate BitRate {
			set {
				if (_bitRate != value) {
					_bitRate = value;
					_bitRateChanged = true;
				}
			}
			get { return _bitRate; }
		}

		public bool Load(IStorageContainer container) {
			bool isLoaded = false;
			if (container != null) {
				bool success = false;
				SearchMode = ParseSearchMode(container.GetInteger("Mode", 0, out success));

				bool success2 = false;
				_frequency = container.GetDouble("Frequency", 283.5, out success2);

				bool success3 = false;
				int bitRate = container.GetInteger("Bitrate", 50, out success3);
				// Only the first rate read by any instance is kept, because OriginalRateSetting is
				// static and is set only once.
				OriginalRateSetting = bitRate;
				_bitRate = ParseBitRate(bitRate);
				isLoaded = success && success2 && success3;

				// Example: on a first load, stored Mode 2 with Bitrate 100 becomes Manual with
				// Auto, and 100 stays in OriginalRateSetting for Save.
				if (SearchMode == IalaSearchMode.SemiAuto) {
					SearchMode = IalaSearchMode.Manual;
					_bitRate = MskBitRate.Auto;
				}
			}
			return isLoaded;
		}

		/// <summary>
		/// Returns false for a null container, and true when nothing needed writing.
		/// </summary>
		public bool Save(IStorageContainer container) {
			bool saved = true;
			if (container != null) {
				int bitRate = BitRateToInt(BitRate);
				// This also changes the model's own SearchMode to SemiAuto, and it stays that way
				// after Save returns.
				if (SearchMode == IalaSearchMode.Manual && BitRate == MskBitRate.Auto) {
					SearchMode = IalaSearchMode.SemiAuto;
					bitRate = OriginalRateSetting;
				}
				int searchMode = SearchModeToInt(SearchMode);
				if (ValueComparison.ValueHasChanged(searchMode, container, "Mode")) {
					saved = container.SetInteger("Mode", searchMode);
				}

				if (_frequencyChanged) {
					saved &= container.SetDouble("Frequency", Frequency);
				}

				if (_bitRateChanged) {
					saved &= container.SetInteger("Bitrate", bitRate);
				}
			} else {
				saved = false;
			}
			return saved;
		}

		#endregion

		private double _frequency;

		private bool _frequencyChanged;

		private MskBitRate _bitRate;

		private bool _bitRateChanged;

		/// <summary>
		/// Shared by all instances; -1 means that no rate has been recorded yet.
		/// </summary>
		private static int _originalRateSetting = -1;

		public bool SupportsIala(TaltezoProduct product) {
			return TaltezoProductUtils.SupportsIALA(product);
		}

		/// <summary>
		/// SemiAuto is left out because it is offered as Manual with bit rate Auto.
		/// </summary>
		public static IDictionary<IalaSearchMode, string> CreateSearchModeDataSet() {
			return new Dictionary<IalaSearchMode, string>(3) {	{ IalaSearchMode.Off, SearchModeToString(IalaSearchMode.Off) },
																{ IalaSearchMode.Auto, SearchModeToString(IalaSearchMode.Auto) },
																{ IalaSearchMode.Manual, SearchModeToString(IalaSearchMode.Manual) }
																};
		}

		public static IDictionary<MskBitRate, string> CreateBitRateDataSet() {
			return new Dictionary<MskBitRate, string>(2) {  { MskBitRate.Auto, BitRateToString(MskBitRate.Auto) },
															{ MskBitRate.Bps50, BitRateToString(MskBitRate.Bps50) },
															{ MskBitRate.Bps100, BitRateToString(MskBitRate.Bps100) },
															{ MskBitRate.Bps200, BitRateToString(MskBitRate.Bps200) },
															};
		}

		private static int OriginalRateSetting {
			get {
				return _originalRateSetting;
			}
			set {
				if (_originalRateSetting == -1) {
					_originalRateSetting = value;
				}
			}
		}

		private static string SearchModeToString(IalaSearchMode searchMode) {
			switch (searchMode) {
				case IalaSearchMode.Auto:
					return "Auto";
				case IalaSearchMode.SemiAuto:
					return "Semi auto";
				case IalaSearchMode.Manual:
					return "Manual";
				case IalaSearchMode.Off:
				default:
					return "Off";
			}
		}

		private static string BitRateToString(MskBitRate bitRate) {
			switch (bitRate) {
				case MskBitRate.Auto:
					return "Auto";
				case MskBitRate.Bps200:
					return "200";
				case MskBitRate.Bps100:
					return "100";
				case MskBitRate.Bps50:
				default:
					return "50";
			}
		}

		private static IalaSearchMode ParseSearchMode(int candidate) {
			switch (candidate) {
				case 3:
					return IalaSearchMode.Manual;
				case 2:
					return IalaSearchMode.SemiAuto;
				case 1:
					return IalaSearchMode.Auto;
				case 0:
				default:
					return IalaSearchMode.Off;
			}
		}

		private static int SearchModeToInt(IalaSearchMode searchMode) {
			switch (searchMode) {
				case IalaSearchMode.Manual:
					return 3;
				case IalaSearchMode.SemiAuto:
					return 2;
				case IalaSearchMode.Auto:
					return 1;
				case IalaSearchMode.Off:
				default:
					return 0;
			}
		}

		/// <summary>
		/// Only 50, 100 and 200 are recognised; any other value, such as 75, becomes Bps50.
		/// </summary>
		private static MskBitRate ParseBitRate(int candidate) {
			switch (candidate) {
				case 100:
					return MskBitRate.Bps100;
				case 50:
					return MskBitRate.Bps50;
				default:
					if (candidate == 200) {
						return MskBitRate.Bps200;
					}
					break;
			}
			return MskBitRate.Bps50;
		}

		/// <summary>
		/// Auto has no number of its own and maps to 50 here. Save replaces it with the original
		/// rate only when the search mode is Manual.
		/// </summary>
		private static int BitRateToInt(MskBitRate bitRate) {
			switch (bitRate) {
				case MskBitRate.Bps200:
					return 200;
				case MskBitRate.Bps100:
					return 100;
				case MskBitRate.Bps50:
				default:
					return 50;
			}
		}
	}
}
