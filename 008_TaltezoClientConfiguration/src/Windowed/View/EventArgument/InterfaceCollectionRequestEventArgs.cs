/*
 * Asks for the names of the interfaces available for one interface type and set of shared
 * properties; the inputs are fixed and the names come back in a string collection.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class InterfaceCollectionRequestEventArgs : EventArgs
    {
        private readonly InterfaceType _interfaceType;
        private readonly ISharedProperties _properties;
        private ICollection<string> _interfaceCollection;
        
        public InterfaceCollectionRequestEventArgs(InterfaceType interfaceType, ISharedProperties properties)
        {
            _interfaceType = interfaceType;
            _properties = properties;
            // Created with zero capacity, since it stays empty unless filled, yet it is not null
            // from the start.
            _interfaceCollection = new List<string>(0);
        }

        public InterfaceType InterfaceType
        {
            get { return _interfaceType; }
        }
        public ISharedProperties Properties
        {
            get { return _properties; }
        }
        public ICollection<string> InterfaceCollection
        {
            get { return _interfaceCollection; }
            set { _interfaceCollection = value; }
        }
    }
}
