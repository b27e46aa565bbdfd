/*
 * Models the Seapath unit as vessel equipment with a small fixed box size, a name fixed to its
 * context name and no mounting angle. Load reads the location, from a "Geometry" child or the
 * container itself, into native coordinates through the translator. It also marks the unit
 * disabled when its port setup says none. Save writes back only the location.
 */
using System;
using System.Linq;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.Services.GeoLib;

namespace Taltezo.HmiLib.VesselShape.Model.Vessel
{
    public class SeapathModelObject : BaseModelObject, IEquipmentSensorModelObject
    {
        private int _identifier = -1;
        private bool _isDisabled = false;

        public SeapathModelObject(string contextName) : base(contextName)
        {
            // Fixed footprint; there is no configuration entry for size.
            this.Size = new SizeF3D(0.1f, 0.1f, 0.15f);
            this._identifier = IdentificationFactory.Instance.NextIdentifier(this.EquipmentType);
        }

        public override EquipmentType EquipmentType
        {
            get { return EquipmentType.Seapath; }
        }

        public override int Id
        {
            get { return this._identifier; }
        }

        public override string Name
        {
            // Always the context name; the setter ignores any value.
            get { return this.ContextName; }
            set
            {
                //Do Not Allow configuration of this name
            }
        }

        public override bool IsDisabled
        {
            get { return this._isDisabled; }
            protected set { this._isDisabled = value; }
        }

        public override bool Load(IStorageContainer container, IReferencePointTranslator translator)
        {
            bool success = false;
            bool config = false;

            // Both Load and Save act only on a container whose identifier matches the context
            // name, ignoring case; otherwise Load returns false.
            if (container != null && string.Equals(container.Identifier, this.ContextName, StringComparison.OrdinalIgnoreCase))
            {
                IStorageContainer vesselContainer = container.GetChildContainer("Geometry");
                if (vesselContainer == null) vesselContainer = container;

                if (vesselContainer != null)
                {

                    string value = vesselContainer.GetString("Location", "0.0 0.0 0.0", out success);
                    var loc = Taltezo.HmiLib.VesselShape.Common.Utility.ConfigValue3DParser.ParseValue3D(value);
                    var location = new PointF3D(Convert.ToSingle(loc.First), Convert.ToSingle(loc.Second), Convert.ToSingle(loc.Third));
                    this.Location = (translator != null) ? translator.SystemToNative(location) : location;
                }

                string portSetup = container.GetString("PortSetup", "NONE", out config);
                // Any setup containing "none", in any case, disables the unit. The default value
                // "NONE" is disabled by this same check.
                this.IsDisabled = portSetup.ToLowerInvariant().Contains("none");
            }

            // Reflects the flag GetString reported for Location; the PortSetup flag does not
            // affect the result.
            return success;
        }

        public override bool Save(IStorageContainer container, IReferencePointTranslator translator)
        {
            if (container != null && string.Equals(container.Identifier, this.ContextName, StringComparison.OrdinalIgnoreCase))
            {

                IStorageContainer vesselContainer = container.GetChildContainer("Geometry");
                if (vesselContainer == null) vesselContainer = container;

                if (vesselContainer != null)
                {
                    var location = (translator != null) ? translator.NativeToSystem(this.Location) : this.Location;
                    // Uses the overload without a format string, unlike GnssAntennaModelObject,
                    // which passes four-decimal formatting.
                    string value = VesselShape.Common.Utility.ConfigValue3DParser.BuildValue3D(location.X, location.Y, location.Z);
                    // Returns the result of writing Location; port setup and name are never saved.
                    return vesselContainer.SetString("Location", value);
                }
            }

            return false;
        }

        #region IEquipmentSensorModelObject Members

        public EulerAngles MountingAngle
        {
            // Always EulerAngles.Empty; the setter ignores any value.
            get { return EulerAngles.Empty; }
            set {}
        }

        public IMUType SensorType
        {
            // Always reports Seapath20, independent of configuration.
            get { return IMUType.Seapath20; }
        }

        #endregion
    }
}
