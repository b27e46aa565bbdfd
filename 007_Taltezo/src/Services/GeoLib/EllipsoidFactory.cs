using System;
using System.Collections.Generic;

namespace Taltezo.Services.GeoLib {
    /// <summary>
    /// Caches one Ellipsoid per type; the static dictionary has no locking, so concurrent first
    /// calls can race.
    /// </summary>
    public class EllipsoidFactory {
        private static Dictionary<EllipsoidType, Ellipsoid> ellipsoids = null;

        /// <summary>
        /// Get an instance of the Ellipsoid 
        /// </summary>
        /// <returns>An Ellipsoid object with pre-calculated property values.</returns>
        public static Ellipsoid GetEllipsoid(EllipsoidType t) {
            if (ellipsoids == null)
                ellipsoids = new Dictionary<EllipsoidType, Ellipsoid>();

            if (!ellipsoids.ContainsKey(t)) {
                // Make sure the static EllipsoidTable member in class Geocalc gets initialized.
                Geocalc.CheckConsistency();

                EllPar retval = new EllPar();
                GeocalcResult gr = Geocalc.Ellipsoid(t, ref retval);
                // this should only happen after a major typo
                if (gr != GeocalcResult.Success)
                    throw new ArgumentException(string.Format("{0} is not a supported ellipsoid type", t));
                ellipsoids.Add(t, new Ellipsoid(t, retval));
            }

            return ellipsoids[t];
        }

        /// <summary>
        /// Gets an instance of the default ellipsoid.
        /// </summary>
        public static Ellipsoid DefaultEllipsoid {
            // Resolved through the DEFAULT key, which is cached until SetDefaultEllipsoid
            // changes the default.
            get { return EllipsoidFactory.GetEllipsoid(EllipsoidType.DEFAULT); }
        }

        /// <summary>
        /// Sets the geocalc default ellipsoid.
        /// </summary>
        /// <param name="t">The ellipsoid to be used as default.</param>
        public static bool SetDefaultEllipsoid(EllipsoidType t) {
            bool ok = Geocalc.SetDefaultEllipsoid(t) == GeocalcResult.Success;
            if (ok && ellipsoids != null)
                ellipsoids.Remove(EllipsoidType.DEFAULT);
            return ok;
        }

    }

}
