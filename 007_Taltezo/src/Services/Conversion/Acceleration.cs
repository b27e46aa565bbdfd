/*
 * Converts acceleration values between metres per second squared, which the code uses internally,
 * and the unit chosen in the framework culture. Parsing converts the input into metres per second
 * squared, formatting converts out of it, and each method throws ArgumentException for an
 * unrecognised unit.
 */
using Taltezo.Services.Nmea;
using System.Windows.Forms;
using Taltezo.Services.i18n;

namespace Taltezo.Services.Conversion {
	public static class Acceleration {
		public static double ParseAcceleration(string candiate) {
			// The number is parsed with the fixed ENFormat number format, so the decimal separator
			// does not depend on the user's culture.
			double v_val = double.Parse(candiate, ENFormat.NumberFormat);
			switch (ENFormat.FrameworkCulture.Units.Acceleration) {
				case AccelerationUnit.MetresPerSquareSecond:
					return v_val;

				case AccelerationUnit.FeetPerSquareSecond:
					// A conversion of length suffices, because the per-second-squared part is the
					// same in both units.
					return Units.Ft2m(v_val);

				default:
					throw new System.ArgumentException("Unknown unit system");
			}
		}

		public static string FormatAcceleration(double meters_sec_sec) {
			// NaN shows as a placeholder made of dashes around the culture's decimal separator,
			// for example "--.-" when the separator is a dot.
			if(double.IsNaN(meters_sec_sec)) return string.Format("--{0}-",ENFormat.FrameworkCulture.NumberFormat.NumberDecimalSeparator);
			switch(ENFormat.FrameworkCulture.Units.Acceleration) {
				case AccelerationUnit.FeetPerSquareSecond: return ENFormat.DoubleToString(Units.M2ft(meters_sec_sec), "#0.0");

				case AccelerationUnit.MetresPerSquareSecond: return ENFormat.DoubleToString(meters_sec_sec, "#0.0");

				default: throw new System.ArgumentException("Unknown unit system");
			}
		}

		public static string Unit(double mpss) {
			switch(ENFormat.FrameworkCulture.Units.Acceleration) {
				case AccelerationUnit.FeetPerSquareSecond: return "ft/s2";

				case AccelerationUnit.MetresPerSquareSecond: return "m/s2";

				default: throw new System.ArgumentException("Unknown unit system");
			}
		}
	}
}
