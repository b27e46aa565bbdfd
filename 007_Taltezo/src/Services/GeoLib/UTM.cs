using System;
using Taltezo.Services.Conversion;
namespace Taltezo.Services.GeoLib
{
	/// <summary>
	/// This class stores Grid coordinates, aka Universal Transverse Mercator coordinates. 
	/// 
	/// All the entered information is stored in the UTM class, no conversion. This is fine, since Geog stores in one fixed projection,
	/// while UTM can use several, the Central Meridian changes and must be entered as part of theis class.
	/// </summary>
	public class UTM
	{
		/// <summary>Accuracy of comparison functions.</summary>
		static double accuracy = 0.01;
		/// <summary>
		/// Stored values are kept in false-origin form. The constructors and setters add the
		/// offsets when the options say the input lacks them, and the Easting and Northing getters
		/// take them off again for display.
		/// </summary>
		private double _easting;
		private double _northing;
		private double _cm;

		/// <summary>
		/// All NaN, so IsValid is false until northing, easting and central meridian are all set.
		/// </summary>
		public UTM() : this(double.NaN, double.NaN, double.NaN, false, Taltezo.Services.Conversion.Position.UTMOptions){}
		public UTM(UTM utm)
		{
			_northing = utm._northing;
			_easting = utm._easting;
			_cm = utm._cm;
			IsSouth = utm.IsSouth;
		}
		public UTM(double north, double east, string zone) 
			: this(north, east, zone, Taltezo.Services.Conversion.Position.UTMOptions)
		{

		}
		/// <summary>
		/// The zone string is checked by converting back to geographic and rebuilding it, and the
		/// two must match exactly: a two-digit zone and an upper-case suffix. "5N" is rejected
		/// where "05N" is produced. With Belt suffix the hemisphere comes from the band letter;
		/// otherwise the last letter must be N or S.
		/// </summary>
		public UTM(double north, double east, string zone, UTMOptions options) 
			: this(north, east, ZoneToCM(zone), 
			options.ZoneSuffix == UTMZoneSuffix.Belt ? //  Deduce hemisphere from given Belt
			SouthernHemisphereFromBelt(zone) : SouthernHemisphere(zone), options)
		{
			Geog g = ToGeog(options);
			string zs = ZoneAndSuffix(g, options);
			if (!zs.Equals(zone))
			{
				throw new ArgumentException(string.Format("Suspicious UTM zone: Entered {0}, should be {1}", zone, zs));
			}
		}

		public UTM(double north, double east, int zone, bool s_h)
			: this(north, east, zone, s_h, Taltezo.Services.Conversion.Position.UTMOptions) 
		{}

		public UTM(double north, double east, int zone, bool s_h, UTMOptions options)
			: this(north, east, ZoneToCM(zone), s_h, options)
		{ }

		public UTM(double north, double east, double cm, bool s_h, UTMOptions opt)
		{
			_cm = cm;
			IsSouth = s_h;
			// Checked on the raw input, before any offset is applied. Without false northing a
			// southern value is entered as a positive distance and negated below.
			if (north < 0)
				throw new ArgumentOutOfRangeException("False northing may never be negative");

			_northing = EnsureFalseNorthing(north, s_h, opt);

			_easting = EnsureFalseEasting(east, opt);
		}

		private static double EnsureFalseEasting(double east, UTMOptions opt)
		{
			double _e = double.NaN;
			if (opt.FalseEasting)
			{
				if (east < 0)
					throw new ArgumentOutOfRangeException("Easting shall always be positive (False Easting)");
				_e = east;
			}
			else
			{
				// Without false easting the input is taken relative to the central meridian and
				// the offset is added, so east 0 is stored as EastingOffset.
				_e = east + UTMOptions.EastingOffset;
			}
			return _e;
		}

		private static double EnsureFalseNorthing(double north, bool s_h, UTMOptions opt)
		{
			double _n = double.NaN;
			if (opt.FalseNorthing)
			{
				_n = north;
			}
			else
			{
				if (s_h)
				{
					// Southern input becomes a distance below the equator, and adding
					// NorthingOffset brings it back to a positive stored value.
					north *= -1;
				}
				_n = north;
				if (north < 0)
				{
					_n += UTMOptions.NorthingOffset;
				}
			}
			return _n;
		}

		/// <summary>
		/// Initialize UTM class from geographical c'ords, and preferred UTM Default zone or grid.
		/// </summary>
		/// <param name="g"></param>
		public UTM(Geog g) : this(g, Taltezo.Services.Conversion.Position.UTMOptions, EllipsoidType.WGS_1984) {}
		/// <summary>
		/// Initialize UTM class from geographical c'ords, and preferred UTM Default zone or grid.
		/// </summary>
		/// <param name="g"></param>
		public UTM(Geog g, EllipsoidType ell) : this(g, Taltezo.Services.Conversion.Position.UTMOptions, ell) {}

		/// <summary>
		/// Calculate UTM north and east based on Geog.
		/// </summary>
		/// <param name="g"></param>
		/// <param name="opt"></param>
		/// <param name="ell"></param>
		public UTM(Geog g, UTMOptions opt, EllipsoidType ell)
		{
			_northing = double.NaN;
			_easting = double.NaN;
			_cm = double.NaN;
			IsSouth = false;

			if (Geog.IsValid(g))
			{
				double _n = double.NaN, _e = double.NaN;
				_cm = UTM.GetCM(g, opt);
				// SuspiciousInput is still accepted. Any other result returns with northing and
				// easting NaN, so IsValid is false.
				switch (Geocalc.GeogToUtm(g.Latitude, g.Longitude, _cm, ell, ref _n, ref _e))
				{
					case GeocalcResult.Success:
					case GeocalcResult.SuspiciousInput:
						break;
					default:
						return; // Failed                
				}
				// The hemisphere follows the latitude sign, not the options.
				IsSouth = g.Latitude < 0;
				
				_northing = _n;
				_easting = _e;               
			}
		}

		public static bool IsValid(UTM utm)
		{
			return utm != null && !double.IsNaN(utm.Northing) && !double.IsNaN(utm.Easting) && !double.IsNaN(utm.CentralMeridian);
		}

		public static double GetCM(Geog g)
		{
			return GetCM(g, Taltezo.Services.Conversion.Position.UTMOptions);
		}

		public static double GetCM(Geog g, UTMOptions options)
		{
			// A locked central meridian wins over every zone setting.
			if (options.CentralMeridianLocked)
			{
				return options.LockedCM;
			}
			else
			{
				return Geocalc.GetCM(g, options.ZoneMode, options.ManualZone, options.ZoneOffset);
			}
		}

		#region Zone Band and Central meridian conversion utility

		public static int StringToZone(string zone)
		{
			if (!string.IsNullOrEmpty(zone))
			{
				int i = 0;
				int z = -1;
				// Only the leading digits count: "32V" gives 32. No leading digits, or a zone
				// outside 1-60, gives 0.
				for (i = 0; i < zone.Length; i++)
				{
					if (!char.IsDigit(zone, i))
						break;
				}
				if (int.TryParse(zone.Substring(0, i), out z))
				{
					if (z >= 1 && z <= 60)
					{
						return z;
					}
				}
			}
			// No praticular info.
			return 0;
		}

		public static char StringToBelt(string zone)
		{
			// A single character has no suffix, so "V" gives '\0'.
			if (!string.IsNullOrEmpty(zone) && zone.Length > 1 && char.IsLetter(zone[zone.Length - 1]))
			{
				return char.ToUpper(zone[zone.Length - 1]);
			}
			return '\0';
		}

		public static char StringToHemisphere(string zone)
		{
			if (!string.IsNullOrEmpty(zone) && zone.Length > 1 && char.IsLetter(zone[zone.Length - 1]))
			{
				return char.ToUpper(zone[zone.Length - 1]);
			}
			return '\0';
		}

		public static double ZoneToCM(string zone)
		{
			return ZoneToCM(StringToZone(zone));
		}

		/// <summary>
		/// Central Meridian in Radians. Valid zones, 1 - 60.
		/// </summary>
		/// <param name="zone"></param>
		/// <returns>
		/// Central Meridian in radians, or NaN if zone is invalid.
		/// </returns>
		public static double ZoneToCM(int zone)
		{
			return Geocalc.UTMzone2cm(zone);
		}

		public static bool SouthernHemisphere(string zone)
		{
			char nhem = StringToBelt(zone);
			return SouthernHemisphere(nhem);
		}

		public static bool SouthernHemisphere(char n_or_s)
		{
			switch (n_or_s)
			{
				case 'N':
				case 'S':
					// Only upper-case letters reach this case. StringToBelt already upper-cases,
					// but a lower-case char passed directly throws.
					return (char.ToUpper(n_or_s) == 'S');

				default:
					throw new ArgumentException(string.Format("'{0}' is not a valid hemisphere indicator.", n_or_s));
			}
		}

		public static bool SouthernHemisphereFromBelt(string zone)
		{
			char nhem = StringToBelt(zone);
			return SouthernHemisphereFromBelt(nhem);
		}

		public static bool SouthernHemisphereFromBelt(char belt)
		{
			char nhem = char.ToUpper(belt);
			if (nhem == 'I' || nhem == 'O') throw new ArgumentException(string.Format("'{0}' is not a valid UTM band indicator", nhem));
			if (nhem == '\0') throw new ArgumentException(string.Format("No band indicator - unable to deduce N/S hemisphere", nhem));
			return nhem < 'N';
		}

		public static int CMToZone(double cm)
		{
			return Geocalc.UTMcm2zone(cm);
		}

		#endregion

		/// <summary>
		/// The UTM east as shown, including UI offset if used.
		/// </summary>
		public double Easting
		{
			get {
				// Reads the global options at call time, not those used when the value was stored,
				// so the shown value follows later option changes.
				if (Taltezo.Services.Conversion.Position.UTMOptions.FalseEasting) {
					return _easting;
				}
				return _easting - UTMOptions.EastingOffset; 
				}
		}

		/// <summary>
		/// The UTM north as shown, including UI offset if used.
		/// </summary>
		public double Northing
		{
			get
			{
				if (!Taltezo.Services.Conversion.Position.UTMOptions.FalseNorthing && IsSouth)
				{
					return _northing - UTMOptions.NorthingOffset;								
				}
				else
				{
					return _northing;
				}
			}
		}

		/// <summary>
		/// Sets the UTM North to the specified value, but will compensate for use of false northing when needed.
		/// </summary>
		/// <param name="northing"></param>
		/// <param name="southern_hemisphere"></param>
		public void SetNorthing(double northing, bool southern_hemisphere)
		{
			SetNorthing(northing, southern_hemisphere, Taltezo.Services.Conversion.Position.UTMOptions);
		}
		
		/// <summary>
		/// Sets the UTM North to the specified value, but will compensate for use of false northing when needed.
		/// </summary>
		/// <param name="northing"></param>
		/// <param name="southern_hemisphere"></param>
		/// <param name="options"></param>
		public void SetNorthing(double northing, bool southern_hemisphere, UTMOptions options)
		{
			_northing = EnsureFalseNorthing(northing, southern_hemisphere, options);
		}

		/// <summary>
		/// Sets the UTM east to the specified value, but will compensate for use of false easting, when neccesary.
		/// </summary>
		/// <param name="easting"></param>
		public void SetEasting(double easting)
		{
			SetEasting(easting, Taltezo.Services.Conversion.Position.UTMOptions);
		}

		/// <summary>
		/// Sets the UTM east to the specified value, but will compensate for use of false easting, when neccesary.
		/// </summary>
		/// <param name="easting"></param>
		/// <param name="options"></param>
		public void SetEasting(double easting, UTMOptions options)
		{
			_easting = EnsureFalseEasting(easting, options);
		}

		/// <summary>
		/// Create a new UTM coordinate, offset from the specified.
		/// Note that if the current UTM instance was created with False Northing/Easting option, then subsequent
		/// offset calculations must enforce that UTM coords are always positive before offset.
		/// </summary>
		/// <param name="utm"></param>
		/// <param name="add_n"></param>
		/// <param name="add_e"></param>
		/// <returns></returns>
		public static UTM Offset(UTM utm, double add_n, double add_e)
		{
			UTM res = new UTM(utm);
			res.Offset(add_n, add_e);
			return res;
		}

		/// <summary>
		/// Offset this given UTM instance by the values supplied. 
		/// Note that if the current UTM instance was created with False Northing/Easting option, then subsequent
		/// offset calculations must enforce that UTM coords are always positive before offset.
		/// </summary>
		/// <param name="add_n"></param>
		/// <param name="add_e"></param>
		public void Offset(double add_n, double add_e)
		{
			AddNorthing(add_n);
			AddEasting(add_e);
		}

		/// <summary>
		/// Offset northing specified amount.
		/// Note that if the current UTM instance was created with False Northing option, then subsequent
		/// offset calculations must enforce that UTM coord is always positive before offset.
		/// </summary>
		/// <param name="add"></param>
		public void AddNorthing(double add)
		{
			// Changes the stored value directly. IsSouth and the central meridian stay as they
			// were, even if the equator or a zone edge is crossed.
			_northing += add;
		}

		/// <summary>
		/// Offset easting specified amount
		/// Note that if the current UTM instance was created with False Easting option, then subsequent
		/// offset calculations must enforce that UTM east is always positive before offset.
		/// </summary>
		/// <param name="add"></param>
		public void AddEasting(double add)
		{
			_easting += add;
		}

		/// <summary>
		/// in radians.
		/// </summary>
		public double CentralMeridian
		{
			get {return _cm;}
			set { _cm = value; }
		}

		/// <summary>
		/// Calculate if the current UTM coordinates are in the western part of the world.
		/// </summary>
		public bool IsWest
		{
			// Zones 1 to 30 have central meridians west of Greenwich.
			get {return CMToZone(_cm) <= 30;}
		}

		/// <summary>
		/// Calculate if the current UTM coordinates are in the southern part of the world.
		/// </summary>
		public bool IsSouth
		{
			get;
			// Set only by the constructors.
			private set;
		}

		/// <summary>
		/// Calculate Zone for given Geog, using the current UTM options.
		/// </summary>
		/// <param name="g"></param>
		/// <returns></returns>
		public static int Zone(Geog g)
		{
			return Zone(g, Taltezo.Services.Conversion.Position.UTMOptions);
		}

		/// <summary>
		/// Calculate Zone for given Geog. All neccesary UTM options are given explicitly
		/// </summary>
		/// <param name="g"></param>
		/// <param name="opt"></param>
		/// <returns></returns>
		public static int Zone(Geog g, UTMOptions opt)
		{
			double cm = UTM.GetCM(g, opt);

			if (!double.IsNaN(cm))
			{
				// The central meridian is in radians: 9° gives (9 + 183) / 6 = 32, and -177° gives
				// 1.
				return (int)((Conversion.Units.RadToDeg(cm) + 183.0) / 6);
			}
			else
			{
				// Without a central meridian the manual zone is reported.
				return opt.ManualZone;
			}
		}

		public static char Belt(Geog g)
		{
			return Belt(g, Taltezo.Services.Conversion.Position.UTMOptions);
		}

		public static char Belt(Geog g, UTMOptions opt)
		{
			return Geocalc.UtmBelt(g.Latitude, g.Longitude);
		}

		private static string ZoneAndBelt(Geog g)
		{
			return ZoneAndBelt(g, Taltezo.Services.Conversion.Position.UTMOptions);
		}

		private static string ZoneAndBelt(Geog g, UTMOptions opt)
		{
			if (!Geog.IsValid(g, false))
				return "";

			return string.Format("{0:00}{1}", Zone(g, opt), Belt(g, opt));	
		}

		public static string ZoneAndSuffix(Geog g)
		{
			return ZoneAndSuffix(g, Taltezo.Services.Conversion.Position.UTMOptions);
		}

		public static string ZoneAndSuffix(Geog g, UTMOptions opt)
		{
			if (!Geog.IsValid(g))
				return "";

			// A null options object means hemisphere suffix with the global options, giving for
			// example "32N".
			switch (opt == null ? UTMZoneSuffix.Hemisphere : opt.ZoneSuffix)
			{
				case UTMZoneSuffix.Belt:
					return ZoneAndBelt(g, opt == null ? Taltezo.Services.Conversion.Position.UTMOptions : opt);
				case UTMZoneSuffix.Hemisphere:						
					return string.Format("{0:00}{1}", Zone(g, opt == null ? Taltezo.Services.Conversion.Position.UTMOptions : opt), g.Latitude < 0 ? "S" : "N");
				case UTMZoneSuffix.None:						
				default:
					return string.Format("{0:00}", Zone(g, opt == null ? Taltezo.Services.Conversion.Position.UTMOptions : opt));
			}
		}

		/// <summary>
		/// Creates a Geog instance, will return null if Geog conversion of UTM was not possible.
		/// </summary>
		/// <returns></returns>
		public Geog ToGeog()
		{
			return ToGeog(Taltezo.Services.Conversion.Position.UTMOptions, EllipsoidType.WGS_1984);
		}

		public Geog ToGeog(EllipsoidType ell)
		{
			return ToGeog(Taltezo.Services.Conversion.Position.UTMOptions, ell);
		}

		public Geog ToGeog(UTMOptions options)
		{
			return ToGeog(options, EllipsoidType.WGS_1984);
		}

		public Geog ToGeog(UTMOptions options, EllipsoidType ell)
		{
			double lat = double.NaN, lon = double.NaN;
			// The stored false-origin values go in unchanged. A non-zero result gives null, and
			// the height is always 0.
			if (Geocalc.UtmToGeog(_northing, _easting, _cm, IsSouth ? (short)1 : (short)0, ell, ref lat, ref lon) == 0)
			{
				Geog gg = new Geog(lat, lon, 0);
				return gg;
			}
			return null;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj, UTM.accuracy);
		}

		public bool Equals(object obj, double compare_accuracy)
		{
			UTM utm = obj as UTM;
			if (IsValid(utm) && IsValid(this))
			{
				// Compares the shown values. The central meridian is not compared, so the same
				// numbers in two zones count as equal.
				double dn = Northing - utm.Northing;
				double de = Easting - utm.Easting;
				double d = Math.Sqrt(dn * dn + de * de);
				return d < compare_accuracy;
			}
			else
			{
				// An invalid value never equals anything, itself included.
				return false;
			}
		}

		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}

	}
}
