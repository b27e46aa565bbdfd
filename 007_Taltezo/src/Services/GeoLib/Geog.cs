using System;

namespace Taltezo.Services.GeoLib
{
    /// <summary>
    /// A geographic position: latitude and longitude in radians, altitude in metres. NaN marks
    /// an unknown value.
    /// </summary>
    public class Geog
    {
        /// <summary>When set, a position is only valid with a known altitude.</summary>
        public static bool AltitudeRequired { get; set; }

        public Geog() : this(double.NaN, double.NaN, double.NaN) { }

        public Geog(double latitude, double longitude, double altitude)
        {
            Latitude = latitude;
            Longitude = longitude;
            Altitude = altitude;
        }

        public Geog(Geog g) : this(g.Latitude, g.Longitude, g.Altitude) { }

        public Geog(UTM utm) : this(utm.ToGeog() ?? new Geog()) { }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Altitude { get; set; }

        public static bool IsValid(Geog g)
        {
            return IsValid(g, AltitudeRequired);
        }

        public static bool IsValid(Geog g, bool altitudeRequired)
        {
            return g != null && !double.IsNaN(g.Latitude) && !double.IsNaN(g.Longitude)
                && (!altitudeRequired || !double.IsNaN(g.Altitude));
        }

        /// <summary>
        /// The position a lever arm (north, east, down in metres, in the vessel's frame) away from
        /// this one, turned through the heading (radians); null when an input is invalid.
        /// </summary>
        public Geog Transform(Cart arm, double heading)
        {
            return Geocalc.Transform(this, new EulerAngles(0, 0, heading), arm);
        }

        /// <summary>The UTM zone with its suffix (for example "32N") that holds this position.</summary>
        public string UTMZone()
        {
            return UTM.ZoneAndSuffix(this);
        }

        public UTM ToUTM(UTMOptions options, EllipsoidType ell)
        {
            return new UTM(this, options, ell);
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1} {2}", Latitude, Longitude, Altitude);
        }
    }
}
