/*
 * Formats and parses numbers through the framework culture's NumberFormat, and reads objects and
 * zero-terminated byte arrays as numbers or ASCII text. The formatting overloads build on each
 * other, first adding a format string and then a NaN replacement. Every numeric reader goes
 * through StringToDouble, so all of them share its parsing rules.
 */
using System;
using System.Globalization;
using System.Text;

namespace Taltezo.Services.i18n
{
    /// <summary>
    /// The framework's one culture for numbers and units: invariant digits with a space as group
    /// separator, and the unit selection every formatter reads. Unparsable text reads as NaN.
    /// </summary>
    public static class ENFormat
    {
        private static readonly CaldeviaCultureInfo _culture = new CaldeviaCultureInfo();

        public static CaldeviaCultureInfo FrameworkCulture { get { return _culture; } }

        public static NumberFormatInfo NumberFormat { get { return _culture.NumberFormat; } }

        public static string DoubleToString(double value)
        {
            return value.ToString(NumberFormat);
        }

        public static string DoubleToString(this double value, string format)
        {
            return value.ToString(format, NumberFormat);
        }

        /// <summary>NaN is written as nanText.</summary>
        public static string DoubleToString(double value, string format, string nanText)
        {
            return double.IsNaN(value) ? nanText : DoubleToString(value, format);
        }

        public static string FloatToString(float value)
        {
            return value.ToString(NumberFormat);
        }

        public static string FloatToString(float value, string format)
        {
            return value.ToString(format, NumberFormat);
        }

        public static string FloatToString(float value, string format, string nanText)
        {
            return float.IsNaN(value) ? nanText : FloatToString(value, format);
        }

        public static double StringToDouble(string text)
        {
            double value;
            // Spaces are removed first so "1 234.5" reads as 1234.5; parsing is invariant, so a
            // comma counts as a group separator and "1,5" reads as 15.
            if (text == null || !double.TryParse(text.Replace(" ", ""), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value))
                return double.NaN;
            return value;
        }

        /// <summary>The value is rounded to the given number of decimals.</summary>
        public static double StringToDouble(string text, int decimals)
        {
            double value = StringToDouble(text);
            // Math.Round rounds midpoints to even by default, so 2.5 with 0 decimals gives 2.
            return double.IsNaN(value) ? value : Math.Round(value, decimals);
        }

        public static float StringToFloat(string text)
        {
            // Values beyond float range become infinity; NaN stays NaN.
            return (float)StringToDouble(text);
        }

        public static double ObjectToDouble(object value)
        {
            if (value == null) return double.NaN;
            if (value is string) return StringToDouble((string)value);
            // Convert throws for types with no numeric conversion, such as DateTime, and for
            // overflow; both cases return NaN.
            try { return Convert.ToDouble(value, CultureInfo.InvariantCulture); }
            catch (Exception) { return double.NaN; }
        }

        /// <summary>Text up to the first zero byte.</summary>
        public static string ByteArrayToString(byte[] data)
        {
            return data == null ? string.Empty : ByteArrayToString(data, data.Length);
        }

        public static string ByteArrayToString(byte[] data, int length)
        {
            if (data == null) return string.Empty;
            // A length larger than the array is clipped, so length 20 on 8 bytes reads at most 8.
            length = Math.Min(length, data.Length);
            int end = Array.IndexOf(data, (byte)0, 0, length);
            // Bytes above 127 decode as '?' in ASCII.
            return Encoding.ASCII.GetString(data, 0, end < 0 ? length : end);
        }
    }
}
