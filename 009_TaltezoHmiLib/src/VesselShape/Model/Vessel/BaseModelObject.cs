/*
 * Holds the shared geometry and naming of a piece of vessel equipment and moves them to and from a
 * storage container keyed by the context name. Load and Save act only when the container's
 * Identifier equals the context name, ignoring case. Load passes the stored location through
 * SystemToNative and Save through NativeToSystem, so the two must be inverses for a location to
 * survive a round trip. Id is recomputed on every read by matching the context name against two
 * patterns and adding the per-type offset from IdentificationFactory.
 */
using System;
using System.Text.RegularExpressions;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Common.Utility;

namespace Taltezo.HmiLib.VesselShape.Model.Vessel
{
    public abstract class BaseModelObject : IEquipmentModelObject, IConfigurationModelObject
    {
        /// <summary>
        /// Matches a name, a dot, then digits, so "Mru.3" gives identifier 3; the alternative below
        /// matches letters directly followed by digits, so "Mru3" gives 3.
        /// </summary>
        private const string ID_PATTERN = "^[a-zA-Z0-9]+\\.(?<identifier>\\d+)$";
        private const string ID_ALTERNATIVE_PATTERN = "^[a-zA-Z]+(?<identifier>\\d+)$";

        private string _contextName;
        private float _orientation;
        private PointF3D _location;
        private SizeF3D _size;
        private string _name;

        protected BaseModelObject(string contextName)
        {
            _contextName = contextName;
        }

        public abstract EquipmentType EquipmentType { get; }

        public virtual float Direction
        {
            get { return _orientation; }
            set { _orientation = value; }
        }

        public virtual PointF3D Location
        {
            get { return _location; }
            set { _location = value; }
        }

        public virtual SizeF3D Size
        {
            get { return _size; }
            set { _size = value; }
        }

        /// <summary>
        /// The corner is the centre Location minus half the Size on every axis; for example,
        /// location (10, 0, 5) and size (100, 20, 10) give corner (-40, -10, 0).
        /// </summary>
        public virtual BoxF Bounds
        {
            get
            {
                PointF3D location = Location;
                SizeF3D size = Size;

                PointF3D upperLeftCorner = new PointF3D(
                    location.X - size.Length / 2,
                    location.Y - size.Width / 2,
                    location.Z - size.Height / 2
                );
                return new BoxF(upperLeftCorner, size);
            }
        }

        public string ContextName
        {
            get
            {
                return _contextName;
            }
        }

        public virtual string Name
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

        public virtual string Description { get; set; }

        public virtual int Id
        {
            get
            {
                return ParseId(_contextName, EquipmentType);
            }
        }

        /// <summary>
        /// The base type is never disabled, and the setter discards its value; only a derived
        /// override can store real state.
        /// </summary>
        public virtual bool IsDisabled
        {
            get
            {
                return false;
            }
            protected set
            {
            }
        }

        public virtual bool Load(IStorageContainer container, IReferencePointTranslator translator)
        {
            bool readResult = false;
            bool sizeResult = false;
            bool rotationResult = false;
            // Load writes the backing fields directly, so overridden Location and Size setters in
            // derived types are not called. A null or mismatched container leaves every field
            // unchanged and returns false.
            if (container != null && String.Equals(container.Identifier, _contextName, StringComparison.OrdinalIgnoreCase) == true)
            {
                //read common parameters from configuration
                string readString = container.GetString("Location", "0.0 0.0 0.0", out readResult);
                Value3D value = ConfigValue3DParser.ParseValue3D(readString);
                PointF3D location = new PointF3D(Convert.ToSingle(value.First), Convert.ToSingle(value.Second), Convert.ToSingle(value.Third));
                _location = (translator != null) ? translator.SystemToNative(location) : location;

                // Size is stored in Length, Width, Height order, the same order Save writes.
                readString = container.GetString("Size", "100.0 20.0 10.0", out sizeResult);
                value = ConfigValue3DParser.ParseValue3D(readString);
                _size = new SizeF3D(Convert.ToSingle(value.First), Convert.ToSingle(value.Second), Convert.ToSingle(value.Third));

                _orientation = container.GetFloat("Orientation", 0f, out rotationResult);
                _name = container.GetString("Name");
            }
            // Returns true only when the location, size and orientation reads all report success;
            // the name read has no effect on the result.
            return (readResult == true) ? (sizeResult == true && rotationResult == true) : false;
        }

        public virtual bool Save(IStorageContainer container, IReferencePointTranslator translator)
        {
            if (container != null && String.Equals(container.Identifier, _contextName, StringComparison.OrdinalIgnoreCase) == true)
            {
                // Type is written from EquipmentType so the stored entry records its kind; Load
                // never reads it back.
                container.SetString("Type", EquipmentType.ToString());

                //store common parameters in configuration
                PointF3D shipLocation = (translator != null) ? translator.NativeToSystem(_location) : _location;
                string writeString = ConfigValue3DParser.BuildValue3D(shipLocation.X, shipLocation.Y, shipLocation.Z);
                container.SetString("Location", writeString);
                writeString = ConfigValue3DParser.BuildValue3D(_size.Length, _size.Width, _size.Height);
                container.SetString("Size", writeString);
                container.SetFloat("Orientation", _orientation);
                container.SetString("Name", _name);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tries the dotted pattern first, then the alternative; a name that matches neither gives
        /// 0. The helper returns Int32.MinValue to mark a non-match.
        /// </summary>
        private static int ParseId(string contextName, EquipmentType equipmentType)
        {
            Match match = Regex.Match(contextName, ID_PATTERN);
            int result = ParseId(equipmentType, match);
            if (result >= 0)
            {
                return result;
            }
            match = Regex.Match(contextName, ID_ALTERNATIVE_PATTERN);
            result = ParseId(equipmentType, match);
            if (result >= 0)
            {
                return result;
            }
            return 0;
        }

        /// <summary>
        /// Adds the type's offset to the parsed digits; for example, an offset of 100 and "Mru.3"
        /// give 103. A digit run too large for Int32 makes Int32.Parse throw OverflowException.
        /// </summary>
        private static int ParseId(EquipmentType equipmentType, Match match)
        {
            if (match.Success == true)
            {
                return IdentificationFactory.Instance.EquipmentOffset(equipmentType) +
                    Int32.Parse(match.Groups["identifier"].Value, Taltezo.Services.i18n.ENFormat.FrameworkCulture);
            }
            else
            {
                return Int32.MinValue;
            }
        }
    }
}
