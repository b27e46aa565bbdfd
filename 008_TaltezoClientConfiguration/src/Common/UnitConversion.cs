/*
 * Converts distances between meters and the framework culture's short-distance unit, for display
 * and for parsing. Every method checks whether that unit is feet; any other unit leaves values as
 * meters, unchanged. FormatDistance and ParseDistance wrap the ENFormat text conversions around
 * DistanceToCurrentUnit and DistanceFromCurrentUnit, so text that is shown and then read back
 * passes through the same feet check.
 */
using System;

using Taltezo.Services.i18n;
using Taltezo.Services.Conversion;

namespace Taltezo.ClientConfiguration.Common
{
    //  Taltezo.ClientConfiguration.Common.UnitConversion 
    static class UnitConversion
    {
        public static string UnitDistance
        {
            get
            {
                // Only the foot unit is labelled as feet, matching the conversion
                // methods below, which convert only when the unit is exactly foot.
                if (ENFormat.FrameworkCulture.Units.ShortDistance != DistanceUnit.Feet)
                    return Distance.Unit(DistanceUnit.Meters);
                else
                    return Distance.Unit(DistanceUnit.Feet);
            }
        }

        public static string FormatDistance(double meters, string format)
        {
            double value = DistanceToCurrentUnit(meters);
            return ENFormat.DoubleToString(value, format);
        }
        public static double ParseDistance(string candidate)
        {
            double value = ENFormat.StringToDouble(candidate);

            return DistanceFromCurrentUnit(value);
        }
        public static double ParseDistance(string candidate, int decimals)
        {
            double value = ENFormat.StringToDouble(candidate);

            // Rounding happens after converting back to meters, so decimals counts digits of the
            // meter value, not of the typed feet value.
            return Math.Round(DistanceFromCurrentUnit(value), decimals);
        }

        public static double DistanceToCurrentUnit(double meters)
        {
            if (Services.i18n.ENFormat.FrameworkCulture.Units.ShortDistance != DistanceUnit.Feet)
                return meters;

            return Distance.ToUnit(meters, DistanceUnit.Feet);
        }
        /// <summary>
        /// This is the inverse of DistanceToCurrentUnit, and ParseDistance depends on it to return
        /// meters.
        /// </summary>
        public static double DistanceFromCurrentUnit(double value)
        {
            if (Services.i18n.ENFormat.FrameworkCulture.Units.ShortDistance != DistanceUnit.Feet)
                return value;

            return Distance.FromUnit(value, DistanceUnit.Feet);

        }
    }
}
