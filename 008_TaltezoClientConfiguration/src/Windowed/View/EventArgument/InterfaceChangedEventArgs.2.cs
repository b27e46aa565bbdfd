/*
 * Event data that carries the ISharedProperties object given at construction and exposes it
 * through the read-only Interface property.
 */
using System;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class InterfaceChangedEventArgs :
        EventArgs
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
