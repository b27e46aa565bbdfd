/*
 * Ecef holds an earth-centred Cartesian point as three mutable doubles. It converts to and from
 * geographic Geog positions through Geocalc, with WGS 1984 as the default ellipsoid. It also
 * supports subtraction, formatted printing and azimuth/elevation lookup through Util.SVAzEl.
 * Equality allows a small tolerance per component, while ordering uses distance from the origin.
 */
using System;
using Taltezo.Services.i18n;

namespace Taltezo.Services.GeoLib
{
    public class Ecef : IComparable,IEquatable<Ecef>
    {
        private double x;
        private double y;
        private double z;

		public Ecef()
		{
			x = 0.0;
			y = 0.0;
			z = 0.0;
		}

		public Ecef(double X, double Y, double Z)
		{
			x = X;
			y = Y;
			z = Z;
		}

		public Ecef(Geog geog)
			: this(geog, EllipsoidType.WGS_1984)
		{ }

		public Ecef(Geog geog, EllipsoidType ell)
		{
			// Geocalc writes the result straight into the fields through ref parameters.
			Geocalc.GeogToEcef(geog.Latitude, geog.Longitude, geog.Altitude, ell, ref x, ref y, ref z);
		}
        
        public static Ecef operator -(Ecef e,Ecef sub)
        {
            // Working on a copy leaves both operands unchanged; for example, (5,5,5) minus (1,2,3)
            // gives a new (4,3,2).
            Ecef result = new Ecef(e.X, e.Y, e.Z);
            result.X -= sub.X;
            result.Y -= sub.Y;
            result.Z -= sub.Z;

            return result;
        }


        public static bool IsValid(Ecef ecef)
        {
            return ecef != null;
        }

		public override string ToString()
        {
            return "Ecef(" + ENFormat.DoubleToString(this.X, "###,###,###.00") + ", " +
                ENFormat.DoubleToString(this.Y, "###,###,###.00") + ", " +
                ENFormat.DoubleToString(this.Z, "###,###,###.00") + ")";
        }

        public Double X
        {
            get { return x; }
            set { x = value; }
        }

        public Double Y
        {
            get { return y; }
            set { y = value; }
        }

        public Double Z
        {
            get { return z; }
            set { z = value; }
        }

		public Geog ToGeog(EllipsoidType ell)
		{
			// Any output that Geocalc does not assign reaches the Geog as NaN.
			double lat = double.NaN;
			double lon = double.NaN;
			double alt = double.NaN;
			Geocalc.EcefToGeog(x, y, z, ell, ref lat, ref lon, ref alt);
			return new Geog(lat, lon, alt);
		}

		public Geog ToGeog()
		{
			return ToGeog(EllipsoidType.WGS_1984);
		}

        public bool GetAzEl(Geog refpos, out double azimuth, out double elevation)
        {
            // The result and both out values come from Util.SVAzEl, with refpos as the observer
            // and this point as the target.
            return Util.SVAzEl(refpos, this, out azimuth, out elevation);
        }
        #region IComparable Members
        public override bool Equals(object obj)
        {
            // Passing to the typed Equals makes the tolerance rule apply here as well.
            return obj is Ecef && this.Equals(obj as Ecef);
        }

        public override int GetHashCode()
        {
            return X.GetHashCode() ^ Y.GetHashCode() ^ Z.GetHashCode();
        }

        public int CompareTo(object obj)
        {
            Ecef other = obj as Ecef;
            if (other != null)
            {
                // Points are ranked by Euclidean length, so (3,4,0), with length 5, sorts after
                // (0,0,4.9).
                return Math.Sqrt(this.X * this.X + this.Y * this.Y + this.Z * this.Z).CompareTo
                    (Math.Sqrt(other.X * other.X + other.Y * other.Y + other.Z * other.Z));
            }
            // A null or non-Ecef argument ranks this point after it.
            return 1;
        }
        #endregion

        #region IEquatable<Ecef> Members
        public bool Equals(Ecef other)
        {
            // Each axis must differ by less than 0.0001, and null never counts as equal.
            return other != null && Math.Abs(this.X - other.X) < 0.0001 && Math.Abs(this.Y - other.Y) < 0.0001 && Math.Abs(this.Z - other.Z) < 0.0001;
        }
        #endregion
    }
}
