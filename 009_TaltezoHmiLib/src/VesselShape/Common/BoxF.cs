/*
 * Value type for an axis-aligned 3D box built from a corner point and a size, and projected to 2D
 * rectangles for drawing the top and side views. Equality compares Location and Size with their
 * own == operators, and the hash combines their hashes with XOR.
 */
using System;
using System.Drawing;

namespace Taltezo.HmiLib.VesselShape.Common
{
    /// <summary>
    /// An axis-aligned box: Location is the corner with the smallest X, Y and Z, Size runs
    /// length along X, width along Y and height along Z. XYPlane is the top view, XZPlane the side view.
    /// </summary>
    [Serializable]
    public struct BoxF
    {
        private PointF3D _location;
        private SizeF3D _size;

        public BoxF(PointF3D location, SizeF3D size)
        {
            _location = location;
            _size = size;
        }

        public BoxF(BoxF original)
            : this(original.Location, original.Size)
        {
        }

        public BoxF(float x, float y, float z, float length, float width, float height)
            : this(new PointF3D(x, y, z), new SizeF3D(length, width, height))
        {
        }

        public PointF3D Location
        {
            get { return _location; }
            set { _location = value; }
        }

        public SizeF3D Size
        {
            get { return _size; }
            set { _size = value; }
        }

        public float Left
        {
            get { return _location.X; }
        }

        public float Top
        {
            get { return _location.Y; }
        }

        /// <summary>
        /// The box's Length becomes the rectangle's width and its Width the rectangle's height; for
        /// example, location (1, 2, 3) with size (10, 4, 5) gives the rectangle at 1, 2 with size
        /// 10 × 4.
        /// </summary>
        public RectangleF XYPlane
        {
            get { return new RectangleF(_location.X, _location.Y, _size.Length, _size.Width); }
        }

        public RectangleF XZPlane
        {
            // The same box gives the rectangle at 1, 3 with size 10 × 5: Z and Height take the
            // places of Y and Width.
            get { return new RectangleF(_location.X, _location.Z, _size.Length, _size.Height); }
        }

        public bool IsEmpty
        {
            // Both parts must report empty, so a box with only its location or only its size empty
            // is not Empty.
            get { return _location.IsEmpty && _size.IsEmpty; }
        }

        public static BoxF Empty
        {
            get { return new BoxF(PointF3D.Empty, SizeF3D.Empty); }
        }

        public override bool Equals(object obj)
        {
            // An object of any other type, null included, is unequal.
            return obj is BoxF && ((BoxF)obj).Location == _location && ((BoxF)obj).Size == _size;
        }

        public override int GetHashCode()
        {
            return _location.GetHashCode() ^ _size.GetHashCode();
        }

        public static bool operator ==(BoxF a, BoxF b)
        {
            // The operators pass b boxed to Equals(object).
            return a.Equals(b);
        }

        public static bool operator !=(BoxF a, BoxF b)
        {
            return !a.Equals(b);
        }

        public override string ToString()
        {
            return _location + " " + _size;
        }
    }
}
