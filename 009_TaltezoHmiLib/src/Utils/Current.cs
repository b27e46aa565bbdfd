using System;
using Taltezo.Services.i18n;

namespace Taltezo.Services.Conversion
{
    /// <summary>
    /// Parses and formats values that have the dimension of electric current (analog ports).
    /// </summary>
    public static class Current
    {
        ///<summary>
        ///Formats a current given in A to the given number of decimals, in mA when useMilliAmpere
        ///is set; NaN as Strings.FormatNaN gives it.
        ///</summary>
        public static String FormatCurrent(double current, int decimals, bool useMilliAmpere)
        {
            string format = decimals > 0 ? "0." + new string('0', decimals) : "0";
            if (Double.IsNaN(current))
            {
                return Strings.FormatNaN(format);
            }
            return ENFormat.DoubleToString(useMilliAmpere ? current * 1000.0 : current, format);
        }

        /// <returns>The current in A, or double.NaN for empty text</returns>
        public static double ParseCurrent(string candidate, bool valueInMilliAmpere)
        {
            if (String.IsNullOrEmpty(candidate))
            {
                return Double.NaN;
            }
            double value = ENFormat.StringToDouble(candidate);
            return valueInMilliAmpere ? value / 1000.0 : value;
        }

        public static String Unit(double current, bool useMilliAmpere)
        {
            return useMilliAmpere ? "mA" : "A";
        }
    }
}
