/*
 * Presents a native RS232 port through the ISerialPort members of the framework SerialPort.
 * Settings pass through switch tables that turn framework values into native enums and back, and
 * they live in the native port's Cnfg, so they can be set before Open. Chunks from the native
 * DataReceived callback are appended under syncLock to a receive array capped at MaxBuffer, and
 * then DataReceived is raised. Read, ReadByte, ReadChar and ReadLine take bytes from the front of
 * that array under the same lock and never wait for data. Writes go straight to the native Send,
 * and an optional Session object counts opens, closes and bytes written.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using RS232.Native;

namespace System.IO.Ports
{
    public class SerialPortNative: ISerialPort, IDisposable, ISerialStatistics
    {
        private RS232.Native.WithEvents _ev;
        private RS232.Native.SerialPort _port;
        /// <summary>
        /// Received bytes not yet read, oldest first. It starts empty, grows at the end in
        /// MoveMemory and shrinks from the front in the read methods, and each method that changes
        /// it holds syncLock while doing so.
        /// </summary>
        private byte[] _buffer;
        /// <summary>
        /// Both stay null until a caller assigns them; Session counters change only while Session
        /// is set, and this class never reads or changes Total.
        /// </summary>
        private SerialStatistics _statSession = null;
        private SerialStatistics _statTotal = null;

        /// <summary>
        /// The shorter constructors fill in, one step at a time, COM1, 9600 baud, no parity, 8 data
        /// bits and one stop bit.
        /// </summary>
        public SerialPortNative()
            : this("COM1")
        { }
        public SerialPortNative(string portName)
            : this(portName, 9600)
        { }
        public SerialPortNative(string portName, int baudRate)
            : this(portName, baudRate, Parity.None)
        { }
        public SerialPortNative(string portName, int baudRate, System.IO.Ports.Parity parity)
            : this(portName, baudRate, parity, 8)
        { }
        public SerialPortNative(string portName, int baudRate, System.IO.Ports.Parity parity, int dataBits)
            : this(portName, baudRate, parity, dataBits, StopBits.One)
        { }

        #region Constructor
        /// <summary>
        /// Copied into the native port only inside Open, so a change takes effect at the next Open.
        /// </summary>
        bool _overlapped = true;
        int _readBufferSize = 4096;
        /// <summary>
        /// Turns strings into bytes in Write and bytes into text in ReadLine; ReadChar and
        /// Read(char[]) do not use it.
        /// </summary>
        System.Text.Encoding _enc = Encoding.ASCII;
        /// <summary>
        /// Only WriteLine appends this value; ReadLine ends lines at a carriage return whatever
        /// this holds.
        /// </summary>
        string _newLine = "\r\n";
        /// <summary>
        /// 10240 bytes, the length up to which MoveMemory lets the receive array grow.
        /// </summary>
        int _maxBuffer = 1024 * 10;
        /// <summary>
        /// The native receive handler is attached before any setting is written. Each setting goes
        /// through its property setter, so values the tables don't list are replaced by their
        /// defaults here too.
        /// </summary>
        public SerialPortNative(string portName, int baudRate, System.IO.Ports.Parity parity, int dataBits, StopBits stopBits)
        {
            _ev = new RS232.Native.WithEvents();
            _port = new RS232.Native.SerialPort(_ev);
            _port.DataReceived += new Action<byte[]>(port_DataReceived);
            _buffer = new byte[] { };
            PortName = portName;
            BaudRate = baudRate;
            Parity = parity;
            DataBits = dataBits;
            StopBits = stopBits;
        }
        #endregion

        #region To/From
        /// <summary>
        /// Rates without a case become 9600 with no error: for example, 250000 is stored as
        /// Baud_9600, and BaudRate then reads back 9600.
        /// </summary>
        private LineSpeed FromNetBaudRate(int baudRate)
        {
            switch (baudRate)
            {
                case 110: return LineSpeed.Baud_110;
                case 300: return LineSpeed.Baud_300;
                case 600: return LineSpeed.Baud_600;
                case 1200: return LineSpeed.Baud_1200;
                case 2400: return LineSpeed.Baud_2400;
                case 4800: return LineSpeed.Baud_4800;
                case 9600: return LineSpeed.Baud_9600;
                case 14400: return LineSpeed.Baud_14400;
                case 19200: return LineSpeed.Baud_19200;
                case 38400: return LineSpeed.Baud_38400;
                case 56000: return LineSpeed.Baud_56000;
                case 57600: return LineSpeed.Baud_57600;
                case 115200: return LineSpeed.Baud_115200;
                case 128000: return LineSpeed.Baud_128000;
                case 256000: return LineSpeed.Baud_256000;
                default: return LineSpeed.Baud_9600;
            }
        }
        private RS232.Native.Parity FromNetParity(System.IO.Ports.Parity parity)
        {
            switch(parity)
            {
                case System.IO.Ports.Parity.None: return RS232.Native.Parity.None;
                case System.IO.Ports.Parity.Even: return RS232.Native.Parity.Even;
                case System.IO.Ports.Parity.Mark: return RS232.Native.Parity.Mark;
                case System.IO.Ports.Parity.Odd: return RS232.Native.Parity.Odd;
                case System.IO.Ports.Parity.Space: return RS232.Native.Parity.Space;
                default: return RS232.Native.Parity.None;
            }
        }
        /// <summary>
        /// Values outside 5 to 8 become Eight, so setting DataBits to 9 reads back 8.
        /// </summary>
        private ByteSize FromNetDataBits(int databits)
        {
            switch (databits)
            {
                case 5: return ByteSize.Five;
                case 6: return ByteSize.Six;
                case 7: return ByteSize.Seven;
                case 8: return ByteSize.Eight;
                default: return ByteSize.Eight;
            }
        }
        /// <summary>
        /// Any other value, such as StopBits.None, becomes One.
        /// </summary>
        private RS232.Native.StopBits FromNetStopBits(System.IO.Ports.StopBits stopBits)
        {
            switch (stopBits)
            {
                case System.IO.Ports.StopBits.One: return RS232.Native.StopBits.One;
                case System.IO.Ports.StopBits.OnePointFive: return RS232.Native.StopBits.OneFive;
                case System.IO.Ports.StopBits.Two: return RS232.Native.StopBits.Two;
                default: return RS232.Native.StopBits.One;
            }
        }
        private RS232.Native.Handshake FromNetHandShake(System.IO.Ports.Handshake handShake)
        {
            switch (handShake)
            {
                case System.IO.Ports.Handshake.None: return RS232.Native.Handshake.None;
                case System.IO.Ports.Handshake.RequestToSend: return RS232.Native.Handshake.CtsRts;
                case System.IO.Ports.Handshake.RequestToSendXOnXOff: return RS232.Native.Handshake.DsrDtr;
                case System.IO.Ports.Handshake.XOnXOff: return RS232.Native.Handshake.XonXoff;
                default: return RS232.Native.Handshake.None;
            }
        }
        /// <summary>
        /// Inverse of FromNetBaudRate, so each of the 15 listed rates survives a round trip
        /// unchanged.
        /// </summary>
        private int ToNetBaudRate(RS232.Native.LineSpeed baud)
        {
            switch(baud)
            {
                case RS232.Native.LineSpeed.Baud_110: return 110;
                case RS232.Native.LineSpeed.Baud_300: return 300;
                case RS232.Native.LineSpeed.Baud_600: return 600;
                case RS232.Native.LineSpeed.Baud_1200: return 1200;
                case RS232.Native.LineSpeed.Baud_2400: return 2400;
                case RS232.Native.LineSpeed.Baud_4800: return 4800;
                case RS232.Native.LineSpeed.Baud_9600: return 9600;
                case RS232.Native.LineSpeed.Baud_14400: return 14400;
                case RS232.Native.LineSpeed.Baud_19200: return 19200;
                case RS232.Native.LineSpeed.Baud_38400: return 38400;
                case RS232.Native.LineSpeed.Baud_56000: return 56000;
                case RS232.Native.LineSpeed.Baud_57600: return 57600;
                case RS232.Native.LineSpeed.Baud_115200: return 115200;
                case RS232.Native.LineSpeed.Baud_128000: return 128000;
                case RS232.Native.LineSpeed.Baud_256000: return 256000;
                default: return 9600;
            }
        }
        private System.IO.Ports.Parity ToNetParity(RS232.Native.Parity parity)
        {
            switch (parity)
            {
                case RS232.Native.Parity.None: return System.IO.Ports.Parity.None;
                case RS232.Native.Parity.Even: return System.IO.Ports.Parity.Even;
                case RS232.Native.Parity.Mark: return System.IO.Ports.Parity.Mark;
                case RS232.Native.Parity.Odd: return System.IO.Ports.Parity.Odd;
                case RS232.Native.Parity.Space: return System.IO.Ports.Parity.Space;
                default: return System.IO.Ports.Parity.None;
            }
        }
        private int ToNetDatabits(RS232.Native.ByteSize databit)
        {
            switch (databit)
            {
                case RS232.Native.ByteSize.Five: return 5;
                case RS232.Native.ByteSize.Six: return 6;
                case RS232.Native.ByteSize.Seven: return 7;
                case RS232.Native.ByteSize.Eight: return 8;
                default: return 8;
            }
        }
        private System.IO.Ports.StopBits ToNetStopBits(RS232.Native.StopBits stopBits)
        {
            switch (stopBits)
            {
                case RS232.Native.StopBits.One: return System.IO.Ports.StopBits.One;
                case RS232.Native.StopBits.OneFive: return System.IO.Ports.StopBits.OnePointFive;
                case RS232.Native.StopBits.Two: return System.IO.Ports.StopBits.Two;
                default: return System.IO.Ports.StopBits.One;
            }
        }
        private System.IO.Ports.Handshake ToNetHandshake(RS232.Native.Handshake handShake)
        {
            switch (handShake)
            {
                case RS232.Native.Handshake.None: return System.IO.Ports.Handshake.None;
                default: return System.IO.Ports.Handshake.None;
            }
        }
        #endregion /To/From

        /// <summary>
        /// Guards _buffer between the native receive callback and the read, discard and write
        /// methods.
        /// </summary>
        private readonly object syncLock = new object();
        /// <summary>
        /// Appends the chunk, then raises DataReceived after the lock is released. Any exception
        /// from either step, including a null chunk failing on data.Length, is caught here and goes
        /// no further.
        /// </summary>
        private void port_DataReceived(byte[] data)
        {
            try
            {
                MoveMemory(data, data.Length);
                InvokeDataReceived();
            }
            catch { }
        }
        /// <summary>
        /// When the total fits within MaxBuffer, the array is grown and the chunk is appended.
        /// Otherwise the array keeps its current length: the oldest length bytes are shifted out
        /// and the chunk fills the tail. Example with MaxBuffer 10240: 10200 buffered plus 100
        /// arriving gives 10300, so bytes 100 to 10199 move to 0 to 10099 and the new bytes fill
        /// 10100 to 10199. A chunk longer than the buffered data gives a negative count, Array.Copy
        /// throws before copying, and the catch drops the chunk.
        /// </summary>
        private void MoveMemory(byte[] data, int length)
        {
            try
            {
                int totlength;

                lock (syncLock)
                {
                    totlength = _buffer.Length + length;
                    if (totlength <= MaxBuffer)
                    {
                        int curlen = _buffer.Length;
                        Array.Resize<byte>(ref _buffer, totlength);
                        Array.Copy(data, 0, _buffer, curlen, length);
                    }
                    else
                    {
                        Array.Copy(_buffer, length, _buffer, 0, _buffer.Length - length);
                        Array.Copy(data, 0, _buffer, _buffer.Length - length, length);
                    }
                }
            }
            catch { }
        }


        // Raise the DataReceived event.
        protected void InvokeDataReceived()
        {
            // Handlers get null event args, one call per chunk, including a chunk MoveMemory
            // dropped. The lock is already released, so a handler may call the read methods.
            if (DataReceived != null)
            {
                DataReceived(this, null);
            }
        }



        #region Methods
        public void Dispose()
        {
            Close();
        }
        /// <summary>
        /// Does nothing when the port is not open, so repeated Close or Dispose calls have no
        /// effect. Cancel is set and Join(50) is called before the native Close. If any of these
        /// throws, the exception is swallowed and Session.Closed is not counted. The receive array
        /// is not cleared, so bytes received before Close can still be read afterwards.
        /// </summary>
        public void Close()
        {
            if (IsOpen)
            {
                try
                {
                    _port.Cancel = true;
                    _port.Join(50);
                    _port.Close();
                    if (HasStatSession)
                        Session.Closed++;
                }
                catch { }
            }
        }
        /// <summary>
        /// Swaps in a new empty array under the lock, so a chunk arriving at the same moment lands
        /// either before the swap and is discarded, or after it and is kept.
        /// </summary>
        public void DiscardInBuffer()
        {
            if (_buffer != null)
            {
                lock (syncLock)
                {
                    _buffer = new byte[] { };
                }
            }
        }
        /// <summary>
        /// Writes go straight to Send and no outgoing bytes are kept here, so there is nothing to
        /// clear.
        /// </summary>
        public void DiscardOutBuffer()
        {
        }
        public void Open()
        {
            _port.Overlapped = Overlapped;
            // A failed native open (port missing, busy or already open) throws, as the framework
            // port does; the session open counter increases only when the native open succeeds.
            bool opened = _port.Open(0);
            if (!opened)
                throw new IOException("The port " + PortName + " could not be opened.");
            if (opened && HasStatSession)
                Session.Opened++;
        }
        /// <summary>
        /// Copies the smaller of count and the buffered length to buffer at offset, then shifts the
        /// rest to the front and shrinks the array. For example, with 10 bytes buffered and count 4
        /// it returns 4 and leaves 6. It returns 0 at once when nothing is buffered or count is not
        /// positive. It also returns 0 when the destination is too small, because Array.Copy then
        /// throws before the receive array is touched and the catch swallows the exception.
        /// </summary>
        public int Read(byte[] buffer, int offset, int count)
        {
            try
            {
                lock (syncLock)
                {
                    if (count > 0)
                    {
                        int length = _buffer.Length < count ? _buffer.Length : count;
                        Array.Copy(_buffer, 0, buffer, offset, length);
                        Array.Copy(_buffer, length, _buffer, 0, _buffer.Length - length);
                        Array.Resize<byte>(ref _buffer, _buffer.Length - length);
                        return length;
                    }
                }
            }
            catch
            {

            }
            return 0;
        }
        /// <summary>
        /// Unlike the byte overload, there is no try/catch and no check on count, so arguments that
        /// Array.Copy rejects reach the caller as exceptions.
        /// </summary>
        public int Read(char[] buffer, int offset, int count)
        {
            lock (syncLock)
            {
                // Copies at most count bytes, each as a raw byte value, then shifts the rest to the
                // front and shrinks the buffer, as the byte overload does.
                int length = _buffer.Length < count ? _buffer.Length : count;
                Array.Copy(_buffer, 0, buffer, offset, length);
                Array.Copy(_buffer, length, _buffer, 0, _buffer.Length - length);
                Array.Resize<byte>(ref _buffer, _buffer.Length - length);
                return length;
            }
        }
        /// <summary>
        /// Returns the oldest byte as 0 to 255, or -1 when nothing is buffered; each call shifts
        /// the whole remaining array down by one.
        /// </summary>
        public int ReadByte()
        {
            lock (syncLock)
            {
                if (_buffer.Length > 0)
                {
                    int data = _buffer[0];
                    Array.Copy(_buffer, 1, _buffer, 0, _buffer.Length - 1);
                    Array.Resize<byte>(ref _buffer, _buffer.Length - 1);
                    return data;
                }
            }
            return -1;
        }
        /// <summary>
        /// Same steps as ReadByte: the raw byte is returned without going through Encoding, so a
        /// character encoded in several bytes takes several calls.
        /// </summary>
        public int ReadChar()
        {
            lock (syncLock)
            {
                if (_buffer.Length > 0)
                {
                    int data = _buffer[0];
                    Array.Copy(_buffer, 1, _buffer, 0, _buffer.Length - 1);
                    Array.Resize<byte>(ref _buffer, _buffer.Length - 1);
                    return data;
                }
            }
            return -1;
        }
        public string ReadExisting()
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Returns null and leaves the array untouched until a carriage return that passes the skip
        /// rule below is buffered, so callers poll again after more data arrives. A found line is
        /// consumed through its CR, trailing CR and LF are trimmed, and any CR or LF still inside
        /// is removed. Example: bytes LF,'O','K',CR,LF,'X' find the CR at 3, consume four bytes,
        /// trim to LF,'O','K', return "OK" and leave LF,'X'. A line ended only by LF waits for a
        /// later CR.
        /// </summary>
        public string ReadLine()
        {
            try
            {
                lock (syncLock)
                {
                    if (_buffer.Length > 0)
                    {
                        byte carriageReturn = 0x0d;
                        int pos = 0;
                        int index = 0;
                        // Scans for carriage return (0x0d). A CR at index 0, or at index 1 after a
                        // leading CR or LF, is skipped by starting the next search one byte further
                        // on, so a line end left over from the previous line does not end a new line
                        // empty, while a one-character line still ends at its CR.
                        while ((index = Array.IndexOf(_buffer, carriageReturn, pos)) >= 0)
                        {
                            if (index == 0 || (index == 1 && (_buffer[0] == 0x0a || _buffer[0] == carriageReturn)))
                            {
                                pos++;
                                continue;
                            }
                            int length = index + 1;
                            byte[] buffer = new byte[length];
                            // Read takes syncLock again on the same thread, which Monitor allows,
                            // and removes the line with its CR from the front.
                            this.Read(buffer, 0, length);
                            while (length > 0 && (buffer[length - 1] == 0x0a ||
                                buffer[length - 1] == 0x0d)) length--;
                            // Decoded with the Encoding property, which is ASCII unless changed.
                            string s = Encoding.GetString(buffer, 0, length);
                            if (!string.IsNullOrEmpty(s))
                            {
                                if (s.Contains("\n") || s.Contains("\r"))
                                {
                                    s = s.Replace("\n", "").Replace("\r", "");
                                }
                            }
                            return s;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are printed to the console and the method falls through to return null,
                // the same result as having no complete line.
                Console.WriteLine("RS232 Error:");
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
            }
            return null;
        }
        public string ReadTo(string value)
        {
            throw new NotImplementedException();
        }
        public void Write(string text)
        {
            // A null text makes GetBytes throw ArgumentNullException to the caller.
            byte[] buffer = Encoding.GetBytes(text);
            Write(buffer, 0, buffer.Length);
        }
        public void Write(string format, params object[] arguments)
        {
            Write(string.Format(format, arguments));
        }
        public void Write(byte[] buffer, int offset, int count)
        {
            // Send runs under syncLock, so a write never overlaps the read methods or the
            // appending of received chunks, and a slow Send also holds back MoveMemory.
            lock (syncLock)
            {
                // Example: a 10-byte array with offset 2 and count 5 gives a copy whose bytes 2 to
                // 6 move to 0 to 4, and the copy is cut to 5 bytes. With offset 0 and count equal
                // to the length, the caller's array is sent as is.
                if (offset != 0 || count != buffer.Length)
                {
                    // A sub-range is moved to the start of a copy, so the caller's array is left
                    // as it was, and the copy is cut to count bytes.
                    buffer = (byte[])buffer.Clone();
                    Array.Copy(buffer, offset, buffer, 0, count);
                    Array.Resize<byte>(ref buffer, count);
                }
                _port.Send(buffer);
                // The byte counter is updated only when Send returns without throwing; a failed
                // send (port not open, device error) throws to the caller, as the framework port does.
                if (HasStatSession)
                    Session.BytesWrite += count;
            }
        }
        public void Write(char[] buffer, int offset, int count)
        {
            throw new NotImplementedException();
        }
        public void WriteLine(string text)
        {
            // NewLine, CR LF by default, is appended before encoding, so it goes out in the same
            // Send call as the text.
            Write(text + NewLine);
        }
        public void WriteLine(string format, params object[] arguments)
        {
            WriteLine(string.Format(format, arguments));
        }
        #endregion /Methods

        #region Properties
        /// <summary>
        /// Assign a SerialStatistics object to Session to turn on counting; while it is null, every
        /// counter update is skipped.
        /// </summary>
        public SerialStatistics Session { get { return _statSession; } set { _statSession = value; } }
        public SerialStatistics Total { get { return _statTotal; } set { _statTotal = value; } }
        public bool HasStatSession { get { return Session != null; } }
        public bool HasStatTotal { get { return Total != null; } }
        /// <summary>
        /// Read only by Open, so set it before opening.
        /// </summary>
        public bool Overlapped
        {
            get { return _overlapped; }
            set { _overlapped = value; }
        }
        /// <summary>
        /// Returns Stream.Null, so no port data passes through it; use the Read and Write methods
        /// instead.
        /// </summary>
        public Stream BaseStream { get { return Stream.Null; } }
        /// <summary>
        /// Goes through the conversion tables in both directions, so the value read back is the
        /// rate actually stored in Cnfg.
        /// </summary>
        public int BaudRate
        {
            get { return ToNetBaudRate(_port.Cnfg.BaudRate); }
            set { _port.Cnfg.BaudRate = FromNetBaudRate(value); }
        }
        /// <summary>
        /// Counts buffered bytes without taking syncLock, so the number may change before the next
        /// Read.
        /// </summary>
        public int BytesToRead { get { return (_buffer != null && _buffer.Length > 0 ? _buffer.Length : 0); } }
        public int BytesToWrite { get { throw new NotImplementedException(); } }
        public bool BreakState { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public bool CDHolding { get { throw new NotImplementedException(); } }
        public bool CtsHolding { get { throw new NotImplementedException(); } }
        public int DataBits
        {
            get { return ToNetDatabits(_port.Cnfg.DataBits); }
            set { _port.Cnfg.DataBits = FromNetDataBits(value); }
        }
        public bool DiscardNull { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public bool DsrHolding { get { throw new NotImplementedException(); } }
        /// <summary>
        /// Reads true only for the Enable state, so a Handshake or Toggle state set directly in
        /// Cnfg reads as false. The setter writes only Enable or Disable.
        /// </summary>
        public bool DtrEnable
        {
            get { return _port.Cnfg.DtrControl == PinState.Enable; }
            set
            {
                if (value)
                    _port.Cnfg.DtrControl = PinState.Enable;
                else
                    _port.Cnfg.DtrControl = PinState.Disable;
            }
        }
        public Encoding Encoding { get { return _enc; } set { _enc = value; } }
        public Handshake Handshake
        {
            get { return ToNetHandshake(_port.Cnfg.FlowCtrl); }
            set { _port.Cnfg.FlowCtrl = FromNetHandShake(value); }
        }
        public bool IsOpen { get { return _port.IsOpen; } }
        public string NewLine { get { return _newLine; } set { _newLine = value; } }
        public Parity Parity
        {
            get { return ToNetParity(_port.Cnfg.Parity); }
            set { _port.Cnfg.Parity = FromNetParity(value); }
        }
        public byte ParityReplace { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public string PortName { get { return _port.Cnfg.PortName; } set { _port.Cnfg.PortName = value; } }
        public int ReadBufferSize { get { return _readBufferSize; } set { _readBufferSize = value; } }
        public int ReadTimeout { get { return 0; } set { } }
        public int ReceivedBytesThreshold { get { return 0; } set { } }
        /// <summary>
        /// Same Enable/Disable rule as DtrEnable, applied to the RTS line setting.
        /// </summary>
        public bool RtsEnable
        {
            get { return _port.Cnfg.RtsControl == PinState.Enable; }
            set
            {
                if (value)
                    _port.Cnfg.RtsControl = PinState.Enable;
                else
                    _port.Cnfg.RtsControl = PinState.Disable;
            }
        }
        public StopBits StopBits
        {
            get { return ToNetStopBits(_port.Cnfg.StopBits); }
            set { _port.Cnfg.StopBits = FromNetStopBits(value); }
        }
        public int WriteBufferSize { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public int WriteTimeout { get { return 0; } set { } }
        /// <summary>
        /// MoveMemory checks this on each chunk. Lowering it does not shrink the buffered data:
        /// with 8000 bytes buffered and MaxBuffer set to 4096, the next 100-byte chunk takes the
        /// overflow branch and the array stays 8000 bytes long.
        /// </summary>
        public int MaxBuffer { get { return _maxBuffer; } set { _maxBuffer = value; } }
        #endregion /Properties

        #region Events
        /// <summary>
        /// Raised after each received chunk with null event args, so handlers check BytesToRead or
        /// call a read method rather than use the args.
        /// </summary>
        public event SerialDataReceivedEventHandler DataReceived;
        public event SerialErrorReceivedEventHandler ErrorReceived;
        public event SerialPinChangedEventHandler PinChanged;
        #endregion /Events
    }

    /// <summary>
    /// Lets a caller attach counters to a port; SerialPortNative updates only Session.
    /// </summary>
    public interface ISerialStatistics
    {
        SerialStatistics Session { get; set; }
        SerialStatistics Total { get;set; }
    }
}
