/*
 * Event data raised with a set of shared properties to ask for the available IO types. The
 * settable dictionary lets a handler pass its answer back through the same object.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class AvaliableIOTypesRequestEventArgs : EventArgs
    {
        private readonly ISharedProperties _properties;
        private IDictionary<InterfaceType, string> _ioTypesDictionary;

        public AvaliableIOTypesRequestEventArgs(ISharedProperties properties)
        {
            _properties = properties;
            // Starts empty rather than null, so handlers can add entries directly, and the raiser
            // gets an empty map if nobody answers.
            _ioTypesDictionary = new Dictionary<InterfaceType, string>();
        }

        public ISharedProperties Properties
        {
            get { return _properties; }
        }

        public IDictionary<InterfaceType, string> IoTypesDictionary
        {
            get { return _ioTypesDictionary; }
            // The setter swaps in a whole new map and does not check for null.
            set { _ioTypesDictionary = value; }
        }
    }
}
