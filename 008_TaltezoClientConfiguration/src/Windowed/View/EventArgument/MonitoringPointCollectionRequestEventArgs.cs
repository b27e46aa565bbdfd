/*
 * Asks for the monitoring points of given shared properties; the properties are fixed, and the
 * string dictionary stays null until set, so readers must check for null.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class MonitoringPointCollectionRequestEventArgs : EventArgs
    {
        public MonitoringPointCollectionRequestEventArgs(ISharedProperties properties)
        {
            Properties = properties;
        }

        public ISharedProperties Properties { get; private set; }

        public IDictionary<string, string> MonitoringPoints { get; set; }
    }
}
