/*
 * Adapts the framework SerialPort to ISerialPort. Each explicit interface member below forwards to
 * the base member of the same name, so code holding an ISerialPort gets the framework's own
 * behavior, while ThreadPool and MaxBuffer return fixed values and ignore sets.
 */
using System.Text;
using System.Threading;
using RS232.Native;

namespace System.IO.Ports
{
    public class SerialPortNet: SerialPort, ISerialPort
    {
        public new bool ThreadPool { get { return false; } set { return; } }
        /// <summary>
        /// RxPriority and Overlapped are plain stored values that no code in this class reads.
        /// </summary>
        public ThreadPriority RxPriority { get; set; }
        /// <summary>
        /// 10240 matches SerialPortNative's default MaxBuffer; nothing in this class uses the
        /// value.
        /// </summary>
        public new int MaxBuffer { get { return 1024 * 10; } set { return; } }
        public bool Overlapped { get; set; }

        /// <summary>
        /// The base constructor applies the framework defaults: COM1, 9600 baud, no parity, 8 data
        /// bits and one stop bit.
        /// </summary>
        public SerialPortNet()
        {

        }

        #region Properties

        /// <summary>
        /// The framework throws InvalidOperationException here while the port is closed.
        /// </summary>
        System.IO.Stream ISerialPort.BaseStream
        { get { return base.BaseStream; } }

        int ISerialPort.BaudRate
        { get { return base.BaudRate; } set { base.BaudRate = value; } }

        int ISerialPort.BytesToRead
        { get { return base.BytesToRead; } }

        int ISerialPort.BytesToWrite
        { get { return base.BytesToWrite; } }

        bool ISerialPort.BreakState
        { get { return base.BreakState; } set { base.BreakState = value; } }

        bool ISerialPort.CDHolding
        { get { return base.CDHolding; } }

        bool ISerialPort.CtsHolding
        { get { return base.CtsHolding; } }

        int ISerialPort.DataBits
        { get { return base.DataBits; } set { base.DataBits = value; } }

        bool ISerialPort.DiscardNull
        { get { return base.DiscardNull; } set { base.DiscardNull = value; } }

        bool ISerialPort.DsrHolding
        { get { return base.DsrHolding; } }

        bool ISerialPort.DtrEnable
        { get { return base.DtrEnable; } set { base.DtrEnable = value; } }

        System.Text.Encoding ISerialPort.Encoding
        { get { return base.Encoding; } set { base.Encoding = value; } }

        Handshake ISerialPort.Handshake
        { get { return base.Handshake; } set { base.Handshake = value; } }

        bool ISerialPort.IsOpen { get { return base.IsOpen; } }

        string ISerialPort.NewLine { get { return base.NewLine; } set { base.NewLine = value; } }

        Parity ISerialPort.Parity { get { return base.Parity; } set { base.Parity = value; } }

        byte ISerialPort.ParityReplace { get { return base.ParityReplace; } set { base.ParityReplace = value; } }

        string ISerialPort.PortName { get { return base.PortName; } set { base.PortName = value; } }

        int ISerialPort.ReadBufferSize { get { return base.ReadBufferSize; } set { base.ReadBufferSize = value; } }

        int ISerialPort.ReadTimeout { get { return base.ReadTimeout; } set { base.ReadTimeout = value; } }

        int ISerialPort.ReceivedBytesThreshold { get { return base.ReceivedBytesThreshold; } set { base.ReceivedBytesThreshold = value; } }

        bool ISerialPort.RtsEnable { get { return base.RtsEnable; } set { base.RtsEnable = value; } }

        StopBits ISerialPort.StopBits { get { return base.StopBits; } set { base.StopBits = value; } }

        int ISerialPort.WriteBufferSize { get { return base.WriteBufferSize; } set { base.WriteBufferSize = value; } }

        int ISerialPort.WriteTimeout { get { return base.WriteTimeout; } set { base.WriteTimeout = value; } }

        #endregion

        #region Events

        /// <summary>
        /// Handlers added through the interface join the inherited framework event, which the
        /// framework raises on a secondary thread rather than the caller's.
        /// </summary>
        event SerialDataReceivedEventHandler ISerialPort.DataReceived
        {
            add { DataReceived += value; }
            remove { DataReceived -= value; }
        }

        event SerialErrorReceivedEventHandler ISerialPort.ErrorReceived
        {
            add { ErrorReceived += value; }
            remove { ErrorReceived -= value; }
        }

        event SerialPinChangedEventHandler ISerialPort.PinChanged
        {
            add { PinChanged += value; }
            remove { PinChanged -= value; }
        }

        #endregion

        #region Methods

        void ISerialPort.Close()
        { base.Close(); }

        void ISerialPort.DiscardInBuffer()
        { base.DiscardInBuffer(); }

        void ISerialPort.DiscardOutBuffer()
        { base.DiscardOutBuffer(); }

        void ISerialPort.Open()
        { base.Open(); }

        int ISerialPort.Read(byte[] buffer, int offset, int count)
        { return base.Read(buffer, offset, count); }

        /// <summary>
        /// The framework decodes characters through Encoding here, whereas SerialPortNative copies
        /// raw byte values.
        /// </summary>
        int ISerialPort.Read(char[] buffer, int offset, int count)
        { return base.Read(buffer, offset, count); }

        int ISerialPort.ReadByte()
        { return base.ReadByte(); }

        /// <summary>
        /// Decodes one character with Encoding, blocking until one arrives or ReadTimeout passes.
        /// </summary>
        int ISerialPort.ReadChar()
        { return base.ReadChar(); }

        /// <summary>
        /// Returns the text already buffered, decoded with Encoding, without waiting.
        /// </summary>
        string ISerialPort.ReadExisting()
        { return base.ReadExisting(); }

        /// <summary>
        /// The framework blocks until NewLine is received and throws TimeoutException once
        /// ReadTimeout passes. SerialPortNative instead returns null at once when no CR-ended line
        /// is buffered.
        /// </summary>
        string ISerialPort.ReadLine()
        { return base.ReadLine(); }

        /// <summary>
        /// Blocks until value is received, subject to ReadTimeout.
        /// </summary>
        string ISerialPort.ReadTo(string value)
        { return base.ReadTo(value); }

        void ISerialPort.Write(string text)
        { base.Write(text); }

        void ISerialPort.Write(byte[] buffer, int offset, int count)
        { base.Write(buffer, offset, count); }

        void ISerialPort.Write(char[] buffer, int offset, int count)
        { base.Write(buffer, offset, count); }

        /// <summary>
        /// The framework appends NewLine and encodes the result with Encoding.
        /// </summary>
        void ISerialPort.WriteLine(string text)
        { base.WriteLine(text); }

        #endregion
    }
}
