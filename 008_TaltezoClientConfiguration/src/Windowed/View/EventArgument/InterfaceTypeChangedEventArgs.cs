/*
 * Signals that the interface type changed to a new value, which is set once in the constructor.
 */
using System;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class InterfaceTypeChangedEventArgs : EventArgs
    {
        public InterfaceTypeChangedEventArgs(InterfaceType interfaceType)
        {
            Type = interfaceType;
        }

        public InterfaceType Type { get; private set; }
    }
}
