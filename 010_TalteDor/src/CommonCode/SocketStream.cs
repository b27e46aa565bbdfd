/*
 * Carries the text protocol over a TCP connection. SocketFactory stores the address and port,
 * records them in GPSDatabase, and builds a TextStream connection around a SocketStream, whose
 * search opens the socket once and then reads and writes through its network stream.
 */
using System;
using System.Net.Sockets;

namespace CommonCode
{
    /// <summary>The receiver behind a TCP/IP address and port (a serial-to-network converter or the receiver's own port).</summary>
    public class SocketStream : TextStream
    {
        private readonly string address;
        private readonly string port;
        private TcpClient client;

        public SocketStream(string address, string port)
        {
            this.address = address;
            this.port = port;
        }

        /// <summary>
        /// There is one attempt only, so a failed connect or a silent receiver ends the search at
        /// once with no second try.
        /// </summary>
        protected override int Attempts { get { return 1; } }
        protected override string Describe(int attempt) { return address + ":" + port; }

        protected override bool OpenLink(int attempt)
        {
            try
            {
                // int.Parse throws on a port that is not a number; the catch then puts the message
                // in Status2 and the attempt fails.
                client = new TcpClient(address, int.Parse(port));
                // NoDelay sends short commands such as the "$JI" query at once instead of holding
                // them back to join later writes.
                client.NoDelay = true;
                return true;
            }
            catch (Exception ex)
            {
                OnPropertyChanged("Status2", ex.Message);
                return false;
            }
        }

        protected override void CloseLink()
        {
            try { if (client != null) client.Close(); } catch (Exception) { }
        }

        protected override int ReadLink(byte[] buffer)
        {
            // Read returns 0 when the peer closes the connection, and TextStream's read loop stops
            // on that.
            return client.GetStream().Read(buffer, 0, buffer.Length);
        }

        protected override void WriteLink(byte[] data, int size)
        {
            client.GetStream().Write(data, 0, size);
        }
    }

    /// <summary>Builds a TCP/IP connection to the address and port the user typed.</summary>
    public class SocketFactory
    {
        private string address;
        private string port;

        public void SetConnection(string sAddress, string sPort)
        {
            address = sAddress;
            port = sPort;
            GPSDatabase.Instance.SerialPortName = sAddress + ":" + sPort;
        }

        public SerialConnection GetSerialConnection()
        {
            return TextConnection.Build(new SocketStream(address, port));
        }
    }
}
