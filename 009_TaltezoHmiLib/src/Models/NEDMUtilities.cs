/*
 * Maps DataPool status flags and time modes to the HMI's status enums, and scales a standard
 * deviation to a position error estimate.
 */
using Taltezo.Services.AppFramework;
using Taltezo.Services.DataStructures.DapNavEngine;

namespace Taltezo.HmiLib.Models
{
    /// <summary>Converts DataPool flags to the HMI's status values.</summary>
    public static class NEDMUtilities
    {
        public static SensorStatus ConvertStatusIndicatorFlag(SxStatusIndicatorFlag flag)
        {
            switch (flag)
            {
                case SxStatusIndicatorFlag.Normal: return SensorStatus.Normal;
                case SxStatusIndicatorFlag.Reduced: return SensorStatus.Reduced;
                case SxStatusIndicatorFlag.Invalid: return SensorStatus.Invalid;
                // Any other indicator flag, including values outside the enum, is shown as
                // NotAvailable.
                default: return SensorStatus.NotAvailable;
            }
        }

        public static SensorStatus ConvertSystemStatusFlag(SxSystemStatusFlag flag)
        {
            switch (flag)
            {
                case SxSystemStatusFlag.Normal: return SensorStatus.Normal;
                case SxSystemStatusFlag.Reduced: return SensorStatus.Reduced;
                // Unlike the indicator flag, an unmatched system flag becomes Invalid, not
                // NotAvailable.
                default: return SensorStatus.Invalid;
            }
        }

        public static SystemTimeStatus ConvertTimeMode(SxTimeMode mode)
        {
            // Converts by number, not by name, so each mode keeps its integer value; a mode with
            // no SystemTimeStatus of that number passes through as an unnamed value.
            return (SystemTimeStatus)(int)mode;
        }

        /// <summary>
        /// The 95 % horizontal error (2DRMS-like) of a standard deviation: 2.45 sigma.
        /// </summary>
        public static double SigmaToEPE(double sigma)
        {
            // Example: a sigma of 2.0 m gives 4.9 m; NaN stays NaN.
            return sigma * 2.45;
        }
    }
}
