/*
 * Asks for the default port setup of an interface type with given shared properties; Setup stays
 * null until something assigns it.
 */
using System;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.HmiLib.Network;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class DefaultPortSetupRequestEventArgs : EventArgs
    {
        public DefaultPortSetupRequestEventArgs(InterfaceType interfaceType, ISharedProperties properties)
        {
            Type = interfaceType;
            Properties = properties;
        }

        public InterfaceType Type { get; private set; }

        public ISharedProperties Properties { get; private set; }

        /// <summary>
        /// The only output of the request; nothing in this class assigns it.
        /// </summary>
        public PortSetup Setup { get; set; }
    }
}
