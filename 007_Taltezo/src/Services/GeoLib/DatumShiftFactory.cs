/*
 * Chooses the concrete DatumShift object for a from/to datum pair; Datum.SetCurrentDatum calls it
 * once in each direction between WGS84 and the chosen datum. Default is handled exactly like WGS84
 * on either side. A pair yields an object only when WGS84 is one end or both ends are the same
 * datum. Unknown or CONSISTENCY_CHECK at either end yields null. Any other unmatched pair throws
 * ArgumentException.
 */
using System;


namespace Taltezo.Services.GeoLib
{
	public class DatumShiftFactory
	{
		#region GetDatumShift
		/// <summary>
		/// Each call builds a new instance. For example, (ED50, ED87) matches the ED50 branch but
		/// no inner case, so it breaks out and throws "ED50 to ED87 is not a supported datum
		/// shift". A direct ED50_TO_ED87 shift is never produced here.
		/// </summary>
		public static DatumShift GetDatumShift(DatumType from, DatumType to)
		{
			// These two datums end in null rather than an exception, so callers must check the
			// result for null as well as catch ArgumentException.
			if((from == DatumType.Unknown) || (to == DatumType.Unknown) || (from == DatumType.CONSISTENCY_CHECK) || (to == DatumType.CONSISTENCY_CHECK))
			{
				return null;
			}

			switch(from)
			{
			// Default shares the WGS84 branch, so (Default, ED50) returns Wgs84ToED50.
			case DatumType.Default:
			case DatumType.WGS84:
				switch(to)
				{
				case DatumType.Default:
				case DatumType.WGS84:
					// A pair with the same datum at both ends always gets a NoShift, which passes
					// points through untouched.
					return new NoShift();
				case DatumType.ED50:
					return new Wgs84ToED50();
				case DatumType.ED87:
					return new Wgs84ToED87();
				case DatumType.NAD27:
					return new Wgs84ToNad27();
				case DatumType.MINNA:
					return new Wgs84ToMinna();
				case DatumType.ARATU_BAHIA:
					return new Wgs84ToAratuBahia();
				case DatumType.ARATU_CAMPOS:
					return new Wgs84ToAratuCampos();
				case DatumType.ARATU_ES:
					return new Wgs84ToAratuES();
				case DatumType.ARATU_SANTOS:
					return new Wgs84ToAratuSantos();
				case DatumType.SIRGAS2000:
					return new Wgs84ToSirgas2000();
				} //Wgs84
				// Reached when the inner switch has no case for 'to'; control leaves the outer
				// switch and falls to the throw at the end.
				break;
			case DatumType.ED50:
				switch(to)
				{
				case DatumType.Default:
				case DatumType.WGS84:
					return new ED50ToWgs84();
				case DatumType.ED50:
					return new NoShift();
				} // ed50
				break;
			case DatumType.ED87:
				switch(to)
				{
				case DatumType.Default:
				case DatumType.WGS84:
					return new ED87ToWgs84();
				case DatumType.ED87:
					return new NoShift();
				} //ed87
				break;
			case DatumType.NAD27:
				switch(to)
				{
				case DatumType.Default:
				case DatumType.WGS84:
					return new Nad27ToWgs84();
				case DatumType.NAD27:
					return new NoShift();
				} //nad27
				break;
			case DatumType.MINNA:
				switch(to)
				{
				case DatumType.Default:
				case DatumType.WGS84:
					return new MinnaToWgs84();
				case DatumType.MINNA:
					return new NoShift();
				} //minna
				break;
			case DatumType.ARATU_BAHIA:
				switch(to)
				{
				case DatumType.Default:
				case DatumType.WGS84:
					return new AratuBahiaToWgs84();
				case DatumType.ARATU_BAHIA:
					return new NoShift();
				} //aratu bahia
				break;
			case DatumType.ARATU_CAMPOS:
				switch(to)
				{
				case DatumType.Default:
				case DatumType.WGS84:
					return new AratuCamposToWgs84();
				case DatumType.ARATU_CAMPOS:
					return new NoShift();
				} //aratu campos
				break;
			case DatumType.ARATU_ES:
				switch(to)
				{
				case DatumType.Default:
				case DatumType.WGS84:
					return new AratuESToWgs84();
				case DatumType.ARATU_ES:
					return new NoShift();
				} //aratu es
				break;
			case DatumType.ARATU_SANTOS:
				switch(to)
				{
				case DatumType.Default:
				case DatumType.WGS84:
					return new AratuSantosToWgs84();
				case DatumType.ARATU_SANTOS:
					return new NoShift();
				} //aratu santos
				break;
			case DatumType.SIRGAS2000:
				switch(to)
				{
				case DatumType.Default:
				case DatumType.WGS84:
					return new Sirgas2000ToWgs84();
				case DatumType.SIRGAS2000:
					return new NoShift();
				} //sirgas2000
				break;
			}  //switch(from) 
			
			// yields error
			throw new System.ArgumentException(string.Format("{0} to {1} is not a supported datum shift",
				Datum.ToString(from, true),
				Datum.ToString(to, true)));

		} //method
		#endregion

	} //class
} //namespace
