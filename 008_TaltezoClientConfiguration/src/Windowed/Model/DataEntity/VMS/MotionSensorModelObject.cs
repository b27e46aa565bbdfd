using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Common.Utility;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.HmiLib.VesselShape.Model.Vessel;
using Taltezo.Services;
using Taltezo.Services.GeoLib;
using System;
using System.Text.RegularExpressions;

namespace Taltezo.ClientConfiguration.Windowed.Model.DataEntity.VMS
{
    /// <summary>
    /// Motion sensor whose location and name are loaded and saved; size and mounting angle cannot
    /// be changed through this object.
    /// </summary>
    internal class MotionSensorModelObject : BaseModelObject, IEquipmentSensorModelObject
    {
        private const string MOTION_LOCATION_FORMAT = "{0:0.000} {1:0.000} {2:0.000}";
        /// <summary>
        /// "Motion7" yields Id 7; any context name that does not match yields Id 0.
        /// </summary>
        private const string ID_PATTERN = @"^Motion(?<identifier>\d+)$";

        private readonly EquipmentType _equipmentType;

        public MotionSensorModelObject(string contextName) : base(contextName)
        {
            base.Size = new SizeF3D(0.1f, 0.1f, 0.15f);
            SensorType = IMUType.Unknown;
            _equipmentType = EquipmentType.Mru;
            IsDisabled = false;
        }

        #region BaseModelObject (further refined)

        /// <summary>
        /// Derived from the context name on every read, not stored.
        /// </summary>
        public override int Id
        {
            get
            {
                var m = Regex.Match(ContextName, ID_PATTERN, RegexOptions.IgnoreCase);
                if (m.Success)
                {
                    return Int32.Parse(m.Groups["identifier"].Value);
                }

                return 0;
            }
        }
        public override EquipmentType EquipmentType
        {
            get
            {
                return _equipmentType;
            }
        }
        public Services.GeoLib.EulerAngles MountingAngle
        {
            get => null; //Not supported in this version
            set
            {
            }
        }
        public override SizeF3D Size //Ovverride to prevent size from ever being set - size setting is not supported in the current version
        {
            get
            {
                return base.Size;
            }
            set
            {

            }
        }

        public override bool IsDisabled { get; protected set; }
        #endregion BaseModelObject (further refined)

        public IMUType SensorType { get; private set; }

        //NOTE: The configuration of the motion sensor is very much based on 
        //the static ini-file of the VMSCore. For the purpose of configuring the 
        //motion sensors, we will set them up with the following initial state by default:
        //  enabled by default
        //  name initialized with the context name
        //  description follows name
        //  use a default size which is agreed upon by one of the external suppliers
        //      with the default size, there's no mounting angle on the motion sensor
        //
        //During load we may not be able to load everything - but that should be okey since
        //we don't really support these types of settings in this version. Since they is 
        //propagated outside without any user intervention at all, there's currently no 
        //handling of validity - one of the main features of this toolkit.
        //
        //During save we will only store the location whose readings we use for 
        //calculations and distribution, and the name.
        public override bool Load(IStorageContainer container, IReferencePointTranslator translator)
        {
            var success = false;

            if (container != null && string.Equals(container.Identifier, ContextName, StringComparison.OrdinalIgnoreCase))
            {
                var ok = false;

                // A missing Location key falls back to the origin. Success reflects only whether
                // the key was read, and the string is parsed either way.
                var motionLocationString = container.GetString("Location", defaultValue: "0.0 0.0 0.0", success: out ok);
                success = ok;

                var motionLocationValue = ConfigValue3DParser.ParseValue3D(motionLocationString);
                var motionLocation = new PointF3D(Convert.ToSingle(motionLocationValue.First), Convert.ToSingle(motionLocationValue.Second), Convert.ToSingle(motionLocationValue.Third));

                // Stored coordinates are in the system frame and are converted to native; without
                // a translator they are used as stored.
                Location = translator != null ? translator.SystemToNative(motionLocation) : motionLocation;

                Description = container.GetString("Description", defaultValue: string.Empty, success: out ok);
                success &= ok; //This value is mandatory - therefor the specified default value perform the success&default initialization in one shot

                // A missing name falls back to the container identifier.
                Name = container.GetString("Name", defaultValue: container.Identifier, success: out ok);
                success &= ok; //This value is mandatory - therefor the specified default value perform the success&default initialization in one shot
            }

            return success;
        }
        public override bool Save(IStorageContainer container, IReferencePointTranslator translator)
        {
            var success = false;

            if (container != null && string.Equals(container.Identifier, ContextName, StringComparison.OrdinalIgnoreCase))
            {
                // Converted back to the system frame before it is written, using the three-decimal
                // format for each axis.
                var motionLocation = translator != null ? translator.NativeToSystem(Location) : Location;
                var value = ConfigValue3DParser.BuildValue3D(MOTION_LOCATION_FORMAT, motionLocation.X, motionLocation.Y, motionLocation.Z);

                // Writes only when the stored text differs, so unchanged keys are left untouched.
                if (ValueComparison.ValueHasChanged(value, container, "Location"))
                {
                    success = container.SetString("Location", value);
                }
                else
                {
                    success = true;
                }

                if (ValueComparison.ValueHasChanged(Name, container, "Name"))
                {
                    success &= container.SetString("Name", Name);
                }
            }

            return success;
        }

        /// <summary>
        /// Status arrives as an enabled flag, and IsDisabled holds its inverse.
        /// </summary>
        internal void UpdateStatus(bool enabled)
        {
            IsDisabled = !enabled;
        }
    }
}
