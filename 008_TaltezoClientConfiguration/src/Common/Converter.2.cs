/*
 * Turns sensor variables into text for the user interface and back. Values are formatted and
 * parsed by the variable's DefaultUnit: the three radian-based units go to the Angle, AngularSpeed
 * and AngularAcceleration helpers, and every other unit uses plain double conversion. Unit labels
 * are picked by switching a SensorUnits value between its radian and degree variants before asking
 * Mru5pLookup for the text. NeedsConversion and NeedsRadianConversion sort units into families so
 * callers can tell when a value has to change form, and the remaining methods build id-to-name and
 * statistic-to-name dictionaries from SensorVariableMapper. The class keeps no state, so its
 * methods can be called in any order.
 */
namespace Taltezo.ClientConfiguration.Common
{
    using System.Collections.Generic;
    using Services.MRU;
    using Services.Statistics;
    using Services.Sensors;
    using Services.i18n;
    using Services.Conversion;

    /// <summary>
    /// Handles conversion between different variable types.
    /// </summary>
    public static class Converter
    {
        /// <summary>
        /// Converts an equipment measurement to a string which 
        /// can be displayed in the user interface.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ConvertMeasurementForView(
            ISensorVariable source, double value)
        {
            // Stays empty when source is null, so a missing variable shows as blank text rather
            // than throwing.
            string value2 = string.Empty;

            if (source != null)
            {
                // The unit alone picks the formatter; the value itself is never inspected.
                switch (source.DefaultUnit)
                {
                    case SensorUnits.Radians:
                        value2 = Angle.FormatAngle(value, 1);
                        break;

                    case SensorUnits.RadiansPerSecond:
                        value2 = AngularSpeed.FormatSpeed(value);
                        break;

                    case SensorUnits.RadiansPerSecond2:
                        value2 = AngularAcceleration.FormatAcceleration(value, 1);
                        break;

                    default:
                        // Any unit outside the three radian units, such as Meters or DegreesC, is
                        // formatted with the "0.00" pattern.
                        value2 = value.DoubleToString("0.00");
                        break;
                }
            }

            return value2;
        }

        /// <summary>
        /// Determines if the measurement between the two types needs to 
        /// be converted.
        /// </summary>
        /// <param name="previousType"></param>
        /// <param name="newType"></param>
        /// <returns></returns>
        public static bool NeedsConversion(ISensorVariable previousType,
            ISensorVariable newType)
        {
            // A null on either side returns false, meaning no conversion.
            if (previousType != null && newType != null)
            {
                // Units are grouped into angular, linear and temperature families, and only a move
                // between families returns true. For example, Radians to RadiansPerSecond2 gives
                // false, while Radians to Meters gives true. A previous unit outside all three
                // families, such as Unknown or a degree variant, falls out of the switch and
                // returns false.
                switch (previousType.DefaultUnit)
                {
                    // Radians
                    case SensorUnits.Radians :
                    case SensorUnits.RadiansPerSecond :
                
                    case SensorUnits.RadiansPerSecond2:
                        // Only the three radian units count as the same family here, so Radians
                        // followed by RadiansDegrees returns true.
                        switch (newType.DefaultUnit)
                        {
                            case SensorUnits.Radians:
                            case SensorUnits.RadiansPerSecond:
                            case SensorUnits.RadiansPerSecond2:
                                return false;
                        }

                        return true;

                    case SensorUnits.Meters :
                
                    case SensorUnits.MetersPerSecond :
                
                    case SensorUnits.MetersPerSecond2 :
                        switch (newType.DefaultUnit)
                        {
                            case SensorUnits.Meters:
                            case SensorUnits.MetersPerSecond:
                            case SensorUnits.MetersPerSecond2:
                                return false;
                        }

                        return true;

                    // Degrees Celsius
                    case SensorUnits.DegreesC:
                        // Temperature matches only itself, so DegreesC to any other unit returns
                        // true.
                        if (newType.DefaultUnit == SensorUnits.DegreesC)
                        {
                            return false;
                        }

                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Parses a string and converts it to the selected unit.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        /// <exception cref="System.FormatException">An error might occur. </exception>
        public static double ParseUserInput(ISensorVariable type, string value)
        {
            // NaN marks input that was not parsed (null or empty text, or a null type). Callers
            // must test with double.IsNaN, because NaN never compares equal to anything, including
            // itself.
            double value2 = double.NaN;

            if (!string.IsNullOrEmpty(value) && type != null)
            {
                // Uses the same three-way split as ConvertMeasurementForView, so text produced
                // there is read back by the matching parser. Parse errors are not caught here and
                // reach the caller.
                switch (type.DefaultUnit)
                {
                    case SensorUnits.Radians:
                        value2 = Angle.ParseAngle(value);
                        break;
                    case SensorUnits.RadiansPerSecond:
                        value2 = AngularSpeed.ParseSpeed(value);
                        break;
                    case SensorUnits.RadiansPerSecond2:
                        value2 = AngularAcceleration.ParseAcceleration(value);
                        break;
                    default:
                        value2 = value.StringToDouble();
                        break;
                }
            }

            return value2;
        }

        /// <summary>
        /// Converts a string (e.g. [rad]) to a sensor unit.
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        private static SensorUnits ConvertToMru5Unit(string unit)
        {
            SensorUnits value = SensorUnits.Unknown;

            // Matching is case-insensitive through ToLowerInvariant, so "[RAD/S]" maps to
            // RadiansPerSecond. The brackets are part of the key, and "[deg c]" needs exactly one
            // space. The string itself must not be null.
            switch (unit.ToLowerInvariant())
            {
                case "[rad]":
                    value = SensorUnits.Radians;
                    break;
                case "[rad/s]":
                    value = SensorUnits.RadiansPerSecond;
                    break;
                case "[rad/s2]":
                    value = SensorUnits.RadiansPerSecond2;
                    break;
                case "[m]":
                    value = SensorUnits.Meters;
                    break;
                case "[m/s]":
                    value = SensorUnits.MetersPerSecond;
                    break;
                case "[m/s2]":
                    value = SensorUnits.MetersPerSecond2;
                    break;
                case "[deg c]":
                    value = SensorUnits.DegreesC;
                    break;
                // Any unrecognised label, including one without brackets, gives Unknown.
                default:
                    value = SensorUnits.Unknown;
                    break;
            }

            return value;
        }

        /// <summary>
        /// Gets a string corresponding to an input unit.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string GetUnitStringForView(ISensorVariable source, double value)
        {
            // Uses forceSI false, so radian units are labelled with their degree variants.
            return GetUnitStringForView(source, value, false);
        }

        /// <summary>
        /// Gets a string corresponding to an input unit. Forces SI unit.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="value"></param>
        /// <param name="forceSI">Forces SI unit.</param>
        /// <returns></returns>
        public static string GetUnitStringForView(ISensorVariable source,
            double value, bool forceSI)
        {
            // Reads DefaultUnit straight away, so source must not be null. Starting from
            // DefaultUnit means any unit not listed below keeps its own label.
            SensorUnits unit = source.DefaultUnit;

            if (!forceSI)
            {
                // For display, each radian unit is swapped for its degree variant; for example,
                // Radians becomes RadiansDegrees.
                switch (source.DefaultUnit)
                {
                    case SensorUnits.Radians:
                        unit = SensorUnits.RadiansDegrees;
                        break;
                    case SensorUnits.RadiansPerSecond:
                        unit = SensorUnits.RadiansPerSecondDegrees;
                        break;
                    case SensorUnits.RadiansPerSecond2:
                        unit = SensorUnits.RadiansPerSecond2Degrees;
                        break;
                }
            }
            else
            {
                // With forceSI, the degree variants are mapped back to their radian units, and a
                // radian DefaultUnit stays as it is. Radians therefore keeps its Radians label
                // either way under forceSI.
                switch (source.DefaultUnit)
                {
                    case SensorUnits.RadiansDegrees:
                        unit = SensorUnits.Radians;
                        break;
                    case SensorUnits.RadiansPerSecondDegrees:
                        unit = SensorUnits.RadiansPerSecond;
                        break;
                    case SensorUnits.RadiansPerSecond2Degrees:
                        unit = SensorUnits.RadiansPerSecond2;
                        break;
                }
            }

            return Mru5pLookup.GetUnitText(unit);
        }

        /// <summary>
        /// Gets a variable used by the MRU5+.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static ISensorVariable GetVariableById(ushort id)
        {
            // Lookup is left entirely to SensorVariableMapper.
            return SensorVariableMapper.GetVariable(id);
        }

        /// <summary>
        /// Gets all of the 'friendly' names.
        /// </summary>
        /// <param name="sensorType"></param>
        /// <returns></returns>
        public static IDictionary<ushort, string> GetMeasurementTypes(
            SensorType sensorType)
        {
            // Keys are variable ids and values are the variables' Name.
            Dictionary<ushort, string> variableList = new Dictionary<ushort, string>();
            System.Collections.Generic.ICollection<ISensorVariable> variables = 
                SensorVariableMapper.GetVariables(sensorType);

            foreach (ISensorVariable variable in variables)
            {
                try
                {
                    // When two variables share an id, this check keeps the first name and skips
                    // the later ones.
                    if (!variableList.ContainsKey(variable.Id))
                    {
                        variableList.Add(variable.Id, variable.Name);
                    }
                }
                catch (System.ArgumentException)
                {
                    // Just skip as the variable probably already was added.
                }
            }

            // Id 0 is added as "Off" only when the mapper did not already supply id 0; in that
            // case the mapper's name is kept.
            if (!variableList.ContainsKey(0))
            {
                variableList.Add(0, "Off");
            }

            return variableList;
        }

        /// <summary>
        /// Gets all of the 'friendly' names.
        /// </summary>
        /// <param name="disableStatistics"></param>
        /// <returns></returns>
        public static IDictionary<StatisticType, string> GetMeasurementValueTypes(
            bool disableStatistics)
        {
            Dictionary<StatisticType, string> MeasurementValueTypes =
                new Dictionary<StatisticType, string>();

            // With statistics disabled there is a single entry, and its text is the enum name
            // "RealTime", not the friendly "Real time".
            if (disableStatistics)
            {
                // Add only one option which is RealTime
                MeasurementValueTypes.Add(StatisticType.RealTime,
                    StatisticType.RealTime.ToString());
            }
            else
            {
                // Every StatisticType member is added, Unknown included, and each is labelled
                // through ConvertToFriendlyName.
                System.Array values = System.Enum.GetValues(typeof(StatisticType));
                foreach (StatisticType type in values)
                {
                    MeasurementValueTypes.Add(type, ConvertToFriendlyName(type));
                }
            }

            return MeasurementValueTypes;
        }

        /// <summary>
        /// Converts the MRU Date to a friendly name suitable for displaying
        /// in a GUI.
        /// </summary>
        /// <param name="mruDataSource"></param>
        /// <returns></returns>
        public static string ConvertToFriendlyName(ISensorVariable mruDataSource)
        {
            // A null variable gives an empty string rather than throwing.
            if (mruDataSource != null)
            {    
                return mruDataSource.Name;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets a short name based on the statistic type.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string ConvertToShortName(StatisticType type)
        {
            string value = string.Empty;

            // Gives short labels; for example, RealTime becomes "RT" and StandardDeviation becomes
            // "Stdev".
            switch (type)
            {
                case StatisticType.Averaged:
                    value = "Avg";
                    break;
                case StatisticType.AveragePeriod:
                    value = "Avg period";
                    break;
                case StatisticType.Maximum:
                    value = "Max";
                    break;
                case StatisticType.Minimum:
                    value = "Min";
                    break;
                case StatisticType.RealTime:
                    value = "RT";
                    break;
                case StatisticType.RootMeanSquare:
                    value = "RMS";
                    break;
                case StatisticType.StandardDeviation:
                    value = "Stdev";
                    break;
                // default shares this branch with Unknown, so any value not listed above falls
                // back to its enum name.
                default:
                case StatisticType.Unknown:
                    value = type.ToString();
                    break;
            }

            return value;
        }

        /// <summary>
        /// Gets a friendly name based on the statistic type.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string ConvertToFriendlyName(StatisticType type)
        {
            string value = string.Empty;

            // Gives longer labels than ConvertToShortName for Averaged, RealTime and
            // StandardDeviation; the other listed members get the same text as the short names.
            switch (type)
            {
                case StatisticType.Averaged:
                    value = "Avgerage";
                    break;
                case StatisticType.AveragePeriod:
                    value = "Avg period";
                    break;
                case StatisticType.Maximum:
                    value = "Max";
                    break;
                case StatisticType.Minimum:
                    value = "Min";
                    break;
                case StatisticType.RealTime:
                    value = "Real time";
                    break;
                case StatisticType.RootMeanSquare:
                    value = "RMS";
                    break;
                case StatisticType.StandardDeviation:
                    value = "St dev";
                    break;
                // As in ConvertToShortName, Unknown and any member not listed show their enum
                // name.
                default:
                case StatisticType.Unknown:
                    value = type.ToString();
                    break;
            }

            return value;
        }

        /// <summary>
        /// Determines if radian conversion is needed.
        /// </summary>
        /// <param name="mruDataSource"></param>
        /// <returns></returns>
        public static bool NeedsRadianConversion(ISensorVariable mruDataSource)
        {
            // Returns true only for the three plain radian units, so degree variants such as
            // RadiansDegrees return false. The argument must not be null, because DefaultUnit is
            // read without a check.
            switch (mruDataSource.DefaultUnit)
            {
                case SensorUnits.Radians:
                case SensorUnits.RadiansPerSecond:
                case SensorUnits.RadiansPerSecond2:
                    return true;
                default:
                    return false;
            }
        }
    }
}
