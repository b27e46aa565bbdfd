/*
 * Carries a request for the I/O types that fit one set of shared interface properties, returning
 * them as interface type to display text.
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
            // Starts empty rather than null, so code reading the answer can enumerate it even when
            // nothing was added.
            _ioTypesDictionary = new Dictionary<InterfaceType, string>();
        }

        public ISharedProperties Properties
        {
            get { return _properties; }
        }

        public IDictionary<InterfaceType, string> IoTypesDictionary
        {
            get { return _ioTypesDictionary; }
            set { _ioTypesDictionary = value; }
        }
    }
}
