/*
 * All its values are writable and are filled in with the details needed to connect; the
 * constructor sets nothing, so each value starts at its default.
 */
using System;
using System.Net.NetworkInformation;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    //address, port, product, networkcard
    public class ConnectionDataRequestEventArgs : EventArgs
    {
        private string _address;
        /// <summary>
        /// As a ushort the port stays within 0 to 65535; it is 0 if left unset.
        /// </summary>
        private ushort _port;
        private TaltezoProduct _product;

        public ConnectionDataRequestEventArgs()
        {
        }

        public NetworkInterface LocalInterface { get; set; }

        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }

        public ushort Port
        {
            get { return _port; }
            set { _port = value; }
        }

        public TaltezoProduct Product
        {
            get { return _product; }
            set { _product = value; }
        }
    }
}
