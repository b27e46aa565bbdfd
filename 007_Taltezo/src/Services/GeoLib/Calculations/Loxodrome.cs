/*
 * Calculates rhumb lines (constant bearing) on a sphere, with angles in radians. AzElDist finds
 * the bearing and distance between two points from the longitude difference and the
 * Mercator-stretched latitude difference. MovePoint applies the same relation the other way round.
 * DistanceOffCourse builds on AzElDist. The overloads that take an ellipsoid ignore it and forward
 * to the spherical versions.
 */
using System;
using System.Linq;
using Taltezo.Services.Calculations;

namespace Taltezo.Services.GeoLib.Calculations {
    public class Loxodrome : IGeoCalc {

        #region IGeoCalc Members


        public GeocalcResult DistanceOffCourse(Geog p1, double azimuth, Geog p2, out double xte) {
            double az, dist = 0, v = 0;
            xte = Double.NaN;
            // The cross-track distance is -dist * sin(bearing to p2 minus course): with dist 1000
            // and a difference of π/6 it gives -500. If AzElDist fails, the result is IllegalInput
            // and xte stays NaN.
            if (GeocalcResult.Success == AzElDist(p1, p2, out az, out v, out dist)) {
                if (dist == 0) {
                    xte = dist;
                } else {
                    xte = (-1.0f) * dist * CaldeviaMath.sin(az - azimuth);
                }
                return GeocalcResult.Success;
            }
            return GeocalcResult.IllegalInput;
        }


        public GeocalcResult DistanceOffCourse(Geog from, Geog now, Geog to, out double xte) {
            xte = Double.NaN;
            throw new Exception("The method or operation is not implemented.");
        }
        public GeocalcResult DistanceOffCourse(Geog from, Geog now, Geog to, EllipsoidType ep, out double xte) {
            xte = Double.NaN;
            throw new Exception("The method or operation is not implemented.");
        }


        public GeocalcResult DistanceOffCourse(Geog from, double azimuth, Geog to, EllipsoidType ep,
            out double xte) {
            // The ellipsoid is ignored; the result is always spherical.
            return this.DistanceOffCourse(from, azimuth, to, out xte);
        }

        public GeocalcResult AzElDist(Geog P1, Geog P2, out double azim, out double elev, out double dist) {
            return AzElDist(P1, P2, out azim, out elev, out dist, Geog.AltitudeRequired);
        }

        public GeocalcResult AzElDist(Geog P1, Geog P2, out double azim, out double elev, out double dist, bool slant) {
            double a = 0, d = 0;
            azim = Double.NaN;
            elev = Double.NaN;
            dist = Double.NaN;
            GeocalcResult ret = GeocalcResult.IllegalInput;

            // Identical coordinates succeed at once with azimuth 0 and distance 0.
            if (P1.Latitude == P2.Latitude && P1.Longitude == P2.Longitude) {
                a = 0;
                d = 0;
                ret = GeocalcResult.Success;
            } else
                if (CaldeviaMath.fabs(P1.Longitude - CaldeviaMath.PI) > 1E-12) {
                    double incrangle;
                    // diff1 is the eastward longitude difference and diff2 the westward one, each
                    // taken modulo 2π; the smaller of the two picks the direction of travel below.
                    double diff1 = CaldeviaMath.MOD(P2.Longitude - P1.Longitude, CaldeviaMath.TWO_PI);
                    double diff2 = CaldeviaMath.MOD(P1.Longitude - P2.Longitude, CaldeviaMath.TWO_PI);
                    // Difference of the Mercator-stretched latitudes, ln(tan(φ/2 + π/4)), which
                    // gives the rhumb line its constant bearing.
                    double v = CaldeviaMath.log(CaldeviaMath.tan(P2.Latitude / 2 + CaldeviaMath.PI / 4) / CaldeviaMath.tan(P1.Latitude / 2 + CaldeviaMath.PI / 4));
                    double lamcoef;
                    // With equal latitudes v is about 0 and dividing by it would blow up, so the
                    // east-west scale of that parallel, cos(lat), is used instead.
                    if (CaldeviaMath.fabs(P2.Latitude - P1.Latitude) < 1E-12) {
                        lamcoef = CaldeviaMath.cos(P1.Latitude);
                    } else {
                        lamcoef = (P2.Latitude - P1.Latitude) / v;
                    }

                    if (diff2 < diff1) {
                        // A westward course gives a negative atan2 angle, which is wrapped into 0
                        // to 2π. The distance is sqrt((lamcoef·Δλ)² + Δφ²), an angle on the
                        // sphere.
                        a = CaldeviaMath.MOD(CaldeviaMath.atan2(-diff2, v), CaldeviaMath.TWO_PI);
                        incrangle = CaldeviaMath.sqrt(CaldeviaMath.SQR(lamcoef) * CaldeviaMath.SQR(diff2) +
                            CaldeviaMath.SQR(P2.Latitude - P1.Latitude));
                    } else {
                        a = CaldeviaMath.MOD(CaldeviaMath.atan2(diff1, v), CaldeviaMath.TWO_PI);
                        incrangle = CaldeviaMath.sqrt(CaldeviaMath.SQR(lamcoef) * CaldeviaMath.SQR(diff1) +
                            CaldeviaMath.SQR(P2.Latitude - P1.Latitude));
                    }
                    // Converts the angular distance into metres.
                    d = CaldeviaMath.RAD2M(incrangle);
                    ret = GeocalcResult.Success;
                }
            
            if (ret == GeocalcResult.Success) {
                azim = a;
                dist = d;
                // elev here is the height difference P1 minus P2, not an angle; without slant it
                // is 0.
                elev = (slant) ? P1.Altitude - P2.Altitude : 0;
            }

            return ret;
        }

        public GeocalcResult AzElDist(Geog from, Geog to, EllipsoidType ep, out double azimuth, out double elevation, out double dist) {
            return AzElDist(from, to, out azimuth, out elevation, out dist);
        }

        // distance is in meters.
        public GeocalcResult MovePoint(Geog P1, double azimuth, double elevation, double distance, out Geog P2) {
            return MovePoint(P1, azimuth, elevation, distance, out P2, Geog.AltitudeRequired);
        }

        public GeocalcResult MovePoint(Geog P1, double azimuth, double elevation, double distance, out Geog P2,
            bool slant) {
            double lat = 0, lon = 0;
            GeocalcResult ret = GeocalcResult.IllegalInput;
            P2 = new Geog();

            // A distance below 1E-12 returns the start point unchanged.
            if (CaldeviaMath.fabs(distance) < 1E-12) {
                lat = P1.Latitude;
                lon = P1.Longitude;
                ret = GeocalcResult.Success;
            } else
                if (CaldeviaMath.fabs(P1.Longitude - CaldeviaMath.PI) > 1E-12) {
                    double d = CaldeviaMath.M2RAD(distance);
                    // The latitude moves by d·cos(azimuth): azimuth 0 puts the whole distance into
                    // latitude, and π/2 leaves latitude unchanged, in which case lamcoef becomes
                    // cos(lat).
                    lat = P1.Latitude + d * CaldeviaMath.cos(azimuth);
                    double v = CaldeviaMath.log(CaldeviaMath.tan(lat / 2 + CaldeviaMath.PI / 4) / CaldeviaMath.tan(P1.Latitude / 2 + CaldeviaMath.PI / 4));
                    double lamcoef;
                    if (CaldeviaMath.fabs(lat - P1.Latitude) < 1E-12) {
                        lamcoef = CaldeviaMath.cos(P1.Latitude);
                    } else {
                        lamcoef = (lat - P1.Latitude)/v;
                    }
                    double increment = d * CaldeviaMath.sin(azimuth) / lamcoef;
                    // The longitude is shifted by π, wrapped modulo 2π and shifted back, so it
                    // wraps around the ±π meridian.
                    lon = CaldeviaMath.MOD(P1.Longitude + increment + CaldeviaMath.PI, CaldeviaMath.TWO_PI) - CaldeviaMath.PI;
                    ret = GeocalcResult.Success;
                }

            if (ret == GeocalcResult.Success) {
                P2.Latitude = lat;
                P2.Longitude = lon;
                // The altitude drops by elevation when slant is set, which matches the P1 minus P2
                // convention in AzElDist.
                P2.Altitude = P1.Altitude - ((slant) ? elevation : 0);
            }

            return ret;
        }

        public GeocalcResult MovePoint(Geog from, double azim, double elevation, double distance, EllipsoidType ep, out Geog to) {
            // The ellipsoid is ignored and the slant flag falls back to Geog.AltitudeRequired.
            return MovePoint(from, azim, elevation, distance, out to, Geog.AltitudeRequired);
        }


        public string Name {
            get { return "Loxodrome"; }
        }

        #endregion




        #region IGeoCalc Members

        

        public GeocalcResult AzElDist(Geog from, Geog to, EllipsoidType ell, out double azimuth, out double elevation, out double dist, bool slant) {
            return AzElDist(from, to, out azimuth, out elevation, out dist, slant);
        }

        public GeocalcResult MovePoint(Geog from, double azim, double elevation, double distance, EllipsoidType ell, out Geog to, bool slant) {
            return MovePoint(from, azim, elevation, distance, out to, slant);
        }

        #endregion
    }
}
