/*
 * Receives MRU data as UDP datagrams on a non-blocking IPv4 socket. Open binds the port on a local
 * interface, then either joins a multicast group or enables broadcast, and remembers an optional
 * sender address to filter on. Open must succeed before Receive is called. Receive waits up to a
 * timeout, copies one datagram into the caller's buffer and returns its length.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace Taltezo.Services.MRU
{
    public class MruUdpDataReceiver
    {
        public const uint MAX_MRU_DATA_SIZE = 1024;

        private Socket _socket;
        private IPAddress _sourceIp;

        private byte[] _tmpBuffer = new byte[MAX_MRU_DATA_SIZE];

        public MruUdpDataReceiver()
        {
            _socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            _socket.Blocking = false;
        }

        /// <summary>
        /// The shorter overloads fill in defaults: no sender filter, IPAddress.Any as the
        /// interface, and no multicast group.
        /// </summary>
        public bool Open(UInt16 udpReceivePort)
        {
            return Open(udpReceivePort, null);
        }

        public bool Open(UInt16 udpReceivePort, IPAddress sourceIp)
        {
            return Open(udpReceivePort, sourceIp, IPAddress.Any);
        }

        public bool Open(UInt16 udpReceivePort, IPAddress sourceIp, IPAddress localInterface)
        {
            return Open(udpReceivePort, sourceIp, null, localInterface);
        }

        public bool Open(UInt16 udpReceivePort, IPAddress sourceIp, IPAddress multicastIp, IPAddress localInterface)
        {
            try
            {
                IPEndPoint localEndPoint = new IPEndPoint(localInterface, udpReceivePort);
                _socket.Bind(localEndPoint);
                
                if(multicastIp!=null) {
                    _socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership,
                                                    new MulticastOption(multicastIp));
                }
                else
                {
                    _socket.EnableBroadcast = true;
                }               

                _sourceIp = sourceIp;
                return true;
            }
            catch (Exception) {
                // Any failure while binding or setting options is reported as false instead of
                // being thrown.
                return false;
            }
        }

        public int Receive(byte[] buffer, uint timeoutMs)
        {
            // Poll takes microseconds, so e.g. 50 ms becomes 50000. The method returns 0 both on
            // timeout and for a datagram from a sender other than the filter address, so the
            // caller cannot tell these apart. It returns -1 when the datagram does not fit the
            // caller's buffer.
            if (_socket.Poll ((int)timeoutMs*1000, SelectMode.SelectRead)) {
                EndPoint ep = new IPEndPoint (IPAddress.Any, 0);
                int bRead = _socket.ReceiveFrom (_tmpBuffer, ref ep);

                if(_sourceIp!=null && !((IPEndPoint)ep).Address.Equals(_sourceIp) )
                {
                    System.Console.WriteLine("Discarding package from {0}", ((IPEndPoint)ep).Address.ToString());
                    return 0; // ignore this package
                }
                if (bRead > buffer.Length)
                    return -1;

                Array.Copy (_tmpBuffer, buffer, bRead);
                return bRead;
            }
            return 0;
        }

        public void Close()
        {
            _socket.Close();
        }
    }
}
