using System;
using Taltezo.Services.Calculations;

namespace Taltezo.Services.Conversion
{
	/// <summary>
	/// Maintains conversion factors and methods between metric and nautical systems.
	/// </summary>
	public class Units
	{
		#region Distance and velocity

		/// <summary>
		/// Degrees per radian.
		/// </summary>
		public const  double Rho             = 180.0 / Math.PI;
		public const  double Yard            = 0.9144;
		public const  double NauticalMile    = 1852.0;
		/// <summary>
		/// A cable of one tenth of a nautical mile.
		/// </summary>
		public const  double CableLength     = 185.2;
		public const double CableLengthUK = 123.1392;
		public const  double Fathom          = 1.8288;
		public const  double Foot            = 0.3048;
		public const  double Inch            = 0.0254;
		public const  double StatuteMile     = 1609.344;

		/// <summary>
		/// 1852 m / 3600 s ≈ 0.5144 m/s per knot.
		/// </summary>
		public const  double knots2mps = NauticalMile / (3600.0);
		public const  double mps2knots = 1 / knots2mps;
		public const  double mph2mps = StatuteMile / (3600.0);
		public const  double mps2mph = 1 / mph2mps;

		#endregion

		protected Units()
		{
		}

		#region Angles: value 2*PI means one full circle (2*pi*r = r radians)

		#region Methods

		/// <summary>
		/// Limit the angle to be between 0 and 360 degrees.
		/// </summary>
		/// <param name="angle">In radians</param>
		public static double NormalizeHeading(double angle)
		{
			if (Double.IsNaN(angle)) 
                return Double.NaN;
			// Wraps into [0, 2π), assuming MOD returns a non-negative result for a positive
			// modulus.
			return CaldeviaMath.MOD(angle, 2*Math.PI);
		}

		/// <summary>
		/// Limit the angle to be between -90 and 90 degrees.
		/// </summary>
		/// <param name="angle">In radians</param>
		public static double NormalizeHeadingOffset(double angle)
		{
			if (Double.IsNaN(angle)) 
                return Double.NaN;
			double sign = (angle < 0) ? -1 : 1;
			// Folds the magnitude modulo π/2 and keeps the sign, e.g. 100° gives 10° and -100°
			// gives -10°.
			angle = sign * CaldeviaMath.MOD(Math.Abs(angle), Math.PI/2);
			return angle;
		}

		/// <summary>
		/// Normalize the heading to be relative to "refAngle"+-180 degrees.
		/// </summary>
		/// <param name="angle">In radians</param>
		/// <param name="refAngle">In radians</param>
		public static double NormalizeHeadingToRef(double angle, double refAngle)
		{
			if (Double.IsNaN(angle)) 
                return Double.NaN;
			if (Double.IsNaN(refAngle)) 
                return angle;
			// angleNorm is computed but not used; the comparison uses the raw angle.
			double refNorm = NormalizeHeading(refAngle);
			double angleNorm = NormalizeHeading(angle);
			// Shifts by one turn at most, so the input is expected to lie within one turn of the
			// window.
			if (angle < refNorm - Math.PI) 
                angle = angle + 2 * Math.PI;
			else if (angle >= refNorm + Math.PI) 
                angle = angle - 2 * Math.PI;
			return angle;
		}

		/// <summary>
		/// Normalize the bearing to be between 0 and 360 degrees, and between
		/// heading and heading+180 degrees if heading is given.
		/// </summary>
		/// <param name="bt">In radians</param>
		/// <param name="hdg">In radians</param>
		public static double NormalizeBearing(double bt, double hdg)
		{
			if (Double.IsNaN(bt)) 
                return Double.NaN;
			// Subtracts the normalized heading when it is given, making the bearing relative to
			// heading.
			if (!Double.IsNaN(hdg)) 
                bt -= NormalizeHeading(hdg);
			return NormalizeHeading(bt);
		}

		/// <summary>
		/// Limit the angle to be between -90 and 90 degrees.
		/// </summary>
		/// <param name="angle">In radians</param>
		public static double NormalizeRollPitch(double angle)
		{
			if (Double.IsNaN(angle)) 
                return Double.NaN;
			double sign = (angle < 0) ? -1 : 1;
			angle = sign * CaldeviaMath.MOD(Math.Abs(angle), Math.PI/2);
			return angle;
		}

		/// <summary>
		/// Convert the angle from the math reference system to the north reference system.
		/// North reference is 0 on north direction and increasing east.
		/// Math reference system is 0 on east direction and increasing north.
		/// </summary>
		/// <param name="angle">In radians</param>
		/// <returns>Converted angle</returns>
		public static double MathToNorth(double angle)
		{
			if (Double.IsNaN(angle)) 
                return Double.NaN;
			
			double northAngle = Math.PI/2 - angle;
			return NormalizeHeading(northAngle);
		}

		/// <summary>
		/// Convert the angle from the north reference system to the math reference system.
		/// North reference is 0 on north direction and increasing east.
		/// Math reference system is 0 on east direction and increasing north.
		/// </summary>
		/// <param name="angle">In radians</param>
		/// <returns>Converted angle</returns>
		public static double NorthToMath(double angle)
		{
			// The mapping θ → π/2 − θ is its own inverse, so the same formula serves both
			// directions.
			return MathToNorth(angle);
		}

		#endregion
		#endregion

		#region Distance and velocity conversions

		/// <summary>
		/// Converts from meters to cables
		/// </summary>
		public static double M2Cables(double meters)
		{
			if (Double.IsNaN(meters)) 
                return Double.NaN;
			return meters / CableLength;
		}

		/// <summary>
		/// Converts from cables to meters
		/// </summary>
		public static double Cables2M(double cables)
		{
			if (Double.IsNaN(cables))
                return Double.NaN;
			return cables * CableLength;
		}

		/// <summary>
		/// Converts from meters to fathoms
		/// </summary>
		public static double M2Fathoms(double meters)
		{
			if (Double.IsNaN(meters))
                return Double.NaN;
			return meters / Fathom;

		}
		/// <summary>
		/// Converts from fathoms to meters
		/// </summary>
		public static double Fathoms2M(double fathoms)
		{
			if (Double.IsNaN(fathoms)) 
                return Double.NaN;
			return fathoms * Fathom;
		}

		/// <summary>
		/// Converts from knots to meter/seconds
		/// </summary>
		public static double Knots2mps(double knots)
		{
			if (Double.IsNaN(knots)) 
                return Double.NaN;
			return knots * knots2mps;
		}
		/// <summary>
		/// Converts from meter/seconds to knots
		/// </summary>
		public static double Mps2Knots(double mps)
		{
			if (Double.IsNaN(mps)) 
                return Double.NaN;
			return mps * mps2knots;
		}

		/// <summary>
		/// Converts from meter/seconds to kilometers per hour
		/// </summary>
		/// <param name="mps">meters pr second</param>
		/// <returns></returns>
		public static double Mps2kmph(double mps)
		{
			if (Double.IsNaN(mps)) 
                return Double.NaN;
			return mps*(60*60)/1000;
		}
		public static double Kmph2mps(double kmph)
		{
            if (Double.IsNaN(kmph)) 
                return Double.NaN;
            return kmph * 1000 / (60 * 60);
		}

        /// <summary>
        /// Converts from meter/seconds to mile pr hour
        /// </summary>
        public static double Mps2mph(double mps)
        {
            if (Double.IsNaN(mps)) 
                return Double.NaN;
            return mps * mps2mph;
        }
        /// <summary>
        /// Converts from mile pr hour to meter/seconds
        /// </summary>
        public static double Mph2mps(double mph)
        {
            if (Double.IsNaN(mph)) 
                return Double.NaN;
            return mph*mph2mps;
        }

		/// <summary>
        /// Converts meters to statute miles
        /// </summary>
		public static double M2mile(double m) 
		{
			if (Double.IsNaN(m))
                return Double.NaN;
			return m / StatuteMile;
		}
		/// <summary>
		/// Converts statute miles to meters
        /// </summary>
		public static double Mile2m(double mi) 
		{
			if (Double.IsNaN(mi)) 
                return Double.NaN;
			return mi * StatuteMile;
		}

		/// <summary>
        /// Converts meters to feet
		/// </summary>
		public static double M2ft(double m)
		{
			if (Double.IsNaN(m)) 
                return Double.NaN;
			return m/Foot;
		}
		/// <summary>
        /// Converts feet to meters
		/// </summary>
		public static double Ft2m(double ft)
		{
			if (Double.IsNaN(ft)) 
                return Double.NaN;
			return ft*Foot;
		}

		/// <summary>
        /// Converts meters to nautical miles
		/// </summary>
		public static double M2nm(double m)
		{
			if (Double.IsNaN(m)) 
                return Double.NaN;
			return m/NauticalMile;
		}
		/// <summary>
        /// Converts nautical miles to meters
		/// </summary>
		public static double Nm2m(double nm)
		{
            if (Double.IsNaN(nm)) 
                return Double.NaN;
            return nm * NauticalMile;
		}

		/// <summary>
		/// Converts meters to kilometers
		/// </summary>
		/// <param name="meters"></param>
		/// <returns></returns>
		public static double M2km(double meters)
		{
			if (Double.IsNaN(meters)) 
                return Double.NaN;
			return meters/1000;
		}

		public static double Km2m(double km)
		{
			if (Double.IsNaN(km)) 
                return Double.NaN;
			return km * 1000;
		}

		#endregion

		#region From meters to radians and reverse

		/// <summary>
        /// Converts from nautical miles to radians
		/// To change from radians to degrees, see "Degree" and "Radian"
		/// </summary>
        /// <param name="nm">nautical miles</param>
		/// <returns>radians</returns>
		public static double NmiToRad(double nm)
		{
			if (Double.IsNaN(nm)) 
                return Double.NaN;
			// nm * 2pi rad pr 360 * 60 nm = nm * 0.000290888...
			return nm * 0.000290888208665721596;			
		}

		/// <summary>
		/// Converts from radians to nautical miles
		/// To change from degrees to radians, see "Degree" and "Radian"
		/// </summary>
		/// <param name="rad">radians</param>
		/// <returns>nautical miles</returns>
		public static double RadToNmi(double rad)
		{
			if (Double.IsNaN(rad)) 
                return Double.NaN;
			// rad * 360 * 60 nm pr 2pi rad = rad * 3437.746770784939376
			return rad * 3437.74677078493937676137341750417311872;
		}

		/// <summary>
		/// Converts from meters to radians
		/// To changefrom degrees to radians, see "Degree" and "Radian"
		/// </summary>
		/// <param name="m">meters</param>
		/// <returns>radians</returns>
		public static double M2Rad(double m) // meters to radians
		{
			return NmiToRad(M2nm(m));
		}

		/// <summary>
		/// Converts from radians to meters
		/// To changefrom degrees to radians, see "Degree" and "Radian"
		/// </summary>
		/// <param name="rad">radians</param>
		/// <returns>meters</returns>
		public static double Rad2m(double rad) // radians to meters
		{
			return Nm2m(RadToNmi(rad));
		}


		/// <summary>
		/// Converts from radians to degrees
		/// </summary>
		/// <param name="rad">radians</param>
		/// <returns>degrees</returns>
		public static double RadToDeg(double rad)
		{
			if (Double.IsNaN(rad)) 
                return Double.NaN;
			
			return rad * Rho;
		}

		/// <summary>
		/// Converts from degrees to radians
		/// </summary>
		/// <param name="deg">degrees</param>
		/// <returns>radians</returns>
		public static double DegToRad(double deg)
		{
			if (Double.IsNaN(deg)) 
                return Double.NaN;
			return deg / Rho;
		}

		#endregion

		#region Pressure conversions

     	/// <summary>
     	/// [Pa]-&gt;[hPa]
     	/// </summary>
     	public static double PaTohPa(double pressure_pascal)
     	{
        	if (Double.IsNaN(pressure_pascal)) 
                return Double.NaN;
			return pressure_pascal*1e-2;
     	}

     	/// <summary>
     	/// [Pa]-&gt;[bar]
     	/// </summary>
     	public static double PaTobar(double pressure_pascal)
     	{
        	if (Double.IsNaN(pressure_pascal)) 
                return Double.NaN;
			return pressure_pascal*1e-5;
     	}

     	/// <summary>
     	/// [Pa]-&gt;[mbar]
     	/// </summary>
     	public static double PaTombar(double pressure_pascal)
     	{
        	if (Double.IsNaN(pressure_pascal)) 
                return Double.NaN;
			return pressure_pascal*1e-2;
     	}

     	/// <summary>
     	/// [mbar]-&gt;[Pa]
     	/// </summary>
     	public static double mbarToPa(double pressure_mbar)
     	{
        	if (Double.IsNaN(pressure_mbar)) 
                return Double.NaN;
			return pressure_mbar*1e+2;
     	}

     	/// <summary>
     	/// [bar]-&gt;[Pa]
     	/// </summary>
     	public static double barToPa(double pressure_bar)
     	{
        	if (Double.IsNaN(pressure_bar)) 
                return Double.NaN;
			return pressure_bar*1e+5;
     	}

     	/// <summary>
     	/// [hPa]-&gt;[Pa]
     	/// </summary>
     	public static double hPaToPa(double pressure_hPa)
     	{
        	if (Double.IsNaN(pressure_hPa)) 
                return Double.NaN;
			return pressure_hPa*1e+2;
     	}

     	/// <summary>
     	/// [hPa]-&gt;[bar]
     	/// </summary>
     	public static double hPaTobar(double pressure_hPa)
     	{
        	if (Double.IsNaN(pressure_hPa)) 
                return Double.NaN;
			return pressure_hPa*1e-3;
     	}

		/// <summary>
		/// Converts a depth-offset in meters to corresponding hPa pressure
		/// </summary>
		public static double mTohPa(double meterOffset)
		{
			// Uses 8 metres per hPa; the sign is negative, so a positive offset lowers pressure.
			return -(meterOffset/8);
		}
		#endregion

		#region Fahrenheit to Celsius and reverse

		/// <summary>
		/// Converts from Fahrenheit to Celsius.
		/// </summary>
		public static double FahrenheitToCelsius(double fahrenheit)
		{
			if (double.IsNaN(fahrenheit))
				return double.NaN;

			return ((fahrenheit - 32.0) * (5.0 / 9.0));
		}

		/// <summary>
		/// Converts from Celsius to Fahrenheit.
		/// </summary>
		public static double CelsiusToFahrenheit(double celsius)
		{
			if (double.IsNaN(celsius))
				return double.NaN;

			return (celsius * (9.0 / 5.0) + 32.0);
		}
		#endregion

		#region Teslas to Gauss and reverse

		/// <summary>
		/// Converts from Teslas to Gauss.
		/// </summary>
		public static double TeslasToGauss(double teslas)
		{
			if (double.IsNaN(teslas))
				return double.NaN;

			return teslas * 1e4;
		}

		/// <summary>
		/// Converts from Gauss to Teslas.
		/// </summary>
		public static double GaussToTeslas(double gauss)
		{
			if (double.IsNaN(gauss))
				return double.NaN;

			return (gauss / 1e4);
		}
		#endregion

		#region KiloHertz to MegaHertz and reverse

		/// <summary>
		/// Converts from KiloHertz to MegaHertz.
		/// </summary>
		public static double KiloHertzToMegaHertz(double kiloHertz)
		{
			if (double.IsNaN(kiloHertz))
				return double.NaN;

			return kiloHertz / 1e3;
		}

		/// <summary>
		/// Converts from MegaHertz to KiloHertz.
		/// </summary>
		public static double MegaHertzToKiloHertz(double megaHertz)
		{
			if (double.IsNaN(megaHertz))
				return double.NaN;

			return megaHertz * 1e3;
		}
		#endregion
	}
}
