/*
 * Holds the identity, position, orientation and size of an object shown in a configuration view,
 * and filters updates to them. Location updates replace NaN components with the stored ones. Size
 * updates are dropped unless every dimension is above the minimum, and angle and name are stored
 * as given. The virtual Can* properties supply default capabilities for subclasses to override,
 * and each subclass must implement Clone.
 */
using System;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.Services.GeoLib;

namespace Taltezo.HmiLib.VesselShape.View.MonitoringPoint
{
    /// <summary>
    /// The base class for the ConfigureViewObject classes.
    /// </summary>
    public abstract class BaseConfigurationViewObject : IConfigurationViewObject, ICloneable
    {
        /// <summary>
        /// Exclusive lower bound used by ValidateSize for Length, Width and Height, so a dimension
        /// of exactly 1 is rejected.
        /// </summary>
        private const float MIN_SIZE = 1F;
        private int _id;
        private string _name;
        private PointF3D _location;
        private EulerAngles _angle;
        private SizeF3D _size;

        #region ICloneable Members

        public abstract object Clone();

        #endregion

        /// <summary>
        /// Starts with a default EulerAngles, so an object built through this constructor has no
        /// rotation until Angle is set.
        /// </summary>
        protected BaseConfigurationViewObject( int id, string name, PointF3D location, SizeF3D size )
        {
            _id = id;
            _name = name;
            _location = location;
            _size = size;
            _angle = new EulerAngles();
        }

        protected BaseConfigurationViewObject( int id, string name, PointF3D location, EulerAngles angle, SizeF3D size )
        {
            _id = id;
            _name = name;
            _location = location;
            _angle = angle;
            _size = size;
        }

        public PointF3D Location
        {
            get
            {
                return _location;
            }
            set
            {
                if( !_location.Equals( value ) )
                {
                    // Each axis is checked on its own: assigning (NaN, 5, 2) over a stored (1, 1,
                    // 1) leaves (1, 5, 2).
                    _location.X = ValidateValue( value.X, _location.X );
                    _location.Y = ValidateValue( value.Y, _location.Y );
                    _location.Z = ValidateValue( value.Z, _location.Z );
                }
            }
        }

        public EulerAngles Angle
        {
            get
            {
                return _angle;
            }
            set
            {
                _angle = value;
            }
        }

        public SizeF3D Size
        {
            get
            {
                return _size;
            }
            set
            {
                // An invalid size is ignored without error and the previous size stays; for
                // example (0.5, 3, 3) is dropped because Length is not above 1.
                if( !_size.Equals( value ) && ValidateSize( value ) )
                {
                    _size = value;
                }
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// Read-only, so the id given to the constructor never changes.
        /// </summary>
        public int Id
        {
            get
            {
                return _id;
            }
        }

        public virtual bool CanRelocate
        {
            get
            {
                return true;
            }
        }

        public virtual bool CanResize
        {
            get
            {
                return false;
            }
        }

        public virtual bool CanRotate
        {
            get
            {
                return false;
            }
        }

        public virtual bool CanRename
        {
            get
            {
                return true;
            }
        }

        public virtual bool CanDelete
        {
            get
            {
                return true;
            }
        }

        public override string ToString()
        {
            return this.Name;
        }

        private static float ValidateValue( float value, float defaultValue )
        {
            if( Single.IsNaN( value ) )
            {
                return defaultValue;
            }
            return value;
        }

        private static bool ValidateSize( SizeF3D size )
        {
            // Comparisons with NaN are false, so a size with any NaN dimension also fails this
            // test.
            if( !size.IsEmpty && size.Length > MIN_SIZE && size.Width > MIN_SIZE && size.Height > MIN_SIZE )
            {
                return true;
            }
            return false;
        }
    }
}
