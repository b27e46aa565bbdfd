/*
 * Abstract sensor layer over SharedProperties that adds a dirty-tracked Interval value and,
 * optionally, a Description parameter on save. Load calls the shared loader first, then reads
 * Interval and forces the direction to inbound. Save may insert Description before calling the
 * shared saver, so the saver's loop sees it.
 */
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
    public abstract class SensorProperties : SharedProperties
    {
        public SensorProperties()
        {
            _interval = new DirtyValue<double>();
        }

	    #region Variables

        private DirtyValue<double> _interval;
        #endregion

        #region Properties

        public DirtyValue<double> ExtInterval
        {
            get { return _interval; }
        }
        #endregion

        /// <summary>
        /// Subclasses return false to skip inserting Description in Save.
        /// </summary>
        protected virtual bool AddDescriptor
        {
            get
            {
                return true;
            }
        }

        public override bool Load(IStorageContainer container, IDictionary<string, IStorageContainer> externals, out string error)
        {
            bool success = base.Load(container, externals, out error);

            foreach (IStorageParameter parameter in container.Parameters)
            {
                var paramIdentifier = parameter.Identifier;
                switch (paramIdentifier)
                {
                    case "Interval":
                        ExtInterval.InitialValue = ENFormat.StringToDouble(parameter.Value.ToString());
                        break;
                }
            }
            Direction = NetworkDirection.In;

            return success;
        }

        public override bool Save(IStorageContainer container, IDictionary<string, IStorageContainer> externals)
        {
            // A null Description wrapper gives an empty string.
            string description = Description != null ? Description.ToString() : "";
            // Inserted before base.Save so the shared loop can overwrite it when Description is
            // dirty; an existing Description parameter is left untouched here.
            if (AddDescriptor && !container.ContainsParameter("Description"))
            {
                var parameter = new ConfigurationParameter("Description", description);
                container.AddParameter(parameter);
            }
            bool success = base.Save(container, externals);
            foreach (IStorageParameter parameter in container.Parameters)
            {
                var paramIdentifier = parameter.Identifier;
                switch (paramIdentifier)
                {
                    case "Interval":
                        // Written only when dirty and not equal to the stored number; stored text
                        // that fails conversion counts as different. When the value is dirty but
                        // equal, nothing is written and the dirty flag stays set.
                        if (ExtInterval.IsDirty && !ValueIsEqual(parameter, ExtInterval.Value))
                        {
                            parameter.Value = ENFormat.DoubleToString(ExtInterval.Value, "0.0#");
                            ExtInterval.ResetDirtyFlag();
                        }
                        break;
                }
            }
            return success;
        }
    }
}
