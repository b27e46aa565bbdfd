/*
 * Converts IMUType values to and from the names the configuration stores. ParseImuType also
 * accepts the names that ImuTypeToFriendlyStringOldStyle writes, so the friendly name of each
 * listed member reads back as a member whose name or friendly name matches it. Numbers and plain
 * member names are accepted as well.
 */
using System;
using System.Globalization;
using Taltezo.Services.i18n;

namespace Taltezo.HmiLib.VesselShape.Common
{
    /// <summary>
    /// Text forms of IMUType as the configuration stores them ("old style" friendly names).
    /// </summary>
    public static class ImuTypeHelper
    {
        public static string ImuTypeToFriendlyStringOldStyle(IMUType type)
        {
            switch (type)
            {
                case IMUType.MRU_2: return "MRU 2";
                case IMUType.MRU_D: return "MRU D";
                case IMUType.MRU_3: return "MRU 3";
                case IMUType.MRU_H: return "MRU H";
                case IMUType.MRU_5P: return "MRU 5+";
                case IMUType.MRU_5: return "MRU 5";
                case IMUType.MRU_E: return "MRU E";
                case IMUType.Seapath20: return "Seapath 20";
                case IMUType.MRU5Fore: return "MRU 5 Fore";
                case IMUType.MRU5Aft: return "MRU 5 Aft";
                case IMUType.Surface: return "Surface";
                case IMUType.MRUV: return "MRU V";
                case IMUType.MRUATS: return "MRU ATS";
                case IMUType.MRU1: return "MRU 1";
                case IMUType.IXSEAMCOMPASS: return "IXSEA MCompass";
                case IMUType.Fiber: return "Fiber";
                case IMUType.FiberFOG: return "Fiber FOG";
                case IMUType.Mechanical: return "Mechanical";
                case IMUType.MGC1: return "MGC 1";
                case IMUType.MGC2B: return "MGC 2B";
                case IMUType.MGC3: return "MGC 3";
                case IMUType.MGC4: return "MGC 4";
                // Members without a case of their own, Unknown among them, are written as
                // "Unknown".
                default: return "Unknown";
            }
        }

        /// <summary>
        /// Takes the number, the member name or the friendly name (any letter case); anything else
        /// gives Unknown.
        /// </summary>
        public static IMUType ParseImuType(string text)
        {
            if (string.IsNullOrEmpty(text))
                return IMUType.Unknown;
            // Trimming keeps surrounding spaces from defeating the number and name checks; the
            // inner spaces of a friendly name must still match exactly.
            text = text.Trim();
            int number;
            // A number is tried first: "3" gives the member with value 3 if it is defined, and an
            // undefined number such as 999 gives Unknown without the names being tried.
            if (int.TryParse(text, NumberStyles.Integer, ENFormat.FrameworkCulture, out number))
                return Enum.IsDefined(typeof(IMUType), number) ? (IMUType)number : IMUType.Unknown;
            // Walks the members in Enum.GetValues order and returns the first whose member name or
            // friendly name matches regardless of letter case; for example, "mru 5+" finds MRU_5P
            // and "mru_5p" finds it by its member name.
            foreach (IMUType type in Enum.GetValues(typeof(IMUType)))
            {
                if (string.Equals(text, type.ToString(), StringComparison.OrdinalIgnoreCase)
                    || string.Equals(text, ImuTypeToFriendlyStringOldStyle(type), StringComparison.OrdinalIgnoreCase))
                    return type;
            }
            return IMUType.Unknown;
        }
    }
}
