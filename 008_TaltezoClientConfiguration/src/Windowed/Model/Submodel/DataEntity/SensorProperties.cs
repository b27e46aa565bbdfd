/*
 * Serves as the base for sensor inputs: it adds the "Interval" setting to SharedProperties and
 * reports an input-only direction unless a subclass overrides it. Load reads the base part first
 * and then "Interval". Save may first add a missing "Description" parameter, then runs the base
 * save, and then writes the interval.
 */
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
    public abstract class SensorProperties : SharedProperties
    {
        /// <summary>
        /// Loaded from and saved to the "Interval" parameter, and written with one or two decimals.
        /// </summary>
        private readonly DirtyValue<double> _interval;

        public SensorProperties()
        {
            _interval = new DirtyValue<double>();
        }

        protected SensorProperties(SensorProperties original) : base(original)
        {
            _interval = new DirtyValue<double>(original.ExtInterval.Value);
        }

        public DirtyValue<double> ExtInterval
        {
            get { return _interval; }
        }

        public override NetworkDirection Direction { get { return NetworkDirection.In; } }

        /// <summary>
        /// A subclass can return false so that Save never adds a missing "Description" parameter.
        /// </summary>
        protected virtual bool AddDescriptor { get { return true; } }

        public override bool Load(IStorageContainer container, IDictionary<string, IStorageContainer> externals, out string error)
        {
            bool result = base.Load(container, externals, out error);

            foreach (IStorageParameter param in container.Parameters)
            {
                switch (param.Identifier)
                {
                    case "Interval":
                        // Text is parsed through ENFormat.StringToDouble, the same helper family
                        // that formats the value on save.
                        ExtInterval.InitialValue = ENFormat.StringToDouble(param.Value.ToString());
                        break;
                }
            }

            return result;
        }

        public override bool Save(IStorageContainer container, IDictionary<string, IStorageContainer> externals)
        {
            var name = InterfaceName;

            // A "Description" parameter is created only if the container lacks one. An existing
            // one is written by base.Save.
            if (Description.IsDirty)
            {
                string descriptorValue = Description.Value;
                if (AddDescriptor && !container.ContainsParameter("Description"))
                {
                    IStorageParameter descriptor = new ConfigurationParameter("Description", descriptorValue);
                    container.AddParameter(descriptor);
                    // The new parameter already holds the value, so base.Save need not write it.
                    Description.ResetDirtyFlag();
                }
            }

            bool result = base.Save(container, externals);

            foreach (IStorageParameter param in container.Parameters)
            {
                switch (param.Identifier)
                {
                    case "Interval":
                        // Written only when dirty and different from the stored value. If the
                        // value is dirty but equal, the dirty flag stays set.
                        if (ExtInterval.IsDirty && !SharedProperties.ValueIsEqual(param, ExtInterval.Value))
                        {
                            param.Value = ENFormat.DoubleToString(ExtInterval.Value, "0.0#");
                            ExtInterval.ResetDirtyFlag();
                        }
                        break;
                }
            }
            return result;
        }
    }
}
