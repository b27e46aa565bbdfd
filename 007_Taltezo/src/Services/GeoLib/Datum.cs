using System;


namespace Taltezo.Services.GeoLib
{
	/**
	 * Datum, Class, a class to handle Datums.
	 * @see		Taltezo.GeoLib.Ellipsoid
	 * @see		Taltezo.GeoLib.EllipsoidFactory
	 * @see		Taltezo.GeoLib.DatumType
	 * @see		Taltezo.GeoLib.DatumShiftFactory
	 * @see		Taltezo.GeoLib.DatumShiftParameters
	 * @see		Taltezo.GeoLib.DatumShift
	 */
	public class Datum
	{
		/// <summary>
		/// The working datum starts as WGS84 with identity shifts both ways, so Transform and
		/// InverseTransform work before SetCurrentDatum is ever called.
		/// </summary>
		private static DatumType current = DatumType.WGS84;
		private static DatumShift datumshift = new NoShift();
		private static DatumShift inv_datumshift = new NoShift();

		#region Constructors
		/**
		 * Private constructor.
		 */
		private Datum()
		{
		}
		#endregion

		#region Public Methods
		/**
		 * Get de ellipsoid parameters from DatumType
		 * @param datum	datum index
		 * @return Ellipsoid parameters
		 * @see Ellipsoid
		 * @see DatumType
		 */
		public static Ellipsoid GetEllipsoid(DatumType datum)
		{
			switch(datum)
			{
				case DatumType.ED50:
					return EllipsoidFactory.GetEllipsoid(EllipsoidType.INTERNATIONAL_1924);
				case DatumType.NAD27:
					return EllipsoidFactory.GetEllipsoid(EllipsoidType.CLARKE_1866);
				case DatumType.WGS84:
				case DatumType.Default:
					return EllipsoidFactory.GetEllipsoid(EllipsoidType.WGS_1984);
				// Datums without an ellipsoid case here (ED87, MINNA, the Aratu datums,
				// SIRGAS2000) get null, so callers must check the result.
				default:
					return null;
			}
		}
		#endregion

		#region Current datum
		/**
		 * Current datum
		 * @return datum we are converting to/from
		 * @see DatumType
		 */
		public static DatumType CurrentDatum
		{
			get
			{
				return current;
			}
		}

		/**
		 * Current shift
		 * @return
		 */
		public static DatumShift CurrentShift
		{
			get
			{
				return datumshift;
			}
		}

		/**
		 * Current inverse shift
		 * @return
		 */
		public static DatumShift CurrentInverseShift
		{
			get
			{
				return inv_datumshift;
			}
		}


		/**
		 * Sets the datum we are using in the conversions. Serves as a shortcut to avoid
		 * that the application needs to manage a DatumShiftXXX controller object.
		 * Can be called to set the last datum used.
		 * @param newdatum	datum we are converting to/from
		 * @return datum we were converting to/from
		 * @see DatumType
		 */
		public static DatumType SetCurrentDatum( DatumType newdatum )
		{
			DatumType olddatum = current;
			current = newdatum;
			// The forward shift goes from WGS84 into the new datum and the inverse comes back;
			// both are replaced together so they always describe the same datum pair.
			datumshift = DatumShiftFactory.GetDatumShift(DatumType.WGS84, newdatum);
			// For Unknown or CONSISTENCY_CHECK the factory returns null, which leaves both shifts
			// null and makes Transform and InverseTransform throw until a supported datum is set.
			inv_datumshift = DatumShiftFactory.GetDatumShift(newdatum, DatumType.WGS84);
			return olddatum;
		}

		/**
		 * Meant as a usefull method if you have the same geographic position data 
		 * in different datums and you need to compare them. It can transform a 
		 * geographic point from another datum to the current datum
		 * @param g	non transformed geographic point
		 * @return transformed geographic point
		 * @see DatumType
		 */
		public static Geog Transform( Geog g )
		{
			DatumShift ds = datumshift;
			return ds.Transform( g );
		}

		/**
		 * Works exactly like the transform method but with the inverse transformation.<br/>
		 * Ie. it is able to transform the current datum to any other datum.
		 * @param g	transformed geographic point
		 * @return non transformed geographic point
		 * @see DatumType
		 */
		public static Geog InverseTransform( Geog g )
		{
			// An invalid point is returned unchanged instead of being shifted; Transform has no
			// such guard and goes straight to the shift's own validation.
			if(Geog.IsValid(g))
			{
				DatumShift ds = inv_datumshift;
				return ds.Transform(g);
			}
			else
				return g;
		}
		#endregion

		#region Parse a string to datum type
		/// <summary>
		/// Parse a string to DatumType
		/// </summary>
		/// <remarks>Using the non readable 'name()' style for parsing. To parse 'readable'
		/// names, use the overload Parse(string, bool).
		/// </remarks>
		/// <param name="s"></param>
		/// <returns></returns>
		public static DatumType Parse( string s )
		{
			return Parse(s, false);
		}

		/// <summary>
		/// Parse a string to DatumType
		/// </summary>
		/// <remarks>This version of the Parse method will attempt to parse a "readable" datum,
		/// ie a datum like "WGS84", "ED87", "Aratu Campos" or similar.
		/// </remarks>
		/// <param name="s"></param>
		/// <param name="readable"></param>
		/// <returns></returns>
		public static DatumType Parse( string s, bool readable )
		{
			if(!string.IsNullOrEmpty(s))
			{
				// "Default" is matched first and mapped straight to WGS84, because ToString gives
				// Default the text "WGS84" and never "Default".
				if(s.Equals("Default", StringComparison.OrdinalIgnoreCase))
					return DatumType.WGS84;

				Array values = Enum.GetValues(typeof(DatumType));
				foreach(DatumType d in values)
				{
					// Skipping default(DatumType) keeps the zero-valued member from matching
					// before the named member that shares its text.
					if(d != default(DatumType))
					{
						// Both the readable and the upper-case spelling are tried, so "Minna" and
						// "MINNA" parse to the same value whatever the flag is.
						if(ToString(d, readable).Equals(s, StringComparison.OrdinalIgnoreCase) ||
							ToString(d, !readable).Equals(s, StringComparison.OrdinalIgnoreCase))
						{
							return d;
						}
					}
				}
			}
			//if we have not found anything, return unknown
			return DatumType.Unknown;
		}
		#endregion

		#region Convert Datum type to string
		public static string ToString( DatumType datum )
		{
			return ToString(datum, false);
		}

		public static string ToString( DatumType datum, bool readable )
		{
			switch( datum )
			{
				case DatumType.Default:
				case DatumType.WGS84:
					return "WGS84";
				case DatumType.ED50:
					return "ED50";
				case DatumType.ED87:
					return "ED87";
				case DatumType.NAD27:
					return "NAD27";
				case DatumType.ED50_NSEA:
					return "ED50_NSEA";
				case DatumType.MINNA:
					return readable? "Minna" : "MINNA";
				case DatumType.ARATU_BAHIA:
					return readable ? "Aratu Bahia" : "ARATU_BAHIA";
				case DatumType.ARATU_CAMPOS:
					return readable ? "Aratu Campos" : "ARATU_CAMPOS";
				case DatumType.ARATU_ES:
					return readable? "Aratu ES" : "ARATU_ES";
				case DatumType.ARATU_SANTOS:
					return readable ? "Aratu Santos" : "ARATU_SANTOS";
				case DatumType.SIRGAS2000:
					return "SIRGAS2000";
				case DatumType.PZ90:
					return "PZ90";
				case DatumType.AGD84:
					return "AGD84";
				case DatumType.ainABC:
				case DatumType.ainCLL:
				case DatumType.ainDGR:
				case DatumType.ainJKL:
				case DatumType.ainM02:
				case DatumType.ainSGL:
				case DatumType.ainUSA:
					// The readable name is the datum's three-letter code, e.g. "ABC" for ainABC.
					return readable ? datum.ToString().Substring(3) : datum.ToString();
				case DatumType.Unknown:
					return "Unknown";
			}
			// Values with no case above give an empty string, which Parse can never match because
			// it rejects empty input first.
			return "";
		}
		#endregion
	}
}
