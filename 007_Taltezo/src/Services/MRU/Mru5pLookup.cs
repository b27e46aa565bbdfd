using Taltezo.Services.Sensors;

namespace Taltezo.Services.MRU
{
    /// <summary>
    /// Lookups over the MRU protocol definitions.
    /// </summary>
    public static class Mru5pLookup
    {
        /// <summary>Display text of a unit; units without a symbol give an empty text.</summary>
        public static string GetUnitText(SensorUnits unit)
        {
            switch (unit)
            {
                case SensorUnits.Percent: return "%";
                case SensorUnits.TempC: return "°C";
                case SensorUnits.Second: return "s";
                case SensorUnits.Millisecond: return "ms";
                case SensorUnits.Nanosecond: return "ns";
                case SensorUnits.HundredMicrosecond: return "100 µs";
                case SensorUnits.Meter: return "m";
                case SensorUnits.MeterPerSecond: return "m/s";
                case SensorUnits.MeterPerSecondSquared: return "m/s²";
                case SensorUnits.Degree: return "°";
                case SensorUnits.Radian: return "rad";
                case SensorUnits.DegreePerSecond: return "°/s";
                case SensorUnits.RadianPerSecond: return "rad/s";
                case SensorUnits.DegreePerSecondSquared: return "°/s²";
                case SensorUnits.RadianPerSecondSquared: return "rad/s²";
                default: return string.Empty;
            }
        }
    }
}
