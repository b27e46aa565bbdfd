/*
 * Describes an Ethernet transfer type change in one of two forms: old and new network types, or a
 * single UDP type.
 */
using System;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.HmiLib.Network;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class EthernetTransferTypeChangedEventArgs : EventArgs
    {
        public EthernetTransferTypeChangedEventArgs(NetworkType oldValue, NetworkType newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public NetworkType OldValue { get; private set; }

        public NetworkType NewValue { get; private set; }

        /// <summary>
        /// This constructor sets only Type, leaving OldValue and NewValue at their enum defaults,
        /// while the other constructor leaves Type at its default.
        /// </summary>
        public EthernetTransferTypeChangedEventArgs(UdpPortSetup.EUdpType type)
        {
            Type = type;
        }

        public UdpPortSetup.EUdpType Type { get; private set; }
    }
}
