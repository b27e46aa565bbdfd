/*
 * Declares one serial port contract: line settings, pin states, buffer sizes, timeouts, three
 * events, and open, close, discard, read and write calls. Because it is declared inside
 * System.IO.Ports, Stream, Parity, StopBits, Handshake and the event handler types resolve from
 * the enclosing namespaces, so only Encoding needs a using directive.
 */
using System.Text;

namespace System.IO.Ports
{
    /// <summary>
    /// The serial port surface shared by SerialPortNet (the framework port) and SerialPortNative
    /// (the port over the operating system's comm calls), so a caller can take either.
    /// </summary>
    public interface ISerialPort
    {
        /// <summary>
        /// Member names and signatures match those of System.IO.Ports.SerialPort, so an
        /// implementation can forward each one directly to a framework port.
        /// </summary>
        Stream BaseStream { get; }
        int BaudRate { get; set; }
        int BytesToRead { get; }
        int BytesToWrite { get; }
        bool BreakState { get; set; }
        bool CDHolding { get; }
        bool CtsHolding { get; }
        int DataBits { get; set; }
        bool DiscardNull { get; set; }
        bool DsrHolding { get; }
        bool DtrEnable { get; set; }
        Encoding Encoding { get; set; }
        Handshake Handshake { get; set; }
        bool IsOpen { get; }
        string NewLine { get; set; }
        Parity Parity { get; set; }
        byte ParityReplace { get; set; }
        string PortName { get; set; }
        int ReadBufferSize { get; set; }
        int ReadTimeout { get; set; }
        int ReceivedBytesThreshold { get; set; }
        bool RtsEnable { get; set; }
        StopBits StopBits { get; set; }
        int WriteBufferSize { get; set; }
        int WriteTimeout { get; set; }

        /// <summary>
        /// These are the framework's handler delegate types, so handlers written for
        /// System.IO.Ports.SerialPort can be attached unchanged.
        /// </summary>
        event SerialDataReceivedEventHandler DataReceived;
        event SerialErrorReceivedEventHandler ErrorReceived;
        event SerialPinChangedEventHandler PinChanged;

        void Close();
        void DiscardInBuffer();
        void DiscardOutBuffer();
        void Open();
        int Read(byte[] buffer, int offset, int count);
        int Read(char[] buffer, int offset, int count);
        int ReadByte();
        int ReadChar();
        string ReadExisting();
        string ReadLine();
        string ReadTo(string value);
        void Write(string text);
        void Write(byte[] buffer, int offset, int count);
        void Write(char[] buffer, int offset, int count);
        void WriteLine(string text);
    }
}
