/*
 * Holds a named point with a 3D location and axis orientation, and raises a separate change event
 * whenever a setter actually changes one of the three values. ReadOnlyReferencePoint fills the
 * same fields once at construction and afterwards throws on any setter call that would change a
 * value, while assignments of the current value pass quietly.
 */
using System;

namespace Taltezo.HmiLib.VesselShape.Common
{
    /// <summary>
    /// A reference point.
    /// </summary>
    public class ReferencePoint
    {
        private string _name;
        private PointF3D _location;
        private RefPointOrientation _orientation;

        public ReferencePoint()
        {
            _name = String.Empty;
            _location = PointF3D.Default;
            _orientation = RefPointOrientation.Default;
        }

        /// <summary>
        /// Creates a reference point based on another point.
        /// </summary>
        /// <param name="source">The point to copy.</param>
        public ReferencePoint(ReferencePoint source)
        {
            // Copies the fields directly, so no change events are raised; a null source throws
            // NullReferenceException on the first property read.
            _name = source.Name;
            _location = source.Location;
            _orientation = source.Orientation;
        }

        public event EventHandler NameChanged;
        public event EventHandler LocationChanged;
        public event EventHandler OrientationChanged;

        /// <summary>
        /// The name of the reference point.
        /// </summary>
        public virtual string Name
        {
            get { return _name; }
            set
            {
                // Ordinal comparison means a change in case alone counts as a new name and raises
                // NameChanged; assigning the same value raises nothing.
                if (!string.Equals(_name, value, StringComparison.Ordinal))
                {
                    _name = value;
                    OnNameChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The location of the reference point.
        /// </summary>
        public virtual PointF3D Location
        {
            get { return _location; }
            set
            {
                // The inequality check keeps LocationChanged from firing when the same location is
                // assigned again.
                if (_location != value)
                {
                    _location = value;
                    OnLocationChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The orientation of the reference point.
        /// </summary>
        public virtual RefPointOrientation Orientation
        {
            get { return _orientation; }
            set
            {
                // RefPointOrientation.Equals compares X, Y and Z, so only a change on at least one
                // axis raises OrientationChanged.
                if (!_orientation.Equals(value))
                {
                    _orientation = value;
                    OnOrientationChanged(EventArgs.Empty);
                }
            }
        }

        private void OnNameChanged(EventArgs e)
        {
            // The null check is needed because invoking an event that has no subscribers would
            // throw NullReferenceException.
            if (NameChanged != null)
            {
                NameChanged(this, e);

            }
        }

        private void OnLocationChanged(EventArgs e)
        {
            if (LocationChanged != null)
            {
                LocationChanged(this, e);

            }
        }

        private void OnOrientationChanged(EventArgs e)
        {
            if (OrientationChanged != null)
            {
                OrientationChanged(this, e);

            }
        }

        #region Object overrides

        /// <summary>
        /// Checks if the object is equal to the final object.
        /// </summary>
        /// <param name="obj">The object to compare with.</param>
        /// <returns>True if the objects are identical.</returns>
        public override bool Equals(object obj)
        {
            // Two points are equal only when location, ordinal name and orientation all match; the
            // exact type is not checked, so a ReadOnlyReferencePoint can equal a plain
            // ReferencePoint holding the same values.
            ReferencePoint other = obj as ReferencePoint;
            if (other != null)
            {
                if (Location != other.Location)
                {
                    return false;
                }
                if (!string.Equals(Name, other.Name, StringComparison.Ordinal))
                {
                    return false;
                }
                if (!Orientation.Equals(other.Orientation))
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Generates a hashcode.
        /// </summary>
        /// <returns>A valid hashcode.</returns>
        public override int GetHashCode()
        {
            // Combines the same three values Equals compares, so equal points give equal hash
            // codes.
            return Location.GetHashCode() ^ Name.GetHashCode() ^ Orientation.GetHashCode();
        }

        /// <summary>
        /// A string presentation of the reference point.
        /// </summary>
        /// <returns>A string representing the reference point.</returns>
        public override string ToString()
        {
            return "Reference point " + Name;
        }
        #endregion

    }

    public class ReadOnlyReferencePoint : ReferencePoint
    {
        /// <summary>
        /// The parameterless base constructor runs first and sets the defaults; the values are then
        /// written through the base setters because this class's overrides would throw for any
        /// value that differs from those defaults.
        /// </summary>
        public ReadOnlyReferencePoint(PointF3D location, string name, RefPointOrientation orientation)
        {
            base.Name = name;
            base.Location = location;
            base.Orientation = orientation;
        }

        public override PointF3D Location
        {
            get { return base.Location; }
            set
            {
                // Only a differing value throws ArgumentException; reassigning the current
                // location does nothing.
                if (base.Location != value)
                {
                    throw new ArgumentException("Location cannot be changed. Reference point is read only.");
                }
            }
        }

        public override string Name
        {
            get { return base.Name; }
            set
            {
                if (!String.Equals(base.Name, value, StringComparison.Ordinal))
                {
                    throw new ArgumentException("Name cannot be changed. Reference point is read only.");
                }
            }
        }

        public override RefPointOrientation Orientation
        {
            get { return base.Orientation; }
            set
            {
                if (!base.Orientation.Equals(value))
                {
                    throw new ArgumentException("Orientation cannot be changed. Reference point is read only.");
                }
            }
        }
    }
}
