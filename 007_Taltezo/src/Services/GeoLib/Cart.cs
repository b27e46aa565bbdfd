using System;

namespace Taltezo.Services.GeoLib
{
    /// <summary>
    /// A cartesian vector: X north, Y east, Z down (metres or metres per second). NaN marks an
    /// unknown value.
    /// </summary>
    public struct Cart
    {
        public static readonly Cart Empty = new Cart(double.NaN, double.NaN, double.NaN);
        public static readonly Cart Zero = new Cart(0, 0, 0);

        public Cart(double x, double y, double z) : this()
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Cart(double[] xyz) : this(xyz[0], xyz[1], xyz[2]) { }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public double North { get { return X; } }
        public double East { get { return Y; } }

        public double[] Coordinates { get { return new double[] { X, Y, Z }; } }

        public static bool IsValid(Cart c)
        {
            return !double.IsNaN(c.X) && !double.IsNaN(c.Y) && !double.IsNaN(c.Z);
        }
    }
}
