/*
 * Asks which network directions fit given shared properties, answered as a dictionary from
 * direction to display text.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class NetworkDirectionCollectionRequestEventArgs : EventArgs
    {
        private readonly ISharedProperties _properties;
        private IDictionary<NetworkDirection, string> _directionDictionary;

        public NetworkDirectionCollectionRequestEventArgs(ISharedProperties properties)
        {
            _properties = properties;
            // Starts empty rather than null, so callers can enumerate the answer even when no
            // direction was added; the setter may replace it outright.
            _directionDictionary = new Dictionary<NetworkDirection, string>();
        }

        public ISharedProperties Properties
        {
            get { return _properties; }
        }

        public IDictionary<NetworkDirection, string> DirectionDictionary
        {
            get { return _directionDictionary; }
            set { _directionDictionary = value; }
        }
    }
}
