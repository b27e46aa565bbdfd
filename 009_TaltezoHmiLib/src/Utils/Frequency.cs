using System;
using Taltezo.Services.i18n;

namespace Taltezo.Services.Conversion
{
    /// <summary>
    /// Formats radio frequencies given in Hz, in the largest of Hz, kHz and MHz that keeps the
    /// number at 1 or more.
    /// </summary>
    public static class Frequency
    {
        public static String FormatFrequency(uint hz)
        {
            if (hz >= 1000000)
                return ENFormat.DoubleToString(hz / 1000000.0, "0.000");
            if (hz >= 1000)
                return ENFormat.DoubleToString(hz / 1000.0, "0.000");
            return ENFormat.DoubleToString(hz, "0");
        }

        public static String Unit(uint hz)
        {
            return hz >= 1000000 ? "MHz" : hz >= 1000 ? "kHz" : "Hz";
        }

        public static String FormatFrequency(double hz)
        {
            return FormatFrequency(Convert.ToUInt32(hz));
        }

        public static String Unit(double hz)
        {
            return Unit(Convert.ToUInt32(hz));
        }

        /// <summary>
        /// Reads a frequency as FormatFrequency writes it for radio links, in MHz (a "Hz", "kHz" or
        /// "MHz" suffix names another unit); the result is in Hz, NaN when the text holds no number.
        /// </summary>
        public static double ParseFrequency(string text)
        {
            if (String.IsNullOrEmpty(text))
                return Double.NaN;
            string number = text.Trim();
            double factor = 1000000.0;
            if (number.EndsWith("MHz", StringComparison.OrdinalIgnoreCase))
                number = number.Substring(0, number.Length - 3);
            else if (number.EndsWith("kHz", StringComparison.OrdinalIgnoreCase))
            {
                number = number.Substring(0, number.Length - 3);
                factor = 1000.0;
            }
            else if (number.EndsWith("Hz", StringComparison.OrdinalIgnoreCase))
            {
                number = number.Substring(0, number.Length - 2);
                factor = 1.0;
            }
            double value;
            if (!Double.TryParse(number.Trim(), System.Globalization.NumberStyles.Float, ENFormat.FrameworkCulture, out value))
                return Double.NaN;
            return value * factor;
        }
    }
}
