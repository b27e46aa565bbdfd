/*
 * Holds three angles in one array: roll, pitch and yaw, also reachable as Fi, Theta and Psi. NaN
 * in all three marks an empty set. Parse reads three numbers from text, decides the unit from
 * "rad", "deg" or the culture default, and converts degree input with Units.DegToRad, so stored
 * values are in that converted unit. The ToString overloads render the angles through
 * Angle.FormatAngle with a unit suffix. Equality and ordering share a tolerance and compare yaw
 * first, then roll, then pitch.
 */
using System;
using System.Text.RegularExpressions;

using Taltezo.Services.i18n;
using Taltezo.Services.Conversion;

namespace Taltezo.Services.GeoLib
{
	/// <summary>
	/// Represents a set of roll/pitch/yaw angles and a variety of utility functions to negotiate between
	/// different ways of storing this set of angles.
	/// </summary>
	public class EulerAngles : IEquatable<EulerAngles>, IComparable
	{
		#region Fields
		/// <summary>
		/// Always length 3 after construction. Angles returns this same array, so writes through it
		/// change the instance.
		/// </summary>
		double[] _angles;
		#endregion

		#region Indexer
		/// <summary>
		/// Index 0 is roll, 1 is pitch and 2 is yaw; any other index throws
		/// IndexOutOfRangeException.
		/// </summary>
		public double this[int idx]
		{
			get
			{
				if(_angles != null)
				{
					if(idx >= 0 && idx < 3)
						return this._angles[idx];
					else
						throw new IndexOutOfRangeException();
				}
				else
					throw new NullReferenceException("EulerAngles not properly constructed");
			}
			set
			{
				if(_angles != null)
				{
					if(idx >= 0 && idx < 3)
						this._angles[idx] = value;
					else
						throw new IndexOutOfRangeException();
				}
				else
					throw new NullReferenceException("EulerAngles not properly constructed");
			}
		}
		#endregion

		#region Properties
		public double Roll { get {return _angles[0]; } set {_angles[0] = value;}}
		/// <summary>
		/// Aliases: Fi is roll, Theta is pitch, Psi is yaw; each reads and writes the same array
		/// slot.
		/// </summary>
		public double Fi { get {return Roll;} set {Roll = value;}}
		public double Pitch {get {return _angles[1]; } set {_angles[1] = value;}}
		public double Theta {get {return Pitch; } set {Pitch = value;}}
		public double Yaw { get {return _angles[2]; } set {_angles[2] = value;}}
		public double Psi { get { return Yaw; } set { Yaw = value; } }
		public double[] Angles {
			get {
				return _angles;
			} 
		}

		#endregion

		#region Constructors
		/// <summary>
		/// All three angles are NaN, so IsEmpty is true and IsValid is false.
		/// </summary>
		public EulerAngles() : this(double.NaN, double.NaN, double.NaN) {}

		public EulerAngles(double roll, double pitch, double yaw)
		{
			_angles = new double[3];
			_angles[0] = roll;
			_angles[1] = pitch;
			_angles[2] = yaw;
		}
		#endregion

		#region Special Instances
		/// <summary>
		/// Zero and Empty build a new instance on every read, so mutating one result never affects
		/// another.
		/// </summary>
		public static EulerAngles Zero
		{
			get
			{
				return new EulerAngles(0,0,0);
			}
		}

		public static EulerAngles Empty
		{
			get
			{
				return new EulerAngles();
			}
		}
		#endregion

		#region Valid
		/// <summary>
		/// Any single NaN angle, or a null reference, makes the set invalid; infinities pass.
		/// </summary>
		public static bool IsValid(EulerAngles ea )
		{
			if(ea == null)
				return false;
			else if (double.IsNaN(ea.Roll))
				return false;
			else if (double.IsNaN(ea.Pitch))
				return false;
			else if (double.IsNaN(ea.Yaw))
				return false;
			else
				return true;
		}
		#endregion

		#region Parse
		/// <summary>
		/// 0.001 passed through Units.DegToRad, the same conversion Parse applies to degree input,
		/// so the tolerance is in the same unit as the stored angles.
		/// </summary>
		static double accuracy = Units.DegToRad(0.001);

		public static EulerAngles Parse(string candidate)
		{
			// Null, empty or unmatched input returns (0, 0, 0), not Empty.
			EulerAngles ea = EulerAngles.Zero;
			if(!string.IsNullOrEmpty(candidate))
			{
				// Takes the culture's decimal separator and escapes it, so a "." is not treated as
				// a regex wildcard.
				string decimal_sep = Regex.Escape(ENFormat.FrameworkCulture.NumberFormat.NumberDecimalSeparator);
				// Matches three signed numbers with an optional fraction, each followed by an
				// optional comma and at least one whitespace character before the next. For
				// example, "10.5, -2 3" matches; exponents are not recognised.
				string float_str = @"(?<ROLL>(\-|\+)?\d+("+decimal_sep+@"\d+)?),?\s+(?<PITCH>(\-|\+)?\d+("+decimal_sep+@"\d+)?),?\s+(?<YAW>(\-|\+)?\d+("+decimal_sep+@"\d+)?)";
				
				// If the text contains "rad", radians win even when "deg" also appears. Otherwise
				// "deg" selects degrees, and with neither the culture's angle unit decides.
				bool degrees;

				Regex p = new Regex(float_str, RegexOptions.IgnoreCase | RegexOptions.Compiled);
				Match m = p.Match(" " + candidate);

				// figure out what units the angles are presented in
				if(candidate.ToLower().Contains("rad"))
				{
					degrees = false;
				}
				else if (candidate.ToLower().Contains("deg"))
				{
					degrees = true;
				}
				else
				{
					degrees = (ENFormat.FrameworkCulture.Units.Angle == AngleUnit.Degrees);
				}

				if(m.Success)
				{
					// Each value is parsed with the framework culture and converted when the input
					// is in degrees. For example, "90 0 0 deg" stores DegToRad(90) as roll and
					// zero for pitch and yaw.
					double r = double.Parse(m.Groups["ROLL"].Value, ENFormat.FrameworkCulture);
					if(degrees) r = Units.DegToRad(r);
					double p1 = double.Parse(m.Groups["PITCH"].Value, ENFormat.FrameworkCulture);
					if(degrees) p1 = Units.DegToRad(p1);
					double y = double.Parse(m.Groups["YAW"].Value, ENFormat.FrameworkCulture);
					if(degrees) y = Units.DegToRad(y);
					ea = new EulerAngles(r, p1, y);
				}
			}
			return ea;
		}
		#endregion

		#region To string
		public override string ToString()
		{
			// Without arguments, the unit comes from the culture setting: degrees when the culture
			// says so, radians otherwise.
			return ToString(ENFormat.FrameworkCulture.Units.Angle == AngleUnit.Degrees);
		}

		public string ToString(bool as_deg)
		{
			return ToString(as_deg ? AngleUnit.Degrees : AngleUnit.Radians);
		}

		/// <summary>
		/// Radians get six decimals; degrees, and any other unit, get three.
		/// </summary>
		public string ToString(AngleUnit ang_unit)
		{
			string format_spec;
			switch(ang_unit)
			{
				case AngleUnit.Radians:
					format_spec = "0.000000";
					break;
				case AngleUnit.Degrees:
					format_spec = "0.000";
					break;
				default:
					format_spec = "0.000";
					break;
			}
			return ToString(format_spec, ang_unit);
		}

		public string ToString(string format)
		{
			return this.ToString(format, ENFormat.FrameworkCulture.Units.Angle);
		}

		public string ToString(string format, AngleUnit ang_unit)
		{
			// For example, "0.000" in degrees builds "{0:0.000} {1:0.000} {2:0.000} [deg]". Every
			// unit other than Radians is labelled "[deg]".
			string format_string = "{0:" + format + "} {1:" + format + "} {2:" + format + "}";
			if(ang_unit == AngleUnit.Radians)
				format_string += " [rad]";
			else
				format_string += " [deg]";
			return string.Format(ENFormat.FrameworkCulture, format_string, Angle.FormatAngle(_angles[0], format, ang_unit), Angle.FormatAngle(_angles[1], format, ang_unit), Angle.FormatAngle(_angles[2], format, ang_unit));

		}

		public string ToString(string format, bool as_deg)
		{
			return this.ToString(format, as_deg ? AngleUnit.Degrees : AngleUnit.Radians);
		}
		#endregion

		#region IsEmpty
		public bool IsEmpty
		{
			get
			{
				// All three angles must be NaN; a set with just one NaN is neither empty nor
				// valid.
				return double.IsNaN(_angles[0]) && double.IsNaN(_angles[1]) && double.IsNaN(_angles[2]);
			}
		}
		#endregion

		#region IsZero
		public bool IsZero
		{
			get
			{
				// Exact comparison with no tolerance, unlike Equals.
				return _angles[0] == 0 && _angles[1] == 0 && _angles[2] == 0;
			}
		}
		#endregion

		#region Overloading Object
		public override int GetHashCode()
		{
			// XOR of the hash codes of the three stored doubles.
			return _angles[0].GetHashCode() ^ _angles[1].GetHashCode() ^ _angles[2].GetHashCode();
		}
		#endregion

		#region Overloading "+" and "-"
		public static EulerAngles operator +(EulerAngles angleA, EulerAngles angleB)
		{
			// Adds component by component with no wrapping of the angles; a null operand throws
			// when its properties are read.
			return new EulerAngles(angleA.Roll + angleB.Roll, angleA.Pitch + angleB.Pitch, angleA.Yaw + angleB.Yaw);
		}

		/// <summary>
		/// Subtract to sets of angles
		/// </summary>
		/// <param name="angleA"></param>
		/// <param name="angleB"></param>
		/// <returns></returns>
		public static EulerAngles operator -(EulerAngles angleA, EulerAngles angleB)
		{
			return new EulerAngles(angleA.Roll - angleB.Roll, angleA.Pitch - angleB.Pitch, angleA.Yaw - angleB.Yaw);
		}
		#endregion

		#region Maths (Equals and CompareTo)
		#region IEquatable<EulerAngles> Members
		/// <summary>
		/// A non-null object that is not an EulerAngles becomes null here, and CompareTo then
		/// returns 1, so the result is false.
		/// </summary>
		public override bool Equals(object obj)
		{
			EulerAngles angles = obj as EulerAngles;
			if(obj == null)
				return false;
			else
				return Equals(angles, accuracy);
		}

		public bool Equals(EulerAngles other)
		{
			return Equals(other, accuracy);
		}

		public bool Equals(EulerAngles other, double acc)
		{
			return CompareTo(other, acc) == 0;
		}
		#endregion

		#region IComparable Members

		/// <summary>
		/// A null or wrongly typed argument becomes null and is passed on. The overload below
		/// catches the resulting exception itself and returns 1.
		/// </summary>
		public int CompareTo(object obj)
		{
			EulerAngles angles = obj as EulerAngles;
			try
			{
				return CompareTo(angles, accuracy);
			}
			catch(NullReferenceException)
			{
				//if we do not have a euler angles to compare with, we return -1
				return -1;
			}
		}

		/// <summary>
		/// Components whose difference is within acc count as equal. The first one that differs
		/// decides the sign, checking yaw, then roll, then pitch, using a plain double comparison.
		/// For example, with equal yaws, a roll of 0.1 against 0.2 gives -1. Two Empty sets give 0,
		/// because NaN differences fail the tolerance test and double.CompareTo treats NaN as equal
		/// to NaN.
		/// </summary>
		public int CompareTo(EulerAngles other, double acc)
		{
			try
			{
				if(Math.Abs(this.Yaw - other.Yaw) <= acc)
				{
					if (Math.Abs(this.Roll - other.Roll) <= acc)
					{
						if (Math.Abs(this.Pitch - other.Pitch) <= acc)
							return 0;
						else
							return this.Pitch.CompareTo(other.Pitch);
					}
					else
						return this.Roll.CompareTo(other.Roll);
				}
				else
					return this.Yaw.CompareTo(other.Yaw);
			}
			catch(NullReferenceException)
			{
				//If we are comparing null objects, we claim that this object is always "greater"
				return 1;
			}
		}
		#endregion
		#endregion
	}
}
