/*
 * Asks for the entries of one data source kind for given shared properties; the inputs are fixed,
 * while the element type and the object-to-text dictionary stay null until something sets them.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class DataSourceRequestEventArgs : EventArgs
    {
        public DataSourceRequestEventArgs(ISharedProperties properties, DataSourceType type)
        {
            Properties = properties;
            Type = type;
        }

        public ISharedProperties Properties { get; private set; }

        public DataSourceType Type { get; private set; }

        public Type DataSourceType { get; set; }

        public IDictionary<object, string> DataSource { get; set; }
    }
}
