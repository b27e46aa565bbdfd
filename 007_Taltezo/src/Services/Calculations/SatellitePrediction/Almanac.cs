namespace Taltezo.Services.Calculations.SatellitePrediction
{
    /// <summary>
    /// The GPS almanac of one satellite: almanac week and time, reference time (s), square root of
    /// the semi-major axis, eccentricity, inclination, rate of right ascension, right ascension,
    /// argument of perigee and mean anomaly (radians), and health.
    /// </summary>
    public class GpsAlmanac
    {
        public ushort AWn;
        public double Time, toa, sqrta, ecc, isub0, odot, osub0, omega, msub0;
        public byte health;
    }

    /// <summary>The GPS almanac, one entry per satellite number 1..32.</summary>
    public class GpsAlmdata
    {
        public GpsAlmanac[] Alm = new GpsAlmanac[32];
    }

    /// <summary>
    /// The GLONASS almanac of one satellite: slot and frequency number, health, eccentricity, day
    /// number, inclination correction, longitude and time of the first ascending node, argument of
    /// perigee, clock corrections, orbital period correction, satellite type, four-year interval,
    /// GLONASS and GPS time offsets, UT1 corrections and leap second notice.
    /// </summary>
    public class GloAlmanac
    {
        public short svfrnr;
        public byte health;
        public double ecc;
        public ushort rdn;
        public double ci, lofan, rtlofan, omega, af0, af1, svco;
        public byte MSat;
        public byte yearInterval;
        public double tauC, tauGps, B1, B2;
        public byte KP;
    }

    /// <summary>The GLONASS almanac, one entry per orbital slot 1..24.</summary>
    public class GloAlmdata
    {
        public GloAlmanac[] Alm = new GloAlmanac[24];
    }
}
