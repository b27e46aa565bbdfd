/*
 * Carries a connection request whose target is fixed when created: the address, port and product
 * cannot change afterwards, unlike the writable connection data request.
 */
using System;
using Taltezo.Services;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class ConnectionRequestEventArgs : EventArgs
    {
        private readonly string _address;
        private readonly ushort _port;
        private readonly TaltezoProduct _product;

        /// <summary>
        /// Stores the address as given, with no check here for null or format.
        /// </summary>
        public ConnectionRequestEventArgs(string address, ushort port, TaltezoProduct product)
        {
            _address = address;
            _port = port;
            _product = product;
        }

        public string Address
        {
            get { return _address; }
        }

        public ushort Port
        {
            get { return _port; }
        }

        public TaltezoProduct Product
        {
            get { return _product; }
        }
    }
}
