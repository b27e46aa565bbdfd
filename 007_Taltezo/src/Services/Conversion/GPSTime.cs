using System;
using Taltezo.Services.AppFramework;

namespace Taltezo.Services.Conversion
{
    /// <summary>
    /// Kinds of clock the framework time can come from, from worst to best.
    /// </summary>
    public enum GPSClockModes
    {
        UptimeClock,
        PCClock,
        GPSClock
    }

    /// <summary>
    /// The framework's clock. Time comes from the PC clock; GPS time is counted in seconds from
    /// UTCRefTime, the GPS epoch.
    /// </summary>
    public static class GPSTime
    {
        private static GPSClockModes _clockMode = GPSClockModes.PCClock;

        public static event EventHandler GPSClockModeChanged;

        public static DateTime UTCRefTime { get { return new DateTime(1980, 1, 6, 0, 0, 0, DateTimeKind.Utc); } }

        public static DateTime UtcNow { get { return DateTime.UtcNow; } }

        public static DateTime Now { get { return UtcNow.ToLocalTime(); } }

        public static double GPSNow { get { return DateTimeToGpsTime(UtcNow); } }

        public static double DateTimeToGpsTime(DateTime utc)
        {
            return (utc - UTCRefTime).TotalSeconds;
        }

        /// <summary>
        /// Normal on GPS time, Reduced on the unsynchronised PC clock, Invalid on the uptime clock.
        /// </summary>
        public static SensorStatus ClockStatus
        {
            get
            {
                switch (_clockMode)
                {
                    case GPSClockModes.GPSClock: return SensorStatus.Normal;
                    case GPSClockModes.PCClock: return SensorStatus.Reduced;
                    default: return SensorStatus.Invalid;
                }
            }
        }

        public static GPSClockModes ClockMode
        {
            get { return _clockMode; }
            set
            {
                if (_clockMode != value)
                {
                    _clockMode = value;
                    EventHandler h = GPSClockModeChanged;
                    if (h != null) h(null, EventArgs.Empty);
                }
            }
        }
    }
}
