using System;

namespace Taltezo.Services.GeoLib {
    /// <summary>
    /// Wraps a copy of EllPar so later edits to the caller's struct do not reach this object.
    /// </summary>
    public class Ellipsoid {

        /// <summary>
        /// Constructor for an ellipsoid. Should only be instantiated through EllipsoidFactory!
        /// </summary>
        /// <param name="ellipsoidType"></param>
        internal Ellipsoid(EllipsoidType t, EllPar ell) {
            this.Type = t;
            this.Name = Geocalc.GetEllipsoidName(t);
            this.Description = Geocalc.GetEllipsoidDescription(t);
            this.EllipsoidParameters = new EllPar(ell);
        }

        public override string ToString() {
            return this.Name;
        }

        /// <summary>
        /// Equality and hash rest on Type only, matching the one-instance-per-type factory cache.
        /// </summary>
        public override bool Equals(Object obj) {
            Ellipsoid ell = obj as Ellipsoid;     // try to cast obj into an Ellipsoid instance
            return (ell != null && ell.Type == this.Type);
        }

        public override int GetHashCode() {
            return this.Type.GetHashCode();
        }

        #region Ellipsoid parameters

        public EllipsoidType Type { get; private set; }                 // this ellipsoid's type
        public string Name { get; private set; }                        // this ellipsoid's name
        public string Description { get; private set; }                 // this ellipsoid's description
        public EllPar EllipsoidParameters { get; private set; }         // Value struct containing a copy of the parameters

        public double SemiMajorAxis { get { return a; } }               // semi major axis a in meters
        public double SemiMinorAxis { get { return b; } }               // semi minor axis b in meters
        /// <summary>
        /// a and b are taken from the parameters; e.g. a=6378137, b=6356752.3 gives f near
        /// 1/298.26.
        /// </summary>
        public double Flattening { get { return (a - b) / a; } }        // flattening factor: f = (a-b)/a => f = 1 - (b/a)
        public double FlatteningInverse { get { return 1 / f; } }       // inverse flattening: f = (a-b)/a => 1/f = a / (a - b) => 1/f = 1 / (1 - b / a)
        public double FirstEccentricity { get { return Math.Sqrt(1.0 - (b*b)/(a*a)); } }// first eccentricity: e = (a^2-b^2)/a^2 = sqrt((a^2-b^2)/a^2) = sqrt(1 - (b/a)^2)
        public double FirstEccentricitySquared { get { return (a * a - b * b) / (a * a); } }   // squared first eccentricity: e^2 = (a^2-b^2)/a^2 = 1 - (b/a)^2
        public double SecondEccentricity { get { return Math.Sqrt(a * a / (b * b) - 1.0); } }   // second eccentricity: e' = sqrt(a^2/b^2 - 1) = sqrt((a^2-b^2)/b^2)
        public double SecondEccentricitySquared { get { return (a * a - b * b) / (b * b); } }   // squared second eccentricity: ei^2 = (a^2-b^2)/b^2

        // As above, but shorter names for use in internal calculations.
        public double e { get { return FirstEccentricity; } }           // first eccentricity
        public double ei { get { return SecondEccentricity; } }         // second eccentricity
        public double a { get { return this.EllipsoidParameters.a; } }  // semi major axis
        public double b { get { return this.EllipsoidParameters.b; } }  // semi minor axis
        public double c { get { return this.EllipsoidParameters.c; } }  // meridian radius at poles (Dotted where shown in later versions) F.23 Fofonoff and Millard, 1983, 43 (15)
        public double f { get { return this.EllipsoidParameters.f; } }  // flattening
        public double e2 { get { return this.EllipsoidParameters.e2; } }// squared first eccentricity
        public double ei2 { get { return this.EllipsoidParameters.ei2;}}// squared second eccentricity
        public double a1 { get { return a * (1.0 - e2); } }             // semi major axis * (1 - e2). Used by several other calculations.

        #endregion


        /// <summary>
        /// Calculates the polar radius of curvature. c
        /// </summary>
        public double PolarRoc
        { // R0
            get { return this.EllipsoidParameters.c; } // F.23 Fofonoff and Millard, 1983
        }

        /// <summary>
        /// Calculates the meridian radius of curvature 
        /// </summary>
        /// <param name="lat">Latitude in radians</param>
        /// <returns>Meridian Radius of Curvature, Rm (distance along great circle defined by lat)</returns>
        public double MeridianRoc(double lat)
        { // Rm(phi)
            // Rm = c / (1 + ei2·cos²φ)^1.5; at the poles cos φ = 0 so Rm equals c.
            return PolarRoc / Math.Pow(1.0 + EllipsoidParameters.ei2 * Math.Pow(Math.Cos(lat), 2.0), 3.0 / 2.0);
            // F.25 Fofonoff and Millard, 1983, 44 formula, with second eccentricity, could be written in the code above as an implicit multiplication of (rRoP*rRoP*rRoP)
        }

        /// <summary>
        /// Calculates the meridian radius of curvature (Dc. 1-37)
        /// </summary>
        /// <param name="lat">The latitude, in radians.</param>
        /// <returns></returns>
        public double Merk(double lat)
        {
            double h;
            h = Math.Sin(lat);
            // h = sqrt(1 - e2·sin²φ) is cubed in the next two steps, giving a(1-e2)/W³.
            h = Math.Sqrt(1.0 - EllipsoidParameters.e2 * h * h);
            h = h * h;
            h = h * Math.Sqrt(h);
            return a1 / h;
        }

        /// <summary>
        /// Calculates the prime vertical radius of curvature (Dc. 1-38)
        /// </summary>
        /// <param name="lat">The latitude, in radians.</param>
        /// <returns></returns>
        public double Perk(double lat)
        {
            double h;
            h = Math.Sin(lat);
            // N = a / sqrt(1 - e2·sin²φ); at the equator N equals a.
            return EllipsoidParameters.a / Math.Sqrt(1.0 - EllipsoidParameters.e2 * h * h);
        }

        /// <summary>
        /// Calculates the prime vertical radius of curvature. 
        /// </summary>
        /// <param name="lat">Latitude in radians</param>
        /// <returns>returns the prime vertical radius of curvature (distance along equator defined by lat)</returns>
        public double PrimeVerticalRoc(double lat)
        { // Rv
            // Same N via the second eccentricity: c / sqrt(1 + ei2·cos²φ); at the poles it equals
            // c.
            return PolarRoc / Math.Sqrt(1.0 + EllipsoidParameters.ei2 * Math.Pow(Math.Cos(lat), 2.0));
            // F.23 Fofonoff and Millard, 1983, 43 formula, with second eccentricity
        }

        #region Ellipsoid parameter calculations

        public double AB_C {
            get { return Ellipsoid.AC_B(this.EllipsoidParameters.a, this.EllipsoidParameters.b); }
        }
        public double AB_E2 {
            get { return (this.EllipsoidParameters.a * this.EllipsoidParameters.a - this.EllipsoidParameters.b * this.EllipsoidParameters.b) / (this.EllipsoidParameters.a * this.EllipsoidParameters.a); }
        }
        public double AB_EI2 {
            get { return (this.EllipsoidParameters.a * this.EllipsoidParameters.a - this.EllipsoidParameters.b * this.EllipsoidParameters.b) / (this.EllipsoidParameters.b * this.EllipsoidParameters.b); }
        }
        public double AB_F {
            get { return (this.EllipsoidParameters.a - this.EllipsoidParameters.b) / this.EllipsoidParameters.a; }
        }

        /// <summary>
        /// Static converters named by their inputs and output; from a and polar radius c, b = a²/c.
        /// </summary>
        public static double AC_B(double a, double c) {
            return (a * a) / c;
        }
        /// <summary>
        /// These use c as the larger value, so e2 = (c²-a²)/c² only makes sense when c &gt; a.
        /// </summary>
        public static double AC_E2(double a, double c) {
            return (c * c - a * a) / (c * c);
        }
        public static double AC_EI2(double a, double c) {
            return (c * c - a * a) / (a * a);
        }
        public double AC_F {
            get { return (this.EllipsoidParameters.c - this.EllipsoidParameters.a) / this.EllipsoidParameters.c; }
        }

        public static double AE2_B(double a, double e2) {
            // 1 - e2 must be positive; e2 ≥ 1 gives NaN or infinity.
            return a * Math.Sqrt(1 - e2);
        }
        public static double AE2_C(double a, double e2) {
            return a / Math.Sqrt(1 - e2);
        }
        public static double AE2_EI2(double a, double e2) {
            return e2 / (1 - e2);
        }
        public static double AE2_F(double a, double e2) {
            return 1 - Math.Sqrt(1 - e2);
        }

        public static double AEI2_B(double a, double ei2) {
            return a / Math.Sqrt(1 + ei2);
        }
        public static double AEI2_C(double a, double ei2) {
            return a * Math.Sqrt(1 + ei2);
        }
        public static double AEI2_E2(double a, double ei2) {
            return ei2 / (1 + ei2); 
        }
        public static double AEI2_F(double a, double ei2) {
            return 1 - 1 / Math.Sqrt(1 + ei2);
        }

        public static double AF_B(double a, double f) {
            return a * (1 - f);
        }
        public static double AF_C(double a, double f) {
            return a / (1 - f);
        }
        public static double AF_E2(double a, double f) {
            // e2 = f(2 - f); e.g. f = 0.0033528 gives e2 about 0.0066944.
            return f * (2 - f);
        }
        public static double AF_EI2(double a, double f) {
            return (f * (2 - f)) / (Math.Pow(1 - f,2));
        }
        #endregion
    }
}
