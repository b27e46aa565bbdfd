/*
 * Adds the timeout, priority and checksum settings of attitude sensor inputs on top of
 * SensorProperties. Load and Save both call the base first and then handle the identifiers
 * "Priority", "CheckSum" and "Timeout", with no "In" prefix, unlike DpProperties. GyroProperties
 * extends both methods in the same way, so each layer reads and writes only its own parameters.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
    public abstract class ExternalAttitudeSensorProperties : SensorProperties, ITelegramInProperties
    {
        private readonly DirtyValue<int> _timeout;
        private readonly DirtyValue<int> _priority;
        /// <summary>
        /// Set true only when a "Priority" value parses. Unlike in DpProperties, the copy
        /// constructor carries it over.
        /// </summary>
        private bool _priorityAvailable;
        private readonly DirtyValue<bool> _checksum;

        public ExternalAttitudeSensorProperties()
        {
            _timeout = new DirtyValue<int>();
            // Priority starts at an explicit 0, while timeout and checksum take their DirtyValue
            // defaults.
            _priority = new DirtyValue<int>(0);
            _priorityAvailable = false;
            _checksum = new DirtyValue<bool>();
        }

        protected ExternalAttitudeSensorProperties(ExternalAttitudeSensorProperties original) : base(original)
        {
            _timeout = new DirtyValue<int>(original.Timeout.Value);
            _priority = new DirtyValue<int>(original.Priority.Value);
            _priorityAvailable = original.PriorityAvailable;
            _checksum = new DirtyValue<bool>(original.CheckSumRequired.Value);
        }


        public DirtyValue<int> Timeout
        {
            get { return _timeout;  }
        }

        public DirtyValue<int> Priority
        {
            get { return _priority; }
        }

        public bool PriorityAvailable
        {
            get { return _priorityAvailable; }
        }

        public DirtyValue<bool> CheckSumRequired
        {
            get { return _checksum; } 
        }

        public DirtyValue<bool> IgnoreDpTarget
        {
            // Each read yields a new DirtyValue<bool> holding its default, so a value set through
            // this property is not kept and the next read returns a fresh object.
            get { return new DirtyValue<bool>(); }
        }


        public override bool Load(IStorageContainer container, IDictionary<string, IStorageContainer> externals, out string error)
        {
            // Returns the base result only. A "Priority" or "Timeout" text that does not parse
            // leaves that value unchanged.
            bool result = base.Load(container, externals, out error);

            int value = 0;
            foreach (IStorageParameter param in container.Parameters)
            {
                switch (param.Identifier)
                {
                    case "Priority":
                        value = 0;
                        if (Int32.TryParse(param.Value.ToString(), System.Globalization.NumberStyles.Integer, ENFormat.FrameworkCulture, out value))
                        {
                            Priority.InitialValue = value;
                            _priorityAvailable = true;
                        }
                        break;
                    case "CheckSum":
                        CheckSumRequired.InitialValue = ParseUtilities.ParseBooleanFromString(param.Value.ToString());
                        break;
                    case "Timeout":
                        value = 0;
                        if (Int32.TryParse(param.Value.ToString(), System.Globalization.NumberStyles.Integer, ENFormat.FrameworkCulture, out value))
                        {
                            Timeout.InitialValue = value;
                        }
                        break;
                }
            }

            return result;
        }

        public override bool Save(IStorageContainer container, IDictionary<string, IStorageContainer> externals)
        {
            // The base writes its parameters first, and this loop then fills only the three
            // identifiers of this class.
            bool result = base.Save(container, externals);

            foreach (IStorageParameter param in container.Parameters)
            {
                switch (param.Identifier)
                {
                    case "Priority":
                        // Numbers are written only when dirty and different from the stored text,
                        // otherwise the dirty flag stays set. The checksum is written whenever it
                        // is dirty.
                        if (Priority.IsDirty && !SharedProperties.ValueIsEqual(param, Priority.Value))
                        {
                            param.Value = Priority.Value.ToString(ENFormat.FrameworkCulture);
                            Priority.ResetDirtyFlag();
                        }
                        break;
                    case "CheckSum":
                        if (CheckSumRequired.IsDirty)
                        {
                            param.Value = ParseUtilities.BooleanToString(CheckSumRequired.Value);
                            CheckSumRequired.ResetDirtyFlag();
                        }
                        break;
                    case "Timeout":
                        if (Timeout.IsDirty && !SharedProperties.ValueIsEqual(param, Timeout.Value))
                        {
                            param.Value = Timeout.Value.ToString(ENFormat.FrameworkCulture);
                            Timeout.ResetDirtyFlag();
                        }
                        break;
                }
            }

            return result;
        }
    }
}
