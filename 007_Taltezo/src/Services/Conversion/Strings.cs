using System;

namespace Taltezo.Services.Conversion {
    /// <summary>
    /// Helper class to convert string to base Taltezo Network types.
    /// </summary>
    public class Strings {
        private Strings() { }

        public static int StringToInt(string val, int def) {
            int r = def;

            try {
                // Only FormatException falls back to def; null input and overflow still throw.
                r = Int32.Parse(val, Taltezo.Services.i18n.ENFormat.NumberFormat);
            } catch (System.FormatException) {
                r = def;
            }

            return r;
        }

        /// <summary>
        /// Converts a position string in Taltezo decimal format (DD MM.mmmm) to Decimal Degrees (DD.dddddd)
        /// </summary>
        /// <param name="param">Taltezo positon</param>
        /// <returns>a decimal degree position</returns>
        /// <exception cref="FormatException" />

        public static double PositionToDegrees(string param) {
            // An empty separator array splits on whitespace, so "52 30.5" gives 52 and 30.5.
            string[] aTaltezo = param.Split(new char[] { });

            if (aTaltezo == null) {
                throw new System.FormatException("Invalid position format!");
            }
            try {
                double d = double.Parse(aTaltezo[0], Taltezo.Services.i18n.ENFormat.NumberFormat);
                double m = double.Parse(aTaltezo[1], Taltezo.Services.i18n.ENFormat.NumberFormat);
                double s = 0;
                if (aTaltezo.Length > 2) {
                    s = double.Parse(aTaltezo[2], Taltezo.Services.i18n.ENFormat.NumberFormat);
                }

                // Works on magnitudes only; with a minus degree part the minutes are still added,
                // so "-52 30" yields -21.5.
                return d + m / 60.0 + s / 3600.0;
            } catch (System.FormatException e) {
                throw new System.FormatException("Error converting position", e);
            }
        }

        /// <summary>
        /// Gets a relative DateTime from a time string (HH:mm:ss) relative to another DateTime
        /// </summary>
        /// <remarks>
        /// This method will interpet the time string relative to another date. If the supplied time string equals or is greater than the time part of the
        /// relative DateTime, it is assumed to be yesterdays time
        /// Time will be Utc or Local, dependent on the Kind property of the supplied DateTime object.
        /// </remarks>
        /// <param name="now">The relative DateTime</param>
        /// <param name="time">A time string in the format hh:mm:ss</param>
        /// <returns>A DateTime with it's time part set from a time string</returns>

        public static DateTime GetDateTimeFromTimeString(DateTime now, string time) {
            DateTime retVal = now;


            // Null time returns MinValue rather than throwing.
            if (time == null)
                return DateTime.MinValue;

            string[] timeparts = time.Split(":".ToCharArray());

            // Missing or unparsable parts keep the reference time's values.
            int h = retVal.Hour;
            int m = retVal.Minute;
            int s = retVal.Second;

            if (timeparts.Length > 0) {
                try {
                    h = Int32.Parse(timeparts[0], Taltezo.Services.i18n.ENFormat.NumberFormat);
                } catch (FormatException) {
                    h = retVal.Hour;
                }
            }

            if (timeparts.Length > 1) {
                try {
                    m = Int32.Parse(timeparts[1], Taltezo.Services.i18n.ENFormat.NumberFormat);
                } catch (FormatException) {
                    m = retVal.Minute;
                }
            }

            if (timeparts.Length > 2) {
                try {
                    s = Int32.Parse(timeparts[2], Taltezo.Services.i18n.ENFormat.NumberFormat);
                } catch (FormatException) {
                    s = retVal.Second;
                }
            }

            // A time equal to or later than the reference time of day is taken as yesterday, so e.g.
            // ref 10:30:00 with "11:20:05" moves back one day.
            if (h * 3600L + m * 60L + s >= retVal.Hour * 3600L + retVal.Minute * 60L + retVal.Second)
                retVal = retVal.AddDays(-1.0);

            // Each unit is zeroed then re-added, so milliseconds and date kind are kept.
            retVal = retVal.AddHours(-retVal.Hour);
            retVal = retVal.AddHours(h);
            retVal = retVal.AddMinutes(-retVal.Minute);
            retVal = retVal.AddMinutes(m);
            retVal = retVal.AddSeconds(-retVal.Second);
            retVal = retVal.AddSeconds(s);

            return retVal;
        }

        /// <summary>
        /// Gets a DateTime from a time string (HH:mm:ss), relative to now
        /// </summary>
        /// <remarks>
        /// Time will be Utc or Local, dependent on the supplied boolean parameter.
        /// </remarks>
        /// <param name="time">A time string in the format hh:mm:ss</param>
        /// <param name="utc">true if the resulting DateTime should be Utc</param>
        /// <returns>A DateTime from a time string (HH:mm:ss), relative to now</returns>

        public static DateTime GetDateTimeFromTimeString(string time, bool utc) {
            if (time == null)
                return DateTime.MinValue;

            string[] timeparts = time.Split(":".ToCharArray());

            DateTime retVal = utc ? DateTime.UtcNow : DateTime.Now;

            int h = retVal.Hour;
            int m = retVal.Minute;
            int s = retVal.Second;

            if (timeparts.Length > 0) {
                try {
                    h = Int32.Parse(timeparts[0], Taltezo.Services.i18n.ENFormat.NumberFormat);
                } catch (FormatException) {
                    h = retVal.Hour;
                }
            }

            if (timeparts.Length > 1) {
                try {
                    m = Int32.Parse(timeparts[1], Taltezo.Services.i18n.ENFormat.NumberFormat);
                } catch (FormatException) {
                    m = retVal.Minute;
                }
            }

            if (timeparts.Length > 2) {
                try {
                    s = Int32.Parse(timeparts[2], Taltezo.Services.i18n.ENFormat.NumberFormat);
                } catch (FormatException) {
                    s = retVal.Second;
                }
            }

            if (h * 3600L + m * 60L + s > retVal.Hour * 3600L + retVal.Minute * 60L + retVal.Second)
                retVal = retVal.AddDays(-1.0);

            retVal = retVal.AddHours(-retVal.Hour);
            retVal = retVal.AddHours(h);
            retVal = retVal.AddMinutes(-retVal.Minute);
            retVal = retVal.AddMinutes(m);
            retVal = retVal.AddSeconds(-retVal.Second);
            retVal = retVal.AddSeconds(s);

            return retVal;
        }

        /// <summary>
        /// Gets a DateTime from a time string (HH:mm:ss), relative to DateTime.Now (Local)
        /// </summary>
        /// <param name="time">A time string in the format hh:mm:ss</param>
        /// <returns>A DateTime from a time string (HH:mm:ss), relative to DateTime.Now</returns>

        public static DateTime GetDateTimeFromTimeString(string time) {
            return GetDateTimeFromTimeString(time, false);
        }

        /// <summary>
        /// Converts a decimal position to a human-readable string
        /// </summary>
        /// <remarks>
        /// This method is an ease-of-use wrapper. By default, this method will process the decimal position in accordance to the global Position::CurrentFormat setting.
        /// This position format defaults to the Taltezo standard (DD MM.mm) and separator is the use of special characters like \'&deg;\' and \'&#8242;\' (prime)
        /// </remarks>
        /// <param name="deg">Decimal Degrees that should be formatted</param>
        /// <returns>The position formatted to a human-readable string, separated by \'&deg;\' and \'&#8242;\' (prime) and padded with leading zeroes</returns>

        public static string DegreesToString(double deg) {
            return Strings.DegreesToString(deg, true, true);
        }

        /// <summary>
        /// Converts a decimal position to a human-readable string
        /// </summary>
        /// <remarks>
        /// This method is an ease-of-use wrapper. By default, this method will process the decimal position in accordance to the global Position::CurrentFormat setting.
        /// This position format defaults to the Taltezo standard (DD MM.mm). By setting the boolean to false, the position string will not include the \'&deg;\' (degree sign)
        /// or \'&#8242;\' (prime) characters.
        /// </remarks>
        /// <param name="deg">Decimal Degrees that should be formatted</param>
        /// <param name="separatorchars">Wether the returning string should be separated by \'&deg;\' and \'&#8242;\' (prime)</param>
        /// <returns>The position formatted to a human-readable string, optionally separated by \'&deg;\' and \'&#8242;\' (prime) and padded with leading zeroes</returns>

        public static string DegreesToString(double deg, bool separatorchars) {
            return Strings.DegreesToString(deg, separatorchars, true);
        }

        /// <summary>
        /// Converts a decimal position to a human-readable string
        /// </summary>
        /// <remarks>
        /// A full overload of the DegreesToString, this method enables the user to optionally pass all format parameters needed. By setting the respective parameters, the
        /// string produced will deviate from the standards set in Position. By default, this method will process the decimal position in accordance to the global Position::CurrentFormat setting.
        /// This position format defaults to the Taltezo standard (DD MM.mm). By setting the boolean to false, the position string will not include the \'&deg;\' (degree sign)
        /// or \'&#8242;\' (prime) characters. By setting the padzero boolean to false, the degrees and minutes in the resulting string will not be padded with leading zeroes.
        /// </remarks>
        /// <param name="deg">Decimal Degrees that should be formatted</param>
        /// <param name="separatorchars">Wether the returning string should be separated by \'&deg;\' and \'&#8242;\' (prime)</param>
        /// <param name="padzero">Wether the degree and minute components should be padded with leading zeroes</param>
        /// <returns>The position formatted to a human-readable string, optionally separated by \'&deg;\' and \'&#8242;\' (prime) and padded with leading zeroes</returns>

        public static string DegreesToString(double deg, bool separatorchars, bool padzero) {
            // Degrees are formatted from the absolute value; sign is left to the latitude and
            // longitude wrappers.
            if (Position.CurrentFormat == PositionFormat.DecimalMinutes) {
                int d = (int)Math.Floor(Math.Abs(deg));
                double m = Math.Abs(deg) - Math.Floor(Math.Abs(deg));
                m *= 60.0;

                // Seconds come from the minute fraction, e.g. 52.5125° gives 52° 30' 45.00".
                double s = m - Math.Floor(m);
                s *= 60.0;

                if (separatorchars) {
                    return Taltezo.Services.i18n.ENFormat.DoubleToString(d, padzero ? "000" : "#") + "°" + ((int)m).ToString(padzero ? "00" : "#", Taltezo.Services.i18n.ENFormat.NumberFormat) + "'" + Taltezo.Services.i18n.ENFormat.DoubleToString(s, padzero ? "00.00" : "#.00") + "\"";
                } else
                    return Taltezo.Services.i18n.ENFormat.DoubleToString(d, padzero ? "000" : "#") + " " + ((int)m).ToString(padzero ? "00" : "#", Taltezo.Services.i18n.ENFormat.NumberFormat) + " " + Taltezo.Services.i18n.ENFormat.DoubleToString(s, padzero ? "0.00" : "#.00");
            } else {
                int d = (int)Math.Floor(Math.Abs(deg));
                double m = Math.Abs(deg) - Math.Floor(Math.Abs(deg));
                m *= 60.0;

                if (separatorchars) {
                    return Taltezo.Services.i18n.ENFormat.DoubleToString(d, padzero ? "000" : "#") + "°" + Taltezo.Services.i18n.ENFormat.DoubleToString(m, padzero ? "00.0000" : "#.0000") + "'";
                } else
                    return Taltezo.Services.i18n.ENFormat.DoubleToString(d, padzero ? "000" : "#") + " " + Taltezo.Services.i18n.ENFormat.DoubleToString(m, padzero ? "0.0000" : "#.0000");
            }
        }

        /// <summary>
        /// Safely converts a double decimal longitude to a human-readable string
        /// </summary>
        /// <remarks>
        /// Utility method for producing a readable string givened a decimal longitude.
        /// This method formats an ouput suitable for longitudes in accordance with the format given in Position::CurrentFormat
        /// This output can be easily changed by using the more specific DegreesToString overload. 
        /// </remarks>
        /// <param name="lon">The longitude</param>
        /// <returns>A human-readable string</returns>

        public static string LongitudeToString(double lon) {
            // Zero counts as east; the sign prefix covers the absolute value used by
            // DegreesToString.
            return (lon >= 0 ? "E " : "W ") + Strings.DegreesToString(lon);
        }

        /// <summary>
        /// Safely converts a double decimal latitude to a human-readable string
        /// </summary>
        /// <remarks>
        /// Utility method for producing a readable string givened a decimal latitude.
        /// This method formats an ouput suitable for latitudes in accordance with the format given in Position::CurrentFormat
        /// This output can be easily changed by using the more specific DegreesToString overload. 
        /// </remarks>
        /// <param name="lat">The latitude</param>
        /// <returns>A human-readable string</returns>

        public static string LatitudeToString(double lat) {
            return (lat >= 0 ? "N " : "S ") + Strings.DegreesToString(lat);
        }

        public static string IntToDot4(int ip) {
            // Bytes come out in machine order, so on little-endian systems the lowest byte is
            // printed first.
            byte[] bytes = BitConverter.GetBytes(ip);
            return String.Format(Taltezo.Services.i18n.ENFormat.NumberFormat, "{0}.{1}.{2}.{3}",
                bytes[0], bytes[1], bytes[2], bytes[3]);
        }

        /// <summary>
        /// Interpret a series of bytes like the legacy Taltezo service did.
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string SxByteBufferToString(byte[] bytes) {
            string s = System.Text.Encoding.ASCII.GetString(bytes);
            // Text ends at the first NUL, as in a fixed-size zero-padded buffer.
            int x = s.IndexOf('\x00');
            if (x >= 0) {
                s = s.Substring(0, x);
            }
            return s;
        }

        /// <summary>
        /// Convert a string to a Taltezo-byte-buffer, in the same way the legacy Taltezo service did.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static byte[] StringToSxByteBuffer(string text) {
            byte[] retval = new byte[text.Length];
            // Output has one byte per char; non-ASCII characters become '?'.
            Array.Copy(System.Text.Encoding.ASCII.GetBytes(text), retval, text.Length);
            return retval;
        }

        /// <summary>
        /// Formats a resulting NaN (Not-a-Number) result with the required leading and decimal, in accordance to the global Position.CurrentFormat setting.
        /// </summary>
        /// <remarks>
        /// This method is a HACK. Because of time and resource constraints this method lets the user input the intended leading and decimal parameters, which
        /// are to provided in a way consistent to cultural formatting. By providing an example like (6,4), a double is expected. The method will
        /// format it's output based on the passed amount of leading and decimal characters.
        /// 
        /// The centre string is automatically taken from FrameworkCulture.NumberFormat.NumberDecimalSeparator
        /// </remarks>
        /// <param name="leading">Number of leading characters</param>
        /// <param name="decimals">Number of decimal characters</param>
        /// <returns>The formatted NaN string.</returns>

        public static string FormatNaN(int leading, int decimals) {
            if (leading < 0 || decimals < 0)
                throw new ArgumentOutOfRangeException("FormatNaN: leading and decimals have to be positive");

            // Separator comes from FrameworkCulture, so (3,2) gives "---.--" under a dot culture.
            if (decimals > 0)
                return new string('-', leading) + Taltezo.Services.i18n.ENFormat.FrameworkCulture.NumberFormat.NumberDecimalSeparator + new string('-', decimals);
            else
                return new string('-', leading);
        }

        /// <summary>
        /// Formats a resulting NaN (Not-a-Number) result with the required leading and decimal, in accordance to a NET-formatting string.
        /// </summary>
        /// <remarks>
        /// This method is a HACK. Because of time and resource constraints this method lets the user input the intended leading and decimal parameters in
        /// the same manner as the .NET format-string manager. Each place in the formatting string is transformed into a '-', including decimals, but excluding
        /// the '#' character.
        /// </remarks>
        /// <param name="format_string">Formatting string basically identical to the .NET format strings.</param>
        /// <returns>The formatted NaN string.</returns>

        public static string FormatNaN(string format_string) {
            if (string.IsNullOrEmpty(format_string))
                return "-";
            if (format_string.IndexOfAny(".,# ".ToCharArray()) >= 0) {
                // Optional '#' places and leading separators are dropped; each '0' becomes '-',
                // e.g. "#,##0.00" gives "-.--".
                string retVal = format_string.TrimStart("#".ToCharArray());
                retVal = retVal.TrimStart(" ,".ToCharArray());
                retVal = retVal.Replace('0', '-');
                retVal = retVal.Replace(",", Taltezo.Services.i18n.ENFormat.FrameworkCulture.NumberFormat.NumberGroupSeparator);
                retVal = retVal.Replace(" ", Taltezo.Services.i18n.ENFormat.FrameworkCulture.NumberFormat.NumberGroupSeparator);
                return retVal;
            } else
                return Strings.FormatNaN(format_string.Length, 0);
        }
    }
}
