using System;

namespace Taltezo.Services.Calculations
{
    public class SpeedParameters
    {
        /// <summary>
        /// Computes speed over ground. Valid inputs should be 
        /// given as displacements north and east/
        /// </summary>
        public static double SOG(double n, double e)
        {
            // A NaN in either displacement gives NaN.
            if (Double.IsNaN(n) || Double.IsNaN(e)) return Double.NaN;
            // e.g. n=3, e=4 gives 5; anything above 1000 is capped at 1000.
            double sog = Math.Sqrt(CaldeviaMath.SQR(n) + CaldeviaMath.SQR(e));
            if (sog > 1000) return 1000;
            return sog;
        }

        /// <summary>
        /// Computes course over ground. Valid inputs should be 
        /// given as displacements north and east
        /// </summary>
        public static double COG(double n, double e)
        {
            if (Double.IsNaN(n) || Double.IsNaN(e)) return Double.NaN;
            // Atan2(e, n) measures clockwise from north: n=0, e=1 gives π/2, due east.
            return Conversion.Units.NormalizeHeading(Math.Atan2(e, n));
        }

        /// <summary>
        /// Computes surge component. Valid input should be displacements in north, east 
        /// and an angle relative to north.
        /// </summary>
        public static double SL(double n, double e, double hdg)
        {
            if (Double.IsNaN(n) || Double.IsNaN(e) || Double.IsNaN(hdg)) return Double.NaN;
            // Projection onto the heading; with hdg=0 this is just n.
            return n * Math.Cos(hdg) + e * Math.Sin(hdg);
        }

        /// <summary>
        /// Computes sway component. Valid input should be displacements in north, east 
        /// and an angle relative to north.
        /// </summary>
        public static double ST(double n, double e, double hdg)
        {
            if (Double.IsNaN(n) || Double.IsNaN(e) || Double.IsNaN(hdg)) return Double.NaN;
            // Equals e·cos(hdg) − n·sin(hdg), positive to starboard; with hdg=0 it is just e.
            return -(n * Math.Sin(hdg) - e * Math.Cos(hdg));
        }

        /// <summary>
        /// Computes estimated time of arrival. Valid input should be in meters, m/s respectdly.
        /// </summary>
        public static double ETE(double sog, double sog_limit, double dt, double ete_zone)
        {
            if (Double.IsNaN(sog) || Double.IsNaN(dt)) return Double.NaN;
            // Inside ete_zone the target counts as reached. dt=1000, zone=100, sog=5 gives 180 s;
            // sog below sog_limit or a NaN limit gives NaN.
            if (dt < ete_zone) return 0;
            if (!Double.IsNaN(sog_limit) && sog >= sog_limit) return (dt - ete_zone) / sog;
            return Double.NaN;
        }
    }
}
