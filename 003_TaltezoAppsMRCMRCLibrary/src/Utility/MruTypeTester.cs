using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.Apps.MRC.MRCLibrary.Utility
{
    public static class MruTypeTester
    {
        /// <summary>
        /// True only for the four MGC types listed; every other IMUType value returns false.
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
    }
}
