/*
 * Models a motion reference unit as a fixed-size, fixed-name piece of equipment whose persisted
 * data is its location, mounting angles, sensor type and port setting. The constructors fix the
 * angle unit and whether mounting angles are handled at all, and they take Id from
 * IdentificationFactory instead of parsing the context name. Load reads geometry from a "Geometry"
 * child container, falling back to the container itself, and reads type and port from the outer
 * container. Save writes only location and mounting angles, and only where they differ from what
 * is stored. Angles are stored without a unit suffix; Load adds the configured unit's suffix
 * before parsing, and Save strips it after formatting.
 */
using System;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Common.Utility;
using Taltezo.Services.GeoLib;
using Taltezo.Services;
using Taltezo.Services.Conversion;
using Taltezo.Services.i18n;

namespace Taltezo.HmiLib.VesselShape.Model.Vessel
{
    public class MRUModelObject : BaseModelObject, IEquipmentSensorModelObject, IConfigurationModelObject
    {
        /// <summary>
        /// Three decimals per axis, so 1.23456 is written as "1.235"; values that differ only
        /// beyond the third decimal produce identical text.
        /// </summary>
        private const string MRU_LOCATION_FORMAT = "{0:0.000} {1:0.000} {2:0.000}";

        private readonly int _identifier;
        /// <summary>
        /// This field is separate from the base class's private name field; the overrides below
        /// make it the only name the object reports.
        /// </summary>
        private readonly string _name;
        private readonly AngleUnit _angleUnit;
        private readonly bool _excludeMountingAngles;

        /// <summary>
        /// Defaults to degrees with mounting angles included, through the constructor chain below.
        /// </summary>
        public MRUModelObject(string contextName)
            : this(contextName, AngleUnit.Degrees)
        {
        }

        public MRUModelObject(string contextName, AngleUnit unit)
            :this(contextName, unit, false)
        {
        }

        public MRUModelObject(string contextName, AngleUnit unit, bool excludeMountingAngles)
            : base(contextName)
        {
            // base.Size goes straight to the base setter; after this the size is final, because
            // the Size override ignores writes.
            base.Size = new SizeF3D(0.10F, 0.1F, 0.15F);
            _name = contextName;
            _angleUnit = unit;
            _excludeMountingAngles = excludeMountingAngles;

            // EquipmentType is an override that returns a constant, so this virtual call works
            // from inside the constructor. Each instance takes a new identifier, and Id returns it
            // instead of parsing the context name.
            _identifier = IdentificationFactory.Instance.NextIdentifier(EquipmentType);
            SensorType = IMUType.MRU_5P; // Default value.
        }

        public override int Id
        {
            get { return _identifier; }
        }

        public override EquipmentType EquipmentType
        {
            get { return EquipmentType.Mru; }
        }

        public EulerAngles MountingAngle { get; set; }

        public override string Name
        {
            get { return _name; }
            set
            {
                //ignore
            }
        }

        public override SizeF3D Size
        {
            get { return base.Size; }
            set
            {
                //ignore
            }
        }

        public IMUType SensorType { get; private set; }

        /// <summary>
        /// An auto-property gives this class real storage, unlike the base, which always reports
        /// false; Load sets it from the port setting.
        /// </summary>
        public override bool IsDisabled { get; protected set; }

        public override bool Load(IStorageContainer container, IReferencePointTranslator translator)
        {
            bool readResult = false;
            bool angleResult = false;
            bool disabilityResult = false;
            // Only a container whose Identifier matches ContextName, ignoring case, is read; any
            // other container returns false and leaves state unchanged.
            if (container != null && String.Equals(container.Identifier, ContextName, StringComparison.OrdinalIgnoreCase) == true)
            {
                // read geometry parameters from the Geometry subsection.
                IStorageContainer geometryContainer = container.GetChildContainer("Geometry");
                if (geometryContainer == null)
                {
                    // For backward compatibility with pre-R2.3
                    geometryContainer = container;
                }
                if (geometryContainer != null)
                {
                    string readString = geometryContainer.GetString("Location", "0.0 0.0 0.0", out readResult);
                    Value3D value = ConfigValue3DParser.ParseValue3D(readString);
                    PointF3D location = new PointF3D(Convert.ToSingle(value.First), Convert.ToSingle(value.Second), Convert.ToSingle(value.Third));
                    Location = (translator != null) ? translator.SystemToNative(location) : location;
                    if (_excludeMountingAngles == false)
                    {
                        string mountingAnglesString = geometryContainer.GetString("MountingAngles", "0 0 0", out angleResult);
                        // The stored text carries no unit, so the configured unit's suffix is
                        // appended before parsing; for example, "1 2 3" in degrees becomes "1 2 3
                        // [deg]".
                        MountingAngle = EulerAngles.Parse(ProcessAngle(mountingAnglesString, _angleUnit));
                    }
                    else
                    {
                        // With mounting angles excluded, the angles are reset to Empty and still
                        // count as successfully read.
                        MountingAngle = EulerAngles.Empty;
                        angleResult = true;
                    }
                }
                bool isTypeCorrect;
                // MruType is read from the outer container, not the Geometry child. If the read
                // fails, SensorType keeps its current value, which is MRU_5P for a new object.
                string typeString = container.GetString("MruType", String.Empty, out isTypeCorrect);
                if (isTypeCorrect == true)
                {
                    SensorType = ParseMruType(typeString);
                }
                string port = container.GetString("PortSetup", "NONE", out disabilityResult);
                // The unit is disabled when the port value contains "none" in any case, such as
                // "NONE" or "None"; a failed read leaves it enabled.
                IsDisabled = disabilityResult ? port.ToLowerInvariant().Contains("none") : false;
            }
            // Success depends only on the location and mounting-angle reads; MruType and PortSetup
            // never affect the result, and size is never read, so it stays at the constructor
            // value.
            return (readResult == true) ? (angleResult == true) : false;
        }

        public override bool Save(IStorageContainer container, IReferencePointTranslator translator)
        {
            // Only location and mounting angles are written; this override saves no size,
            // orientation, name, type or port.
            if (container != null && String.Equals(container.Identifier, ContextName, StringComparison.OrdinalIgnoreCase) == true)
            {
                // write geometry stuff into the Geometry subsection.
                IStorageContainer geometryContainer = container.GetChildContainer("Geometry");
                if (geometryContainer == null)
                {
                    // For backward compatibility with pre-R2.3
                    geometryContainer = container;
                }
                if (geometryContainer != null)
                {
                    // Both flags start true, so a value left unchanged, and therefore not
                    // rewritten, still counts as success; a flag becomes false only when its
                    // SetString call reports failure.
                    bool needToWriteLocation = true;
                    bool needToWriteMountingAngle = true;

                    PointF3D geometryLocation = (translator != null) ? translator.NativeToSystem(Location) : Location;
                    string location = ConfigValue3DParser.BuildValue3D(
                        MRU_LOCATION_FORMAT,
                        geometryLocation.X,
                        geometryLocation.Y,
                        geometryLocation.Z
                    );
                    // Location is written only when ValueHasChanged reports a difference from the
                    // stored Location text.
                    if (ValueComparison.ValueHasChanged(location, geometryContainer, "Location") == true)
                    {
                        needToWriteLocation = geometryContainer.SetString("Location", location);
                    }
                    if (_excludeMountingAngles == false)
                    {
                        // The ToString output must contain '[' because everything from the last
                        // '[' onward is removed and the rest trimmed, leaving bare numbers that
                        // Load re-suffixes; with no '[', LastIndexOf returns -1 and Remove throws.
                        string mountingAngles = MountingAngle.ToString(_angleUnit);
                        int bracketOrdinal = mountingAngles.LastIndexOf('[');
                        mountingAngles = mountingAngles.Remove(bracketOrdinal);
                        mountingAngles = mountingAngles.Trim();
                        if (MountingAnglesHasChanged(mountingAngles, geometryContainer, "MountingAngles", _angleUnit) == true)
                        {
                            needToWriteMountingAngle = geometryContainer.SetString("MountingAngles", mountingAngles);
                        }
                    }
                    else
                    {
                        needToWriteMountingAngle = true;
                    }
                    // Returns true only when neither write reported failure.
                    return (needToWriteLocation == true) ? needToWriteMountingAngle : false;
                }
            }
            return false;
        }

        /// <summary>
        /// Appends the unit tag passed to EulerAngles.Parse: " [deg]" for Degrees and " [rad]" for
        /// any other unit.
        /// </summary>
        private static string ProcessAngle(string candidate, AngleUnit unit)
        {
            if (unit == AngleUnit.Degrees)
            {
                return candidate + " [deg]";
            }
            else
            {
                return candidate + " [rad]";
            }
        }

        /// <summary>
        /// Returns true when no stored value can be read, so the first save writes it. Otherwise
        /// both strings get the same unit suffix and are parsed, and angles that are equal within
        /// the Units.DegToRad(0.0005) tolerance count as unchanged and are not rewritten.
        /// </summary>
        private static bool MountingAnglesHasChanged(string newValue, IStorageContainer container, string paramName, AngleUnit unit)
        {
            bool isCorrectFormat = false;
            string old = container.GetString(paramName, string.Empty, out isCorrectFormat);
            if (isCorrectFormat == true)
            {
                EulerAngles oldAngles = EulerAngles.Parse(ProcessAngle(old, unit));
                EulerAngles newAngles = EulerAngles.Parse(ProcessAngle(newValue, unit));
                return (oldAngles.Equals(newAngles, Units.DegToRad(0.0005)) == false);
            }
            return true;
        }

        /// <summary>
        /// Matches the stored code exactly, ignoring case, so "h" gives MRU_H and "5+" gives
        /// MRU_5P; any other text, including an empty string, gives Unknown.
        /// </summary>
        private static IMUType ParseMruType(string candidate)
        {
            if (String.Equals(candidate, "2", StringComparison.OrdinalIgnoreCase) == true)
            {
                return IMUType.MRU_2;
            }
            else if (String.Equals(candidate, "D", StringComparison.OrdinalIgnoreCase) == true)
            {
                return IMUType.MRU_D;
            }
            else if (String.Equals(candidate, "3", StringComparison.OrdinalIgnoreCase) == true)
            {
                return IMUType.MRU_3;
            }
            else if (String.Equals(candidate, "H", StringComparison.OrdinalIgnoreCase) == true)
            {
                return IMUType.MRU_H;
            }
            else if (String.Equals(candidate, "5+", StringComparison.OrdinalIgnoreCase) == true)
            {
                return IMUType.MRU_5P;
            }
            else if (String.Equals(candidate, "5", StringComparison.OrdinalIgnoreCase) == true)
            {
                return IMUType.MRU_5;
            }
            else if (String.Equals(candidate, "E", StringComparison.OrdinalIgnoreCase) == true)
            {
                return IMUType.MRU_E;
            }
            return IMUType.Unknown;
        }
    }
}
