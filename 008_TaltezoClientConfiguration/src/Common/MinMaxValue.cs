using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.Common
{
    /// <summary>
    /// Utility class, to keep track of a minimum and a maximum value from a interface implementation.
    /// </summary>
    /// <typeparam name="T">Has to be of type IComparable, so that the class can compare min and max.</typeparam>
    public class MinMaxValue<T> where T: System.IComparable
    {
        private T _minimum;
        private T _maximum;

        /// <summary>
        /// Creates an object, using default minimum and maximum.
        /// </summary>
        public MinMaxValue()
        {
            // The fields are set directly, so both end up at default(T); for int that is 0,
            // for a reference type null.
            _minimum = default(T);
            _maximum = default(T);
        }

        /// <summary>
        /// Creates the object from a minimum and maximum value. Minimum and Maxmium are also set based on the precondition that
        /// the Minimum has to be less or equal to the Maximum.
        /// </summary>
        /// <param name="minimum"></param>
        /// <param name="maximum"></param>
        public MinMaxValue(T minimum, T maximum)
        {
            //Precondition
            if (minimum.CompareTo(maximum) <= 0)
            {
                _minimum = minimum;
                _maximum = maximum;
            }
            else
            {
                throw new System.ArgumentException("Minimum has to be less than or equal to maximum");
            }
        }

        /// <summary>
        /// Create an object from another MinMaxValues object.
        /// </summary>
        /// <param name="original">The object to copy from.</param>
        public MinMaxValue(MinMaxValue<T> original)
        {
            // Copied straight into the fields without repeating the ordering check.
            _minimum = original.Minimum;
            _maximum = original.Maximum;
        }

        #region Properties

        /// <summary>
        /// Gets or sets the minValue. If value is set less or equal to Maximum,
        /// then the value will be set.
        /// </summary>
        public T Minimum
        {
            get { return _minimum; }
            set 
            {
                // A value above Maximum is dropped silently. To move 0..10 to 20..30, set Maximum
                // to 30 first; setting Minimum to 20 first is ignored.
                if (value.CompareTo(Maximum) <= 0)
                {
                    _minimum = value;
                }
            }
        }

        /// <summary>
        /// Gets or Sets the maximumValue. If value is set higher or equal to Minimum, 
        /// then the value will be set.
        /// </summary>
        public T Maximum 
        {
            get { return _maximum; }
            set
            {
                // Mirror of Minimum: a value below Minimum is ignored without error.
                if (value.CompareTo(Minimum) >= 0) 
                {
                    _maximum = value;
                }
            }
        }

        /// <summary>
        /// Checks if the values are valid represnting MinMax.
        /// </summary>
        public bool IsValid
        {
            // Strictly less than, so a range with equal bounds, which the constructor accepts,
            // reports false here.
            get { return _minimum.CompareTo(_maximum) < 0; }
        }
        #endregion

        #region Publics

        /// <summary>
        /// The toString implementation.
        /// </summary>
        /// <returns>A string representing the value.</returns>
        public override string ToString()
        {
            return string.Format(ENFormat.FrameworkCulture, "Min {0}/Max {1}", Minimum, Maximum);
        }

        /// <summary>
        /// The compare implementation.
        /// Determines if values checks equals to the other object
        /// </summary>
        /// <param name="obj">The object to compare with.</param>
        /// <returns>If min and max values are compares equal, then true, else false.</returns>
        public override bool Equals(object obj)
        {
            var second = obj as MinMaxValue<T>;

            if (second != null)
            {
                // Bounds are compared one by one; a null bound equals only a null bound.
                return object.Equals(Minimum, second.Minimum) && object.Equals(Maximum, second.Maximum);
            }

            return false;
        }

        /// <summary>
        /// A specialized implmentation of gethashcode that attempts to
        /// bypass unique hashcodes for class being XORED with diff hashcodes.
        /// </summary>
        /// <returns>The same hashcode representing the same minmax values.</returns>
        public override int GetHashCode()
        {
            // Equal objects always share a hash. Swapped pairs such as (1,2) and (2,1) hash alike,
            // and any min equal to max hashes to 0.
            return Minimum.GetHashCode() ^ Maximum.GetHashCode();
        }

        #endregion
    }
}
