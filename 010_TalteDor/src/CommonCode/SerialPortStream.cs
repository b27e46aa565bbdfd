using System;
using System.IO.Ports;

namespace CommonCode
{
    /// <summary>
    /// The receiver on a serial port (the framework's SerialPort). Mode 0 searches at the chosen
    /// baud rate, mode 1 (auto-baud) tries the usual rates in turn, mode 2 (recovery) searches at
    /// the chosen rate after telling the receiver to stop all its messages.
    /// </summary>
    public class SerialPortStream : TextStream
    {
        private static readonly int[] AutoBaudRates = { 19200, 115200, 57600, 38400, 9600, 4800 };
        private readonly string portName;
        private readonly int baudRate;
        private readonly int mode;
        private SerialPort port;

        public SerialPortStream(string portName, int baudRate, int mode)
        {
            this.portName = portName;
            this.baudRate = baudRate;
            this.mode = mode;
        }

        private int Baud(int attempt) { return mode == 1 ? AutoBaudRates[attempt] : baudRate; }
        protected override int Attempts { get { return mode == 1 ? AutoBaudRates.Length : 1; } }
        protected override string Describe(int attempt) { return portName + " at " + Baud(attempt); }

        protected override bool OpenLink(int attempt)
        {
            try
            {
                port = new SerialPort(portName, Baud(attempt), Parity.None, 8, StopBits.One);
                port.ReadTimeout = SerialPort.InfiniteTimeout;
                port.Open();
                if (mode == 2)
                    WriteLink(System.Text.Encoding.ASCII.GetBytes("$JOFF\r\n"), 7);
                return true;
            }
            catch (Exception ex)
            {
                OnPropertyChanged("Status2", ex.Message);
                return false;
            }
        }

        protected override void OnFound(int attempt)
        {
            OnPropertyChanged("BaudRate", Baud(attempt).ToString());
        }

        protected override void CloseLink()
        {
            try { if (port != null) port.Close(); } catch (Exception) { }
        }

        protected override int ReadLink(byte[] buffer)
        {
            return port.Read(buffer, 0, buffer.Length);
        }

        protected override void WriteLink(byte[] data, int size)
        {
            port.Write(data, 0, size);
        }
    }

    /// <summary>Builds a serial-port connection: the port feeds the text processor, and the configurator writes through it.</summary>
    public class SerialPortFactory
    {
        private string portName;
        private int baudRate, mode;

        public void SetConnection(string sPortName, int iBaudRate, int iMode)
        {
            portName = sPortName;
            baudRate = iBaudRate;
            mode = iMode;
            GPSDatabase.Instance.SerialPortName = sPortName;
        }

        public SerialConnection GetConnection()
        {
            return TextConnection.Build(new SerialPortStream(portName, baudRate, mode));
        }
    }

    /// <summary>Joins a text stream, the text processor and the configurator into one connection.</summary>
    public static class TextConnection
    {
        public static SerialConnection Build(TextStream stream)
        {
            ProcessSerialData processor = new ProcessSerialData();
            SerialConfigurator configurator = new SerialConfigurator(false);
            stream.NewSerialDataReceived += processor.processor_NewSerialDataReceived;
            stream.QuerySettings += configurator.configurator_QuerySettings;
            stream.SearchCancelled += processor.ClearSerialBuffer;
            stream.SearchStarted += processor.ClearSerialBuffer;
            processor.NewSerialDataToWrite += (s, str) => stream.WriteLine(str);
            configurator.NewSerialDataToWrite += (s, str) => stream.WriteLine(str);
            return new SerialConnection(stream, processor, configurator);
        }
    }
}
