/*
 * Adds sensor behaviour to the model base. Id is built from the context name plus an offset for
 * the sensor type, Name always returns the context name, and Load reads a port setup flag before
 * reading geometry. Geometry is read from and written to a "Geometry" child container when one
 * exists, and otherwise to the container itself. Save succeeds only if both the base save and the
 * geometry save succeed. Subclasses supply SensorType and DataSet.
 */
using System.Text.RegularExpressions;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.VesselShape.Common.Utility;
using Taltezo.Services.i18n;
using Taltezo.Services.Sensors;

namespace Taltezo.HmiLib.VesselShape.Model.MonitoringPoint
{
    public abstract class BaseSensorModelObject : BaseModelObject, ISensorModelObject
    {
        #region Constructor
        public BaseSensorModelObject(string contextName): base(contextName)
        {
        }
        #endregion
        #region Properties
        public override int Id
        {
            get
            {

                    // Accepts letters, an optional dot, then only digits. For example, "Mru.2" and
                    // "Mru2" both give 2 plus the offset for SensorType, while a name without
                    // trailing digits gives 0. A digit run too long for an int makes int.Parse
                    // throw.
                    Match m = Regex.Match(ContextName, "^[a-zA-Z]+\\.?(?<identifier>\\d+)$");
                    return (m.Success) ? IdentificationFactory.Instance.SensorOffset(SensorType) + int.Parse(m.Groups["identifier"].Value, ENFormat.FrameworkCulture) : 0;

                }
        }

        public IMUType MruType { get; protected set; }

        public override string Name
        {
            get { return ContextName; }
            // The setter ignores the value, so Name always equals ContextName.
            set { }
        }

        /// <summary>
        /// Gets or sets value indicating if this MRU-sensor is disabled or not
        /// </summary>
        public virtual bool IsDisabled { get; protected set; }
        #endregion

        #region Public methods
        public abstract SensorType SensorType { get; }
        public abstract string DataSet { get; set; }

        /// <summary>
        /// <see cref="BaseModelObject.Load"/>
        /// </summary>
        public override bool Load(IStorageContainer container, IReferencePointTranslator translator)
        {
            if (container != null && string.Equals(container.Identifier, ContextName, System.StringComparison.OrdinalIgnoreCase))
            {
                bool valueWasRead;
                string storedEnabled = container.GetString("PortSetup", "NONE", out valueWasRead);
                // Any PortSetup value containing "none" in any case marks the sensor disabled.
                // This includes the default used when the key is absent.
                IsDisabled = storedEnabled.ToLowerInvariant().Contains("none"); // "none" ~ off

                // Reset here; MruSensorModelObject.Load replaces it after this call returns.
                MruType = IMUType.Unknown;

                // The result depends only on whether the geometry location was read.
                // BaseModelObject.Load is not called on this path.
                return LoadGeometry(container, translator);
            }
            return false;
        }

        private bool LoadGeometry(IStorageContainer container, IReferencePointTranslator translator)
        {
            bool valid = false;
            if (container != null)
            {
                bool valueWasRead;

                // The ?? fallback is the container itself, so childContainer is never null here
                // and the inner check always passes.
                IStorageContainer childContainer = container.GetChildContainer("Geometry") ?? container;
                if (childContainer != null)
                {
                    string storedLocation = childContainer.GetString("Location", "0.0 0.0 0.0", out valid);
                    Value3D val = ConfigValue3DParser.ParseValue3D(storedLocation);
                    var loc = new PointF3D(
                        System.Convert.ToSingle(val.First),
                        System.Convert.ToSingle(val.Second),
                        System.Convert.ToSingle(val.Third));

                    // As in the base class, the zero test uses the raw values before translation.
                    LeverArmIsZero = val.First == 0 && val.Second == 0 && val.Third == 0;
                    Location = (translator != null) ? translator.SystemToNative(loc) : loc;

                    string storedSize = childContainer.GetString("Size", "2.0 2.0 2.0", out valueWasRead);
                    Value3D size = ConfigValue3DParser.ParseValue3D(storedSize);
                    Size = new SizeF3D(
                        System.Convert.ToSingle(size.First),
                        System.Convert.ToSingle(size.Second),
                        System.Convert.ToSingle(size.Third));
                }
            }
            return valid;
        }

        public override bool Save(IStorageContainer container, IReferencePointTranslator translator)
        {
            // The && stops early, so the geometry is not written when the base save fails. The
            // base writes the location into the container itself, and SaveGeometry writes it again
            // into the Geometry child when one exists.
            return (base.Save(container, translator) && SaveGeometry(container, translator));
        }

        private bool SaveGeometry(IStorageContainer container, IReferencePointTranslator translator)
        {
            if (container != null)
            {
                IStorageContainer childContainer = container.GetChildContainer("Geometry") ?? container;
                if (childContainer != null)
                {
                    PointF3D loc = (translator != null) ? translator.NativeToSystem(Location) : Location;
                    // Uses BuildValue3D without LocationStringFormat. Only the location is written
                    // here, not the size.
                    string storedLocation = ConfigValue3DParser.BuildValue3D(loc.X, loc.Y, loc.Z);
                    childContainer.SetString("Location", storedLocation);
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
