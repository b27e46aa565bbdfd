#region Using directives
using System;
using System.Text;
using System.Text.RegularExpressions;
using Taltezo.Services.i18n;
#endregion

namespace Taltezo.ClientConfiguration.Common.Control
{
    /// <summary>
    /// A simple triple value type used to represent points and dimensions.
    /// </summary>
    public sealed class DataGridViewTripleValue
    {
        #region Private fields

        private float _first;
        private float _second;
        private float _third;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public DataGridViewTripleValue()
        {
            // NaN marks an empty value; Parse returns this on failure.
            _first = float.NaN;
            _second = float.NaN;
            _third = float.NaN;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="first">First value.</param>
        /// <param name="second">Second value.</param>
        /// <param name="third">Third value.</param>
        public DataGridViewTripleValue(float first, float second, float third)
        {
            _first = first;
            _second = second;
            _third = third;
        }
        #endregion

        #region Public properties

        /// <summary>
        /// First value.
        /// </summary>
        public float First
        {
            get { return _first; }
            set { _first = value; }
        }

        /// <summary>
        /// Second value.
        /// </summary>
        public float Second
        {
            get { return _second; }
            set { _second = value; }
        }

        /// <summary>
        /// Third value.
        /// </summary>
        public float Third
        {
            get { return _third; }
            set { _third = value; }
        }
        #endregion

        #region Public static methods
        /// <summary>
        /// Try to parse a string and convert it to a DataGridViewTripleValue object.
        /// </summary>
        /// <param name="candidate">The string.</param>
        /// <param name="value">The converted value.</param>
        /// <returns>True if value could be parsed.</returns>
        public static bool TryParse(string candidate, out DataGridViewTripleValue value)
        {
            value = null;

            // The separator is escaped because a "." separator would otherwise match any
            // character.
            string sep = Regex.Escape(ENFormat.FrameworkCulture.NumberFormat.NumberDecimalSeparator);
            // Each number needs at least one digit before the optional decimal separator, so "1",
            // "1." and "-1.5" match, but ".5", "+1" and exponents do not. Exactly one whitespace
            // character must separate the numbers, with none before or after.
            string match = String.Format(@"^(-?\d+{0}?\d*)\s(-?\d+{0}?\d*)\s(-?\d+{0}?\d*)$", sep);

            // Regex.Match throws ArgumentNullException on a null candidate.
            Match m = Regex.Match(candidate, match);
            if (m.Success)
            {
                float first = ENFormat.StringToFloat(m.Groups[1].Value);
                float second = ENFormat.StringToFloat(m.Groups[2].Value);
                float third = ENFormat.StringToFloat(m.Groups[3].Value);
                value = new DataGridViewTripleValue(first, second, third);
            }
            return m.Success;
        }

        /// <summary>
        /// Parse a string and convert it to a DataGridViewTripleValue object.
        /// </summary>
        /// <param name="candidate">The string.</param>
        /// <returns>The parsed value, or an empty value if the string could not be parsed.</returns>
        public static DataGridViewTripleValue Parse(string candidate)
        {
            // Never returns null; unparsable input yields an all-NaN value.
            DataGridViewTripleValue value;
            if (!TryParse(candidate, out value))
                value = new DataGridViewTripleValue();

            return value;
        }

        /// <summary>
        /// Equals method.
        /// </summary>
        /// <param name="obj">Object to compare with.</param>
        /// <returns>True if equal.</returns>
        public override bool Equals(object obj)
        {
            DataGridViewTripleValue v = obj as DataGridViewTripleValue;
            if (v != null)
                return (v.First.Equals(First) && (v.Second.Equals(Second) && v.Third.Equals(Third)));

            return false;
        }

        /// <summary>
        /// Gethashcode method.
        /// </summary>
        /// <returns>The hash code for this object.</returns>
        public override int GetHashCode()
        {
            // XOR ignores order, so (1,2,3) and (3,2,1) get the same hash. Equal values still
            // always hash alike.
            return First.GetHashCode() ^ Second.GetHashCode() ^ Third.GetHashCode();
        }

        /// <summary>
        /// Returns a string representation of this object, with 2 decimals.
        /// </summary>
        /// <returns>A string representation of this object.</returns>
        public override string ToString()
        {
            return ToString(2);
        }

        /// <summary>
        /// Returns a string representation of this object, with specified number of decimals.
        /// </summary>
        /// <returns>A string representation of this object.</returns>
        public string ToString(int decimals)
        {
            // Builds a custom format such as "0.000" for 3 decimals; zero or negative gives "0",
            // which rounds to whole numbers.
            StringBuilder sb = new StringBuilder("0");
            if (decimals > 0)
                sb.Append(".");
            while (decimals > 0)
            {
                sb.Append("0");
                decimals--;
            }
            string format = sb.ToString();
            // A single space between numbers matches the separator TryParse expects.
            return ENFormat.FloatToString(_first,format) + " " + 
                ENFormat.FloatToString(_second,format) + " " + 
                ENFormat.FloatToString(_third,format);
        }
        #endregion
    }
}
