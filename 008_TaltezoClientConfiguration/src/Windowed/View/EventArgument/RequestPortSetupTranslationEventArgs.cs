/*
 * Asks for the port setup of shared properties rendered as a string; Raw is a fixed flag passed
 * with the request, and the resulting string stays null until set.
 */
using System;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class RequestPortSetupTranslationEventArgs : EventArgs
    {
        private readonly ISharedProperties _properties;
        private readonly bool _raw;

        public RequestPortSetupTranslationEventArgs(ISharedProperties properties, bool raw)
        {
            _properties = properties;
            _raw = raw;
        }

        public ISharedProperties Properties
        {
            get { return _properties; }
        }

        public bool Raw
        {
            get { return _raw; }
        }

        public string TranslatedPortString { get; set; }
    }
}
