/*
 * Represents a value of three floats and converts it to and from text in which the components are
 * separated by spaces. TryParse matches the whole string against a pattern built around the
 * framework culture's decimal separator and converts each captured group. Parse falls back to a
 * triple of NaN values.
 */
using System.Text;
using System.Text.RegularExpressions;
using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.Common.Control
{
	/// <summary>
	/// Holds three floating point numbers.
	/// </summary>
	public sealed class DataGridViewTripleValue
	{
		private float _first;
		private float _second;
		private float _third;

		public DataGridViewTripleValue()
		{
			// All three components start as NaN, which is the same result Parse gives for text it
			// cannot parse.
			_first = float.NaN;
			_second = float.NaN;
			_third = float.NaN;
		}

		public DataGridViewTripleValue(float first, float second, float third)
		{
			_first = first;
			_second = second;
			_third = third;
		}

		public float First { get { return _first; } set { _first = value;} }

		public float Second { get { return _second; } set { _second = value;} }

        public float Third { get { return _third; } set { _third = value; } }

		public static bool TryParse(string candidate, out DataGridViewTripleValue value)
		{
			value = null;
			var decimalSeparator = Regex.Escape(ENFormat.FrameworkCulture.NumberFormat.NumberDecimalSeparator);
			// Each number is an optional minus, at least one digit, an optional separator and
			// optional digits. With '.' as the separator, '1.5 -2 3.' matches, but '.5 1 2',
			// double spaces and leading spaces do not.
			string pattern = @"^(-?\d+" + decimalSeparator + @"?\d*)\s(-?\d+" + decimalSeparator + @"?\d*)\s(-?\d+" + decimalSeparator + @"?\d*)$";

			Match m = Regex.Match(candidate, pattern);
			if (m.Success)
			{
				float first = ENFormat.StringToFloat(m.Groups[1].Value);
				float second = ENFormat.StringToFloat(m.Groups[2].Value);
				float third = ENFormat.StringToFloat(m.Groups[3].Value);
				value = new DataGridViewTripleValue(first, second, third);
			}
			return m.Success;
		}


        /// <returns>Parsed triple, holding NaN values if not parseable</returns>
		public static DataGridViewTripleValue Parse(string candidate)
		{
		    DataGridViewTripleValue triple;
            if (!TryParse(candidate, out triple))
            {
                triple = new DataGridViewTripleValue();
            }
            return triple;
		}


		public override bool Equals(object obj)
		{
			DataGridViewTripleValue other = obj as DataGridViewTripleValue;
			if (other != null)
			{
				// float.Equals treats NaN as equal to NaN, so two empty triples compare equal.
				return (other.First.Equals(this.First) && (other.Second.Equals(this.Second) && other.Third.Equals(this.Third)));
			}
			return false;
		}

		public override int GetHashCode()
		{
			// XOR makes the hash ignore component order, so (1, 2, 3) and (3, 2, 1) hash alike
			// while still being unequal.
			return First.GetHashCode() ^ Second.GetHashCode() ^ Third.GetHashCode();
		}


		public override string ToString()
		{
			return ToString(2);
		}


		public string ToString(int decimals)
		{
			// Builds the format '0.00' for two decimals, and '0' for zero or a negative count,
			// then applies it to each component.
			StringBuilder sb = new StringBuilder("0");
			if (decimals > 0)
			{
				sb.Append(".");
			}
			while (decimals > 0)
			{
				sb.Append("0");
				decimals--;
			}
			string format = sb.ToString();
			return ENFormat.FloatToString(_first, format) + " " + ENFormat.FloatToString(_second, format) + " " + ENFormat.FloatToString(_third, format);
		}
	}
}
