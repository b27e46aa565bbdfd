/*
 * Maps MRU type values: IsMgc picks out the MGC family, and FromInfo turns an MRUTYPE answer into
 * an IMUType.
 */
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.Apps.MRC.MRCLibrary.Utility
{
    public static class MruTypeTester
    {
        /// <summary>
        /// Only MGC1, MGC2B, MGC3 and MGC4 give true; any other value, including Unknown, gives
        /// false.
        /// </summary>
        public static bool IsMgc(IMUType type)
        {
            switch (type)
            {
                case IMUType.MGC1:
                case IMUType.MGC2B:
                case IMUType.MGC3:
                case IMUType.MGC4:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// The type an MRUTYPE answer names: "5+" an MRU 5+, "5" an MRU 5, "R3" an MGC R3.
        /// </summary>
        public static IMUType FromInfo(string mruType)
        {
            // Null counts as empty, and the text is trimmed and upper-cased, so " r3 " gives MGC3;
            // any other text gives Unknown.
            switch ((mruType ?? string.Empty).Trim().ToUpperInvariant())
            {
                case "5+":
                    return IMUType.MRU_5P;
                case "5":
                    return IMUType.MRU_5;
                case "R3":
                    return IMUType.MGC3;
            }
            return IMUType.Unknown;
        }
    }
}
