/*
 * Wraps a native geodesy library through P/Invoke and adds small managed helpers on top of it. The
 * extern functions take positions as latitude, longitude and height or as double arrays, and they
 * return results through ref parameters or caller-allocated arrays; many also return a
 * GeocalcResult status. Several managed methods check inputs with the IsValid methods of Geog,
 * Cart and EulerAngles, make one extern call, and turn bad input or a failed call into null or
 * NaN. Static flags control native use: the consistency check repeats until it first succeeds. The
 * geoid model opens lazily and stays open until CloseGeoidHeight, after which it can be opened
 * afresh.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;



namespace Taltezo.Services.GeoLib{
    public class Geocalc {

        /// <summary>
        /// Every DllImport in the class names this constant, so all entry points bind to one native
        /// library, loaded by this file name from the process's DLL search path.
        /// </summary>
        private const string DLLFILE = "swlibDLL.dll";

        #region " Imports "

        /* Ellipsoid */
        [DllImport(DLLFILE, CharSet=CharSet.Ansi)]
        internal static extern int geolib_CheckConsistency(
            EllipsoidType ell_chk,
            DatumType ds,
            DatumShiftType dst,
            UtmZoneMode uzm);

        /* Geodetic calculations */
        [DllImport(DLLFILE, EntryPoint="geolib_AzElDist")]
        public static extern GeocalcResult AzElDist(
            double[] p1,
            double[] p2,
            EllipsoidType t,
            ref double azim,
            ref double elev,
            ref double dist);


        /// <summary>
        /// Unlike AzElDist this has no ref outputs, so any position it produces can only come back
        /// through the p2 array, which the caller allocates.
        /// </summary>
        [DllImport(DLLFILE, EntryPoint="geolib_MovePoint")]
        public static extern GeocalcResult MovePoint(
            double[] p1,
            EllipsoidType t,
            double azim,
            double elev,
            double dist,
            double[] p2) ;


        // Calculates the great circle distance and azimuth between two geodetic
        // positions.
        [DllImport(DLLFILE, EntryPoint="geolib_GCAzElDist")]
        public static extern GeocalcResult GCAzElDist(
            double[] p1,

            double[] p2,

            EllipsoidType t,

            ref double crs12,

            ref double dist);




        /* Ellipsoid functions */
        [DllImport(DLLFILE, EntryPoint="geolib_Ellipsoid")]
        internal static extern GeocalcResult Ellipsoid(
            EllipsoidType t,
            ref EllPar ell);

        // Treated as EllipsoidType with "user defined" parameters!
        [DllImport(DLLFILE, EntryPoint="geolib_SetDefaultEllipsoid")]
        internal static extern GeocalcResult SetDefaultEllipsoid(
            EllipsoidType t);

        /// <summary>
        /// Unlike SetDefaultEllipsoid, this returns the ellipsoid value itself rather than a
        /// GeocalcResult.
        /// </summary>
        [DllImport(DLLFILE, EntryPoint="geolib_GetDefaultEllipsoid")]
        internal static extern EllipsoidType GetDefaultEllipsoid();



        // Shifts datum. Supports one-stage direct and inverse shifts 
        // to/from WGS-84.
        [DllImport(DLLFILE, EntryPoint="geolib_DatumShift")]
        internal static extern GeocalcResult DatumShift(
            DatumShiftType dst,

            double lat,

            double lon,

            double hgt,

            ref double lat_c,

            ref double lon_c,

            ref double hgt_c);



        /* UTM - geographic functions */

        // Transforms geodetic coordinates to UTM grid.
        [DllImport(DLLFILE, EntryPoint="geolib_GeogToUtm")]
        internal static extern GeocalcResult GeogToUtm(
            double lat,

            double lon,

            double cm,

            EllipsoidType ell,

            ref double N,

            ref double E);

        // UTM -> geogprahic
        [DllImport(DLLFILE, EntryPoint="geolib_UtmToGeog")]
        internal static extern GeocalcResult UtmToGeog(
            double N,

            double E,

            double cm,

            short sh,

            EllipsoidType ell,

            ref double lat,

            ref double lon);

        // Returns central meridian for the given UTM zone.
        [DllImport(DLLFILE, EntryPoint="geolib_UTMzone2cm")]
        internal static extern double UTMzone2cm(
            int zone);

        // Returns UTM zone number containing the specified central 
        // meridian.
        [DllImport(DLLFILE, EntryPoint="geolib_UTMcm2zone")]
        internal static extern int UTMcm2zone(
            double cm);

        // Returns central meridian for automatic extended UTM zone at the
        // specified position.
        [DllImport(DLLFILE, EntryPoint="geolib_UTMcmAE")]
        internal static extern double UTMcmAE(
            double lat,

            double lon);

        // Returns central meridian for the UTM given zone at 
        // the specified position.
        [DllImport(DLLFILE, EntryPoint="geolib_UTMcm")]
        internal static extern double UTMcm(
            double lat,

            double lon,

            int zone);

        //  Returns the UTM beltID for given position.
        [DllImport(DLLFILE, EntryPoint="geolib_UtmBelt")]
        internal static extern char UtmBelt(
            double lat,

            double lon);


        /* Geocentric functions */

        [DllImport(DLLFILE, EntryPoint="geolib_GeogToEcef")]
        internal static extern void GeogToEcef(

            double lat,

            double lon,

            double hgt,

            EllipsoidType ell,

            ref double x,

            ref double y,

            ref double z);

        [DllImport(DLLFILE, EntryPoint="geolib_EcefToGeog")]
        internal static extern void EcefToGeog(

            double x,

            double y,

            double z,

            EllipsoidType ell,

            ref double lat,

            ref double lon,

            ref double hgt);


        /* Navigation */
        [DllImport(DLLFILE, EntryPoint="geolib_MovePosition")]
        internal static extern GeocalcResult MovePosition(

            double lat,

            double lon,

            double hgt,

            double[] ea,

            double[] arm,

            ref double tlat,

            ref double tlon,

            ref double thgt);

        /// <summary>
        /// The managed TransformSpeed wrapper below calls this, passing the velocity as sp and
        /// reading the result back from tsp.
        /// </summary>
        [DllImport(DLLFILE, EntryPoint="geolib_TransformSpeed")]
        internal static extern void gl_TransformSpeed(
            double[] sp,
            double[] asp,
            double[] arm,
            double[] ea,
            double[] tsp);

        /* Geoid height */
        [DllImport(DLLFILE)]
        internal static extern double geolib_GeoidHgt(
            double lat,
            double lon) ;

        /// <summary>
        /// InitGeoidHeight passes a path here that ends in a slash or a backslash.
        /// </summary>
        [DllImport(DLLFILE, EntryPoint="geolib_GeoidSetSearchPath")]
        internal static extern void SetGeoidSearchPath(
			string search_path);


        /// <summary>
        /// The argument is the integer value of a GeoidModel, and InitGeoidHeight treats any
        /// nonzero return as a successfully opened model.
        /// </summary>
        [DllImport(DLLFILE, EntryPoint="geolib_GeoidHgtOpen")]
        internal static extern int OpenGeoidModel(
			int model);


        /// <summary>
        /// Called only from CloseGeoidHeight, and only while a model is marked valid.
        /// </summary>
        [DllImport(DLLFILE, EntryPoint="geolib_GeoidHgtClose")]
        internal static extern void CloseGeoidModel() ;


        #endregion



        #region " Ellipsoid methods/properties "

        // Returns a string with the name of the specified ellipsoid.
        public static string GetEllipsoidName(EllipsoidType et) {
            // Any value without a case, including UNKNOWN, falls to the default and yields
            // "unknown". GetEllipsoidDescription tests for that exact string.
            switch (et) {
                case EllipsoidType.AIRY_1830:
                    return "AIRY 1830";

                case EllipsoidType.AUSTRALIAN_NATIONAL:
                    return "Australian National";

                case EllipsoidType.BESSEL_1841:
                    return "Bessel 1841";

                case EllipsoidType.BESSEL_1841_NAMIBIA:
                    return "Bessel 1841 (Namibia)";

                case EllipsoidType.CLARKE_1866:
                    return "Clarke 1866";

                case EllipsoidType.CLARKE_1880:
                    return "Clarke 1880";

                case EllipsoidType.INTERNATIONAL_1924:
                    return "International 1924";

                case EllipsoidType.EVEREST_1830:
                    return "Everest 1830";

                case EllipsoidType.EVEREST_1948:
                    return "Everest 1948";

                case EllipsoidType.EVEREST_1956:
                    return "Everest 1956";

                case EllipsoidType.EVEREST_1969:
                    return "Everest 1969";

                case EllipsoidType.EVEREST_BRUNEI:
                    return "Everest Brunei";

                case EllipsoidType.FISCHER_1960:
                    return "Fischer 1960";

                case EllipsoidType.FISCHER_1968:
                    return "Fischer 1968";

                case EllipsoidType.GRS_1967:
                    return "GRS 1967";

                case EllipsoidType.GRS_1980:
                    return "GRS 1980";

                case EllipsoidType.HAYFORD_1910:
                    return "Hayford 1910";

                case EllipsoidType.HELMERT_1906:
                    return "Helmert 1906";

                case EllipsoidType.HOUGH:
                    return "Hough";

                case EllipsoidType.KRASSOVSKY:
                    return "Krassovsky";

                case EllipsoidType.MODIFIED_AIRY:
                    return "Modified AIRY";

                case EllipsoidType.MODIFIED_FISCHER_1966:
                    return "Modified Fishcer 1966";

                case EllipsoidType.NORSK_MODIFISERT_BESSEL:
                    return "Norwegian modified Bessel";

                case EllipsoidType.SOUTH_AMERICAN_1969:
                    return "South American 1969";

                case EllipsoidType.WGS_1960:
                    return "WGS 1960";

                case EllipsoidType.WGS_1966:
                    return "WGS 1966";

                case EllipsoidType.WGS_1972:
                    return "WGS 1972";

                case EllipsoidType.WGS_1984:
                    // This name has no space, unlike the WGS 1960 and 1966 names, so the
                    // description reads "The WGS84 ellipsoid".
                    return "WGS84";
                
                default:
                    return "unknown";
            }
        }


        // Return an ellipsoid description.
        // The difference between this and GetEllipsoidName is the "The"
        // prepended to the name.
        public static string GetEllipsoidDescription(EllipsoidType et) {
            // The result depends on the exact "unknown" text from GetEllipsoidName. BESSEL_1841
            // gives "The Bessel 1841 ellipsoid", and an unlisted value gives "unknown ellipsoid".
            // If the default text there changes, unknown values would also get "The" prepended.
            string name = GetEllipsoidName(et);
            if (!name.Equals("unknown"))
                return string.Format("The {0} ellipsoid", GetEllipsoidName(et));
            else
                return "unknown ellipsoid";
        }


        // Determines the origin ellipsoid of the specified datum shift.
        // If there is no defined ellipsoid, EllipsoidType.UNKNOWN 
        // is returned.
        public static EllipsoidType OriginEllipsoid(DatumShiftType dst) {
            // Cases are grouped by the source datum. Shifts leaving ED50, ED87 or an Aratu datum
            // start on International 1924, and every WGS84_TO_ shift starts on WGS 1984. A new
            // DatumShiftType must be added here, or it reports UNKNOWN.
            switch (dst) {
                case DatumShiftType.ED50_TO_WGS84:
                case DatumShiftType.ED50_TO_ED87:
                    return EllipsoidType.INTERNATIONAL_1924 ;

                case DatumShiftType.ED87_TO_WGS84:
                case DatumShiftType.ED87_TO_ED50:
                case DatumShiftType.ARATU_BAHIA_TO_WGS84:
                case DatumShiftType.ARATU_CAMPOS_TO_WGS84:
                case DatumShiftType.ARATU_ES_TO_WGS84:
                case DatumShiftType.ARATU_SANTOS_TO_WGS84:
                    return EllipsoidType.INTERNATIONAL_1924 ;

                case DatumShiftType.NAD27_TO_WGS84:
                    return EllipsoidType.CLARKE_1866;

                case DatumShiftType.WGS84_TO_NAD27:
                case DatumShiftType.WGS84_TO_ED50:
                case DatumShiftType.WGS84_TO_ED87:
                case DatumShiftType.WGS84_TO_MINNA:
                case DatumShiftType.WGS84_TO_ARATU_BAHIA:
                case DatumShiftType.WGS84_TO_ARATU_CAMPOS:
                case DatumShiftType.WGS84_TO_ARATU_ES:
                case DatumShiftType.WGS84_TO_ARATU_SANTOS:
                case DatumShiftType.WGS84_TO_SIRGAS2000:
                    return EllipsoidType.WGS_1984;

                case DatumShiftType.MINNA_TO_WGS84:
                    return EllipsoidType.CLARKE_1880;

                case DatumShiftType.SIRGAS2000_TO_WGS84:
                    return EllipsoidType.GRS_1980;

                default:
                    return EllipsoidType.UNKNOWN;
            }
        }


        // Determines the target ellipsoid of the specified datum shift.
        // If there is no defined ellipsoid, EllipsoidType.UNKNOWN 
        // is returned.
        public static EllipsoidType TargetEllipsoid(DatumShiftType dst) {
            // Keyed on the destination datum, mirroring OriginEllipsoid. ED50_TO_ED87 maps to
            // International 1924 in both methods because both datums use that ellipsoid.
            // NAD27_TO_WGS84 gives Clarke 1866 there and WGS 1984 here.
            switch (dst) {
                case DatumShiftType.WGS84_TO_ED87:
                case DatumShiftType.ED50_TO_ED87:
                case DatumShiftType.WGS84_TO_ARATU_BAHIA:
                case DatumShiftType.WGS84_TO_ARATU_CAMPOS:
                case DatumShiftType.WGS84_TO_ARATU_ES:
                case DatumShiftType.WGS84_TO_ARATU_SANTOS:
                    return EllipsoidType.INTERNATIONAL_1924 ;

                case DatumShiftType.WGS84_TO_SIRGAS2000:
                    return EllipsoidType.GRS_1980;

                case DatumShiftType.NAD27_TO_WGS84:
                case DatumShiftType.ED50_TO_WGS84:
                case DatumShiftType.ED87_TO_WGS84:
                case DatumShiftType.MINNA_TO_WGS84:
                case DatumShiftType.ARATU_BAHIA_TO_WGS84:
                case DatumShiftType.ARATU_CAMPOS_TO_WGS84:
                case DatumShiftType.ARATU_ES_TO_WGS84:
                case DatumShiftType.ARATU_SANTOS_TO_WGS84:
                case DatumShiftType.SIRGAS2000_TO_WGS84:
                    return EllipsoidType.WGS_1984 ;
                
                case DatumShiftType.WGS84_TO_ED50:
                case DatumShiftType.ED87_TO_ED50:
                    return EllipsoidType.INTERNATIONAL_1924 ; 

                case DatumShiftType.WGS84_TO_NAD27:
                    return EllipsoidType.CLARKE_1866;

                case DatumShiftType.WGS84_TO_MINNA:
                    return EllipsoidType.CLARKE_1880;

                default:
                    return EllipsoidType.UNKNOWN;
            }
        }


        #endregion


        #region " GEODETIC CALCULATIONS "

        // Shifts the geographical position using one of the datum shifts available.
        // The altitude is also passed along for the calculation.
        // If the calculation fails we return null.
        public static Geog Transform(Geog from, DatumShiftType dst) {
            // Stays null unless the native shift reports Success, so callers must check for null.
            // The from argument must be non-null, because its fields are read before the call.
            Geog t = null;
            // Despite their names, these three receive the shifted latitude, longitude and height,
            // in that order. This matches DatumShift's lat_c, lon_c and hgt_c parameters and the
            // order of the Geog constructor arguments below.
            double new_heading = double.NaN;
            double new_attitude = double.NaN;
            double new_altitude = double.NaN;
            GeocalcResult result = DatumShift(dst, from.Latitude, from.Longitude, from.Altitude, ref new_heading, ref new_attitude, ref new_altitude);
            
            if (result == GeocalcResult.Success) {
                t = new Geog(new_heading, new_attitude, new_altitude);
            }
            
            return t;
        }

        // Returns the central meridian for a position and a universal Transverse Mercator
        // zone. The zone parameters can be specified with a zone mode (auto, auto extended or manual),
        // a zone number (used when zone mode is manual),
        // and finally an offset (also used when zone mode is manual).
        public static double GetCM(Geog pos, UtmZoneMode zone_mode, int man_zone, double man_offset) {
            // NaN is the result for an invalid position, so callers must test it with
            // double.IsNaN; comparing with == never matches NaN.
            double cm = double.NaN;
            if (Geog.IsValid(pos)) {
                switch (zone_mode) {
                    case UtmZoneMode.Auto:
                        // Auto mode passes -1 as the zone instead of a real zone number, and
                        // ignores man_zone and man_offset.
                        cm = UTMcm(pos.Latitude, pos.Longitude, -1);
                        break;

                    case UtmZoneMode.Manual:
                        // The offset is added in the same units that UTMcm returns. For example, a
                        // zone meridian of 9 plus a man_offset of 1.5 gives 10.5.
                        cm = UTMcm(pos.Latitude, pos.Longitude, man_zone) + man_offset;
                        break;

                    // Any mode other than Auto or Manual, including CONSISTENCY_CHECK, uses the
                    // automatic extended meridian.
                    default:
                        cm = UTMcmAE(pos.Latitude, pos.Longitude);
                        break;
                }
            }
            return cm;
        }


        // Transforms a geographical position to UTM based on the Central Meridian and
        // using the WGS 84 ellipsoid.
        public static GeocalcResult GeogToUtm(double Lat, double Lon, double cm, ref double N, ref double E) {
            // Overload resolution picks the six-parameter extern because of the extra
            // EllipsoidType argument, so this call does not recurse.
            return GeogToUtm(Lat, Lon, cm, EllipsoidType.WGS_1984, ref N, ref E);
        }


        // Transforms UTM grid values to geographical position using the WGS 84 ellipsoid.
        public static GeocalcResult UtmToGeog(double N, double E, double cm, short sh, ref double lat, ref double lon) {
            // Same pattern as above: sh passes through unchanged, the ellipsoid is fixed to WGS
            // 84, and the seven-parameter extern is called.
            return UtmToGeog(N, E, cm, sh, EllipsoidType.WGS_1984, ref lat, ref lon);
        }
        #endregion



        #region " NAVIGATION "

        /// <summary>
        /// Returns null when any of the three inputs fails its IsValid check or when MovePosition
        /// does not report Success. The angles and the lever arm reach native code as raw arrays.
        /// </summary>
        public static Geog Transform(Geog from, EulerAngles ea, Cart arm) {
            if (Geog.IsValid(from) && Cart.IsValid(arm) && EulerAngles.IsValid(ea)) {
                double hgt = double.NaN, lat = double.NaN, lon = double.NaN;
                if (MovePosition(from.Latitude, from.Longitude, from.Altitude, ea.Angles, arm.Coordinates, ref lat, ref lon, ref hgt) == GeocalcResult.Success) {
                    return new Geog(lat, lon, hgt);
                }
            }
            return null;
        }


         
        /// <summary>
        /// The result is only read from the array that was handed to the native call.
        /// </summary>
        public static Cart TransformSpeed(Cart vel, double[] angvel, Cart arm, double[] att) {
            // This method does no validation, unlike the navigation Transform. The vel and arm
            // arguments must be non-null, and angvel and att are passed through unchanged as
            // arrays.
            double[] sp       = new double[] { vel.X, vel.Y, vel.Z };
            // A new zero-filled three-element buffer that the native call writes the transformed
            // velocity into.
            double[] tsp      = new double[3];

            gl_TransformSpeed(sp, angvel, arm.Coordinates, att, tsp);

            return new Cart(tsp[0], tsp[1], tsp[2]);
        }
        #endregion



        #region " Consistency checking "


        /// <summary>
        /// Set only after the native check succeeds. A failed check leaves it false, so every later
        /// call repeats the check and throws again.
        /// </summary>
        static bool _checked = false;

        
        public static void CheckConsistency() {
            if (!_checked) {
                // Each enum is passed as its CONSISTENCY_CHECK member. According to the exception
                // below, a zero result means the managed and native ellipsoid definitions do not
                // match.
                int result = geolib_CheckConsistency(
                    EllipsoidType.CONSISTENCY_CHECK,
                    DatumType.CONSISTENCY_CHECK,
                    DatumShiftType.CONSISTENCY_CHECK,
                    UtmZoneMode.CONSISTENCY_CHECK);

                if (result == 0) {
                    throw new Exception("Ellipsoid definition mismatch! Check consistency with SwLib!");
                }
                _checked = true;
            }
        }
        #endregion


        #region " Geoid height "
        /// <summary>
        /// The values are cast to int and passed to OpenGeoidModel, so they must keep matching the
        /// model numbers the native library expects.
        /// </summary>
        public enum GeoidModel {  
			None = 0, 
			NKG = 1, 
			RN92 = 2, 
			NKGNEW = 3,
			STANAG4294 = 4};


        /// <summary>
        /// True only while a model is open, that is, after a successful open and before
        /// CloseGeoidHeight.
        /// </summary>
        static bool _validGeoidModel = false;
        /// <summary>
        /// Set after the first InitGeoidHeight attempt whether or not the open succeeded. A failed
        /// open is therefore not retried until CloseGeoidHeight clears this flag.
        /// </summary>
        static bool _geoidInitCalled = false;


        // Opens the default geoid height model (STANAG 4294) from the current directory.
        public static bool InitGeoidHeight() {
            // Environment.CurrentDirectory is read when this is called, so the model location
            // depends on the working directory at the first call.
            return InitGeoidHeight(GeoidModel.STANAG4294, Environment.CurrentDirectory);
        }

        
        // Sets the search path and opens the selected geoid model.
		public static bool InitGeoidHeight(GeoidModel selectedModel, string search_path)
		{
			// Only the first call does any work. Later calls return the cached validity and ignore
			// both arguments, so switching models requires calling CloseGeoidHeight first.
			if (!_geoidInitCalled) {
				// search_path must be non-empty, because its last character is read. A path that
				// ends in neither a backslash nor a slash gets a backslash, so "models" becomes
				// "models\".
				if ("\\/".IndexOf(search_path[search_path.Length-1]) < 0)
					search_path = search_path+"\\";
			    SetGeoidSearchPath(search_path);
		        // Any nonzero return counts as success; a zero return leaves _validGeoidModel
		        // false.
		        if (OpenGeoidModel((int) selectedModel) != 0) 
					_validGeoidModel = true;
		        _geoidInitCalled = true;
			}
        	return _validGeoidModel;
		}



        // Opens the default geoid model if InitGeoidHeight was not called.
        // Returns NaN if no valid geoid model is open.
		public static double GetGeoidHeight(double lat, double lon)
		{
            // Lazy initialization with the default model and the current directory.
            if (!_geoidInitCalled)
                InitGeoidHeight();
	    	// NaN signals that no model is open, so callers must test for it with double.IsNaN.
	    	if (!_validGeoidModel) return double.NaN;
		    double hgt = geolib_GeoidHgt(lat, lon);

            // A height of exactly 0.0 is only traced as suspicious and is still returned, so
            // callers see it the same as a real zero height.
            if (hgt == 0.0) {
                System.Diagnostics.Trace.WriteLine("GeoidHgt returns 0. Something wrong?");
            }

		    return hgt;
		}



        // Call when closing the "program". This function can be called
        // even if InitGeoidHeight was not called first.
		public static void CloseGeoidHeight()
		{
        	// The native close runs only when a model is open, so calling this without a prior
        	// init makes no native call.
        	if (_validGeoidModel) {
		        CloseGeoidModel();
				_validGeoidModel = false;
			}
            // Clearing this lets the next InitGeoidHeight or GetGeoidHeight open a model again,
            // possibly a different one.
            _geoidInitCalled = false;    
		}
		#endregion

	}
}
