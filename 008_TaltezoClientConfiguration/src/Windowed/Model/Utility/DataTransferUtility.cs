/*
 * Converts navigation engine setting strings between the stored form, where "Not defined" marks an
 * unset value, and the displayed form, where the value is empty.
 */
using System;

namespace Taltezo.ClientConfiguration.Windowed.Model.Utility
{
    /// <summary>
    /// Contains data conversion utility methods between user interface and persistence format.
    /// </summary>
    public class DataTransferUtility
    {
        public const string NAVENGINE_NOT_DEFINED = "Not defined";

        public static string ValueToDisplay(string value)
        {
            // The marker is matched ignoring case, so "NOT DEFINED" also shows as empty.
            if (string.Equals(value, NAVENGINE_NOT_DEFINED, StringComparison.OrdinalIgnoreCase))
            {
                return string.Empty;
            }
            else
            {
                return value;
            }
        }

        public static string ValueToConfig(string value)
        {
            // Null, empty and whitespace-only input are all stored as the marker.
            if (value == null || string.IsNullOrEmpty(value.Trim()))
            {
                return NAVENGINE_NOT_DEFINED;
            }
            else
            {
                return value;
            }
        }
    }
}
