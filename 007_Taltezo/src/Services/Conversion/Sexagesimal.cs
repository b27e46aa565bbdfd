using System;
using Taltezo.Services.i18n;

namespace Taltezo.Services.Conversion
{
	/// <summary> 
	/// Implements the Sexagesimal datatype.
	/// </summary>
	/// <remarks>
	/// Sexagesimal holds an object representing an angular space. 
	/// The object could be the earth, which could be used for position conversion from spherical coordinates. 
	/// Sexagesimal accepts double parameters and parse them to strings in order to be displayed on the HMI. 
	/// Sexagesimal is used to display an angular space.
	/// </remarks>
    /// <example>
    /// This example shows the latitude and longitude of a position object. 
    /// <code>
    ///     Position p = Position.Create();
    /// 
    ///     p.Latitude  = Sexagesimal.SexagToRad(sign, latDeg, latMin, latSec);
    ///     p.Longitude = Sexagesimal.SexagToRad(sign, longDeg, longMin, longSec);
    /// </code>
    /// </example>
	public class Sexagesimal
	{	
		/// <summary>
		/// _sign is set only by the Radians setter; until then it is 0, which SexagToRad treats as
		/// positive.
		/// </summary>
		private int _sign;

		/// <summary>
		/// Converts sexagesimal to radians. 
		/// </summary>
		/// <param name="sign">Sexagesimal sign: 1 or -1.</param>
		/// <param name="deg">Degrees.</param>
		/// <param name="min">Minutes.</param>
		/// <param name="sec">Seconds.</param>
		/// <returns></returns>
		public static double SexagToRad(int sign, int deg, int min, double sec)
		{
			// The parts are magnitudes and the sign is applied once to their sum, so deg, min and
			// sec must not carry their own sign. Example: sign -1 with 10°30'36" gives -(10 + 0.5
			// + 0.01) = -10.51 degrees before conversion.
			double val = deg;
			val += min *Math.Pow(60,-1);
			val += sec * Math.Pow(60,-2);
			// Any sign of zero or above counts as positive.
			if(sign < 0)
				val *= -1;
			return Units.DegToRad(val);
		}

		/// <summary>
		/// Converts minutes to radians. 
		/// </summary>
		/// <param name="sign">Sexagesimal sign: 1 or -1.</param>
		/// <param name="deg">Degrees.</param>
		/// <param name="min">Minutes.</param>
		/// <returns></returns>
		public static double SexagToRad(int sign, int deg, double min)
		{
			double val = deg;
			val += min * Math.Pow(60,-1);
			if(sign < 0)
				val *= -1;
			return Units.DegToRad(val);
		}
		
		/// <summary>
		/// Converts radians to sexagesimal.
		/// </summary>
		/// <param name="rad">Radians.</param>
		/// <param name="ndec">Number of decimals for seconds.</param>
		/// <param name="sign">Sexagesimal sign: 1 or -1.</param>
		/// <param name="deg">Degrees.</param>
		/// <param name="min">Minutes.</param>
		/// <param name="sec">Seconds.</param>
		public static void RadToSexag(double rad, int ndec, out int sign, out int deg, out int min, out double sec)
		{
			// The angle is split into a sign and a magnitude; -0.0 is not below zero and yields
			// sign 1.
			sign	 = (rad<0)?-1:1;				
			double tmp= Units.RadToDeg(Math.Abs(rad));
			deg		 = (int)tmp;
			// Each step keeps the fraction left over. Example: 12.5125 degrees gives deg 12, then
			// 30.75 minutes, so min 30, then sec 45.
			tmp		 = 60 * (tmp - deg);
			min		 = (int)tmp;
			tmp		 = (tmp-min)* 60;
			sec		 = tmp;

			// If the seconds would round up to 60 at ndec decimals, they carry into minutes and
			// then degrees so the text never shows 60. With ndec 2 the threshold is 0.005, so
			// 59.996 becomes 0 and min rises by one. A negative ndec turns the carry off.
			if (ndec >=0 && 60.0-sec <= 0.5*Math.Pow(10.0,-ndec) ) 
			{
				sec=0; min+=1;
				if (min>=60) {  min-=60; deg+=1; }
			}
		}

		/// <summary>
		/// Converts radians to sexagesimal.
		/// </summary>
		/// <param name="rad">Radians.</param>
		/// <param name="ndec">Number of decimals for minutes.</param>
		/// <param name="sign">Sexagesimal sign: 1 or -1.</param>
		/// <param name="deg">Degrees.</param>
		/// <param name="min">Minutes.</param>
		public static void RadToSexag(double rad, int ndec, out int sign, out int deg, out double min)
		{
			sign	 = (rad<0)?-1:1;				
			double tmp= Units.RadToDeg(Math.Abs(rad));
			deg		 = (int)tmp;
			min		 = 60 * (tmp - deg);
			// This is the same carry at minute level: minutes within half a unit of the last
			// decimal below 60 become 0 and add a degree.
			if (ndec >=0 && 60.0-min <= 0.5*Math.Pow(10.0,-ndec) ) 
			{
				min=0; deg+=1;
			}
		}
		/// <summary>
		/// Number of decimals in sexagesimal seconds. 
		/// </summary>
		private	int		_ndec	 = 2;

		/// <summary>
		/// Degrees.
		/// </summary>
		private int		_degrees = int.MinValue;

		/// <summary>
		/// int.MinValue marks an unset value, and IsValid and ToString depend on it, so keep this
		/// default.
		/// </summary>
		public int Degrees {
			get { return _degrees; }
			set { _degrees = value; }
		}

		/// <summary>
		/// Minutes.
		/// </summary>
		private int		_minutes = int.MinValue;


		/// <summary>
		/// Minutes.
		/// </summary>
		public int Minutes {
			get { return this._minutes; }
			set { this._minutes = value; }
		}

		public double DecimalMinutes {
			get 
			{ 
				// Uses the stored seconds, which are NaN while unset.
				return _minutes+ _seconds / 60.0; 
			}
		}

		/// <summary>
		/// Seconds.
		/// </summary>
		private double	_seconds = Double.NaN;




		/// <summary>
		/// Seconds.
		/// </summary>
		public double Seconds {
			get { return this._seconds; }
			set { this._seconds = value; }
		}


		/// <summary>
		/// Radians.
		/// </summary>
		public double Radians
		{
			get {
			    // Recomputed from the stored parts, so after the seconds carry it can differ from
			    // the assigned value by less than half a unit of the last seconds decimal.
			    return SexagToRad(_sign, _degrees, _minutes, _seconds);
			         }
			set {	
				    RadToSexag(value, _ndec, out _sign, out _degrees, out _minutes, out _seconds);
	                    }
        }

        public Sexagesimal(double radians) : this(radians, 2)
        {
        }

		public Sexagesimal(double radians, int decimals)
		{
			// _ndec must be set before Radians, because the setter uses it for the seconds carry.
			this._ndec	 = decimals;
			Radians  = radians;			
		}

		private Sexagesimal( Sexagesimal position )
		{
			// An invalid source leaves this instance at its unset sentinels.
			if ( Sexagesimal.IsValid( position ) )
			{
				this.Radians = position.Radians;
			}
		}
		
		#region overrides
		public override string ToString()
		{
			// Decimal minutes are shown unless the current position format is DecimalSeconds.
			return ToString(false, _ndec, !(Position.CurrentFormat == PositionFormat.DecimalSeconds));		
		}


        public string ToString(bool longitude)
        {
            return ToString(longitude, _ndec, false, false);
        }

        public string ToString(bool longitude, int nDec)
        {
            return ToString(longitude, nDec, false, false);
        }

        public string ToString(bool longitude, int nDec, bool decmin)
        {
            return ToString(longitude, nDec, decmin, false);
        }

		public string ToString(bool longitude, int nDec, bool decmin, bool addsep)
		{
			return ToString(longitude, nDec, decmin, addsep, true);
		}

        public string ToString(bool longitude, int nDec, bool decmin, bool addsep, bool padzero)
        {
            string degstr;
			string restr;
			string format;
			string position="";

            if ( Sexagesimal.IsValid( this ) )
            {
				int d=_degrees;
				int m=_minutes;
				double s=_seconds;

				// Longitude degrees are padded to three digits and latitude to two, so 5 prints as
				// 005 or 05.
				degstr = "#";
				if (padzero)
				{
					if (longitude)
						degstr = "00#";
					else
						degstr = "0#";
				}

				if (decmin)
				{
					// With padding the pattern becomes 00 plus separator plus nDec zeros, which
					// keeps two integer digits for minutes.
					restr = (padzero ? "0" : "#") + number_format.NumberDecimalSeparator + new string('0', nDec);
					if (padzero)
						restr = restr.Insert(0, "0");
					position = d.ToString(degstr) + (addsep ? "°" : " ") + ENFormat.DoubleToString(m + s / 60.0, restr) + (addsep ? "'" : "");

				}
				else
				{
					restr = padzero ? "0#" : "#";
					format = (padzero ? "0#" : "#") + number_format.NumberDecimalSeparator + new string('0', nDec);
					position = d.ToString(degstr) + (addsep ? "°" : " ") + m.ToString(restr) + (addsep ? "'" : " ") + ENFormat.DoubleToString(s, format) + (addsep ? "\"" : "");
				}
			}
            else
            {
				// Invalid values print dashes in the same layout so columns stay aligned.
				position = longitude ? "---" : "--";

				position += addsep ? "°" : " ";
				if (decmin)
				{
                    position += "--" + number_format.NumberDecimalSeparator + new string('-', nDec) + (addsep ? "'" : "");
				}
				else
				{
                    position += "--" + (addsep ? "'" : " ");
                    position += "--" + number_format.NumberDecimalSeparator + new string('-', nDec) + (addsep ? "\"" : "");
				}
			}
			return position;
		}

		/// <summary>
		/// Checks whether this instance holds a valid sexagesimal or not. Only some tests have been introduced for now.
		/// </summary>
		/// <param name="sg">Sexagesimal instance to check.</param>
		/// <returns>Whether the sexagesimal instance holds valid data.</returns>
		public static bool IsValid(Sexagesimal sg) 
		{
			// sg must not be null. Only degrees are checked: unset (int.MinValue) or above 360
			// counts as invalid.
			return (sg._degrees != int.MinValue) && (sg._degrees <= 360);
		}
		#endregion

		/// <summary>
		/// The separator comes from the framework culture, so output does not follow the user's
		/// locale.
		/// </summary>
		private static System.Globalization.NumberFormatInfo number_format = ENFormat.FrameworkCulture.NumberFormat;
	}
}
