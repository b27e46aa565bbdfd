/*
 * Models a GNSS antenna as equipment in the vessel shape, with a box of fixed size centred on its
 * location. Its geometry is read from and written to a storage container, using a "Geometry" child
 * container when one exists. Location is converted with the reference-point translator on the way
 * in and back on the way out. Secondary antennas sit in a dictionary keyed by their Id. They are
 * created during geometry loading and saved into the same container after the location. Static
 * helpers convert between a secondary antenna's absolute position and its baseline, heading offset
 * and height difference relative to the primary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Common.Utility;

namespace Taltezo.HmiLib.VesselShape.Model.Vessel
{
    public class GnssAntennaModelObject : IEquipmentModelObject
    {
        /// <summary>
        /// Writes each coordinate with four decimals, for example "12.5000 -3.2500 8.0000".
        /// </summary>
        protected const string GNSS_LOCATION_FORMAT = "{0:0.0000} {1:0.0000} {2:0.0000}";

        private string _contextName = null;
        private PointF3D _location;
        private SizeF3D _size = default(SizeF3D);
        private int _id = -1;
        private string _name = string.Empty;

        /// <summary>
        /// Keyed by each secondary antenna's Id, so one Id can hold only one antenna.
        /// </summary>
        private Dictionary<int, GnssSecondaryAntennaModelObject> _secondaryAntennas = null;

        public GnssAntennaModelObject(string contextName)
        {
            this._contextName = contextName;
            // EquipmentType is virtual, so a subclass's override is already used here and the Id
            // comes from that subclass's identifier sequence.
            this._id = IdentificationFactory.Instance.NextIdentifier(this.EquipmentType);
            this._size = new SizeF3D(5.0f, 5.0f, 2.0f);
            this._name = string.Empty;
            this._secondaryAntennas = new Dictionary<int, GnssSecondaryAntennaModelObject>(0);
        }

        /// <summary>
        /// Lets a subclass supply its Id instead of drawing one from IdentificationFactory.
        /// </summary>
        protected GnssAntennaModelObject(int id, string contextName)
        {
            this._contextName = contextName;
            this._id = id;
            this._size = new SizeF3D(5.0f, 5.0f, 2.0f);
            this._name = string.Empty;
            this._secondaryAntennas = new Dictionary<int, GnssSecondaryAntennaModelObject>(0);
        }

        public ICollection<GnssSecondaryAntennaModelObject> SecondaryAntennas
        {
            get { return this._secondaryAntennas.Values; }
        }

        /// <summary>
        /// Whether the product can take a secondary antenna for this one.
        /// </summary>
        public bool SupportsSecondaryAntenna { get; set; }

        /// <summary>
        /// Adds or replaces a secondary antenna (by Id).
        /// </summary>
        protected void AddSecondaryAntenna(GnssSecondaryAntennaModelObject secondaryAntenna)
        {
            // Uses the indexer, so an existing entry with the same Id is replaced rather than
            // rejected.
            this._secondaryAntennas[secondaryAntenna.Id] = secondaryAntenna;
        }

        public float Direction
        {
            // Always 0, and the setter discards the value.
            get { return 0.0f; }
            set { }
        }

        #region IEquipmentModelObject Members

        public virtual EquipmentType EquipmentType
        {
            get { return EquipmentType.GnssAntenna; }
        }

        public BoxF Bounds
        {
            // The location is the box centre, so the origin is moved back by half of each size.
            // With location (10, 4, 1) and size 5×5×2, the origin is (7.5, 1.5, 0).
            get
            {
                PointF3D origo = new PointF3D(
                    this._location.X - this._size.Length / 2.0f,
                    this._location.Y - this._size.Width / 2.0f,
                    this._location.Z - this._size.Height / 2.0f);

                return new BoxF(origo, this._size);
            }
        }

        public string ContextName
        {
            get { return this._contextName; }
        }

        public int Id
        {
            get { return this._id; }
        }

        public bool IsDisabled
        {
            get { return false; }
        }

        /// <summary>
        /// Loads only when the container's identifier matches the context name, ignoring case; any
        /// other container gives false with nothing read. The Name lookup's flag is not used, so
        /// the result comes from LoadGeometry alone.
        /// </summary>
        public virtual bool Load(IStorageContainer container, IReferencePointTranslator translator)
        {
            if (container != null && string.Equals(container.Identifier, this._contextName, StringComparison.OrdinalIgnoreCase))
            {
                bool success = false;

                this.Name = container.GetString("Name", "Antenna 1", out success);

                return this.LoadGeometry(container, translator);
            }

            return false;
        }

        protected virtual bool LoadGeometry(IStorageContainer container, IReferencePointTranslator translator)
        {
            // Falls back to the passed container when there is no Geometry child, so a flat layout
            // is read too.
            IStorageContainer child = container.GetChildContainer("Geometry");
            bool success = false;

            child = (child == null) ? container : child;

            if (child != null)
            {
                string location = child.GetString("Location", "0.0 0.0 0.0", out success);
                var loc = Taltezo.HmiLib.VesselShape.Common.Utility.ConfigValue3DParser.ParseValue3D(location);
                var locPoint = new PointF3D(Convert.ToSingle(loc.First), Convert.ToSingle(loc.Second), Convert.ToSingle(loc.Third));
                // Stored in native coordinates; SaveGeometry applies the reverse conversion.
                this._location = (translator != null) ? translator.SystemToNative(locPoint) : locPoint;

                bool changed;
                // The value read is discarded. Only the out flag decides whether a secondary
                // antenna is loaded from this same container.
                child.GetFloat("Baseline", 2.0f, out changed);
                if (changed)
                {
                    GnssSecondaryAntennaModelObject secondaryAntenna = new GnssSecondaryAntennaModelObject(this, child.Identifier);
                    if (secondaryAntenna.Load(child, translator))
                    {
                        // Dictionary.Add throws if an antenna with this Id is already stored,
                        // unlike AddSecondaryAntenna, which replaces it.
                        this._secondaryAntennas.Add(secondaryAntenna.Id, secondaryAntenna);
                    }
                }
            }

            // Reflects the flag GetString reported for Location, not whether a secondary antenna
            // was loaded.
            return success;
        }

        public PointF3D Location
        {
            get { return this._location; }
            set { this._location = value; }
        }

        public string Description { get; set; }

        public string Name
        {
            // An empty or null stored name falls back to the context name.
            get { return string.IsNullOrEmpty(this._name) ? this._contextName : this._name; }
            set { this._name = value; }
        }
        
        /// <summary>
        /// Requires the same identifier match as Load. Name is written only when GetString sets its
        /// flag, and the geometry result is what is returned.
        /// </summary>
        public virtual bool Save(IStorageContainer container, IReferencePointTranslator translator)
        {
            if (container != null && string.Equals(container.Identifier, this._contextName, StringComparison.OrdinalIgnoreCase))
            {
                bool changed = false;

                // Empty name is not allowed in data definition (Changing it into default name)
                container.GetString("Name", string.Empty, out changed);
                if (changed)
                {
                    container.SetString("Name", this.Name);
                }

                return this.SaveGeometry(container, translator);
            }

            return false;
        }

        protected virtual bool SaveGeometry(IStorageContainer container, IReferencePointTranslator translator)
        {
            // Passes true as well as the name, and still falls back to the container itself if no
            // child comes back.
            IStorageContainer child = container.GetChildContainer("Geometry", true);
            child = (child == null) ? container : child;

            if (child != null)
            {
                PointF3D loc = (translator != null) ? translator.NativeToSystem(this._location) : this._location;
                string locationString = VesselShape.Common.Utility.ConfigValue3DParser.BuildValue3D(GNSS_LOCATION_FORMAT, loc.X, loc.Y, loc.Z);

                bool result = false;
                // Writes only when the formatted text differs from what is stored; an unchanged
                // location counts as success without a write.
                if (Taltezo.HmiLib.VesselShape.Common.Utility.ValueComparison.ValueHasChanged(locationString, child, "Location"))
                {
                    result = child.SetString("Location", locationString);
                }
                else
                {
                    result = true;
                }

                if (result == true)
                {
                    // Secondary antennas are saved into the same container as the location, in
                    // dictionary order. The loop stops at the first failure, and that false is
                    // returned.
                    foreach (GnssSecondaryAntennaModelObject secondary in this.SecondaryAntennas)
                    {
                        result = secondary.Save(child, translator);
                        if (result == false)
                        {
                            break;
                        }
                    }
                }

                return result;
            }

            return false;
        }

        public SizeF3D Size
        {
            get { return this._size; }
            // The setter discards the value, so the size set by the constructors cannot change.
            set {}
        }

        #endregion

        public GnssSecondaryAntennaModelObject SecondaryAntennaByIdentifier(int id)
        {
            // Returns null when no antenna with this Id exists.
            if (this._secondaryAntennas.ContainsKey(id))
            {
                return this._secondaryAntennas[id];
            }

            return null;
        }

        public PointF3D LocationOfSecondaryAntenna(double headingOffset, double baseline, double heightDiff)
        {
            return CalculateLocationOfSecondarySensor(this.Location, headingOffset, baseline, heightDiff);
        }

        /// <summary>
        /// Treats baseline as a radius and builds a spherical offset from the primary. The polar
        /// angle is π/2 − asin(heightDiff/baseline), so the z offset equals heightDiff and the
        /// horizontal distance is √(baseline² − heightDiff²). With baseline 2, heightDiff 1 and
        /// heading 0, the polar angle is π/3, giving an offset of about (1.732, 0, 1). A baseline
        /// of 0, or a height difference larger than the baseline, yields NaN coordinates.
        /// </summary>
        protected static PointF3D CalculateLocationOfSecondarySensor(PointF3D primarySensorLocation, double headingOffset, double baseline, double heightDiff)
        {
            // The heading is negated, so a positive offset of π/2 gives a negative y, matching the
            // −y that CalculateOffsetOfSecondarySensor feeds into Atan2.
            double headingRadians = -headingOffset;
            double zAngle = Math.PI / 2.0d - Math.Asin(heightDiff / baseline);
            double radius = baseline;

            double x = radius * Math.Sin(zAngle) * Math.Cos(headingRadians);
            double y = radius * Math.Sin(zAngle) * Math.Sin(headingRadians);
            double z = radius * Math.Cos(zAngle);

            return new PointF3D(
                (primarySensorLocation.X + Convert.ToSingle(x)),
                (primarySensorLocation.Y + Convert.ToSingle(y)),
                (primarySensorLocation.Z + Convert.ToSingle(z)));
        }

        public bool OffsetOfSecondaryAntenna(PointF3D secondaryAntennaLocation, out float baselineLength, out float headingOffset, out float heightDifference)
        {
            // The out arguments are passed in the callee's order (heading, baseline, height),
            // which differs from this method's parameter order.
            return CalculateOffsetOfSecondarySensor(secondaryAntennaLocation, this.Location, out headingOffset, out baselineLength, out heightDifference);
        }
        /// <summary>
        /// Reverses CalculateLocationOfSecondarySensor. For a secondary at primary + (0, −2, 0),
        /// the length is 2, the heading is Atan2(2, 0) = π/2 and the height difference is 0. The
        /// result is always true; coincident points give a zero length and NaN values.
        /// </summary>
        protected static bool CalculateOffsetOfSecondarySensor(PointF3D secondarySensorLocation, PointF3D primarySensorLocation, out float headingOffset, out float baseline, out float heightDiff)
        {
            var v1 = new PointF3D(secondarySensorLocation.X - primarySensorLocation.X, secondarySensorLocation.Y - primarySensorLocation.Y, secondarySensorLocation.Z - primarySensorLocation.Z);

            double length = Math.Sqrt(Math.Pow(v1.X, 2) + Math.Pow(v1.Y, 2) + Math.Pow(v1.Z, 2));
            double zAngle = Math.Acos(Convert.ToDouble(v1.Z) / length);
            double heading = Atan2(-Convert.ToDouble(v1.Y), Convert.ToDouble(v1.X));

            baseline = Convert.ToSingle(length);
            headingOffset = Convert.ToSingle(heading);
            // sin(θ + π/2) equals cos(θ), so this reduces to the z difference between the two
            // points.
            heightDiff = Convert.ToSingle(Math.Sin(zAngle + Math.PI / 2.0) * length);

            return true;
        }

        /// <summary>
        /// Returns angles in [0, 2π) rather than Math.Atan2's (−π, π]. For y = −1 and x = 1, Atan
        /// gives −π/4, which is raised by 2π to 7π/4. The origin (0, 0) maps to 0.
        /// </summary>
        static double Atan2(double y, double x)
        {
            if ( x > 0 && y >= 0)
                return (Math.Atan(y / x));
            if ( x > 0 && y < 0)
                return (Math.Atan(y / x) + (2 * Math.PI));
            if ( x < 0)
                return (Math.Atan(y / x) + Math.PI);
            if (x == 0 && y > 0)
                return (Math.PI / 2);
            if (x == 0 && y < 0)
                return (Math.PI * 3 / 2);
            else
                return 0;
        }
    }
}
