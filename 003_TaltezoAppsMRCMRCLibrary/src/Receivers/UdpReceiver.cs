/*
 * Runs a receive loop on its own thread. The thread opens an MruUdpDataReceiver on the port with
 * the MRU address, the optional multicast address and the local interface. If the open fails, the
 * thread ends at once and IsRunning turns false. Otherwise each call that returns more bytes than
 * zero raises DataReceivedEvent with a copy of those bytes. The loop runs until Stop sets the exit
 * flag, and then the receiver is closed. Unlike SerialReceiver, the thread is not marked as a
 * background thread.
 */
using System;
using System.Net;
using System.Threading;
using Taltezo.Services.MRU;

namespace Taltezo.Apps.MRC.MRCLibrary.Receivers
{
    public class UdpReceiver : IDataReceiver
    {
        /// <summary>
        /// Passes a null multicast address.
        /// </summary>
        public UdpReceiver(string id, IPAddress localInterface, IPAddress mruAddress, ushort port)
            : this(id, localInterface, mruAddress, port, null)
        {
        }

        public UdpReceiver(string id, IPAddress localInterface, IPAddress mruAddress, ushort port, IPAddress multicastAddress)
        {
            _id = id;
            _localInterface = localInterface;
            _mruAddress = mruAddress;
            _port = port;
            _multicastAddress = multicastAddress;
        }

        public event EventHandler<DataReceivedEventArgs> DataReceivedEvent;

        public string Id
        {
            get
            {
                return _id;
            }
        }

        public bool IsRunning
        {
            get
            {
                return (_thread != null && _thread.IsAlive);
            }
        }

        public bool Start()
        {
            _exitThread = false;
            // ThreadMain takes an object so it fits ParameterizedThreadStart; Start() passes it
            // null.
            _thread = new Thread(ThreadMain);
            _thread.Start();
            return _thread.IsAlive;
        }

        public void Stop()
        {
            // The loop sees the flag only after the current Receive call returns.
            _exitThread = true;
            if (_thread != null)
            {
                // Waits up to 1000 ms for the loop to end, then aborts the thread.
                if (!_thread.Join(1000))
                {
                    _thread.Abort();
                }
            }
        }

        private void ThreadMain(object obj)
        {
            MruUdpDataReceiver receiver = new MruUdpDataReceiver();
            // An open failure ends the thread, although Start may already have returned true.
            if (!receiver.Open(_port, _mruAddress, _multicastAddress, _localInterface))
            {
                return;
            }

            byte[] buffer = new byte[1024];

            while (!_exitThread)
            {
                // A result of zero or less raises no event.
                int bytes = receiver.Receive(buffer, 500);

                if (bytes > 0)
                {
                    RaiseDataReceivedEvent(buffer, bytes);
                }
            }

            // Reached only when the loop ends through the exit flag, not when the thread is
            // aborted.
            receiver.Close();
        }

        private void RaiseDataReceivedEvent(byte[] buffer, int bytes)
        {
            var handler = DataReceivedEvent;
            if (handler != null)
            {
                var args = new DataReceivedEventArgs();

                // The buffer is reused, so the event gets a new array with exactly the bytes
                // received.
                args.Data = new byte[bytes];
                Array.Copy(buffer, args.Data, bytes);

                DataReceivedEvent(this, args);
            }
        }

        private readonly string _id;

        private Thread _thread;
        private bool _exitThread;

        private readonly IPAddress _localInterface;
        private readonly IPAddress _mruAddress;
        private readonly IPAddress _multicastAddress;
        private readonly ushort _port;
    }
}
