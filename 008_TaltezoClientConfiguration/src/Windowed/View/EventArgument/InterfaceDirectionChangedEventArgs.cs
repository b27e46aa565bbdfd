/*
 * Signals a new network direction for an interface; the direction is the only value and cannot
 * change after creation.
 */
using System;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class InterfaceDirectionChangedEventArgs : EventArgs
    {
        public InterfaceDirectionChangedEventArgs(NetworkDirection interfaceDirection)
        {
            Direction = interfaceDirection;
        }

        public NetworkDirection Direction { get; private set; }
    }
}
