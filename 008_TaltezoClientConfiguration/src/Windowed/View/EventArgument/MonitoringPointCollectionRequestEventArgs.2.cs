using System;
using System.Collections;
using System.Collections.Generic;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;

    /// <summary>
    /// Event argument class for monitoring point collection requests.
    /// </summary>
    public class MonitoringPointCollectionRequestEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="properties">Properties.</param>
        public MonitoringPointCollectionRequestEventArgs(ISharedProperties properties)
        {
            Properties = properties;
        }

        /// <summary>
        /// The shared properties.
        /// </summary>
        public ISharedProperties Properties
        {
            get;
            private set;
        }

        /// <summary>
        /// The names of all the positioning sources or monitoring points as
        /// configured in the client configuration.
        /// </summary>
        public IDictionary<string, string> MonitoringPoints
        {
            get;
            set;
        }
    }
}
