using System;
using Taltezo.Services.i18n;

namespace Taltezo.Services.Conversion
{
    /// <summary>
    /// Formats radio frequencies given in Hz, in the largest of Hz, kHz and MHz that keeps the
    /// number at 1 or more.
    /// </summary>
    public static class Frequency
    {
        public static String FormatFrequency(uint hz)
        {
            if (hz >= 1000000)
                return ENFormat.DoubleToString(hz / 1000000.0, "0.000");
            if (hz >= 1000)
                return ENFormat.DoubleToString(hz / 1000.0, "0.000");
            return ENFormat.DoubleToString(hz, "0");
        }

        public static String Unit(uint hz)
        {
            return hz >= 1000000 ? "MHz" : hz >= 1000 ? "kHz" : "Hz";
        }
    }
}
