using System;

namespace Taltezo.Services.GeoLib
{
    /// <summary>
    /// A cartesian vector: X north, Y east, Z down (metres or metres per second). NaN marks an
    /// unknown value. Two vectors are equal when their components are.
    /// </summary>
    public class Cart
    {
        /// <summary>A new vector of unknown components.</summary>
        public static Cart Empty { get { return new Cart(double.NaN, double.NaN, double.NaN); } }

        /// <summary>A new null vector.</summary>
        public static Cart Zero { get { return new Cart(0, 0, 0); } }

        public Cart() : this(double.NaN, double.NaN, double.NaN) { }

        public Cart(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Cart(Cart c) : this(c.X, c.Y, c.Z) { }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public double North { get { return X; } set { X = value; } }
        public double East { get { return Y; } set { Y = value; } }
        public double Down { get { return Z; } set { Z = value; } }

        public double[] Coordinates { get { return new double[] { X, Y, Z }; } }

        /// <summary>Length of the horizontal (north, east) part.</summary>
        public double Vector2D { get { return Math.Sqrt(X * X + Y * Y); } }

        public bool IsZero { get { return X == 0 && Y == 0 && Z == 0; } }

        /// <summary>Makes every component unknown.</summary>
        public void Invalidate()
        {
            X = Y = Z = double.NaN;
        }

        public static bool IsValid(Cart c)
        {
            return c != null && !double.IsNaN(c.X) && !double.IsNaN(c.Y) && !double.IsNaN(c.Z);
        }

        public static Cart operator +(Cart a, Cart b)
        {
            return new Cart(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static bool operator ==(Cart a, Cart b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return false;
            return a.X.Equals(b.X) && a.Y.Equals(b.Y) && a.Z.Equals(b.Z);
        }

        public static bool operator !=(Cart a, Cart b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == (obj as Cart);
        }

        public override int GetHashCode()
        {
            return X.GetHashCode() ^ (Y.GetHashCode() << 1) ^ (Z.GetHashCode() << 2);
        }
    }
}
