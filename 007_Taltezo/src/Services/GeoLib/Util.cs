using System;
using System.Runtime.CompilerServices;
using Taltezo.Services.Calculations;
using Taltezo.Services.i18n;

namespace Taltezo.Services.GeoLib
{

    public sealed class Util
    {
        /// <summary>
        /// WGS84 ellipsoid: semi-major axis in metres; b is the semi-minor axis.
        /// </summary>
        private const double a = 6378137;
        /// <summary>
        /// Holds the reciprocal of the flattening, not the flattening itself.
        /// </summary>
        private const double f = 298.257223563;
        private const double b = 6356752.314245179;
        private const double e2 = .006694379990141316;

        /// <summary>
        /// Latitude is in radians; at the equator the result equals a, 6378137 m.
        /// </summary>
        private static double GdPerkWG84(double lat)
        {
            // prime vertical radius of curvature
            double s = Math.Sin(lat);
            double gd_per = a / Math.Sqrt(1 - e2 * (s * s));
            return gd_per;
        }
        private static double GdMerkWG84(double lat)
        {           
            // Equals a * (1 - e2); dividing it by w cubed gives the meridional radius.
            double na = 6335439.327292819; // meridinal radius of curvature

            double s = Math.Sin(lat);
            double w = Math.Sqrt(1 - e2 * (s * s));
            s = w * w;
            w = s * w;
            double gd_merk = na / w;

            return gd_merk;
        }

        /** Get satellite elevation and azimuth angle from receiver position in radians  */
        public static bool SVAzEl(Geog r_pos, Ecef sv_pos, out double az, out double el)
        {
	        double dX,dY,dZ;
	        double lat,lon;
	        double x1,x2,x,y,z,hyp;
	        double sin_lon,sin_lat,cos_lon,cos_lat;
	        Ecef rec_pos = new Ecef(r_pos);
            if (Geog.IsValid(r_pos) && Ecef.IsValid(sv_pos))
            {
		        dX = sv_pos.X - rec_pos.X;	    /* Delta(xyz) = xyzsat - xyzrec (of receiver) */
		        dY = sv_pos.Y - rec_pos.Y;
		        dZ = sv_pos.Z - rec_pos.Z;

		        // These offsets turn the rotation so that x2 points north, y east and z up at the
		        // receiver.
		        lon = r_pos.Longitude - Math.PI;	    /* Convert from GPS convention */
		        lat = r_pos.Latitude - Math.PI/2;   /* "         " */

		        /* Calculate the topocentric outputs, refered to the actual receiver position */
		        cos_lon = Math.Cos(lon);
		        sin_lon = Math.Sin(lon);
		        cos_lat = Math.Cos(lat);
		        sin_lat = Math.Sin(lat);
		        x1 = dX*cos_lon + dY*sin_lon;
		        x2 = x1*cos_lat - dZ*sin_lat;
		        y = dX*sin_lon - dY*cos_lon;
		        z = x1*sin_lat + dZ*cos_lat;
		        hyp = Math.Sqrt(x2*x2 + y*y);

		        el=CaldeviaMath.ATAN20(z, hyp);      // Elevation angle (minor error with atan2(z,H) as H won't be*/
		        az=CaldeviaMath.ATAN20(y, x2);       // just Re(z+Rsubp) but Re(z+Rsubp)+a constant height for alt)

		        // y is the east component, so only targets west of the receiver get the full-turn
		        // shift.
		        if (y<0)
			        az+=2*Math.PI;	// Azimuth in range 0 - 360 degrees
                return true;
            }
            // An invalid receiver or satellite position yields NaN angles and false.
            el = Double.NaN;
            az = Double.NaN;
            return false;
        }
       }
    }
