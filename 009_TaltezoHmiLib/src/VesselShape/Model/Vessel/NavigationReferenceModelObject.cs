/*
 * Models the navigation reference point as a piece of equipment with a fixed 3x3x3 size, zero
 * direction, the name "NRP" and a constant id; its only persisted state is its location. Load and
 * Save act only on a container whose Identifier matches the context name, ignoring case. The
 * location is kept as one "NavRef" string that ConfigValue3DParser parses and builds. An optional
 * translator converts it between system and native coordinates. Save writes the string only when
 * the stored value differs from the current location.
 */
using System;

using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Common.Utility;

namespace Taltezo.HmiLib.VesselShape.Model.Vessel
{
    public class NavigationReferenceModelObject : IEquipmentModelObject, IConfigurationModelObject
    {
        private const string STORAGE_KEY_NAVREFERENCE = "NavRef";

        private string _contextName;
        private PointF3D _location;

        public NavigationReferenceModelObject(string contextName)
        {
            _contextName = contextName;
        }

        #region IEquipmentModelObject

        /// <summary>
        /// Every instance reports this same value through Id.
        /// </summary>
        public static int NavigationReferenceId
        {
            get { return int.MaxValue; }
        }

        #region IEquipmentModelObject Members

        public EquipmentType EquipmentType
        {
            get { return EquipmentType.NavigationReferencePoint; }
        }

        public float Direction
        {
            get { return 0; }
            // Writes are ignored, so Direction always reads 0.
            set { }
        }

        public virtual PointF3D Location
        {
            get { return _location; }
            set { if (_location != value) _location = value; }
        }

        public BoxF Bounds
        {
            get
            {
                PointF3D position = Location;
                SizeF3D size = Size;
                // The box is centred on Location. For example, Location (10, 0, 5) with the 3x3x3
                // size gives corner (8.5, -1.5, 3.5).
                PointF3D corner = new PointF3D(position.X - size.Length / 2, position.Y - size.Width / 2, position.Z - size.Height / 2);

                return new BoxF(corner, size);
            }
        }

        public string ContextName
        {
            get { return _contextName; }
        }

        public SizeF3D Size
        {
            get { return new SizeF3D(3, 3, 3); }
            // Writes are ignored, so the size is always 3x3x3.
            set { }
        }

        public int Id
        {
            get { return NavigationReferenceId; }
        }

        public string Description { get; set; }

        public string Name
        {
            get { return "NRP"; }
            set { }
        }

        public bool IsDisabled
        {
            get { return false; }
        }

        #endregion

        #endregion

        #region IConfigurationModelObject

        #region IConfigurationModelObject Members

        public bool Load(IStorageContainer container, IReferencePointTranslator translator)
        {
            // Any other container, or a null one, leaves Location unchanged and returns false.
            if (container != null && string.Equals(container.Identifier, _contextName, StringComparison.OrdinalIgnoreCase))
            {
                bool hasChanged;
                // When the key is absent, the default string places the point at the origin.
                // Whatever GetString reports through hasChanged becomes this method's return
                // value.
                string navRefValue = container.GetString(STORAGE_KEY_NAVREFERENCE, "0.0 0.0 0.0", out hasChanged);
                Value3D locationValue = ConfigValue3DParser.ParseValue3D(navRefValue);
                PointF3D location = new PointF3D(Convert.ToSingle(locationValue.First),
                                    Convert.ToSingle(locationValue.Second),
                                    Convert.ToSingle(locationValue.Third));

                // Stored values are in system coordinates. With no translator they are used as
                // native coordinates unchanged.
                Location = (translator != null) ? translator.SystemToNative(location) : location;
                
                return hasChanged;
            }
            return false;
        }

        public bool Save(IStorageContainer container, IReferencePointTranslator translator)
        {
            if (container != null && string.Equals(container.Identifier, _contextName, StringComparison.OrdinalIgnoreCase))
            {
                // Writing is skipped when the current Location matches the stored value component
                // by component. The method still returns true because the identifier matched.
                if (ValueHasChanged(Location, container.GetString(STORAGE_KEY_NAVREFERENCE)))
                {
                    PointF3D location = (translator != null) ? translator.NativeToSystem(Location) : Location;
                    string navReferencePoint = ConfigValue3DParser.BuildValue3D(location.X, location.Y, location.Z);
                    container.SetString(STORAGE_KEY_NAVREFERENCE, navReferencePoint);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Parses the stored string the same way Load does. It then compares each float exactly,
        /// with no tolerance.
        /// </summary>
        private static bool ValueHasChanged(PointF3D location, string navReferencePoint)
        {
            Value3D locationValue = ConfigValue3DParser.ParseValue3D(navReferencePoint);
            PointF3D orgLocation = new PointF3D(Convert.ToSingle(locationValue.First),
                                                Convert.ToSingle(locationValue.Second),
                                                Convert.ToSingle(locationValue.Third));           

           
            return (location.X != orgLocation.X || location.Y != orgLocation.Y || location.Z != orgLocation.Z);
        }

        #endregion

        #endregion
    }
}
