/*
 * Signals a newly chosen serial port, given as a string and fixed once set.
 */
using System;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public class SerialPortChangedEventArgs : EventArgs
    {
        public SerialPortChangedEventArgs(string newSerialPort)
        {
            SerialPort = newSerialPort;
        }

        public string SerialPort { get; private set; }
    }
}
