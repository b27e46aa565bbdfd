// Stand-in for PEAK's PCAN-Basic .NET interface (PCANBasic.dll), with only the members TalteDor calls.
// It offers one channel, PCAN_USB 1 (51h). Behind it is no adapter but the simulated receiver
// (stubs/SimReceiver), reached over TCP on this machine: 127.0.0.1 and the port in the
// environment variable TALTEDOR_SIM_CAN_PORT (default 47001). Each CAN frame travels as 14 bytes:
// ID (4, little-endian), message type, length, 8 data bytes.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Peak.Can.Basic
{
    [Flags]
    public enum TPCANStatus : uint
    {
        PCAN_ERROR_OK = 0x00000,
        PCAN_ERROR_QRCVEMPTY = 0x00020,
        PCAN_ERROR_NODRIVER = 0x00200,
        PCAN_ERROR_HWINUSE = 0x00400,
        PCAN_ERROR_NETINUSE = 0x00800,
        PCAN_ERROR_INITIALIZE = 0x40000,
    }

    public enum TPCANBaudrate : ushort
    {
        PCAN_BAUD_1M = 0x0014,
        PCAN_BAUD_800K = 0x0016,
        PCAN_BAUD_500K = 0x001C,
        PCAN_BAUD_250K = 0x011C,
        PCAN_BAUD_125K = 0x031C,
        PCAN_BAUD_100K = 0x432F,
        PCAN_BAUD_95K = 0xC34E,
        PCAN_BAUD_83K = 0x852B,
        PCAN_BAUD_50K = 0x472F,
        PCAN_BAUD_47K = 0x1414,
        PCAN_BAUD_33K = 0x8B2F,
        PCAN_BAUD_20K = 0x532F,
        PCAN_BAUD_10K = 0x672F,
        PCAN_BAUD_5K = 0x7F7F,
    }

    public enum TPCANParameter : byte
    {
        PCAN_CHANNEL_CONDITION = 13,
    }

    public static class PCANBasic
    {
        public const byte PCAN_ISABUS1 = 0x21, PCAN_ISABUS2 = 0x22, PCAN_ISABUS3 = 0x23, PCAN_ISABUS4 = 0x24,
            PCAN_ISABUS5 = 0x25, PCAN_ISABUS6 = 0x26, PCAN_ISABUS7 = 0x27, PCAN_ISABUS8 = 0x28;
        public const byte PCAN_DNGBUS1 = 0x31;
        public const byte PCAN_PCIBUS1 = 0x41, PCAN_PCIBUS2 = 0x42, PCAN_PCIBUS3 = 0x43, PCAN_PCIBUS4 = 0x44,
            PCAN_PCIBUS5 = 0x45, PCAN_PCIBUS6 = 0x46, PCAN_PCIBUS7 = 0x47, PCAN_PCIBUS8 = 0x48;
        public const byte PCAN_USBBUS1 = 0x51, PCAN_USBBUS2 = 0x52, PCAN_USBBUS3 = 0x53, PCAN_USBBUS4 = 0x54,
            PCAN_USBBUS5 = 0x55, PCAN_USBBUS6 = 0x56, PCAN_USBBUS7 = 0x57, PCAN_USBBUS8 = 0x58;
        public const byte PCAN_PCCBUS1 = 0x61, PCAN_PCCBUS2 = 0x62;
        public const uint PCAN_CHANNEL_AVAILABLE = 1;

        private static readonly object sync = new object();
        private static TcpClient link;
        private static readonly Queue<TPCANMsg> received = new Queue<TPCANMsg>();

        private static int SimPort()
        {
            int port;
            return int.TryParse(Environment.GetEnvironmentVariable("TALTEDOR_SIM_CAN_PORT"), out port) ? port : 47001;
        }

        /// <summary>
        /// The baud rate is accepted but never applied, so any value opens the same TCP link;
        /// PCAN-Basic instead sets the adapter's bit rate from it.
        /// </summary>
        public static TPCANStatus Initialize(byte channel, TPCANBaudrate baudrate, TPCANType hwType, uint ioPort, ushort interrupt)
        {
            if (channel != PCAN_USBBUS1)
                return TPCANStatus.PCAN_ERROR_NODRIVER;
            lock (sync)
            {
                if (link != null)
                    return TPCANStatus.PCAN_ERROR_HWINUSE;
                try
                {
                    link = new TcpClient("127.0.0.1", SimPort());
                    link.NoDelay = true;
                }
                catch (SocketException)
                {
                    link = null;
                    return TPCANStatus.PCAN_ERROR_NODRIVER;
                }
                received.Clear();
                TcpClient mine = link;
                new Thread(() => ReadLoop(mine)) { IsBackground = true }.Start();
            }
            return TPCANStatus.PCAN_ERROR_OK;
        }

        private static void ReadLoop(TcpClient client)
        {
            byte[] frame = new byte[14];
            try
            {
                NetworkStream stream = client.GetStream();
                while (true)
                {
                    int got = 0;
                    while (got < frame.Length)
                    {
                        int n = stream.Read(frame, got, frame.Length - got);
                        if (n <= 0) return;
                        got += n;
                    }
                    TPCANMsg msg = new TPCANMsg();
                    msg.ID = BitConverter.ToUInt32(frame, 0);
                    msg.MSGTYPE = (TPCANMessageType)frame[4];
                    msg.LEN = frame[5];
                    msg.DATA = new byte[8];
                    Array.Copy(frame, 6, msg.DATA, 0, 8);
                    lock (sync) received.Enqueue(msg);
                }
            }
            catch (Exception)
            {
            }
        }

        public static TPCANStatus Uninitialize(byte channel)
        {
            lock (sync)
            {
                if (channel != PCAN_USBBUS1 || link == null)
                    return TPCANStatus.PCAN_ERROR_INITIALIZE;
                link.Close();
                link = null;
                received.Clear();
            }
            return TPCANStatus.PCAN_ERROR_OK;
        }

        public static TPCANStatus Read(byte channel, out TPCANMsg message)
        {
            message = new TPCANMsg();
            message.DATA = new byte[8];
            lock (sync)
            {
                if (channel != PCAN_USBBUS1 || link == null)
                    return TPCANStatus.PCAN_ERROR_INITIALIZE;
                if (received.Count == 0)
                    return TPCANStatus.PCAN_ERROR_QRCVEMPTY;
                message = received.Dequeue();
            }
            return TPCANStatus.PCAN_ERROR_OK;
        }

        public static TPCANStatus Write(byte channel, ref TPCANMsg message)
        {
            byte[] frame = new byte[14];
            BitConverter.GetBytes(message.ID).CopyTo(frame, 0);
            frame[4] = (byte)message.MSGTYPE;
            frame[5] = message.LEN;
            Array.Copy(message.DATA, 0, frame, 6, Math.Min(8, message.DATA.Length));
            lock (sync)
            {
                if (channel != PCAN_USBBUS1 || link == null)
                    return TPCANStatus.PCAN_ERROR_INITIALIZE;
                try
                {
                    link.GetStream().Write(frame, 0, frame.Length);
                }
                catch (Exception)
                {
                    return TPCANStatus.PCAN_ERROR_INITIALIZE;
                }
            }
            return TPCANStatus.PCAN_ERROR_OK;
        }

        /// <summary>
        /// The parameter and buffer length are ignored and the call always returns PCAN_ERROR_OK,
        /// whereas PCAN-Basic answers according to the parameter. Here any query reads
        /// PCAN_CHANNEL_AVAILABLE on channel 51h and 0 on every other channel, even when the
        /// simulator cannot be reached.
        /// </summary>
        public static TPCANStatus GetValue(byte channel, TPCANParameter parameter, out uint buffer, uint bufferLength)
        {
            buffer = channel == PCAN_USBBUS1 ? PCAN_CHANNEL_AVAILABLE : 0;
            return TPCANStatus.PCAN_ERROR_OK;
        }

        /// <summary>
        /// The language is ignored, and the text is the status's enum name, e.g.
        /// PCAN_ERROR_QRCVEMPTY, rather than PCAN-Basic's descriptive message.
        /// </summary>
        public static TPCANStatus GetErrorText(TPCANStatus error, ushort language, StringBuilder buffer)
        {
            buffer.Append(error.ToString());
            return TPCANStatus.PCAN_ERROR_OK;
        }
    }
}
