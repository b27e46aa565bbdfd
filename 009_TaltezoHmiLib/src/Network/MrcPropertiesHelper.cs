/*
 * Reads a named regex group as an integer in the framework culture, returning -1 when the group
 * failed or captured nothing; digits beyond int range make int.Parse throw.
 */
using System.Text.RegularExpressions;

using Taltezo.Services.i18n;

namespace Taltezo.HmiLib.Network
{
    internal static class MrcPropertiesHelper
    {
        public static int ParseIntegerFromGroup(Match match, string groupName)
        {
            if (match.Groups[groupName].Success && match.Groups[groupName].Length > 0)
            {
                return int.Parse(match.Groups[groupName].Value, System.Globalization.NumberStyles.Integer, ENFormat.FrameworkCulture);
            }

            return -1;
        }
    }
}
