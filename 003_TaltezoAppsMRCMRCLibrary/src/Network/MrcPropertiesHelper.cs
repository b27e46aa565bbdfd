/*
 * Reads named regex groups into values, returning a fixed default when a group did not match or
 * captured nothing.
 */
using System.Text.RegularExpressions;
using Taltezo.Services.i18n;

namespace Taltezo.Apps.MRC.MRCLibrary.Network
{
    public static class MrcPropertiesHelper
    {
        /// <summary>
        /// Returns -1 for a missing or empty group; otherwise int.Parse runs, so non-integer text
        /// throws.
        /// </summary>
        public static int ParseIntegerFromGroup(Match match, string groupName)
        {
            if (match.Groups[groupName].Success && match.Groups[groupName].Length > 0)
            {
                return int.Parse(match.Groups[groupName].Value, ENFormat.FrameworkCulture);
            }
            return -1;
        }

        public static string ParseStringFromGroup(Match match, string groupName)
        {
            if (match.Groups[groupName].Success && match.Groups[groupName].Length > 0)
            {
                string retVal = match.Groups[groupName].Value;
                if (!string.IsNullOrWhiteSpace(retVal))
                {
                    return retVal.Trim();
                }
                // Whitespace-only captures also give an empty string, so "  " and a missing group
                // look the same.
                return string.Empty;
            }
            return string.Empty;
        }
    }
}
