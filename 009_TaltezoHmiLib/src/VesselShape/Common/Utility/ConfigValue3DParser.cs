using System;
using System.Text.RegularExpressions;
using Taltezo.Services.i18n;

namespace Taltezo.HmiLib.VesselShape.Common.Utility
{
	/// <summary>
	/// Container class for the three doubles that represent a PointF3D or SizeF3D
	/// </summary>
	public struct Value3D
	{
		/// <summary>
		/// A default-constructed Value3D holds three zeros and so counts as valid.
		/// </summary>
		private double _first;
		private double _second;
		private double _third;

		/// <summary>
		/// Default constructor
		/// </summary>
		/// <param name="first">The first value in the candidate</param>
		/// <param name="second">The second value in the candidate</param>
		/// <param name="third">The third value in the candidate</param>
		public Value3D(double first, double second, double third)
		{
			_first = first;
			_second = second;
			_third = third;
		}

		/// <summary>
		/// Gets the first value of the candidate.
		/// </summary>
		public double First
		{
			get { return _first; }
		}

		/// <summary>
		/// Gets the second value of the candidate.
		/// </summary>
		public double Second
		{
			get { return _second; }
		}

		/// <summary>
		/// Gets the third value of the candidate.
		/// </summary>
		public double Third
		{
			get { return _third; }
		}

		/// <summary>
		/// Is the candidate valid or would this value have to be default?
		/// </summary>
		public bool IsValid
		{
			get
			{
				// Have to have something in all variables... 
				return !Double.IsNaN(_first) && !Double.IsNaN(_second) && !Double.IsNaN(_third);
			}
		}
	}

	/// <summary>
	/// Utility class that handles parsing strings into 3D values and vice versa
	/// </summary>
	public static class ConfigValue3DParser
	{
		/// <summary>
		/// Each token is an optional minus sign, then digits, then an optional '.' and more digits,
		/// or the exact text NaN. Tokens are separated by whitespace. There is no exponent, leading
		/// '+', or bare ".5", and no whitespace before or after. "1.5 -2 NaN" matches but gives an
		/// invalid value.
		/// </summary>
		private const string VALUE3D_PATTERN = "^((?:-?\\d+\\.?\\d*)|NaN)\\s+((?:-?\\d+\\.?\\d*)|NaN)\\s+((?:-?\\d+\\.?\\d*)|NaN)$";
		/// <summary>
		/// Four decimals each. For example (1, -2.5, 0.33333) becomes "1.0000 -2.5000 0.3333".
		/// </summary>
		private const string VALUE3D_FORMAT = "{0:0.0000} {1:0.0000} {2:0.0000}";

		/// <summary>
		/// Parses a string into a Value3D struct. If unable to parse all values getting
		/// the IsValid property on the Value3D struct returned will return false
		/// </summary>
		/// <param name="candidate">A string on the format "x y z"</param>
		/// <returns>The Value3D struct representing the candidate</returns>
		public static Value3D ParseValue3D(string candidate)
		{
			// A null candidate makes Regex.Match throw ArgumentNullException.
			Match currentMatch = Regex.Match(candidate, VALUE3D_PATTERN);
			if (currentMatch.Success)
			{
				double xValue = ENFormat.StringToDouble(currentMatch.Groups[1].Value);
				double yValue = ENFormat.StringToDouble(currentMatch.Groups[2].Value);
				double zValue = ENFormat.StringToDouble(currentMatch.Groups[3].Value);
				return new Value3D(xValue, yValue, zValue);
			}
			return new Value3D(Double.NaN, Double.NaN, Double.NaN);
		}

		/// <summary>
		/// Builds the 3 Value3D struct into a string version of the following format
		/// (region VALUE3D_FORMAT)
		/// </summary>
		/// <param name="value">The Value3D struct to build into a string</param>
		/// <returns>A string formatted to the defined VALUE3D format</returns>
		public static string BuildValue3D(Value3D value)
		{
			return BuildValue3D(value.First, value.Second, value.Third);
		}

		/// <summary>
		/// Builds the 3 double values into a string version of the following format
		/// (region VALUE3D_FORMAT)
		/// </summary>
		/// <param name="first">The first double value</param>
		/// <param name="second">The second double value</param>
		/// <param name="third">The third double value</param>
		/// <returns>A string formatted to the defined VALUE3D format</returns>
		public static string BuildValue3D(double first, double second, double third)
		{
			return BuildValue3D(VALUE3D_FORMAT, first, second, third);
		}

		/// <summary>
		/// Builds the 3 double values into a string version of a provided format
		/// </summary>
		/// <param name="format">The format the VALUE3D is to be represented as</param>
		/// <param name="first">The first double value</param>
		/// <param name="second">The second double value</param>
		/// <param name="third">The third double value</param>
		/// <returns>A string formatted to the provided format string</returns>
		public static string BuildValue3D(string format, double first, double second, double third)
		{
			// The parse pattern accepts only '.' as the decimal separator, so text built here
			// parses back only if this culture writes '.'.
			return string.Format(ENFormat.FrameworkCulture, format, first, second, third);
		}

	}
}
