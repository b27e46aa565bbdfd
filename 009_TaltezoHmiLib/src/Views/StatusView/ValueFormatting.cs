using System;
using Taltezo.Services.i18n;

namespace Taltezo.HmiLib.Views.StatusView
{
    /// <summary>
    /// Class the contains shared formatting functions
    /// </summary>
    public static class ValueFormatting
    {
        /// <summary>
        /// Format a label. Handles nulls by returning String.Empty.
        /// </summary>
        /// <param name="value">The object to format.</param>
        /// <returns>The formatted string.</returns>
        public static string FormatLabel(object value)
        {
            if (value != null)
                return value.ToString();
            else
                return String.Empty;
        }

        /// <summary>
        /// Format a station count, handles null and invalid values (-1)
        /// </summary>
        /// <param name="value">The object to format.</param>
        /// <returns>The formatted string.</returns>
        public static string FormatStationCount(object value)
        {
            // A non-null value must be a boxed int, or the unboxing cast throws
            // InvalidCastException. Negative values such as -1 show "--"; for example, 5 shows
            // "5".
            if ((value != null) && ((int)value >= 0))
                return ((int)value).ToString(ENFormat.FrameworkCulture);
            else
                return "--";
        }

        /// <summary>
        /// Format RTCM age. Handles null and double.NaN values.
        /// </summary>
        /// <param name="value">The object to format.</param>
        /// <returns>The formatted string.</returns>
        public static string FormatAge(object value)
        {
            // A non-null value must be a boxed double. For example, 3.14159 shows "3.1s", and NaN
            // or null shows "--.-s".
            if ( (value != null) && !Double.IsNaN((double)value) )
                return String.Format(ENFormat.FrameworkCulture, "{0:0.0}s", (double)value);
            else
                return "--.-s";
        }

        /// <summary>
        /// Format a link/receiver status value.
        /// </summary>
        /// <param name="value">The object to format.</param>
        /// <returns>The formatted value.</returns>
        public static string FormatStatus(object value)
        {
            // Anything that is not a LinkStatus gives an empty string. Inactive and any unlisted
            // status value both show "Inactive".
            if ( value != null && value is Models.DataEntities.LinkStatus )
            {
                switch ((Models.DataEntities.LinkStatus)value)
                {
                    case Models.DataEntities.LinkStatus.OK:
                        return "OK";
                    case Models.DataEntities.LinkStatus.NoData:
                        return "No data";
                    case Models.DataEntities.LinkStatus.TimeOut:
                        return "Timed out";
                    case Models.DataEntities.LinkStatus.Warning:
                        return "Warning";
                    case Models.DataEntities.LinkStatus.Inactive:
                    default:
                        return "Inactive";
                }
            }
            else
                return String.Empty;
        }
    }
}
