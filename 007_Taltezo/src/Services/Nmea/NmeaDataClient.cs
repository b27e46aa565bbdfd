/*
 * Receives NMEA text over TCP or UDP on a background thread and turns it into sentence events.
 * Connect records the endpoint and starts DataReadingThread, which opens the socket with
 * ConnectToServer and passes each received buffer to AddDataToStore. There NmeaBufferScanner cuts
 * out sentences and NmeaFilter may drop them. ProcessSentence raises NmeaSentenceArrived and then
 * ProcessSpecificNmeaSentence, which derived classes override, routes ALR, TXT and proprietary
 * sentences. Socket failures close the socket and, while Reconnect is true, retry after a delay;
 * Disconnect sets a flag the thread checks on each pass.
 */
using System;
using System.ComponentModel;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using Taltezo.Services.Conversion;
using System.Diagnostics;
using Taltezo.Services.Network;
using System.Runtime.CompilerServices;

namespace Taltezo.Services.Nmea
{
    public class NmeaDataClient : INmeaDataSource, IEthernetDataSource, IDisposable
    {
        public event DataArrivedEventHandler DataArrived;
        public event NmeaSentenceEventHandler NmeaSentenceArrived;
        public event NmeaSentenceEventHandler AlrSentenceArrived;
        public event NmeaSentenceEventHandler TxtSentenceArrived;
        public event NmeaSentenceEventHandler PstxSentenceArrived;
        public event EventHandler ConnectCalled;
        public event EventHandler DisconnectCalled;
        public event EventHandler StatusChanged;
        /// <summary>
        /// The data timeout counts consecutive empty TCP polls against MAX_TIME * 1000, which is
        /// 15000 polls of 1 millisecond each.
        /// </summary>
        const int MAX_TIME = 15; // Seconds
        public event EventHandler IpFilterChanged;
        bool disposed = false;

        public NmeaDataClient() : this("NmeaDataClient") { }

        public NmeaDataClient(string name)
        {
            thread_name = name;
            scanner = new NmeaBufferScanner();
            ipFilter = new IpAddressFilter();
            // Changes to the address filter are passed on as this client's IpFilterChanged.
            ipFilter.FilterChanged += new EventHandler(RaiseIpFilterChanged);
        }

        ~NmeaDataClient()
        {
            Dispose(false);
        }


        #region Data members

        /// <summary>
        /// Returns null and ignores assignments; every event of this class is invoked directly on
        /// whichever thread raises it, usually the reading thread.
        /// </summary>
        public ISynchronizeInvoke SynchronizingObject
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// The socket shared by the reading thread and Disconnect; null makes the thread's next
        /// pass attempt a connection.
        /// </summary>
        Socket server = null;
        Thread clientthread = null;
        readonly string thread_name = string.Empty;
        /// <summary>
        /// Set by Disconnect and checked at the end of each pass of DataReadingThread.
        /// </summary>
        private bool exit = false;

        public string ThreadName
        {
            get { return thread_name; }
        }

        /// <summary>
        /// Stored by Connect and read again by ConnectToServer on every reconnect attempt, so a
        /// retry always uses the same endpoint.
        /// </summary>
        string host;
        int port;
        string networkIfName;
        ProtocolType ptype;
        SocketType stype;


        public IpAddressFilter IpAddressFilter
        {
            get { return ipFilter; }
        }

        public string SetFilter
        {
            set
            {
                // A null or empty value leaves the current filter in place, so this property can
                // replace a filter but not remove it.
                if (!string.IsNullOrEmpty(value))
                {
                    filter = new NmeaFilter();
                    filter.SetFilter = value;
                }
            }
        }

        public bool UseCommentBlocks
        {
            set
            {
                scanner.UseCommentBlock = value;
            }
        }

        public bool DisconnectOnNoData
        {
            set { disconnectWhenNoData = value; }
        }

        #endregion

        #region Open and Close Connection

        /// <summary>
        /// TCP sockets are shut down in both directions before closing; UDP sockets are only
        /// closed. Status ends Disconnected and server ends null even if closing throws, so the
        /// reading thread tries to connect again on its next pass. Returns at once after disposal.
        /// </summary>
        private void DisconnectFromServer()
        {
            if (disposed)
                return;

            try
            {
                if (server != null)
                {
                    if (server.ProtocolType == ProtocolType.Tcp)
                    {
                        Trace.WriteLine("TCP client: shutdown", thread_name);
                        server.Shutdown(SocketShutdown.Both);
                    }

                    Trace.WriteLine("server.Close", thread_name);
                    server.Close();
                    server = null;

                }

                Trace.WriteLine("server.Status", thread_name);
                Status = DataClientStatus.Disconnected;
            }
            catch (Exception e)
            {
                server = null;
                Status = DataClientStatus.Disconnected;
                Trace.WriteLine("Exception: " + e.Message, thread_name);
            }
        }

        /// <summary>
        /// Creates an IPv4 socket of the kind chosen in Connect. An exception sets ErrorConnecting,
        /// clears server and returns false; success sets Connected and returns true. The lock
        /// covers socket creation and setup.
        /// </summary>
        private bool ConnectToServer()
        {
            try
            {
                Status = DataClientStatus.Connecting;
                lock (this)
                {
                    server = new Socket(AddressFamily.InterNetwork, stype, ptype);

                    if (ptype == ProtocolType.Tcp)
                    {
                        IPAddress ip = null;
                        // A host that is not a literal address goes through DNS, with an empty
                        // host meaning localhost. The loop stops at the first IPv4 result; if none
                        // is IPv4, ip ends as the last result.
                        if (!IPAddress.TryParse(host, out ip))
                        {
                            IPAddress[] addr = Dns.GetHostAddresses(string.IsNullOrEmpty(host) ? "localhost" : host);
                            if (addr.Length > 0)
                            {
                                for (int i = 0; i < addr.Length; i++)
                                {
                                    ip = addr[i];
                                    if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                                        break;  // Use IP v4
                                }
                            }
                        }

                        // A DNS result with no entries leaves ip null, and the caller then closes
                        // the socket.
                        if (ip == null)
                            return false;

                        IPEndPoint dest = new IPEndPoint(ip, port);
                        server.Connect(dest);

                    }
                    else // UDP
                    {
                        // UDP binds locally instead of connecting. It binds to the named
                        // interface's address when one is found, otherwise to all interfaces, on
                        // the given port; ReuseAddress lets other sockets bind the same port.
                        server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);

                        IPAddress netaddr = string.IsNullOrEmpty(networkIfName) ? IPAddress.None : IPAddressUtil.GetIFAddress(networkIfName);
                        server.Bind(new IPEndPoint(netaddr != IPAddress.None ? netaddr : IPAddress.Any, port));
                        if (host.ToLower().Equals("localhost") || host.Length == 0)
                            host = "0.0.0.0";
                        IPAddress ip = IPAddress.Parse(host);
                        byte first = ip.GetAddressBytes()[0];
                        // A first octet from 224 to 239 is the IPv4 multicast range: a first octet
                        // of 239 joins the group, one of 240 does not.
                        if (first >= 224 && first < 240)
                            server.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, new MulticastOption(ip));
                    }

                    Status = DataClientStatus.Connected;
                }

                return true;

            }
            catch (Exception e)
            {
                Trace.WriteLine(e.Message, "ConnectToServer");
                Status = DataClientStatus.ErrorConnecting;
                server = null;
                return false;
            }
        }

        public bool Connect(string hostnameaddr, int serverport, ProtocolType prototype)
        {
            return Connect(hostnameaddr, serverport, prototype, "");
        }

        /// <summary>
        /// Only TCP and UDP are accepted; any other protocol returns false and stores nothing. True
        /// means only that the thread started, and whether the socket opened is reported later
        /// through Status.
        /// </summary>
        public bool Connect(string hostnameaddr, int serverport, ProtocolType prototype, string networkIf)
        {

            switch (prototype)
            {
                case ProtocolType.Tcp:
                case ProtocolType.Udp:
                    ptype = prototype;
                    // TCP uses a stream socket and UDP a datagram socket.
                    stype = (ptype == ProtocolType.Tcp ? SocketType.Stream : SocketType.Dgram);
                    host = hostnameaddr;
                    port = serverport;
                    networkIfName = networkIf;

                    try
                    {
                        clientthread = new Thread(DataReadingThread);
                        clientthread.Start();
                        exit = false;
                        RaiseConnectCalled(this, EventArgs.Empty);
                        return true;
                    }
                    catch (SocketException)
                    {
                        Status = DataClientStatus.ErrorConnecting;
                        server = null;
                        return false;
                    }

            }
            return false;
        }

        /// <summary>
        /// Removes all DataArrived handlers, requests a stop, then waits up to 50 × 100 ms, about
        /// five seconds. Only a thread still alive after that is aborted, and the socket is then
        /// closed here; otherwise the thread closes it itself when it leaves its loop.
        /// </summary>
        public void Disconnect()
        {
            DataArrived = null;
            exit = true;

            if (clientthread != null)
            {
                for (int i = 50; clientthread.IsAlive && i > 0; i--)
                {
                    Thread.Sleep(100);
                }

                if (clientthread.IsAlive)
                {
                    Trace.WriteLine("Need to abort thread", thread_name);
                    clientthread.Abort();
                    if (server != null)
                        DisconnectFromServer();
                }

                clientthread = null;
            }
            RaiseDisconnectCalled(this, EventArgs.Empty);
        }

        #endregion

        private void RaiseDataArrived(object sender, DataArrivedEventArgs args)
        {
            if (DataArrived != null)
                DataArrived(sender, args);
        }
        private void RaiseNmeaSentenceArrived(object sender, NmeaSentenceEventArgs args)
        {
            if (NmeaSentenceArrived != null)
                NmeaSentenceArrived(sender, args);
        }
        private void RaiseAlrSentenceArrived(object sender, NmeaSentenceEventArgs args)
        {
            if (AlrSentenceArrived != null)
                AlrSentenceArrived(sender, args);
        }
        private void RaiseTxtSentenceArrived(object sender, NmeaSentenceEventArgs args)
        {
            if (TxtSentenceArrived != null)
                TxtSentenceArrived(sender, args);
        }
        private void RaisePstxSentenceArrived(object sender, NmeaSentenceEventArgs args)
        {
            if (PstxSentenceArrived != null)
                PstxSentenceArrived(sender, args);
        }
        private void RaiseConnectCalled(object sender, EventArgs args)
        {
            if (ConnectCalled != null)
                ConnectCalled(sender, args);
        }
        private void RaiseDisconnectCalled(object sender, EventArgs args)
        {
            if (DisconnectCalled != null)
                DisconnectCalled(sender, args);
        }
        private void RaiseStatusChanged(object sender, EventArgs args)
        {
            if (StatusChanged != null)
                StatusChanged(sender, args);
        }

        private void RaiseIpFilterChanged(object sender, EventArgs e)
        {
            if (IpFilterChanged != null)
                IpFilterChanged(sender, e);
        }

        /// <summary>
        /// Appends the raw bytes to the scanner, raises DataArrived with the unparsed buffer, then
        /// takes every sentence the scanner can produce, and calls Purge once when none remain.
        /// Invalid sentences and filtered-out sentences are only traced.
        /// </summary>
        protected virtual void AddDataToStore(byte[] inbuffer, int len, IPAddress ipaddr)
        {
            scanner.AppendBuffer(inbuffer, len);

            RaiseDataArrived(this, new DataArrivedEventArgs(inbuffer, len, ipaddr, port));

            NmeaSentence sentence = scanner.GetNextSentence();

            while (sentence != null)
            {
                if (sentence.IsValid)
                {
                    if (filter != null && !filter.IsValid(sentence))
                    {
                        Trace.WriteLine("Filtered sentence: " + sentence.ToString());
                    }
                    else
                    {
                        // StatusChanged fires only when the scanner's extended state differs from
                        // the last seen value, in either direction.
                        if (scanner.IsExtended && !extended)
                        {
                            extended = true;
                            RaiseStatusChanged(this, EventArgs.Empty);
                        }
                        else if (!scanner.IsExtended && extended)
                        {
                            extended = false;
                            RaiseStatusChanged(this, EventArgs.Empty);
                        }

                        // In extended mode the address and port come from the scanner; otherwise
                        // they are the sender's address and port 0.
                        ProcessSentence(sentence, extended ? scanner.CurrentAddress : ipaddr, extended ? scanner.Port : 0);
                    }
                }
                else
                {
                    Trace.WriteLine("Invalid sentence: " + sentence.ToString());
                }

                sentence = scanner.GetNextSentence();
            }

            scanner.Purge();

        }

        /// <summary>
        /// A null sentence or address is dropped silently. Every valid sentence raises
        /// NmeaSentenceArrived before the specific routing below runs.
        /// </summary>
        private void ProcessSentence(NmeaSentence sentence, IPAddress address, int port)
        {
            if (sentence == null || address == null)
                return;

            if (sentence.IsValid)
            {
                int ipaddr = System.BitConverter.ToInt32(address.GetAddressBytes(), 0);
                RaiseNmeaSentenceArrived(this, new NmeaSentenceEventArgs(sentence, ipaddr) { Port = port });

                ProcessSpecificNmeaSentence(sentence, address, port);
            }
        }

        /// <summary>
        /// Performs specific processing for the nmea sentence
        /// </summary>
        /// <param name="sentence">The sentence to process</param>
        /// <param name="address">The address where the sentence was received</param>
        /// <param name="port">The port where the sentence was received</param>
        /// <returns>True if the sentence was processed with no further processing.
        /// False will cause the base class to continue processing, possibly with very long delay.
        /// </returns>
        /// 
        protected virtual bool ProcessSpecificNmeaSentence(NmeaSentence sentence, IPAddress address, int port)
        {
            int ipaddr = System.BitConverter.ToInt32(address.GetAddressBytes(), 0);
            if (sentence.SentenceFormatter.Equals("ALR"))
            {
                RaiseAlrSentenceArrived(this, new NmeaSentenceEventArgs(sentence, ipaddr) { Port = port });
                return true;
            }
            else if (sentence.SentenceFormatter.Equals("TXT"))
            {
                RaiseTxtSentenceArrived(this, new NmeaSentenceEventArgs(sentence, ipaddr) { Port = port });
                return true;
            }
            else if (sentence.Manufacturer.Equals("STX") || sentence.Manufacturer.Equals("SXN"))
            {
                // It's a proprietary sentence
                if (sentence.SentenceFormatter.Length > 0)
                {
                    if (sentence.SentenceFormatter.Equals("I") ||
                        sentence.SentenceFormatter.Equals("R"))
                    {
                        RaisePstxSentenceArrived(this, new NmeaSentenceEventArgs(sentence, ipaddr) { Port = port });
                        return true;
                    }
                }
            }
            return false;
        }

        #region DataReadingThread

        /// <summary>
        /// Each pass does one of four things. With no socket it waits until cantry and then
        /// connects. With TCP it polls and reads, and with UDP it reads when bytes are waiting.
        /// Otherwise it sleeps 100 ms. The loop ends when restart_needed is set by a stop request
        /// or by a failure while Reconnect is false.
        /// </summary>
        private void DataReadingThread()
        {

            if (string.IsNullOrEmpty(Thread.CurrentThread.Name))
            {
                Thread.CurrentThread.Name = thread_name + ".DataReadingThread";
            }

            int delay_count = 0;
            bool restart_needed = false;
            DateTime cantry = DateTime.MinValue;

            last_zda = DateTime.MinValue;
            while (!restart_needed)
            {
                try
                {
                    if (server == null)
                    {
                        // cantry spaces retries: 5 seconds after a failed connect, a closed
                        // connection or an exception, and 500 ms after a data timeout.
                        if (GPSTime.UtcNow < cantry)
                        {
                            Thread.Sleep(10);
                            continue;
                        }
                        else
                        {
                            // A failed attempt may leave a half-made socket behind, so it is
                            // closed before the next try.
                            if (ConnectToServer() == false)
                            {
                                DisconnectFromServer();
                                restart_needed = !Reconnect;
                                cantry = GPSTime.UtcNow.AddSeconds(5);
                                Trace.WriteLine("Failed to connect", thread_name);
                            }
                            else
                            {
                                Trace.WriteLine("Connected", thread_name);
                            }
                        }
                        // Also cleared at the start of the thread.
                        last_zda = DateTime.MinValue;
                    }
                    else if (ptype == ProtocolType.Tcp)
                    {
                        // *****************************************
                        // Poll() return false and SelectMode.SelectRead return false
                        // some time after the server disconnect the socket
                        // then we read 0, but poll fails together with SelectMode.SelectRead
                        // until it timeouts (several minutes)
                        // *****************************************
                        if (server.Poll(1000, SelectMode.SelectRead))
                        {
                            // Poll waits up to 1000 microseconds, so each empty poll adds about 1
                            // ms toward the data timeout; any readable result resets the count.
                            delay_count = 0;

                            // A new 32784-byte buffer for each read.
                            byte[] inbuffer = new byte[32784];
                            int readed = server.Receive(inbuffer);

                            // Zero bytes from a readable socket means the peer closed. The socket
                            // is dropped, with a retry after 5 seconds if Reconnect is true, else
                            // the loop ends.
                            if (readed > 0)
                            {
                                // The sender address is the TCP peer.
                                AddDataToStore(inbuffer, readed, ((IPEndPoint)server.RemoteEndPoint).Address);
                            }
                            else if (readed == 0)
                            {
                                Trace.WriteLine(string.Format("0 bytes read - disconnected", readed));
                                DisconnectFromServer();
                                restart_needed = !Reconnect;
                                cantry = GPSTime.UtcNow.AddSeconds(5);
                            }
                        }
                        else
                        {
                            delay_count++;
                            // The counter restarts after each timeout, so with DisconnectOnNoData
                            // false the only effect is a trace line every 15000 empty polls.
                            if (delay_count >= (MAX_TIME * 1000))  // Data timeout
                            {
                                delay_count = 0;
                                Trace.WriteLine("Data timeout", thread_name);
                                if (disconnectWhenNoData)
                                {
                                    // With Reconnect false the socket is left open here and
                                    // restart_needed ends the loop, which closes it on exit.
                                    if (Reconnect)
                                    {
                                        DisconnectFromServer();
                                        Trace.WriteLine("Data timeout - disconnected", thread_name);
                                    }
                                    restart_needed = !reconnect;
                                    cantry = GPSTime.UtcNow.AddMilliseconds(500);
                                }
                            }
                        }
                    }
                    else if (server.Available > 0) // Udp
                    {
                        // UDP reads only when bytes are waiting, into an 8196-byte buffer;
                        // datagrams from sources the address filter rejects are read and
                        // discarded.
                        byte[] inbuffer = new byte[8196];
                        EndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                        int readed = server.ReceiveFrom(inbuffer, ref remote);
                        if (readed > 0)
                        {
                            IPEndPoint recIep = (IPEndPoint)remote;
                            if (ipFilter.AcceptSource(recIep.Address))
                            {
                                AddDataToStore(inbuffer, readed, recIep.Address);
                            }
                        }
                    }
                    else
                    {
                        Thread.Sleep(100);
                    }
                }
                catch (Exception e)
                {
                    // Any exception, socket-related or not, closes the socket. With Reconnect the
                    // next connect waits 5 seconds; otherwise the thread ends.
                    if (e is SocketException)
                    {
                        Trace.WriteLine("Socket exception: " + e.Message, thread_name);
                    }
                    else
                    {
                        Trace.WriteLine("Exception: " + e.Message, thread_name);
                    }
                    DisconnectFromServer();
                    if (Reconnect)
                    {
                        cantry = GPSTime.UtcNow.AddSeconds(5);
                    }
                    else
                    {
                        restart_needed = true;
                    }
                }
                // The stop flag is checked after every pass, so an idle thread notices it within
                // about 1 ms polling TCP, 100 ms sleeping on UDP or 10 ms waiting to retry.
                if (exit)
                {
                    Trace.WriteLine("Stop request detected", thread_name);
                    restart_needed = true;
                }
            }
            // The socket is closed on every way out of the loop.
            Trace.WriteLine("Exited from thread", thread_name);
            DisconnectFromServer();
            Trace.WriteLine("Disconnect called", thread_name);
        }
        #endregion

        public bool ExtendedData
        {
            get { return extended; }
        }

        /// <summary>
        /// StatusChanged fires only on a real change, so assigning the same value again is silent.
        /// </summary>
        public DataClientStatus Status
        {
            get { return status; }
            set
            {
                if (status != value)
                {
                    status = value;
                    RaiseStatusChanged(this, EventArgs.Empty);
                }
            }
        }

        protected Socket Socket
        {
            get
            {
                return server;
            }
        }

        #region Data

        private DataClientStatus status = DataClientStatus.None;
        /// <summary>
        /// Defaults to true, so a new client keeps retrying failed connections until Disconnect is
        /// called.
        /// </summary>
        private bool reconnect = true;
        private bool extended;
        private bool disconnectWhenNoData = false;

        private IpAddressFilter ipFilter;
        private NmeaFilter filter;
        private NmeaBufferScanner scanner;
        #endregion

        #region Additional properties

        public bool Reconnect
        {
            get { return reconnect; }
            set
            {
                reconnect = value;
            }
        }

        /// <summary>
        /// Reset to MinValue by DataReadingThread at its start and after each connect attempt.
        /// </summary>
        DateTime last_zda = DateTime.MinValue;

        public bool NonconformingSentencesAllowed
        {
            get
            {
                return scanner.NonconformingSentencesAllowed;
            }
            set
            {
                scanner.NonconformingSentencesAllowed = value;
            }
        }

        #endregion


        #region IDisposable Members

        /// <summary>
        /// Same as Dispose.
        /// </summary>
        public void Close()
        {
            Dispose();
        }

        // Implement IDisposable.
        // Do not make this method virtual.
        // A derived class should not be able to override this method.

        public void Dispose()
        {
            Dispose(true);
            // This object will be cleaned up by the Dispose method. 
            // Therefore, you should call GC.SupressFinalize to 
            // take this object off the finalization queue 
            // and prevent finalization code for this object 
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        // Dispose(bool disposing) executes in two distinct scenarios. 
        // If disposing equals true, the method has been called directly 
        // or indirectly by a user's code. Managed and unmanaged resources
        // can be disposed. 
        // If disposing equals false, the method has been called by the 
        // runtime from inside the finalizer and you should not reference 
        // other objects. Only unmanaged resources can be disposed. 
        protected virtual void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called. 
            if (!disposed)
            {
                // If disposing equals true, dispose all managed 
                // and unmanaged resources. 
                if (disposing)
                {
                    // Dispose managed resources.
                    Disconnect();
                }
            }
            // Set whether or not disposing is true, so a second Dispose skips Disconnect. The
            // finalizer path never calls Disconnect, and DisconnectFromServer returns at once from
            // now on.
            disposed = true;
        }

        #endregion

        #region Debug
        /// <summary>
        /// Keeps the value given to Connect, except that a UDP connect with an empty host or
        /// localhost rewrites it to 0.0.0.0.
        /// </summary>
        public string Host
        {
            get
            {
                return host;
            }
        }

        public int Port
        {
            get
            {
                return port;
            }
        }

        #endregion
    }
}
