/*
 * Asks for the formats available for one property type of a shared interface; both inputs are
 * fixed and the answer comes back as a string-to-string dictionary.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class FormatCollectionRequestEventArgs : EventArgs
    {
        private readonly PropertyType _propertyType;
        private readonly ISharedProperties _properties;
        private IDictionary<string, string> _formatDictionary;

        public FormatCollectionRequestEventArgs(PropertyType propertyType, ISharedProperties properties)
        {
            _propertyType = propertyType;
            _properties = properties;
            // Starts empty, so a request nobody answers yields no formats rather than a null
            // dictionary.
            _formatDictionary = new Dictionary<string, string>();
        }

        public PropertyType Type
        {
            get { return _propertyType; }
        }
        public ISharedProperties Properties
        {
            get { return _properties; }
        }
        public IDictionary<string, string> FormatList
        {
            get { return _formatDictionary; }
            set { _formatDictionary = value; }
        }
    }
}
