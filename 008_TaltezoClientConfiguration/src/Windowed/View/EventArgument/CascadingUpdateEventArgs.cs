/*
 * Reports that a named property of one shared interface has changed, so dependent settings can be
 * updated in turn; both values are fixed at construction and can only be read.
 */
using System;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class CascadingUpdateEventArgs : EventArgs
    {
        private readonly ISharedProperties _interface;
        private readonly string _propertyName;

        public CascadingUpdateEventArgs(ISharedProperties currentInterface, string propertyName)
        {
            _interface = currentInterface;
            _propertyName = propertyName;
        }

        public ISharedProperties Interface
        {
            get { return _interface; }
        }

        public string PropertyName
        {
            get { return _propertyName; }
        }
    }
}
