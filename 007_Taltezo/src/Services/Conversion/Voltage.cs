using System;
using Taltezo.Services.i18n;

namespace Taltezo.Services.Conversion
{
    /// <summary>
    /// A helper class for parse and format values that have the dimension of voltage.
    /// </summary>
    public static class Voltage
    {
        /// <summary>
        /// Parses a voltage candidate string into double
        /// </summary>
        /// <param name="candidate">Candidate input string</param>
        /// <param name="valueInMilliVolt">true if the value is to be treated as millivolts</param>
        /// <returns>The numeric voltage candidate value or double.NaN if not parseable</returns>
        public static double ParseVoltage(string candidate, bool valueInMilliVolt)
        {
            // Empty or null input yields NaN rather than zero.
            double retVal = Double.NaN;

            if (!String.IsNullOrEmpty(candidate))
            {
                retVal = ENFormat.StringToDouble(candidate);
                if (valueInMilliVolt)
                {
                    // A millivolt input is stored in volts, so 2500 becomes 2.5.
                    retVal /= 1000.0;
                }
            }

            return retVal;
        }

        
        ///<summary>
        ///Formats a voltage according to inputs, using a format string of the form 0.0
        ///</summary>
        ///<param name="voltage">The voltage in V as double.</param>
        ///<param name="decimals">Number of decimals to be shown.</param>
        ///<param name="useMilliVolt">Set to true to display value in mV.</param>
        ///<returns>A formatted string of format 100.00 e.g. or "N/A" if double.NaN</returns>
        public static String FormatVoltage(double voltage, int decimals, bool useMilliVolt)
        {
            string format_string = "0";
            // Zero or negative decimals give the integer format 0; three give 0.000.
            if (decimals > 0)
            {
                format_string += ".";
                format_string += new string('0', decimals);
            }
            return FormatVoltage(voltage, format_string, useMilliVolt);
        }

        /// <summary>
        /// Formats a voltage according to inputs, using a format string of the form 0.0
        ///</summary>
        ///<param name="voltage">The voltage in V as double.</param>
        ///<param name="format_string">Formatting string of the form 0.00 etc.</param>
        ///<param name="useMilliVolt">Set to true to display value in mV.</param>
        ///<returns>A formatted string of format 100.00 e.g. or "N/A" if double.NaN</returns>
        public static String FormatVoltage(double voltage, string format_string, bool useMilliVolt)
        {
            if (Double.IsNaN(voltage))
            {
                // NaN is formatted through Strings.FormatNaN with the same format string instead
                // of being printed as a number.
                return Strings.FormatNaN(format_string);
            }
            if (useMilliVolt)
            {
                // The value stays in volts and is scaled only for display, so 0.25 V shows as 250
                // with format 0.
                return ENFormat.DoubleToString(voltage * 1000.0, format_string);
            }
            return ENFormat.DoubleToString(voltage, format_string);

        }

        /// <summary>
        /// Gets the voltage unit for the given voltage value (taking millivolts into consideration)
        /// </summary>
        /// <param name="voltage">Input voltage value in V</param>
        /// <param name="useMilliVolt">Set to taken if value is to be displayed in mV</param>
        /// <returns>The voltage unit (string)</returns>
        public static String Unit(double voltage, bool useMilliVolt)
        {
            // The unit depends only on the flag; the voltage value does not affect it.
            if (useMilliVolt)
            {
                return "mV";
            }
            return "V";
        }
    }
}
