// Network front of the simulated receiver (part of the receiver stand-in, see Receiver.cs).
// Listens on 127.0.0.1 only: one port carries CAN frames for the PCAN stand-in (14 bytes each:
// ID little-endian, type, length, 8 data bytes), the other carries the text protocol (commands in,
// "$>" replies and NMEA sentences out), which a pseudo-terminal made by socat turns into a serial port.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SimReceiver
{
    public class Server : IDisposable
    {
        public readonly Receiver Receiver = new Receiver();
        private readonly TcpListener canListener, textListener;
        private volatile bool running = true;

        public int CanPort { get { return ((IPEndPoint)canListener.LocalEndpoint).Port; } }
        public int TextPort { get { return ((IPEndPoint)textListener.LocalEndpoint).Port; } }

        public Server(int canPort, int textPort)
        {
            canListener = new TcpListener(IPAddress.Loopback, canPort);
            textListener = new TcpListener(IPAddress.Loopback, textPort);
            canListener.Start();
            textListener.Start();
            Start(() => Accept(canListener, ServeCan));
            Start(() => Accept(textListener, ServeText));
        }

        private static void Start(ThreadStart work)
        {
            new Thread(work) { IsBackground = true }.Start();
        }

        private void Accept(TcpListener listener, Action<TcpClient> serve)
        {
            while (running)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                client.NoDelay = true;
                Start(() => { try { serve(client); } catch (Exception) { } finally { client.Close(); } });
            }
        }

        private void ServeCan(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            object writeLock = new object();
            bool open = true;
            var can = new CanSide(Receiver, frames =>
            {
                var buf = new List<byte>();
                foreach (Frame f in frames)
                {
                    buf.AddRange(BitConverter.GetBytes(f.Id));
                    buf.Add(f.Type);
                    buf.Add(8);
                    buf.AddRange(f.Data);
                }
                lock (writeLock) { if (open) stream.Write(buf.ToArray(), 0, buf.Count); }
            });
            var ticker = new Timer(_ => { try { lock (can) can.Broadcast(); } catch (Exception) { } }, null, 1000, 1000);
            try
            {
                byte[] frame = new byte[14];
                while (running)
                {
                    int got = 0;
                    while (got < 14)
                    {
                        int n = stream.Read(frame, got, 14 - got);
                        if (n <= 0) return;
                        got += n;
                    }
                    var data = new byte[8];
                    Array.Copy(frame, 6, data, 0, 8);
                    var f = new Frame(BitConverter.ToUInt32(frame, 0), data);
                    f.Type = frame[4];
                    lock (can) can.Receive(f);
                }
            }
            finally
            {
                ticker.Dispose();
                lock (writeLock) open = false;
            }
        }

        private void ServeText(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            object writeLock = new object();
            Action<IEnumerable<string>> write = lines =>
            {
                if (Receiver.Silent) return;
                byte[] b = Encoding.ASCII.GetBytes(string.Concat(System.Linq.Enumerable.Select(lines, l => l + "\r\n")));
                lock (writeLock) stream.Write(b, 0, b.Length);
            };
            var ticker = new Timer(_ => { try { write(Receiver.Sentences()); } catch (Exception) { } }, null, 1000, 1000);
            try
            {
                var reader = new StreamReader(stream, Encoding.ASCII);
                string line;
                while (running && (line = reader.ReadLine()) != null)
                    write(Receiver.HandleCommand(line));
            }
            finally
            {
                ticker.Dispose();
            }
        }

        public void Dispose()
        {
            running = false;
            canListener.Stop();
            textListener.Stop();
        }

        public static void Main(string[] args)
        {
            int canPort = args.Length > 0 ? int.Parse(args[0]) : 47001;
            int textPort = args.Length > 1 ? int.Parse(args[1]) : 47002;
            using (var server = new Server(canPort, textPort))
            {
                Console.WriteLine("Simulated receiver: CAN frames on 127.0.0.1:" + server.CanPort + ", text protocol on 127.0.0.1:" + server.TextPort);
                if (args.Length > 2)
                {
                    // record the text protocol for the given number of seconds (used to make a demo file)
                    int seconds = int.Parse(args[2]);
                    foreach (string q in new[] { "$JI", "$JT", "$JAPP", "$JSYSVER", "$JK", "$JDIFF", "$JAGE", "$JMASK", "$JNP", "$JSMOOTH", "$JSBASPRN", "$JBAUD", "$JRAIM",
                        "$JATT,HBIAS", "$JATT,PBIAS", "$JATT,GYROAID", "$JATT,TILTAID", "$JATT,MSEP", "$JATT,CSEP", "$JATT,HTAU", "$JATT,HRTAU", "$JATT,COGTAU",
                        "$JATT,SPDTAU", "$JATT,NEGTILT", "$JATT,FLIPBRD", "$JATT,LEVEL", "$JATT,HIGHMP" })
                        foreach (string l in server.Receiver.HandleCommand(q)) Console.WriteLine(l);
                    for (int i = 0; i < seconds; i++) { Thread.Sleep(1000); foreach (string l in server.Receiver.Sentences()) Console.WriteLine(l); }
                    return;
                }
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
