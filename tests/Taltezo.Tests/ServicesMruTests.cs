using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Taltezo.Services.MRU;
using Xunit;

namespace Taltezo.Tests
{
    public class ServicesMruTests
    {
        [Fact]
        public void FrameFromTheMruIsReceivedAndDecoded()
        {
            var receiver = new MruUdpDataReceiver();
            ushort port;
            // Binding a probe to port 0 makes the OS pick a free port, and the probe is closed
            // again before the receiver opens that port.
            using (var probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0))) port = (ushort)((IPEndPoint)probe.Client.LocalEndPoint).Port;
            Assert.True(receiver.Open(port, IPAddress.Loopback, IPAddress.Loopback));
            string body = "PSXN,23,1.50,-2.00,90.00,0.25";
            // The checksum is the XOR of every character between '$' and '*', written as two
            // upper-case hex digits after the '*'.
            byte sum = 0;
            foreach (char c in body) sum ^= (byte)c;
            byte[] frame = Encoding.ASCII.GetBytes("$" + body + "*" + sum.ToString("X2") + "\r\n");
            var buffer = new byte[MruUdpDataReceiver.MAX_MRU_DATA_SIZE];
            try
            {
                using (var other = new UdpClient(new IPEndPoint(IPAddress.Parse("127.0.0.2"), 0)))
                    other.Send(frame, frame.Length, new IPEndPoint(IPAddress.Loopback, port));
                Assert.Equal(0, receiver.Receive(buffer, 1000));      // not the MRU's address
                using (var mru = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                    mru.Send(frame, frame.Length, new IPEndPoint(IPAddress.Loopback, port));
                int len = receiver.Receive(buffer, 1000);
                Assert.Equal(frame.Length, len);

                var data = new MruDecoder.Mru5pOutData();
                Assert.Equal(4, MruDecoder.Decode(Mru5pProtocols.MRU5P_P_NMEAP, buffer.Take(len).ToArray(), ref len, new MruDecoder.Mru5pDialogDesc(0), ref data));
                // The first value, 1.50, is expected back in radians (1.5 × π / 180 ≈ 0.02618),
                // while the fourth, 0.25, comes back unchanged.
                Assert.Equal(1.5 * Math.PI / 180, data.Channels[0].Value, 6);
                Assert.Equal(0.25, data.Channels[3].Value, 6);
            }
            finally { receiver.Close(); }
        }
    }
}
