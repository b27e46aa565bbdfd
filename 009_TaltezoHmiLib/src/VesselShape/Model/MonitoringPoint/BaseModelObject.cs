/*
 * Base for configuration objects that read and write a 3D location and size in a storage container
 * tied to a context name. Load and Save act only when the container's identifier equals that name,
 * ignoring case. Load reads "Location", or "LeverArm" if that fails, maps it through an optional
 * reference-point translator into native coordinates, records whether the stored vector was all
 * zeros, and then reads "Size". Save maps the location back and writes only the location. Bounds
 * builds a box by treating the location as the centre of the size.
 */
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Common.Utility;

namespace Taltezo.HmiLib.VesselShape.Model.MonitoringPoint
{
    public abstract class BaseModelObject : IConfigurationModelObject
    {
        #region Nested types

        /// <summary>
        /// Fixed four-decimal format for x, y and z. Save uses it through LocationStringFormat,
        /// which subclasses can override.
        /// </summary>
        private const string MP_LOCATION_FORMAT = "{0:0.0000} {1:0.0000} {2:0.0000}";

        #endregion

        #region Private fields

        private string _contextName;
        private string _name;
        private PointF3D _location;
        private SizeF3D _size;
        private bool _leverArmIsZero;
        #endregion

        #region Constructor
        protected BaseModelObject(string contextName)
        {
            _contextName = contextName;
            _leverArmIsZero = false;
        }
        #endregion
        #region Properties
        public abstract int Id { get; }

        protected virtual string LocationStringFormat
        {
            get { return MP_LOCATION_FORMAT; }
        }

        /// <summary>
        /// <see cref="IModelObject"/>
        /// </summary>
        public virtual string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// <see cref="IGeoDataProvider"/>
        /// </summary>
        public virtual PointF3D Location
        {
            get { return _location; }
            set { _location = value; }
        }

        /// <summary>
        /// <see cref="IGeoDataProvider"/>
        /// </summary>
        public virtual SizeF3D Size
        {
            get { return _size; }
            // The setter discards the value, so in this class the size changes only through Load.
            set {}
        }

        /// <summary>
        /// Gets the bounding box of this shape as the rectangle covering the cuboid.
        /// </summary>
        public virtual BoxF Bounds
        {
            get
            {
                PointF3D midPoint = Location;
                SizeF3D size = Size;

                // The location is the centre, so the corner lies half the size back on each axis.
                // For example, centre (10, 4, 2) and size (2, 2, 2) give corner (9, 3, 1).
                PointF3D location = new PointF3D(
                    midPoint.X - (size.Length / 2),
                    midPoint.Y - (size.Width / 2),
                    midPoint.Z - (size.Height / 2));

                return new BoxF(location, size);
            }
        }
        /// <summary>
        /// <see cref="IModelObject"/>
        /// Gets the unique name of the context
        /// </summary>
        public string ContextName
        {
            get { return _contextName; }
        }
        #endregion

        #region Public methods
        public virtual bool Load(IStorageContainer container, IReferencePointTranslator translator)
        {
            bool valid = false;
            // A null container or a mismatched identifier leaves valid false and every field
            // untouched.
            if (container != null && string.Equals(container.Identifier, _contextName, System.StringComparison.OrdinalIgnoreCase))
            {
                bool valueWasRead;
                // When the read of "Location" reports failure through its flag, "LeverArm" is
                // tried instead, and the flag from that second read becomes the method's result.
                // The returned text is parsed in either case.
                string storedLocation = container.GetString("Location", "0.0 0.0 0.0", out valid);
                if (!valid)
                {
                    storedLocation = container.GetString("LeverArm", "0.0 0.0 0.0", out valid);
                }

                Value3D val = ConfigValue3DParser.ParseValue3D(storedLocation);
                var loc = new PointF3D(
                    System.Convert.ToSingle(val.First),
                    System.Convert.ToSingle(val.Second),
                    System.Convert.ToSingle(val.Third));

                // The zero test uses the raw parsed values before translation, so a stored "0 0 0"
                // sets the flag even when the translator maps that point elsewhere.
                _leverArmIsZero = val.First == 0 && val.Second == 0 && val.Third == 0;

                // Without a translator, the stored coordinates are used unchanged as native
                // coordinates.
                if (translator != null)
                {
                    _location = translator.SystemToNative(loc);
                }
                else
                {
                    _location = loc;
                }

                // Whether Size was read has no effect on the result. The default describes a 2 × 2
                // × 2 box.
                string storedSize = container.GetString("Size", "2.0 2.0 2.0", out valueWasRead);

                Value3D size = ConfigValue3DParser.ParseValue3D(storedSize);
                _size = new SizeF3D(
                    System.Convert.ToSingle(size.First),
                    System.Convert.ToSingle(size.Second),
                    System.Convert.ToSingle(size.Third));
            }
            return valid;
        }

        public virtual bool Save(IStorageContainer container, IReferencePointTranslator translator)
        {
            bool valid = false;
            if (container != null && string.Equals(container.Identifier, _contextName, System.StringComparison.OrdinalIgnoreCase))
            {
                // Converts native coordinates back to system coordinates, the reverse of the
                // SystemToNative call in Load, so a save followed by a load passes through the
                // same translator.
                PointF3D loc = PointF3D.Empty;
                if (translator != null)
                {
                    loc = translator.NativeToSystem(_location);
                }
                else
                {
                    loc = _location;
                }

                string storedLocation = ConfigValue3DParser.BuildValue3D(LocationStringFormat, loc.X, loc.Y, loc.Z);
                // Falls back to "LeverArm" only when "Location" cannot be set. The size is never
                // written here.
                if (!container.SetString("Location", storedLocation))
                {
                    valid = container.SetString("LeverArm", storedLocation);
                }
                else
                {
                    valid = true;
                }
            }
            return valid;
        }

        public override string ToString()
        {
            // Returns null if Name was never assigned.
            return Name;
        }
        #endregion

        #region Protected methods
        protected bool LeverArmIsZero
        {
            get { return _leverArmIsZero; }
            set { _leverArmIsZero = value; }
        }
        #endregion
    }
}
