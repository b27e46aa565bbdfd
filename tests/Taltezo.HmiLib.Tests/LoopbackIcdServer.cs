using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Taltezo.HmiLib.Tests
{
    /// <summary>
    /// A NAV Engine command port on 127.0.0.1: every command sentence is recorded and answered with
    /// the reply the test gives for it.
    /// </summary>
    internal sealed class LoopbackIcdServer : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, read back through Port.
        /// </summary>
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly Func<string[], string> _answer;
        private readonly List<string> _received = new List<string>();

        public LoopbackIcdServer(Func<string[], string> answer)
        {
            _answer = answer;
            _listener.Start();
            // Background thread, so an open accept never keeps the test process alive.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)_listener.LocalEndpoint).Port; }
        }

        public List<string> Received
        {
            // A copy taken under the lock, because handler threads append while the test reads.
            get { lock (_received) return new List<string>(_received); }
        }

        /// <summary>
        /// An SXN "R" sentence of the fields, with its checksum.
        /// </summary>
        public static string Reply(params string[] fields)
        {
            return Sentence("PSXNR", fields);
        }

        /// <summary>
        /// An NMEA sentence of the address and fields, with its checksum.
        /// </summary>
        public static string Sentence(string address, params string[] fields)
        {
            // The checksum is the XOR of every character between "$" and "*", written as two
            // upper-case hex digits.
            StringBuilder text = new StringBuilder(address);
            foreach (string field in fields)
                text.Append(',').Append(field);
            byte checksum = 0;
            foreach (char c in text.ToString())
                checksum ^= (byte)c;
            return "$" + text + "*" + checksum.ToString("X2") + "\r\n";
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    TcpClient client = _listener.AcceptTcpClient();
                    // One thread per connection, so a second transaction can open while another is
                    // still connected.
                    new Thread(() => Handle(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        private void Handle(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                byte[] buffer = new byte[1024];
                int read;
                try
                {
                    // Each read is taken as one whole command, so a client must send one sentence
                    // and wait for its reply before the next.
                    while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        // Trim removes the CR LF, so recorded commands hold no line ending.
                        string text = Encoding.ASCII.GetString(buffer, 0, read).Trim();
                        lock (_received) _received.Add(text);
                        // The command's fields: address first, checksum left off.
                        string[] command = text.TrimStart('$').Split('*')[0].Split(',');
                        byte[] reply = Encoding.ASCII.GetBytes(_answer(command));
                        stream.Write(reply, 0, reply.Length);
                    }
                }
                catch (System.IO.IOException) { }
            }
        }

        public void Dispose()
        {
            _listener.Stop();
        }
    }
}
