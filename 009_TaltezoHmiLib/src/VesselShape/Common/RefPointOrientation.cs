using System;

namespace Taltezo.HmiLib.VesselShape.Common
{
    /// <summary>
    /// A value type, so assigning it copies all three axes.
    /// </summary>
    public struct RefPointOrientation
    {
        private AxisOrientation _x;
        private AxisOrientation _y;
        private AxisOrientation _z;

        public RefPointOrientation(AxisOrientation x, AxisOrientation y, AxisOrientation z)
        {
            _x = x;
            _y = y;
            _z = z;
        }

        /// <summary>
        /// Use this rather than default(RefPointOrientation), which holds the zero value on every
        /// axis. A new ReferencePoint starts from this.
        /// </summary>
        public static RefPointOrientation Default
        {
            get
            {
                return new RefPointOrientation(AxisOrientation.Postive, AxisOrientation.Negative, AxisOrientation.Negative);
            }
        }

        public AxisOrientation X
        {
            get { return _x; }
            set { _x = value; }
        }

        public AxisOrientation Y
        {
            get { return _y; }
            set { _y = value; }
        }

        public AxisOrientation Z
        {
            get { return _z; }
            set { _z = value; }
        }

        #region Object overrides

        /// <summary>
        /// Checks if the object is equal to the final object.
        /// </summary>
        /// <param name="obj">The object to compare with.</param>
        /// <returns>True if the objects are identical.</returns>
        public override bool Equals(object obj)
        {
            if (obj is RefPointOrientation)
            {
                RefPointOrientation other = (RefPointOrientation)obj;
                return ((X == other.X) && (Y == other.Y) && (Z == other.Z));
            }
            return false;
        }

        /// <summary>
        /// Generates a hashcode.
        /// </summary>
        /// <returns>A valid hashcode.</returns>
        public override int GetHashCode()
        {
            // XOR ignores axis order and cancels equal pairs, so permuted orientations share a
            // hash. Equals still tells them apart.
            return X.GetHashCode() ^ Y.GetHashCode() ^ Z.GetHashCode();
        }

        /// <summary>
        /// A string presentation of the orientation.
        /// </summary>
        /// <returns>A string object containing the x, y and z orientations.</returns>
        public override string ToString()
        {
            // Axes are joined by single spaces in X, Y, Z order.
            return X.ToString() + " " + Y.ToString() + " " + Z.ToString();
        }
        #endregion
    }
}
