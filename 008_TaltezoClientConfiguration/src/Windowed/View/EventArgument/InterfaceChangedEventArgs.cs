/*
 * Holds the shared properties of the interface that changed, read-only after construction; the
 * DGNSS and enable-changed arguments derive from it to reuse that field.
 */
using System;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    //base class for some of the events
    public class InterfaceChangedEventArgs : EventArgs
    {
        private readonly ISharedProperties _interface;

        public InterfaceChangedEventArgs(ISharedProperties changedInterface)
        {
            _interface = changedInterface;
        }

        public ISharedProperties Interface
        {
            get { return _interface; }
        }
    }
}
