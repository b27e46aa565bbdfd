/*
 * Defines two mutable float-triple value types: PointF3D for a position (X, Y, Z) and SizeF3D for
 * an extent (Length, Width, Height). Both use all-NaN as Empty and all-zero as Default. Both treat
 * two Empty values as equal even though NaN never compares equal, add and subtract component by
 * component, project onto 2D planes, and parse text with a regular expression that falls back to
 * Empty when nothing matches. PointF3D.FromCart converts a Cart and returns Empty when
 * Cart.IsValid rejects it.
 */
using System;
using System.Drawing;
using Taltezo.Services.GeoLib;
using Taltezo.Services.Conversion;
using System.Text.RegularExpressions;
using Taltezo.Services.i18n;

namespace Taltezo.HmiLib.VesselShape.Common
{

        // disable warning about lack of documentation in parent
#pragma warning disable 1591
    public struct PointF3D
    {
        private float _x;
        private float _y;
        private float _z;

        public float Z
        {
            get { return _z; }
            set { _z = value; }
        }

        public float Y
        {
            get { return _y; }
            set { _y = value; }
        }

        public float X
        {
            get { return _x; }
            set { _x = value; }
        }

        public PointF3D(float x, float y, float z)
        {
            _x = x;
            _y = y;
            _z = z;
        }

        public PointF3D(PointF3D original)
        {
            _x = original._x;
            _y = original._y;
            _z = original._z;
        }

        /// <summary>
        /// Each double component is narrowed to float with Convert.ToSingle, so precision beyond
        /// float is lost.
        /// </summary>
        public static PointF3D FromCart(Cart cart)
        {
            if (Cart.IsValid(cart))
            {
                return new PointF3D(Convert.ToSingle(cart.X), Convert.ToSingle(cart.Y), Convert.ToSingle(cart.Z));
            }
            else
            {
                return Empty;
            }
        }

        /// <summary>
        /// A point with only some NaN components is neither Empty nor Valid, so callers testing one
        /// property cannot assume the other.
        /// </summary>
        public bool IsEmpty
        {
            get { return Single.IsNaN(_x) && Single.IsNaN(_y) && Single.IsNaN(_z); }
        }

        public bool IsValid
        {
            get { return !Single.IsNaN(_x) && !Single.IsNaN(_y) && !Single.IsNaN(_z); }
        }

        /// <summary>
        /// Each get builds a new all-NaN value; compare with IsEmpty or ==, since float comparison
        /// of NaN is always false.
        /// </summary>
        public static PointF3D Empty
        {
            get { return new PointF3D(Single.NaN, Single.NaN, Single.NaN); }
        }

        public static PointF3D Default
        {
            get { return new PointF3D(0, 0, 0); }
        }

        /// <summary>
        /// Projects onto the X/Y plane by dropping Z; XZPlane below drops Y instead.
        /// </summary>
        public PointF XYPlane
        {
            get { return new PointF(_x, _y); }
        }

        public PointF XZPlane
        {
            get { return new PointF(_x, _z); }
        }

        #region Type members

        /// <summary>
        /// XOR of the component hashes; every all-NaN point hashes alike, which keeps the hash
        /// consistent with Equals treating any two Empty points as equal.
        /// </summary>
        public override int GetHashCode()
        {
            return _x.GetHashCode() ^ _y.GetHashCode() ^ _z.GetHashCode();
        }

        /// <summary>
        /// Invariant culture with single spaces, so (1.5, -2, 0) gives "1.5 -2 0".
        /// </summary>
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1} {2}", _x, _y, _z);
        }

        /// <summary>
        /// With the prefix, the same point gives "X 1.5, Y -2, Z 0"; without it this falls back to
        /// the plain form.
        /// </summary>
        public string ToString(bool showPrefix)
        {
            if (showPrefix)
            {
                return String.Format(System.Globalization.CultureInfo.InvariantCulture, "X {0}, Y {1}, Z {2}", _x, _y, _z);
            }
            return ToString();
        }

        /// <summary>
        /// The format string is applied to each component in FrameworkCulture, so "0.0" on (1.5,
        /// -2, 0) gives "1.5 -2.0 0.0" when that culture's decimal separator is '.'.
        /// </summary>
        public string ToString(string format)
        {
            CaldeviaCultureInfo culture = ENFormat.FrameworkCulture;
            string pattern = "{0:" + format + "} {1:" + format + "} {2:" + format + "}";
            return string.Format(culture, pattern, _x, _y, _z);
        }

        /// <summary>
        /// Only a boxed PointF3D of exactly this type can match. The IsEmpty branch is needed
        /// because NaN == NaN is false, so without it Empty would never equal Empty. Otherwise the
        /// components must match exactly, with no tolerance.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj != null && obj.GetType() == typeof(PointF3D))
            {
                PointF3D other = (PointF3D)obj;
                return
                        IsEmpty && other.IsEmpty
                        ||
                        _x == other.X && _y == other.Y && _z == other.Z;
            }
            return false;
        }

        /// <summary>
        /// NaN in either operand propagates, so Empty plus any point yields Empty.
        /// </summary>
        public static PointF3D operator +(PointF3D pointA, PointF3D pointB)
        {
            return new PointF3D(pointA.X + pointB.X, pointA.Y + pointB.Y, pointA.Z + pointB.Z);
        }

        public static PointF3D operator -(PointF3D pointA, PointF3D pointB)
        {
            return new PointF3D(pointA.X - pointB.X, pointA.Y - pointB.Y, pointA.Z - pointB.Z);
        }

        /// <summary>
        /// Delegates to Equals, so Empty == Empty is true here even though the component floats are
        /// NaN.
        /// </summary>
        public static bool operator ==(PointF3D pointA, PointF3D pointB)
        {
            return pointA.Equals(pointB);
        }

        public static bool operator !=(PointF3D pointA, PointF3D pointB)
        {
            return !pointA.Equals(pointB);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Formats a size and one extra value with one decimal each in FrameworkCulture: Length 50,
        /// Width 12.34, Height 8 with aftToAP 3 gives "50.0 12.3 8.0 3.0" when the separator is
        /// '.'.
        /// </summary>
        public static string ToString(SizeF3D size, float aftToAP)
        {
            return string.Format(Taltezo.Services.i18n.ENFormat.FrameworkCulture, "{0:0.0} {1:0.0} {2:0.0} {3:0.0}", size.Length, size.Width, size.Height, aftToAP);
        }

        public static PointF3D Parse(string candidate)
        {
            PointF3D retPointF3D = Empty;
            if (string.IsNullOrEmpty(candidate) == false)
            {
                // The decimal separator comes from FrameworkCulture and is escaped because
                // characters such as '.' are regex metacharacters.
                string escapedDecimalSymbol = Regex.Escape(ENFormat.FrameworkCulture.NumberFormat.NumberDecimalSeparator);
                // Each component allows an optional + or - sign, digits and an optional fraction.
                // Between components comes an optional comma and then at least one whitespace, so
                // "1.5, -2 3" matches but "1,2,3" does not. The pattern is unanchored, so text
                // around the first match is ignored.
                string regexp = @"(?<X>(\-|\+)?\d+(" + escapedDecimalSymbol + @"\d+)?),?\s+(?<Y>(\-|\+)?\d+(" + escapedDecimalSymbol + @"\d+)?),?\s+(?<Z>(\-|\+)?\d+(" + escapedDecimalSymbol + @"\d+)?)";

                Match m = Regex.Match(' ' + candidate, regexp);
                if (m.Success)
                {
                    retPointF3D = new PointF3D(
                            Single.Parse(m.Groups[@"X"].Value, Taltezo.Services.i18n.ENFormat.FrameworkCulture),
                            Single.Parse(m.Groups[@"Y"].Value, Taltezo.Services.i18n.ENFormat.FrameworkCulture),
                            Single.Parse(m.Groups[@"Z"].Value, Taltezo.Services.i18n.ENFormat.FrameworkCulture)
                    );
                }
            }
            // Null, empty or unmatched input returns Empty rather than throwing.
            return retPointF3D;
        }
        #endregion
    }

    /// <summary>
    /// Size counterpart of PointF3D, with the same Empty/Default, equality and arithmetic
    /// conventions.
    /// </summary>
    public struct SizeF3D
    {
        private float _length;
        private float _height;
        private float _width;

        public float Width
        {
            get { return _width; }
            set { _width = value; }
        }

        public float Height
        {
            get { return _height; }
            set { _height = value; }
        }

        public float Length
        {
            get { return _length; }
            set { _length = value; }
        }

        /// <summary>
        /// The XY footprint is (Length, Width); XZPlane below gives the side extent (Length,
        /// Height).
        /// </summary>
        public SizeF XYPlane
        {
            get { return new SizeF(_length, _width); }
        }

        public SizeF XZPlane
        {
            get { return new SizeF(_length, _height); }
        }

        /// <summary>
        /// Arguments are ordered length, width, height, which differs from the field declaration
        /// order.
        /// </summary>
        public SizeF3D(float length, float width, float height)
        {
            this._length = length;
            this._width = width;
            this._height = height;
        }

        public SizeF3D(SizeF3D original)
        {
            _length = original._length;
            _width = original._width;
            _height = original._height;
        }
        
        #region Operators

        public static SizeF3D Default
        {
            get { return new SizeF3D(0, 0, 0); }
        }

        public static SizeF3D Empty
        {
            get { return new SizeF3D(Single.NaN, Single.NaN, Single.NaN); }
        }

        public bool IsEmpty
        {
            get { return Single.IsNaN(_length) && Single.IsNaN(_width) && Single.IsNaN(_height); }
        }

        public bool IsValid
        {
            get { return !Single.IsNaN(_length) && !Single.IsNaN(_width) && !Single.IsNaN(_height); }
        }
        #endregion

        #region Object layer members

        public override string ToString()
        {
            return String.Format(System.Globalization.CultureInfo.InvariantCulture, "Length {0}, width {1}, height {2}", _length, _width, _height);
        }

        public override int GetHashCode()
        {
            return _length.GetHashCode() ^ _width.GetHashCode() ^ _height.GetHashCode();
        }

        /// <summary>
        /// As in PointF3D, two all-NaN sizes are equal; otherwise all three components must match
        /// exactly.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj != null && obj.GetType() == typeof(SizeF3D))
            {
                SizeF3D other = (SizeF3D) obj;
                return
                        IsEmpty && other.IsEmpty
                        ||
                        _length == other.Length && _width == other.Width && _height == other.Height;
            }
            return false;
        }

        public static SizeF3D operator +(SizeF3D sizeA, SizeF3D sizeB)
        {
            return new SizeF3D(sizeA.Length + sizeB.Length, sizeA.Width + sizeB.Width, sizeA.Height + sizeB.Height);
        }

        public static SizeF3D operator -(SizeF3D sizeA, SizeF3D sizeB)
        {
            return new SizeF3D(sizeA.Length - sizeB.Length, sizeA.Width - sizeB.Width, sizeA.Height - sizeB.Height);
        }

        public static bool operator ==(SizeF3D sizeA, SizeF3D sizeB)
        {
            return sizeA.Equals(sizeB);
        }

        public static bool operator !=(SizeF3D sizeA, SizeF3D sizeB)
        {
            return !sizeA.Equals(sizeB);
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Separators here are more lenient than in PointF3D.Parse: optional whitespace around an
        /// optional comma, so "10,5,3" and "10 5 3" both give (10, 5, 3) with '.' as the separator.
        /// Only a leading '-' is accepted, not '+'. Input that fails to match returns Empty.
        /// </summary>
        public static SizeF3D Parse(string candidate)
        {
            SizeF3D retSizeF3D = Empty;
            if (string.IsNullOrEmpty(candidate) == false)
            {
                string escapedDecimalSymbol = Regex.Escape(ENFormat.FrameworkCulture.NumberFormat.NumberDecimalSeparator);
                string regexp = @"(?<Length>-?\d+(" + escapedDecimalSymbol + @"\d+)?)\s*\,?\s*(?<Width>-?\d+(" + escapedDecimalSymbol + @"\d+)?)\s*\,?\s*(?<Height>-?\d+(" + escapedDecimalSymbol + @"\d+)?)";

                Match m = Regex.Match(' ' + candidate, regexp);
                if (m.Success)
                {
                    retSizeF3D = new SizeF3D(
                            Single.Parse(m.Groups[@"Length"].Value, Taltezo.Services.i18n.ENFormat.FrameworkCulture),
                            Single.Parse(m.Groups[@"Width"].Value, Taltezo.Services.i18n.ENFormat.FrameworkCulture),
                            Single.Parse(m.Groups[@"Height"].Value, Taltezo.Services.i18n.ENFormat.FrameworkCulture)
                    );
                }
            }
            return retSizeF3D;
        }
        #endregion
    }
#pragma warning restore
}
