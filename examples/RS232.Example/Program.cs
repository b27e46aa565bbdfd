using System;
using System.IO.Ports;
using System.Threading;

namespace RS232.Example
{
    /// <summary>
    /// Writes a line on one port of a connected pair and reads it on the other, once through
    /// SerialPortNet and once through SerialPortNative. Start a pair first, for example
    /// socat pty,raw,echo=0,link=/tmp/ttyA pty,raw,echo=0,link=/tmp/ttyB
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: RS232.Example.exe PORT_A PORT_B   (two ends of one line)");
                return 2;
            }
            bool net = Transfer("SerialPortNet", new SerialPortNet { PortName = args[0] }, new SerialPortNet { PortName = args[1] });
            bool native = Transfer("SerialPortNative", new SerialPortNative(args[0]), new SerialPortNative(args[1]));
            return net && native ? 0 : 1;
        }

        private static bool Transfer(string name, ISerialPort writer, ISerialPort reader)
        {
            writer.Open();
            reader.Open();
            string line = "hello through " + name;
            writer.WriteLine(line);
            string got = ReadLine(reader);
            Console.WriteLine("{0}: wrote \"{1}\" on {2}, read \"{3}\" on {4}", name, line, writer.PortName, got, reader.PortName);
            writer.Close();
            reader.Close();
            return got == line;
        }

        /// <summary>SerialPortNet waits for the line; SerialPortNative answers null until one is in.</summary>
        private static string ReadLine(ISerialPort port)
        {
            port.ReadTimeout = 2000;
            for (int i = 0; i < 40; i++)
            {
                string s = port.ReadLine();
                if (s != null)
                    return s;
                Thread.Sleep(50);
            }
            return null;
        }
    }
}
