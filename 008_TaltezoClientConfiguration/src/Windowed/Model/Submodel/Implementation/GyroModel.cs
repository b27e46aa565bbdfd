/*
 * Converts the magnetic variation between the model's number-plus-direction form and the single
 * MagneticVariation string in storage, such as "1.50 W".
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
	using System;
	using System.Text.RegularExpressions;

	using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
	using Taltezo.HmiLib.VesselShape.Model;
	using Taltezo.Services.i18n;
	using Taltezo.Services.Utils;

	public class GyroModel : IGyroModel {

		private const string MAGNETIC_PATTERN = @"(?<value>\d+\.?\d*)\s+(?<direction>W|E)";

		#region IGyroModel Members

		public double VariationValue { get; set; }

		public MagneticVariationDirection VariationDirection { get; set; }

		public bool UseMagneticNorth { get; set; }

		/// <summary>
		/// The pattern is not anchored, so the first match anywhere in the text is used, and it has
		/// no sign, so "-3 W" reads as 3 West. When nothing matches, the properties keep their
		/// previous values and the result is false even though the key was read.
		/// </summary>
		public bool Load(IStorageContainer storageContainer, TaltezoProduct product) {
			bool isLoaded = false;
			if (storageContainer != null) {
				string variation = storageContainer.GetString("MagneticVariation", "1 W", out isLoaded);

				Match m = Regex.Match(variation, MAGNETIC_PATTERN);
				if (m.Success) {
					VariationValue = ENFormat.StringToDouble(m.Groups["value"].Value);
					if (String.Equals(m.Groups["direction"].Value, "W", StringComparison.OrdinalIgnoreCase)) {
						VariationDirection = MagneticVariationDirection.West;
					} else {
						VariationDirection = MagneticVariationDirection.East;
					}
				} else {
					isLoaded = false;
				}
			}
			return isLoaded;
		}

		public bool Save(IStorageContainer storageContainer, TaltezoProduct product) {
			bool isSaved = false;
			if (storageContainer != null) {
				// The sign is dropped because the direction letter carries it. For example, -1.5
				// with West is written as "1.50 W".
				Double tmp = Math.Abs(VariationValue);
				string variation = ENFormat.DoubleToString(tmp, "0.00") + ((VariationDirection == MagneticVariationDirection.West) ? " W" : " E");
				isSaved = storageContainer.SetString("MagneticVariation", variation);
			}
			return isSaved;
		}

		#endregion
	}
}
