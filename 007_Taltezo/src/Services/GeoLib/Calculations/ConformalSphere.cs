/*
 * Implements IGeoCalc for a conformal-sphere model. The shorter AzElDist and MovePoint overloads
 * fill in defaults, the WGS 1984 ellipsoid and Geog.AltitudeRequired as the slant flag, and
 * forward to the full overloads. The full overloads check the input, turn each Geog into a
 * latitude/longitude/altitude array and hand the calculation to Geocalc. They then convert between
 * the elevation angle that Geocalc uses and the height difference that the callers see.
 */
using System;
using System.Linq;
using Taltezo.Services.Calculations;

namespace Taltezo.Services.GeoLib.Calculations {
    public class ConformalSphere : IGeoCalc {
        #region IGeoCalc Members

        public GeocalcResult DistanceOffCourse(Geog from, double azimuth, Geog to, out double xte) {
            throw new Exception("The method or operation is not implemented.");
        }


        public GeocalcResult DistanceOffCourse(Geog from, double azimuth, Geog to, EllipsoidType ep, out double xte) {
            throw new Exception("The method or operation is not implemented.");
        }

        public GeocalcResult DistanceOffCourse(Geog from, Geog now, Geog to, out double xte) {
            throw new Exception("The method or operation is not implemented.");
        }

        public GeocalcResult DistanceOffCourse(Geog from, Geog now, Geog to, EllipsoidType ep, out double xte) {
            throw new Exception("The method or operation is not implemented.");
        }

        public GeocalcResult AzElDist(Geog from, Geog to, out double azimuth, out double elevation, out double dist) {
            return AzElDist(from, to, out azimuth, out elevation, out dist, Geog.AltitudeRequired);
        }

        public GeocalcResult AzElDist(Geog from, Geog to, out double azimuth, out double elevation, out double dist,
            bool slant) {
            return AzElDist(from, to, EllipsoidType.WGS_1984, out azimuth, out elevation, out dist, slant);
        }

        public GeocalcResult AzElDist(Geog p1, Geog p2, EllipsoidType p, out double azim, out double elev, out double dist) {
            return AzElDist(p1, p2, p, out azim, out elev, out dist, Geog.AltitudeRequired);
        }

        public GeocalcResult AzElDist(Geog p1, Geog p2, EllipsoidType p, out double azim, out double elev, out double dist, bool slant) {
            // Works on new instances built from the inputs, so the altitude reset below writes to
            // these and not to p1 and p2.
            Geog local1 = new Geog(p1), local2 = new Geog(p2);
            // All outputs start as NaN, so every early return leaves them as NaN.
            azim = Double.NaN; elev = Double.NaN; dist = double.NaN;

            if(!Geog.IsValid(local1) || !Geog.IsValid(local2)) {
                return GeocalcResult.IllegalInput;
            }

            // With slant, an altitude difference above 100000 is refused as SuspiciousInput before
            // any calculation is done.
            if(slant && Math.Abs(local1.Altitude-local2.Altitude) > 100000) {
                return GeocalcResult.SuspiciousInput;
            }

            // Without slant, or when either altitude is missing, both heights become 0 and the
            // result is surface only.
            if(!slant || Double.IsNaN(local1.Altitude) || Double.IsNaN(local2.Altitude)) {
                local1.Altitude = 0;
                local2.Altitude = 0;
            }

            double[] lat1lon1HgtA = { local1.Latitude, local1.Longitude, local1.Altitude };
            double[] lat2lon2HgtA = { local2.Latitude, local2.Longitude, local2.Altitude };

            GeocalcResult res = Geocalc.AzElDist(lat1lon1HgtA, lat2lon2HgtA, p, ref azim, ref elev, ref dist);
            // On success the elevation angle is turned into a height difference, for example dist
            // 1000 and elev 0.1 rad give elev = -1000 * sin(0.1) ≈ -99.8.
            if(res == GeocalcResult.Success) {
                // dist is now be the great circle distance, correct it with the elevation
                elev = -1*dist*Math.Sin(elev);
            }

            // The Geocalc result is returned; on failure the outputs may still be NaN.
            return res;
        }

        public GeocalcResult MovePoint(Geog from, double azim, double elevation, double distance, out Geog to) {
            return MovePoint(from, azim, elevation, distance, out to, Geog.AltitudeRequired);
        }

        public GeocalcResult MovePoint(Geog from, double azim, double elevation, double distance, out Geog to, bool slant) {
            return this.MovePoint(from, azim, elevation, distance, EllipsoidType.WGS_1984, out to, slant);
        }

        public GeocalcResult MovePoint(Geog p1, double azim, double elev, double dist, EllipsoidType ell, out Geog p2) {
            return MovePoint(p1, azim, elev, dist, ell, out p2, Geog.AltitudeRequired);
        }

        public GeocalcResult MovePoint(Geog p1, double azim, double elev, double dist, EllipsoidType ell, out Geog p2,
            bool slant) {
            // Starts as IllegalInput, which is what comes back when p1 is invalid or azim or dist
            // is NaN; p2 is then an empty Geog.
            GeocalcResult res = GeocalcResult.IllegalInput;
            p2 = new Geog();
            if(Geog.IsValid(p1) && !Double.IsNaN(azim) && !Double.IsNaN(dist)) {
                double computedElev = 0;
                // Without slant, or with a missing start altitude or elevation, the move stays at
                // constant height.
                if(!slant || Double.IsNaN(p1.Altitude) || Double.IsNaN(elev)) {
                    elev = 0;
                }

                // Turns the height difference into an angle, the inverse of the conversion in
                // AzElDist: elev 100 over dist 1000 gives -atan2(100, 1000) ≈ -0.0997 rad. When
                // dist is not positive or elev is 0, the angle stays 0.
                if(dist > 0 && elev != 0) {
                    computedElev = -Math.Atan2(elev, dist);
                }

                double[] p1llh = { p1.Latitude, p1.Longitude, p1.Altitude };
                // Starts as NaN, so any entry that Geocalc does not fill is caught by the validity
                // check below.
                double[] result = {Double.NaN, Double.NaN, Double.NaN};

                res = Geocalc.MovePoint(p1llh, ell, azim, computedElev, dist, result);
                p2.Latitude = result[0];
                p2.Longitude = result[1];
                p2.Altitude = result[2];

                // An invalid resulting point turns even a successful Geocalc result into
                // NoConvergence.
                if(!Geog.IsValid(p2)) {
                    res = GeocalcResult.NoConvergence;
                }
            }

            return res;
        }
        public string Name {
            get { return "Conformal Sphere"; }
        }

        #endregion

    }
}
