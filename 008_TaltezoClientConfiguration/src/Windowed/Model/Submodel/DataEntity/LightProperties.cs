/*
 * Adds two simulation settings to a sensor whose Description is never inserted on save and whose
 * direction is forced to inbound. Load and Save first delegate to the sensor base, then read or
 * write the SimulationDataInterval and SimulateData parameters using the framework culture.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Common;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
    class LightProperties : SensorProperties, ISimulation
    {
        #region Constructors
        public LightProperties() : base()
        {
        }
        #endregion

        #region Properties

        public int SimulationInterval
        {
            get;
            set;
        }
        
        public bool Simulate
        {
            get;
            set;
        }

        public override bool AllowUserEdit
        {
            get { return true; }
        }

        /// <summary>
        /// Returning false stops SensorProperties.Save from inserting a Description parameter when
        /// the container lacks one.
        /// </summary>
        protected override bool AddDescriptor
        {
            get
            {
                return false; // HMI internal sensor - no need to add a description
            }
        }

        #endregion

        public override bool Load(IStorageContainer container, IDictionary<string, IStorageContainer> externals, out string error)
        {
            bool success = base.Load(container, externals, out error);
            foreach (IStorageParameter parameter in container.Parameters)
            {
                switch (parameter.Identifier)
                {
                    case "SimulationDataInterval":
                        // Convert throws FormatException for text that is not an integer, so Load
                        // then ends with an exception instead of returning false.
                        SimulationInterval = Convert.ToInt32(parameter.Value, (ENFormat.FrameworkCulture));
                        break;
                    case "SimulateData":
                        Simulate = Convert.ToBoolean(parameter.Value, (ENFormat.FrameworkCulture));
                        break;
                }
            }
            // Set after base.Load so that the inbound direction holds whatever the base assigned.
            Direction = NetworkDirection.In;
            return success;
        }

        public override bool Save(IStorageContainer container, IDictionary<string, IStorageContainer> externals)
        {
            bool success = base.Save(container, externals);

            foreach (IStorageParameter parameter in container.Parameters)
            {
                switch (parameter.Identifier)
                {
                    case "SimulationDataInterval":
                        // Both values are written on every save, whether or not they changed,
                        // unlike the dirty-tracked base values; a parameter missing from the
                        // container is not added.
                        parameter.Value = SimulationInterval.ToString(ENFormat.FrameworkCulture);
                        break;
                    case "SimulateData":
                        parameter.Value = Simulate.ToString(ENFormat.FrameworkCulture);
                        break;
                }
            }
            return success;
        }
    }
}
