/*
 * Lets a handler veto an action on a shared interface: Cancel starts false, and unlike similar
 * arguments the interface itself may be replaced.
 */
using System;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class SharedPropertiesCancelEventArgs : EventArgs
    {
        public SharedPropertiesCancelEventArgs(ISharedProperties currentInterface)
        {
            Interface = currentInterface;
        }

        public ISharedProperties Interface { get; set; }

        public bool Cancel { get; set; }
    }
}
