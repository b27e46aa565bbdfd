/*
 * Start opens the port and, only if that succeeds, launches a background reader thread. The thread
 * reads up to 1024 bytes at a time and raises DataReceivedEvent with a copy of exactly the bytes
 * read. Stop sets the exit flag and closes the port, then waits up to one second for the thread
 * before aborting it. The thread also exits when it sees an I/O, invalid-operation or
 * disposed-port error.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Threading;
using Taltezo.HmiLib.Network;

namespace Taltezo.Apps.MRC.MRCLibrary.Receivers
{
    /// <summary>
    /// Reads the serial port named by the id (8 data bits, one stop bit) on a background thread,
    /// and DataReceivedEvent is raised on that thread, as in UdpReceiver.
    /// </summary>
    public class SerialReceiver : IDataReceiver
    {
        public SerialReceiver(string id, uint baudRate, SerialPortSetup.EParity parity)
        {
            _id = id;
            _baudRate = baudRate;
            _parity = parity;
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
            try
            {
                // The 500 ms read timeout makes Read throw TimeoutException periodically, so the
                // loop re-checks _exitThread even when no data arrives.
                _port = new SerialPort(_id, (int)_baudRate, ToParity(_parity), 8, StopBits.One) { ReadTimeout = 500 };
                _port.Open();
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is InvalidOperationException)
            {
                // For these exception types, open failures return false without starting a thread;
                // other exception types propagate to the caller.
                return false;
            }
            _exitThread = false;
            _thread = new Thread(ThreadMain) { IsBackground = true };
            _thread.Start();
            // Reports whether the thread was alive just after starting; IsRunning shows later
            // state.
            return _thread.IsAlive;
        }

        public void Stop()
        {
            _exitThread = true;
            // Closing the port ends a read that is waiting.
            if (_port != null)
            {
                _port.Close();
            }
            // Waits up to 1000 ms for the loop to end, then aborts the thread.
            if (_thread != null && !_thread.Join(1000))
            {
                _thread.Abort();
            }
        }

        /// <summary>
        /// ODD and EVEN map directly; any other value gives Parity.None.
        /// </summary>
        private static Parity ToParity(SerialPortSetup.EParity parity)
        {
            switch (parity)
            {
                case SerialPortSetup.EParity.ODD:
                    return Parity.Odd;
                case SerialPortSetup.EParity.EVEN:
                    return Parity.Even;
                default:
                    return Parity.None;
            }
        }

        private void ThreadMain()
        {
            byte[] buffer = new byte[1024];
            while (!_exitThread)
            {
                int bytes;
                try
                {
                    bytes = _port.Read(buffer, 0, buffer.Length);
                }
                catch (TimeoutException)
                {
                    // A timeout only means no data yet, so the loop goes on and checks the exit
                    // flag.
                    continue;
                }
                catch (Exception e) when (e is IOException || e is InvalidOperationException || e is ObjectDisposedException)
                {
                    // After Stop closes the port, reads fail with one of these exceptions, which
                    // ends the thread quietly.
                    return;
                }
                // Copying the handler to a local keeps it from becoming null between the check and
                // the call.
                var handler = DataReceivedEvent;
                if (bytes > 0 && handler != null)
                {
                    // The buffer is reused on every pass, so each event gets its own array sized
                    // to the bytes read; 10 bytes read gives a 10-byte array.
                    var data = new byte[bytes];
                    Array.Copy(buffer, data, bytes);
                    handler(this, new DataReceivedEventArgs { Data = data });
                }
            }
        }

        private SerialPort _port;
        private Thread _thread;
        private bool _exitThread;

        private readonly string _id;
        private readonly uint _baudRate;
        private readonly SerialPortSetup.EParity _parity;
    }
}
