/*
 * Carries event arguments that ask a handler for the formats available to one property type,
 * together with the shared properties it applies to. The handler either fills the initially empty
 * FormatList dictionary, which maps strings to strings, or replaces it with its own.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class FormatCollectionRequestEventArgs : EventArgs
    {
        private PropertyType _propertyType;
        private ISharedProperties _properties;
        private IDictionary<String, String> _formatDictionary;

        public FormatCollectionRequestEventArgs(PropertyType propertyType, ISharedProperties properties)
        {
            _propertyType = propertyType;
            _properties = properties;
            _formatDictionary = new Dictionary<string, string>();
        }

        public PropertyType Type { get { return _propertyType; } }

        public ISharedProperties Properties
        {
            get
            {
                return _properties;
            }
        }

        public IDictionary<string, string> FormatList
        {
            get
            {
                return _formatDictionary;
            }
            // The setter replaces the whole dictionary and accepts null, so readers should not
            // assume the initial empty instance survives the handler.
            set
            {
                _formatDictionary = value;
            }
        }
    }
}
