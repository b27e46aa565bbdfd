/*
 * Talks to a sensor over a TCP command channel and opens FTP sessions for its files. Each command
 * is framed as an NMEA-style sentence with a running sequence number and an XOR checksum, then
 * written to the socket. Lines are read until one carries the same sequence number, and Succeeded
 * and InfoValue pick fields out of that reply. The constructor tries to connect once, and
 * Reestablish closes and retries. Each close forgets the cached sensor type, so the type is asked
 * again after a reconnect.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Taltezo.Apps.MRC.MRCLibrary.Utility;
using Taltezo.HmiLib.Utils;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.Services.Conversion;

namespace Taltezo.Apps.MRC.MRCLibrary.Connection
{
    /// <summary>
    /// An MRU on the network: commands over TCP ("$PSXNC,seq,CMD[,arg]*hh", answered by one
    /// "$PSXNR,..." line) and files by FTP.
    /// </summary>
    public class MruConnection : IMruConnection
    {
        private readonly int _commandPort;
        private readonly int _ftpPort;
        private readonly string _user;
        private readonly string _password;
        private TcpClient _client;
        private StreamReader _reader;
        private int _sequence;
        /// <summary>
        /// Unknown means the sensor has not been asked yet, and Close sets it back to Unknown.
        /// </summary>
        private IMUType _type = IMUType.Unknown;

        public MruConnection(string mruAddress, int commandPort, int ftpPort, string user, string password)
        {
            MruAddress = mruAddress;
            _commandPort = commandPort;
            _ftpPort = ftpPort;
            _user = user;
            _password = password;
            // A failed first connection does not throw. Ready is then false, and
            // ConnectionStatusMessage says why.
            Reestablish(1);
        }

        /// <summary>
        /// TcpClient.Connected reflects the last socket operation, so a dropped link can still read
        /// as ready until a command fails.
        /// </summary>
        public bool Ready { get { return _client != null && _client.Connected; } }

        public ConfigurationMedium MediumType { get { return ConfigurationMedium.Mru; } }

        /// <summary>Asked once from the sensor (MRUTYPE) when first read after a connect.</summary>
        public IMUType Type
        {
            get
            {
                if (_type == IMUType.Unknown)
                {
                    // When the sensor does not answer, InfoValue gives an empty string. If
                    // FromInfo turns that into Unknown, the next read of Type asks again.
                    _type = MruTypeTester.FromInfo(InfoValue(RequestInfo(MruInfoRequestType.MruType)));
                }
                return _type;
            }
        }

        public bool ReadOnly { get { return false; } }

        public bool ContainsAddressInfo { get { return true; } }

        public string LocalAddress { get; private set; }

        public string MruAddress { get; private set; }

        public string ConnectionStatusMessage { get; private set; }

        /// <summary>
        /// The reply sentence, or an empty string when the sensor does not answer.
        /// </summary>
        public string RequestInfo(MruInfoRequestType type)
        {
            string key;
            switch (type)
            {
                case MruInfoRequestType.Clock: key = "CLOCK"; break;
                case MruInfoRequestType.MruType: key = "MRUTYPE"; break;
                case MruInfoRequestType.SW_Version: key = "SW_VER"; break;
                case MruInfoRequestType.Status: key = "STATUS"; break;
                case MruInfoRequestType.ExtSpeedSource: key = "EXTSPEED"; break;
                case MruInfoRequestType.ExtHdgSource: key = "EXTHDG"; break;
                // Any request type not listed above asks for VARIANT.
                default: key = "VARIANT"; break;
            }
            // A null from Command becomes an empty string. That happens when the connection is not
            // ready, the read fails, or the stream ends.
            return Command("INFO", key, 2000) ?? string.Empty;
        }

        /// <summary>The value field of an INFO reply ("$PSXNR,seq,INFO,KEY,1,value").</summary>
        public static string InfoValue(string reply)
        {
            // The checksum after '*' is dropped and the rest is split on commas. For
            // "$PSXNR,7,INFO,MRUTYPE,1,abc*hh" the fields are $PSXNR, 7, INFO, MRUTYPE, 1 and abc,
            // so field 4 is the status flag and field 5 the value. A value containing a comma is
            // cut at the comma.
            string[] fields = (reply ?? string.Empty).Split('*')[0].Split(',');
            return fields.Length > 5 && fields[4] == "1" ? fields[5] : string.Empty;
        }

        public bool SetClock(string time)
        {
            return Succeeded(Command("CLOCK", time, 2000));
        }

        public bool Ping(int timeout)
        {
            return Succeeded(Command("PING", null, timeout));
        }

        public bool RequestSystemFile()
        {
            return Succeeded(Command("SYSFILE", null, 5000));
        }

        public bool ResetMru()
        {
            return Succeeded(Command("RESET", null, 5000));
        }

        public bool Reestablish(int attempts)
        {
            // Closing first leaves no earlier socket open and resets the cached type.
            Close();
            // With attempts of zero or less, the connection stays closed and the result is false.
            for (int i = 0; i < attempts; i++)
            {
                try
                {
                    _client = new TcpClient();
                    _client.Connect(MruAddress, _commandPort);
                    // The reader wraps the same stream Command writes to, and replies are read
                    // through it line by line.
                    _reader = new StreamReader(_client.GetStream(), Encoding.ASCII);
                    LocalAddress = ((IPEndPoint)_client.Client.LocalEndPoint).Address.ToString();
                    ConnectionStatusMessage = string.Format("Connected to {0}:{1}", MruAddress, _commandPort);
                    return true;
                }
                catch (SocketException e)
                {
                    ConnectionStatusMessage = string.Format("No connection to {0}:{1}: {2}", MruAddress, _commandPort, e.Message);
                    // Only SocketException is caught here, so other exceptions from Connect reach
                    // the caller.
                    Close();
                }
            }
            return false;
        }

        public IMruFileTransfer OpenFileTransfer(bool silent, out string errorMessage)
        {
            // Each call starts a new FTP session, which the caller ends with Disconnect. On
            // failure the result is null and errorMessage is set.
            var transfer = new MruFtpFileTransfer(MruAddress, _ftpPort, _user, _password);
            return transfer.Connect(out errorMessage) ? transfer : null;
        }

        /// <summary>The MRU names its ports as the Advanced table does (UDP1-4, COM1-4, ANA1-4).</summary>
        public bool InitializeInterfaceMapper()
        {
            NavEngineInterfaceMapper.InitializeOffline(EngineNetworkInterfaceMapper.EOS.Advanced);
            return true;
        }

        public void Dispose()
        {
            Close();
        }

        private void Close()
        {
            if (_client != null)
            {
                _client.Close();
                _client = null;
            }
            _type = IMUType.Unknown;
        }

        private static bool Succeeded(string reply)
        {
            string[] fields = (reply ?? string.Empty).Split('*')[0].Split(',');
            // A reply of the form "$PSXNR,seq,CMD,1,..." succeeds. A null reply, fewer than four
            // fields, or anything other than "1" in field 3 counts as failure.
            return fields.Length > 3 && fields[3] == "1";
        }

        private static string Checksum(string body)
        {
            byte sum = 0;
            // The checksum is the XOR of the characters between '$' and '*', written as two
            // upper-case hex digits. For the body "AB", 0x41 ^ 0x42 = 0x03, which gives "03".
            foreach (char c in body) sum ^= (byte)c;
            return sum.ToString("X2");
        }

        /// <summary>Sends one command and gives the matching reply line, or null.</summary>
        private string Command(string command, string argument, int timeout)
        {
            // Without a connection, nothing is sent and null is returned.
            if (!Ready) return null;
            // Locking on the client keeps one command and its reply together, and keeps the
            // sequence counter from being raced.
            lock (_client)
            {
                try
                {
                    // Sequence numbers start at 1 for each connection object and keep rising
                    // across reconnects, because Close does not reset them.
                    string seq = (++_sequence).ToString();
                    string body = "PSXNC," + seq + "," + command + (argument != null ? "," + argument : string.Empty);
                    byte[] line = Encoding.ASCII.GetBytes("$" + body + "*" + Checksum(body) + "\r\n");
                    // The timeout applies to each socket read. When no data arrives in time, the
                    // read throws an IOException, which is caught below.
                    _client.ReceiveTimeout = timeout;
                    _client.GetStream().Write(line, 0, line.Length);
                    string reply;
                    // Lines carrying another sequence number, such as late replies to earlier
                    // commands, are skipped. End of stream ends the loop with null.
                    while ((reply = _reader.ReadLine()) != null)
                    {
                        if (reply.StartsWith("$PSXNR," + seq + ",")) return reply;
                    }
                }
                catch (IOException e)
                {
                    ConnectionStatusMessage = e.Message;
                }
                return null;
            }
        }
    }
}
