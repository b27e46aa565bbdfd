using System;
using System.Diagnostics;
using System.Threading;
using Taltezo.Services.Conversion;
using Taltezo.Services.GenericIO;
using Taltezo.Services.Nmea;
using static Taltezo.HmiLib.Network.SerialPortSetup;

namespace Taltezo.HmiLib.Utils
{
	/// <summary>
	/// Serial data communication client
	/// </summary>
	public class NmeaSerialDataClient
    {
        #region Constants

        /// <summary>
        /// Seconds before a data timeout is declared; the read loop compares its counter of empty
        /// 100 ms reads against MAX_TIME*10 = 150.
        /// </summary>
        private const int MAX_TIME = 15;

        #endregion
        #region Fields

        /// <summary>
        /// Set once by Dispose; after that DisconnectFromServer returns without touching the port.
        /// </summary>
        private bool disposed;
        // The server representation of this client
		private GenericIO server;

		/// <summary>
		/// Set by Connect and cleared by Disconnect after the thread has ended or been aborted.
		/// </summary>
		private Thread clientthread;
		private readonly string thread_name;
		/// <summary>
		/// Polled by the reading thread at the end of a loop pass; setting it ends the thread after
		/// the current pass.
		/// </summary>
		private bool exit;

		/// <summary>
		/// Port settings are stored by Connect and reused by ConnectToServer on every reconnect
		/// attempt.
		/// </summary>
		private string port;
		private EBaudRate baudRate;
		private EParity parity;
		private byte dataBits;
		private byte stopBits;
        private EElectricalInterface rsSetting;

        /// <summary>
        /// Mirrors the scanner's IsExtended flag as of the last accepted sentence; every change
        /// raises StatusChanged.
        /// </summary>
        private bool extended;
        /// <summary>
        /// When false, a data timeout is only traced and the port stays open.
        /// </summary>
        private bool disconnectWhenNoData;

        /// <summary>
        /// The current client status
        /// </summary>
        private DataClientStatus status = DataClientStatus.None;

        /// <summary>
        /// When false, the reading thread ends after the first failed connect, exception or data
        /// timeout disconnect.
        /// </summary>
        private bool reconnect = true;

        /// <summary>
        /// Only used from the reading thread, through AddDataToStore.
        /// </summary>
        private readonly NmeaBufferScanner scanner;

        /// <summary>
        /// Null means every valid sentence is passed on.
        /// </summary>
        private NmeaFilter filter;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the NmeaSerialDataClient class.
        /// </summary>
        public NmeaSerialDataClient() : this("NmeaSerialDataClient") { }

        /// <summary>
        /// Initializes a new instance of the NmeaSerialDataClient class.
        /// </summary>
        /// <param name="name">Name to be used</param>
        public NmeaSerialDataClient(string name) 
        {
            // The name is also the trace category and the prefix of the reading thread's name.
            this.thread_name = name;
            this.scanner = new NmeaBufferScanner();
        }

        /// <summary>
        /// Dispose(false) only marks the instance disposed; it does not stop the reading thread.
        /// </summary>
        ~NmeaSerialDataClient() 
        {
            this.Dispose(false);
        }

        #endregion
        #region Events


        /// <summary>
        /// Triggered when the status of the data client changes
        /// </summary>
        public event EventHandler StatusChanged;

        /// <summary>
        /// Triggered when a connection attempt is made
        /// </summary>
        public event EventHandler ConnectCalled;

        /// <summary>
        /// Triggered when the client is asked to disconnect
        /// </summary>
        public event EventHandler DisconnectCalled;

        /// <summary>
        /// Triggered when new data has arrived
        /// </summary>
        public event EventHandler<SerialDataArrivedEventArgs> DataArrived;

        /// <summary>
        /// Triggered when a complete Nmea sentence is received
        /// </summary>
        public event NmeaSentenceEventHandler NmeaSentenceArrived;

        #endregion

        #region Properties

        /// <summary>
        /// Get or set the status of the this client
        /// </summary>
        public DataClientStatus Status 
        {
            // Setting the current value again raises no event.
            set
            {
                if (this.status != value) 
                {
                    this.status = value;
                    this.RaiseStatusChanged(this, EventArgs.Empty);
                }
            }
            get 
            {
                return this.status;
            }
        }

        public bool ExtendedData
        {
            get { return this.extended; }
        }

        public bool Reconnect
        {
            get { return this.reconnect; }
            set { this.reconnect = value; }
        }

        public bool DisconnectOnNoData
        {
            set { this.disconnectWhenNoData = value; }
        }

        /// <summary>
        /// A null or empty value keeps the current filter, so this property cannot remove a filter
        /// once set.
        /// </summary>
        public string SetFilter
        {
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    this.filter = new NmeaFilter() {SetFilter = value};
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Defaults to 8 data bits, no parity, one stop bit and a fixed electrical interface.
        /// </summary>
        public bool Connect(string port, EBaudRate baudRate)
        {
            return Connect(port, baudRate, EParity.NONE, 8, 1, EElectricalInterface.Fixed);
        }

        /// <summary>
        /// Returns false only for an empty port or when starting the thread throws. The port is
        /// opened by the reading thread, so true does not mean connected; Status reports that.
        /// </summary>
        public bool Connect(string port, EBaudRate baudRate, EParity parity, byte dataBits, byte stopBits, EElectricalInterface rsSetting)
        {
            if (string.IsNullOrEmpty(port))
            {
                return false;
            }

            this.port = port;
            this.baudRate = baudRate;
            this.parity = parity;
            this.dataBits = dataBits;
            this.stopBits = stopBits;
            this.rsSetting = rsSetting;

            try
            {
                this.clientthread = new Thread(new ThreadStart(this.DataReadingThread));
                this.clientthread.Start();
                this.exit = false;
                this.RaiseConnectCalled(this, EventArgs.Empty);

                return true;
            }
            catch (Exception)
            {
                this.Status = DataClientStatus.ErrorConnecting;
                this.server = null;
                return false;
            }
        }

        /// <summary>
        /// Reading loop: opens the port when none is open, once retryTime has passed; otherwise
        /// reads up to 256 bytes, waiting up to 100 ms. Ends when exit is set, or on a failure
        /// while Reconnect is false.
        /// </summary>
        private void DataReadingThread()
        {
            if (string.IsNullOrEmpty(Thread.CurrentThread.Name))
            {
                Thread.CurrentThread.Name = this.thread_name + ".DataReadingThread";
            }

            int no_data_timeout = 0;

            bool deathflag = false;
            // MinValue lets the first connect attempt happen at once.
            DateTime retryTime = DateTime.MinValue;

            while (!deathflag)
            {
                try
                {
                    // Create the server representation of the data client if it exists not
                    if (this.server == null)
                    {
                        // Wait in 10 ms steps until the retry time set after the last failure.
                        if (GPSTime.UtcNow < retryTime)
                        {
                            Thread.Sleep(10);
                            continue;
                        }

                        // Try to connect to the server
                        if (!this.ConnectToServer()) 
                        {
                            // Failed to connect
                            this.DisconnectFromServer();
                            // With Reconnect off the thread ends after this attempt; otherwise the
                            // next attempt is 5 seconds later.
                            deathflag = !this.Reconnect;
							retryTime = GPSTime.UtcNow.AddSeconds(5);
                            Trace.WriteLine("Failed to connect", this.thread_name);
                        }
                        else
                        {
                            Trace.WriteLine("Connected", this.thread_name);
                        }
                    }
                    else
                    {

                        // Get the next message from the server. Wait at most 100ms for data
                        var inbuffer = new byte[256];
                        var addr = new GenericIO.GioRemoteAddr();
                        // inlen goes in as the buffer capacity and comes back as the byte count;
                        // zero means the wait ran out with nothing received.
                        uint inlen = (uint)inbuffer.Length;

                        this.server.Read(inbuffer, ref inlen, addr, 100);

                        if (inlen > 0)
                        {
							// Only the first inlen bytes are valid; a new buffer is made for every
							// read.
							no_data_timeout = 0;
							this.AddDataToStore(inbuffer, Convert.ToInt32(inlen));
                        }
                        else
                        {
                            // No data received in the time expired. Time out
                            no_data_timeout += 1;

                            // Check if a time out has occured (not necessary an error)
                            if (no_data_timeout >= (MAX_TIME*10))
                            {
                                // The counter restarts here, when a timeout is declared, and when data arrives.
                                no_data_timeout = 0;
                                Trace.WriteLine("Data timeout", this.thread_name);
                                if (this.disconnectWhenNoData)
                                {
                                    // With Reconnect off the port is not closed here, but the loop
                                    // ends and the final DisconnectFromServer closes it.
                                    if (this.Reconnect)
                                    {
                                        this.DisconnectFromServer();
                                        Trace.WriteLine("Data timeout - disconnected", this.thread_name);
                                    }
                                    deathflag = !reconnect;
                                    // After a timeout the next connect attempt comes half a second
                                    // later, not 5 seconds.
                                    retryTime = GPSTime.UtcNow.AddMilliseconds(500);
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any exception closes the port; with Reconnect on, the next open is tried
                    // after 5 seconds.
                    Trace.WriteLine("Exception: " + e.Message, this.thread_name);
                    this.DisconnectFromServer();
                    if (this.Reconnect)
                    {
						retryTime = GPSTime.UtcNow.AddSeconds(5);
                    }
                    else
                    {
                        deathflag = true;
                    }
                }

                // Check if we should exit the thread
                if (this.exit)
                {
                    Trace.WriteLine("Stop request detected", this.thread_name);
                    deathflag = true;
                }
            }

            // Execution to here will happen when the thread is ready to be disconnected
            Trace.WriteLine("Exited from thread", this.thread_name);
            // The port is closed whenever the thread ends, whatever the reason.
            this.DisconnectFromServer();
            Trace.WriteLine("Disconnect called", this.thread_name);
        }

        /// <summary>
        /// Clears all DataArrived subscribers, so they must subscribe again after a new Connect.
        /// Stops the thread, closes the port and raises DisconnectCalled; without a thread only the
        /// event is raised.
        /// </summary>
        public void Disconnect()
        {
            // Prevent any additional adding of data to the store
            this.DataArrived = null;

            // Try to stop the thread. Wait for at most 5 seconds
            this.exit = true;
            if (this.clientthread != null)
            {
                // 50 waits of 100 ms give the 5 second limit.
                for (int i = 50; this.clientthread.IsAlive && i > 0; i--)
                {
                    Thread.Sleep(100);
                }

                if (this.clientthread.IsAlive)
                {
                    // Thread is still alive - need to kill it
                    Trace.WriteLine("Need to abort thread", this.thread_name);
                    this.clientthread.Abort();

                    // The port is closed from this thread too, in case the aborted thread left it
                    // open.
                    if (this.server != null)
                    {
                        this.DisconnectFromServer();	// kill the server
                    }
                }

                // Remove the reference to the now dead thread
                this.clientthread = null;
            }

            this.RaiseDisconnectCalled(this, EventArgs.Empty);
        }

        /// <summary>
        /// Status becomes Disconnected even when no port was open or Close throws; server is null
        /// afterwards either way.
        /// </summary>
        private void DisconnectFromServer()
        {
            if (this.disposed)
            {
                return;
            }

            try
            {
                // Kill the old server
                if (this.server != null)
                {
                    Trace.WriteLine("server.Close", thread_name);
                    this.server.Close();
                    this.server = null;
                }
                Trace.WriteLine("server.Status", thread_name);
                this.Status = DataClientStatus.Disconnected;
            }
            catch (Exception ex)
            {
                this.server = null;
                this.Status = DataClientStatus.Disconnected;
                Trace.WriteLine("Exception: " + ex.Message, this.thread_name);
            }
        }

        /// <summary>
        /// Opens the port under lock and returns true only when Open returns 0. On any failure
        /// server is null and Status is Error, so the reading loop tries again later.
        /// </summary>
        private bool ConnectToServer()
        {
            try
            {
                this.Status = DataClientStatus.Connecting;

                // Serial port on this machine

                lock (this)
                {
                    this.server = new GenericIO(); ;

                    var parameters = new GenericIO.GioPortSetup
                    {
                        type = GenericIO.GioPortType.PORTTYPE_ASYNC,
                        async = new GenericIO.GioPortSetupAsync
                        {
                            //FIX: Using a specific baud rate (like 115200) does not work as GIO does not set it properly
                            baud = ToGenericIoBaudRate(this.baudRate),
                            databits = ToGenericIoDataBits(this.dataBits),
                            parity = ToGenericIoParity(this.parity),
                            stopbits = ToGenericIoStopBits(this.stopBits),
                            type = ToGenericIoType(this.rsSetting),
                            port = ToGenericIoComPort(this.port)
                        }
                    };

                    // Connect to the port with the specified settings
                    if (this.server.Open(parameters) == 0)
                    {
                        this.Status = DataClientStatus.Connected;
                        return true;
                    }

                    this.Status = DataClientStatus.ErrorConnecting;
                    this.server = null;
                    return false;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message, "ConnectToServer");
                this.Status = DataClientStatus.ErrorConnecting;
                this.server = null;
                return false;
            }
        }

		/// <summary>
        /// The inbuffer shall be accessed from the data reading thread when using this method
        /// </summary>
        protected virtual void AddDataToStore(byte[] inbuffer, int len)
        {
            // Raw bytes are reported through DataArrived before any sentence built from them is
            // raised.
            this.scanner.AppendBuffer(inbuffer, len);

            // The event args copy the bytes, so handlers may keep the array.
            this.RaiseDataArrived(this, new SerialDataArrivedEventArgs(inbuffer, len));

            var sentence = this.scanner.GetNextSentence();
            while (sentence != null)
            {
                if (sentence.IsValid)
                {
                    // Filtered and invalid sentences are only traced, never raised.
                    if (this.filter != null && !this.filter.IsValid(sentence))
                    {
                        Trace.WriteLine("Filtered sentence: " + sentence);
                    }
                    else
                    {
                        // ExtendedData is updated before the sentence is raised, so StatusChanged
                        // handlers see the new value first.
                        if (this.scanner.IsExtended && !this.extended)
                        {
                            this.extended = true;
                            this.RaiseStatusChanged(this, EventArgs.Empty);
                        }
                        else if (!this.scanner.IsExtended && this.extended)
                        {
                            this.extended = false;
                            this.RaiseStatusChanged(this, EventArgs.Empty);
                        }

                        this.ProcessSentence(sentence);
                    }
                }
                else
                {
                    Trace.WriteLine("Invalid sentence: " + sentence);
                }

                sentence = this.scanner.GetNextSentence();
            }
            // Called once, after every complete sentence in this batch has been taken.
            this.scanner.Purge();
        }

        /// <summary>
        /// Data is a valid NmeaSentence and is ready for processing. This method
        /// will trigger an event to signal that a new sentence has arrived
        /// </summary>
        /// <param name="sentence">The nmea sentence</param>
        private void ProcessSentence(NmeaSentence sentence)
        {
            // Null and invalid sentences are dropped without an event.
            if (sentence == null)
            {
                return;
            }


            if (sentence.IsValid)
            {
                this.RaiseNmeaSentenceArrived(this, new NmeaSentenceEventArgs(sentence));
            }
        }

        /// <summary>
        /// Convert from a string to com port type (check invalid)
        /// </summary>
        /// <param name="port">The port name (e.g. COM1)</param>
        /// <returns>GenericIO com port type</returns>
        private static GenericIO.COMPORT ToGenericIoComPort(string port)
        {
            try
            {
                // Enum.Parse is case-sensitive here; a null, empty or unknown name gives
                // COMPORT_INVALID instead of throwing.
                return (GenericIO.COMPORT)Enum.Parse(typeof(GenericIO.COMPORT), port);
            } 
            catch 
            {
                return GenericIO.COMPORT.COMPORT_INVALID;
            }
        }

		private static GenericIO.COMBAUDRATE ToGenericIoBaudRate(EBaudRate baudRate)
		{
			switch (baudRate)
			{
				case EBaudRate.BAUD_300:
					return GenericIO.COMBAUDRATE.COMBAUDRATE_300;
				case EBaudRate.BAUD_600:
					return GenericIO.COMBAUDRATE.COMBAUDRATE_600;
				case EBaudRate.BAUD_1200:
					return GenericIO.COMBAUDRATE.COMBAUDRATE_1200;
				case EBaudRate.BAUD_2400:
					return GenericIO.COMBAUDRATE.COMBAUDRATE_2400;
				case EBaudRate.BAUD_4800:
					return GenericIO.COMBAUDRATE.COMBAUDRATE_4800;
				case EBaudRate.BAUD_9600:
					return GenericIO.COMBAUDRATE.COMBAUDRATE_9600;
				case EBaudRate.BAUD_19200:
					return GenericIO.COMBAUDRATE.COMBAUDRATE_19200;
				case EBaudRate.BAUD_38400:
					return GenericIO.COMBAUDRATE.COMBAUDRATE_38400;
				// Unlisted rates map to COMBAUDRATE_FIXED.
				default:
					return GenericIO.COMBAUDRATE.COMBAUDRATE_FIXED;
			}
		}

		private static GenericIO.COMPARITY ToGenericIoParity(EParity parity)
		{
			switch (parity)
			{
				case EParity.EVEN:
					return GenericIO.COMPARITY.COMPARITY_EVEN;
				case EParity.NONE:
					return GenericIO.COMPARITY.COMPARITY_NONE;
				case EParity.ODD:
					return GenericIO.COMPARITY.COMPARITY_ODD;
				default:
					return GenericIO.COMPARITY.COMPARITY_FIXED; // Should not happen
			}
		}

		private static GenericIO.COMWORDLENGTH ToGenericIoDataBits(byte dataBits)
		{
			switch (dataBits)
			{
				case 5:
					return GenericIO.COMWORDLENGTH.COMWORDLENGTH_5;
				case 6:
					return GenericIO.COMWORDLENGTH.COMWORDLENGTH_6;
				case 7:
					return GenericIO.COMWORDLENGTH.COMWORDLENGTH_7;
				case 8:
					return GenericIO.COMWORDLENGTH.COMWORDLENGTH_8;
				default:
					return GenericIO.COMWORDLENGTH.COMWORDLENGTH_FIXED; //should not happen
			}
		}

		private static GenericIO.COMSTOPBITS ToGenericIoStopBits(byte stopBits)
		{
			switch (stopBits)
			{
				case 1:
					return GenericIO.COMSTOPBITS.COMSTOPBITS_1;
				case 2:
					return GenericIO.COMSTOPBITS.COMSTOPBITS_2;
				// Any value other than 1 or 2 selects one and a half stop bits.
				default:
					return GenericIO.COMSTOPBITS.COMSTOPBITS_1_5;
			}
		}

        private static GenericIO.COMTYPE ToGenericIoType(EElectricalInterface electricInterface)
        {
            switch (electricInterface)
            {
                case EElectricalInterface.RS232:
                    return GenericIO.COMTYPE.COMTYPE_RS232;
                case EElectricalInterface.RS422:
                    return GenericIO.COMTYPE.COMTYPE_RS422;
                // Fixed and any other value map to COMTYPE_AUTO.
                default:
                    return GenericIO.COMTYPE.COMTYPE_AUTO;
                }
        }

        private void RaiseConnectCalled(object sender, EventArgs args)
        {
            if (this.ConnectCalled != null) 
            {
                this.ConnectCalled(sender, args);
            }
        }

        private void RaiseDisconnectCalled(object sender, EventArgs args)
        {
            if (this.DisconnectCalled != null) 
            {
                this.DisconnectCalled(sender, args);
            }
        }

        /// <summary>
        /// Raised from the reading thread and from callers of Connect or Disconnect; Windows Forms
        /// handlers must marshal to the UI thread.
        /// </summary>
        private void RaiseStatusChanged(object sender, EventArgs args)
        {
            // raise the event (only if it is non-null)
            if (this.StatusChanged != null) 
            {
                this.StatusChanged(sender, args);
            }
        }

        /// <summary>
        /// Raised on the reading thread, like NmeaSentenceArrived.
        /// </summary>
        private void RaiseDataArrived(object sender, SerialDataArrivedEventArgs args)
        {
            // raise the event (only if it is non-null)
            if (this.DataArrived != null) 
            {
                this.DataArrived(sender, args);
            }
        }

        private void RaiseNmeaSentenceArrived(object sender, NmeaSentenceEventArgs args)
        {
            // raise the event (only if it is non-null)
            if (this.NmeaSentenceArrived != null) 
            {
                this.NmeaSentenceArrived(sender, args);
            }
        }

        #endregion
        #region Dispose methods

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the first call disconnects; disposed is set on every call.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // Dispose managed code
                   this.Disconnect();
                }

                // Note: native resources are not allocated
            }

            this.disposed = true;
        }
        #endregion
    }

    //#####################################################################//

    /// <summary>
    /// EventArgs for the DataArrived event (fired by the NmeaSerialDataClient)
    /// </summary>
    public class SerialDataArrivedEventArgs : EventArgs
    {
        private byte[] bytes;

        /// <summary>
        /// Copies the first length bytes only; Array.Copy throws if length exceeds the buffer.
        /// </summary>
        public SerialDataArrivedEventArgs(byte[] buffer, int length)
        {
            this.bytes = new byte[length];
            Array.Copy(buffer, this.bytes, length);
        }

        /// <summary>
        /// Get the data array
        /// </summary>
        public byte[] Data
        {
            get { return this.bytes; }
        }
    }
}
