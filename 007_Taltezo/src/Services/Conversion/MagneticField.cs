/*
 * Magnetic field values are converted between text in the chosen unit (tesla or gauss, taken from
 * ENFormat.FrameworkCulture) and tesla, the internal unit. Any other unit setting throws
 * ArgumentException.
 */
using System;
using Taltezo.Services.i18n;
namespace Taltezo.Services.Conversion {
    public static class MagneticField {
        public static double ParseMagneticField(string candiate) {
            // Text is parsed with ENFormat.NumberFormat rather than the current culture, and
            // double.Parse throws on bad text.
            double dval = double.Parse(candiate, ENFormat.NumberFormat);
            switch(ENFormat.FrameworkCulture.Units.MagneticField) {
            case MagneticFieldUnit.Tesla:
                return dval;
            case MagneticFieldUnit.Gauss:
                return Units.GaussToTeslas(dval);
            default:
                throw new ArgumentException("Unknown unit system");
            }
        }

        public static string FormatMagneticField(double tesla) {
            // NaN is shown as "---"; other values get one decimal place.
            if (double.IsNaN(tesla))
                return "---";
            switch(ENFormat.FrameworkCulture.Units.MagneticField) {
            case MagneticFieldUnit.Tesla:
                return tesla.DoubleToString("0.0");
            case MagneticFieldUnit.Gauss:
                return Units.TeslasToGauss(tesla).DoubleToString("0.0");
            default:
                throw new ArgumentException("Unknown unit system");
            }
        }

        public static string Unit(double tesla) {
            switch(ENFormat.FrameworkCulture.Units.MagneticField) {
            case MagneticFieldUnit.Tesla:
                // The plural follows the raw value, so 1.0 gives "tesla" and 1.5 gives "teslas".
                return tesla <= 1.0 ? "tesla" : "teslas";
            case MagneticFieldUnit.Gauss:
                return "gauss";
            default:
                throw new ArgumentException("Unknown unit system");
            }
        }
    }
}
