/*
 * Connects to an MRU over its command and FTP ports and prints four info values, then starts a
 * configuration server on that connection. It next prints every key and value that
 * StaticConfigHolder.GetDefaultConfigFile returns, and echoes up to three datagrams of the UDP2
 * output as ASCII. The exit code tells where it stopped: 1 when the connection is not ready, 2
 * when the server does not start, and 0 otherwise.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using Taltezo.Apps.MRC.MRCLibrary.Configuration;
using Taltezo.Apps.MRC.MRCLibrary.Connection;
using Taltezo.Apps.MRC.MRCLibrary.Reactive;
using Taltezo.Apps.MRC.MRCLibrary.Receivers;

namespace Taltezo.Apps.MRC.MRCLibrary.Example
{
    /// <summary>
    /// The MRC library on an MRU (stubs/MruSensor): info, the configuration merged over the
    /// defaults, and three datagrams of its first UDP output.
    /// usage: Example.exe [address] [command port] [ftp port]
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // Relative paths resolve against the executable's folder, whatever directory the
            // program was started from.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            string address = args.Length > 0 ? args[0] : "127.0.0.1";
            // int.Parse throws on a non-numeric port argument. Both using blocks dispose the
            // server and the connection on every exit, the early returns included.
            using (var mru = new MruConnection(address, args.Length > 1 ? int.Parse(args[1]) : 5602, args.Length > 2 ? int.Parse(args[2]) : 2121, "mru", "mru"))
            using (var server = new MruConfigServer())
            {
                Console.WriteLine(mru.ConnectionStatusMessage);
                if (!mru.Ready) return 1;
                foreach (MruInfoRequestType type in new[] { MruInfoRequestType.Clock, MruInfoRequestType.MruType, MruInfoRequestType.SW_Version, MruInfoRequestType.Status })
                {
                    Console.WriteLine("{0}: {1}", type, MruConnection.InfoValue(mru.RequestInfo(type)));
                }
                string error;
                if (!server.Start(mru, false, out error))
                {
                    Console.WriteLine(error);
                    return 2;
                }
                var config = StaticConfigHolder.GetDefaultConfigFile();
                foreach (string key in config.Keys) Console.WriteLine("{0} {1}", key, config.GetValue(key));

                // The port is the first space-separated field of the UDP2 value; ushort.Parse
                // throws if that field is not a number from 0 to 65535.
                var receiver = new UdpReceiver("UDP2", IPAddress.Any, IPAddress.Parse(address), ushort.Parse(config.GetValue("UDP2").Split(' ')[0]));
                int count = 0;
                // Interlocked keeps the count exact if datagrams arrive on several threads.
                // Datagrams after the third still raise the count but are not printed.
                receiver.DataReceivedEvent += (s, e) => { if (Interlocked.Increment(ref count) <= 3) Console.Write(System.Text.Encoding.ASCII.GetString(e.Data)); };
                receiver.Start();
                // Waits in 100 ms steps until three datagrams have arrived or 50 steps (about 5 s)
                // have passed; the program returns 0 either way.
                for (int i = 0; i < 50 && count < 3; i++) Thread.Sleep(100);
                receiver.Stop();
            }
            return 0;
        }
    }
}
