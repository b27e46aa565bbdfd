/*
 * Event data that passes a shared-properties object to handlers and gives them a dictionary keyed
 * by Mru5pProtocols, which they can fill in or replace.
 */
using System;
using System.Collections.Generic;
using Taltezo.Services.MRU;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;

    public class MruProtocolCollectionRequestEventArgs : EventArgs
    {
        private ISharedProperties _properties;
        private IDictionary<Mru5pProtocols, string> _protocolDictionary;

        public MruProtocolCollectionRequestEventArgs(ISharedProperties properties)
        {
            _properties = properties;
            // Starts empty so handlers can add entries at once; ProtocolList stays non-null unless
            // a handler assigns null.
            _protocolDictionary = new Dictionary<Mru5pProtocols, string>();
        }

        public ISharedProperties Properties
        {
            get { return _properties; }
        }

        public IDictionary<Mru5pProtocols, string> ProtocolList
        {
            get
            {
                return _protocolDictionary;
            }
            // Swaps in a new dictionary, so entries added to the old one no longer show through
            // this property.
            set
            {
                _protocolDictionary = value;
            }
        }
    }
}
