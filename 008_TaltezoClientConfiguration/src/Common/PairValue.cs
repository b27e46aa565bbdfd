/*
 * Holds two values of the same type as a mutable pair with value equality. Equals and GetHashCode
 * look at both slots, and ToString joins the two values with a slash using the framework culture.
 */
using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.Common
{
    public class PairValue<T>
    {
        private T _value1;
        private T _value2;

        public PairValue()
        {
            _value1 = default(T);
            _value2 = default(T);
        }

        public PairValue(T value1, T value2)
        {
            _value1 = value1;
            _value2 = value2;
        }

        public T Value1
        {
            get { return _value1; }
            set { _value1 = value; }
        }

        public T Value2
        {
            get { return _value2; }
            set { _value2 = value; }
        }

        public override string ToString()
        {
            // A null value formats as empty text, so (3, 4) gives "3/4" and (null, "x") gives
            // "/x".
            return string.Format(ENFormat.FrameworkCulture, "{0}/{1}", _value1, _value2);
        }


        public override bool Equals(object obj)
        {
            PairValue<T> candidate = obj as PairValue<T>;
            if (candidate != null)
            {
                // Values are compared one by one; a null value equals only a null value.
                return object.Equals(_value1, candidate._value1) && object.Equals(_value2, candidate._value2);
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            int hash1 = _value1 == null ? 0 : _value1.GetHashCode();
            int hash2 = _value2 == null ? 0 : _value2.GetHashCode();
            // XOR ignores slot order, so (1, 2) and (2, 1) get the same hash, and any pair with
            // two equal values hashes to 0. Equals still tells such pairs apart.
            return hash1 ^ hash2;
        }

    }
}
