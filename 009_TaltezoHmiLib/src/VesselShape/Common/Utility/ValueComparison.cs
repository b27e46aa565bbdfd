/*
 * Tells whether a value held in memory differs from the one stored under a parameter name in a
 * storage container, so that callers write only changed values. Each overload reads the stored
 * value with the container getter for its type and compares it. Floats and doubles are rounded to
 * five decimals first. The string overload parses both strings into three-part values.
 */
using System;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.HmiLib.VesselShape.Common.Utility
{
    public static class ValueComparison
    {

        public static bool ValueHasChanged(int value, IStorageContainer container, String paramName)
        {
            int contValue = container.GetInteger(paramName);
            if (value != contValue)
                return true;
            return false; 
        }

        public static bool ValueHasChanged(float value, IStorageContainer container, String paramName)
        {
            float contValue = container.GetFloat(paramName);
            if (Math.Round(value, 5) != Math.Round(contValue, 5))
                return true;
            return false;
        }

        public static bool ValueHasChanged(double value, IStorageContainer container, String paramName)
        {
            double contValue = container.GetDouble(paramName);
            // Both sides are rounded to 5 decimals, so 0.123456 and 0.123459 both become 0.12346
            // and count as unchanged.
            if (Math.Round(value, 5) != Math.Round(contValue, 5))
                return true;
            return false;
        }

        public static bool ValueHasChanged(String locationString, IStorageContainer container, String paramName)
        {
            bool isSuccessfull = false;
            string contValues = container.GetString(paramName, String.Empty, out isSuccessfull);
            if (isSuccessfull)
            {
                Value3D contValue = ConfigValue3DParser.ParseValue3D(contValues);
                Value3D other = ConfigValue3DParser.ParseValue3D(locationString);
                // The parsed components are compared exactly, with no rounding.
                if ((other.First != contValue.First) || (other.Second != contValue.Second) || (other.Third != contValue.Third))
                    return true;
                return false;
            }
            // When the stored string cannot be read, the value counts as changed, so a caller
            // writes it.
            return true;
        }

        public static bool ValueHasChanged(bool value, IStorageContainer container, String paramName)
        {
            bool contValue = container.GetBoolean(paramName);
            if (value != contValue)
                return true;
            return false;
        }
    }
}
