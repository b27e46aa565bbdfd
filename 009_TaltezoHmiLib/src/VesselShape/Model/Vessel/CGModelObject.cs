/*
 * Model objects for a vessel's centre of gravity, reported as equipment of type CG and as
 * configuration objects. CGModelObject keeps a location that Load reads from the "NavRef" entry of
 * a storage container whose identifier matches its context name, and Save writes back, mapping
 * between system and native coordinates when a translator is given. Its size is a fixed 5 by 5 by
 * 5 cube, so Bounds is that cube centred on the location. DefaultCGModelObject has the same cube
 * fixed at the origin, a fixed name and id, and no storage context.
 */
using System;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Common.Utility;

namespace Taltezo.HmiLib.VesselShape.Model.Vessel
{
    public class CGModelObject : IEquipmentModelObject, IConfigurationModelObject
    {
        /// <summary>
        /// Under .NET composite formatting each of the three coordinates is written with exactly
        /// three decimals, separated by spaces, e.g. 12.5, 0, 3.25 becomes "12.500 0.000 3.250".
        /// </summary>
        private const string FORMAT = "{0:0.000} {1:0.000} {2:0.000}";

        /// <summary>
        /// Load and Save compare this name with the container identifier; only a container with
        /// this identifier is read or written.
        /// </summary>
        private string _contextName = null;
        private PointF3D _location;

        public CGModelObject(string contextName)
        {
            _contextName = contextName;
        }

        public EquipmentType EquipmentType
        {
            get { return EquipmentType.CG; }
        }

        public float Direction
        {
            get { return 0; }
            // Direction is fixed at zero and assigned values are discarded.
            set {}
        }

        public bool IsDisabled
        {
            get { return false; }
        }

        public virtual PointF3D Location
        {
            get { return _location; }
            set { _location = value; }
        }


        public BoxF Bounds
        {
            get
            {
                PointF3D location = Location;
                SizeF3D size = Size;

                // The box is centred on Location: with the 5-unit cube and a location of (10, 0,
                // 2) it starts at (7.5, -2.5, -0.5).
                PointF3D boundsLocation = new PointF3D(location.X - size.Length / 2, location.Y - size.Width / 2, location.Z - size.Height / 2);
                
                return new BoxF(boundsLocation, size);
            }
        }

        public string ContextName
        {
            get { return _contextName; }
        }

        public SizeF3D Size
        {
            // The setter ignores values, so Size always returns a new 5 by 5 by 5 cube.
            get { return new SizeF3D(5, 5, 5);}
            set { }
        }

        #region IConfigurationModelObject Members

        public int Id
        {
            // The CG reports the navigation reference's id, so the two objects share one
            // identifier.
            get { return NavigationReferenceModelObject.NavigationReferenceId; }
        }

        public string Description { get; set; }

        public string Name
        {
            get { return "CG"; }
            set { }
        }

        public bool Load(IStorageContainer container, IReferencePointTranslator translator)
        {
            // The identifier match ignores case; a null container or another context returns false
            // and leaves the location unchanged.
            if (container != null && string.Equals(container.Identifier, _contextName, StringComparison.OrdinalIgnoreCase))
            {
                string value = container.GetString( "NavRef");

                Value3D pos = ConfigValue3DParser.ParseValue3D(value);

                // Parsed values are converted to float and, when a translator is given, mapped
                // from system to native coordinates before being stored; without one they are
                // stored as read.
                PointF3D location = new PointF3D( Convert.ToSingle( pos.First), Convert.ToSingle(pos.Second), Convert.ToSingle(pos.Third));

                _location = translator != null ? translator.SystemToNative(location) : location;
                return true;
            }

            return false;
        }

        public bool Save(IStorageContainer container, IReferencePointTranslator translator)
        {
            if (container != null && string.Equals(container.Identifier, _contextName, StringComparison.OrdinalIgnoreCase))
            {
                // Reverse of Load: the native location is mapped to system coordinates before
                // formatting, so loading the saved value restores it up to three-decimal rounding.
                PointF3D vesselPoint = translator != null ? translator.NativeToSystem(_location) : _location;
                string val = ConfigValue3DParser.BuildValue3D(FORMAT, vesselPoint.X, vesselPoint.Y, vesselPoint.Z);
                container.SetString("NavRef", val );
                return true;
            }
            return false;
        }

        #endregion
    }

    public class DefaultCGModelObject : IEquipmentModelObject, IConfigurationModelObject
    {
        public DefaultCGModelObject()
        {
        }

        public float Direction
        {
            get { return 0; }
            set { throw new Exception("The method or operation is not implemented."); }
        }

        public EquipmentType EquipmentType
        {
            get { return EquipmentType.CG; }
        }

        public bool IsDisabled
        {
            get { return false; }
        }

        public int Id
        {
            get { return int.MaxValue; }
        }

        public string Description { get; set; }

        public string Name
        {
            get { return "Default CG"; }
            set {}
        }

        public PointF3D Location
        {
            // Location is always the origin and its setter is ignored, so Bounds is the cube from
            // -2.5 to 2.5 on every axis.
            get { return new PointF3D(0, 0, 0); }
            set {}
        }

        public Taltezo.HmiLib.VesselShape.Common.SizeF3D Size
        {
         
            get { return new SizeF3D(5, 5, 5); }
            set {}
        }

        public BoxF Bounds
        {
            get
            {
                PointF3D location = Location;
                SizeF3D size = Size;

                PointF3D boundsLocation = new PointF3D(location.X - size.Length / 2, location.Y - size.Width / 2, location.Z - size.Height / 2);

                return new BoxF(boundsLocation, size);
            }
        }

        public string ContextName
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public bool Load(IStorageContainer container, IReferencePointTranslator translator)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool Save(IStorageContainer container, IReferencePointTranslator translator)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }

  
}
