/*
 * Carries one received network packet to event handlers: a private copy of the received bytes,
 * plus the sender address and a port.
 */
using System;
using System.Net;

namespace Taltezo.Services.Nmea
{
    public class DataArrivedEventArgs
    {
        public DataArrivedEventArgs( byte[] buffer, int length, IPAddress ipaddress, int serverport )
        {
            // Only the first length bytes are copied, so the caller can reuse its buffer.
            // Array.Copy throws if length exceeds the buffer.
            bytes = new byte[length];
            Array.Copy( buffer, bytes, length );
            address = ipaddress;
            port = serverport;
        }

        public byte[] Data
        {
            get { return bytes; }
        }

        public IPAddress SourceAddress
        {
            get { return address; }
        }

        public int Port
        {
            get { return port; }
        }

        private byte[] bytes;
        private IPAddress address;
        private int port;
    }
}
