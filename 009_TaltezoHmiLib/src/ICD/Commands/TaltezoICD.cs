/*
 * Sends command sentences to a navigation engine over the socket held by an ICDConnectState and
 * interprets the replies. Callers open a state with a BeginTransaction overload, pass it to the
 * Send and Request methods, and close it with EndTransaction. CreateCommand builds each sentence
 * and stamps it with a rolling sequence digit held in a static counter. Single-reply commands go
 * through ExecuteCommand, which does one Send, one Receive and a ProcessResponse check. List
 * requests instead keep reading through a buffer scanner until a final index/count reply, a
 * rejection or a timeout. Failure details are kept in the static fields last_fail and
 * _lastBaselineError, so they describe the most recent failing call made through this class.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Net.Sockets;
using Taltezo.Services.i18n;
using Taltezo.Services.Conversion;
using Taltezo.Services.Nmea;

namespace Taltezo.HmiLib.ICD.Commands
{
    public static class TaltezoICD
    {
        /// <summary>
        /// Raw text of the last reply that ExecuteCommand or ProcessResponse rejected. A later
        /// success does not clear it, so it can describe an earlier failure.
        /// </summary>
        public static string FailResponse
        {
            get
            {
                return last_fail;
            }
        }
        /// <summary>
        /// Connects on the port given by NavEngineConnection.CommandIF, with the server chosen by
        /// the overload below.
        /// </summary>
        public static ICDConnectState BeginTransaction()
        {
            return BeginTransaction(HmiLib.Utils.NavEngineConnection.CommandIF);
        }
        /// <summary>
        /// Uses the loopback address when NavEngineConnection.Local is set. Otherwise the address
        /// comes from DataPoolSourceID through IPAddressUtil.
        /// </summary>
        public static ICDConnectState BeginTransaction(Int32 commandPort)
        {
            IPAddress serverAddress;

            if (HmiLib.Utils.NavEngineConnection.Local)
                serverAddress = IPAddress.Loopback;
            else
                serverAddress = Taltezo.Services.Network.IPAddressUtil.ToIPAddressWithZeroToLoopBack(HmiLib.Utils.NavEngineConnection.DataPoolSourceID);
            // The address is passed on as text, so every path reaches ICDConnectState through the
            // string-server overload.
            return BeginTransaction(serverAddress.ToString(), commandPort);
        }
        
        public static ICDConnectState BeginTransaction(string server, Int32 commandPort)
        {
            return new ICDConnectState(server, commandPort);
        }
        public static ICDConnectState BeginTransaction(IPAddress localInterface, string server, Int32 commandPort)
        {
            return new ICDConnectState(localInterface, server, commandPort);
        }
        /// <summary>
        /// Open a transaction using a specified number of connecting attempts before quiting.
        /// </summary>
        /// <param name="localInterface">Local address to use</param>
        /// <param name="attempts">Number of connecting attempts.</param>
        public static ICDConnectState BeginTransaction(IPAddress localInterface, string server, Int32 commandPort, int attempts)
        {
            return new ICDConnectState(localInterface, server, commandPort, attempts);
        }

        #region ICD Commands
        /// <summary>
        /// Each value selects a fixed keyword and field count in CreateCommand. Ping is also the
        /// fallback there for any unlisted value.
        /// </summary>
        private enum ICDCommand
        {
            Ping,
            Start,
            Stop_Engine,
            Stop_HWP,
            Restart_Engine,
            Restart_HWP,
            SetEvent,
            Baseline,
            EventHistory,
            AsyncList,
            EtherList,
            AnalogList,
            MuteAlarms,
            ConfigTimeStamp,
            CurrentEngineTime,
            Info,
            SeatrackList
        }
        #endregion

        #region Lists
        /// <summary>
        /// Keyword a reply carries in field 2 when the engine failed a command. The list reader
        /// compares it case-sensitively, while ExecuteCommand and SendBaseline ignore case.
        /// </summary>
        private const string BAD_RESPONSE = "FAIL";
        /// <summary>
        /// Returned by Receive when the socket throws. This makes the result non-empty, so
        /// ExecuteCommand still parses it, it fails ProcessResponse and it ends up in last_fail.
        /// </summary>
        private const string TIMEOUT = "(Timeout)";
        public static List<Taltezo.Services.Nmea.NmeaSentence> RequestAsyncList(ICDConnectState state)
        {
            // Each ASYNCLIST reply needs at least 8 fields or the read stops. The engine gets up
            // to 5000 ms per poll and per receive.
            return RequestWithMultipleReplies(ICDCommand.AsyncList, "ASYNCLIST", 8, 5000, state);
        }
        public static List<Taltezo.Services.Nmea.NmeaSentence> RequestEtherList(ICDConnectState state)
        {
            return RequestWithMultipleReplies(ICDCommand.EtherList, "ETHERLIST", 9, 5000, state);
        }
        public static List<Taltezo.Services.Nmea.NmeaSentence> RequestAnalogList(ICDConnectState state)
        {
            return RequestWithMultipleReplies(ICDCommand.AnalogList, "ANALOGLIST", 9, 5000, state);
        }
        public static List<Taltezo.Services.Nmea.NmeaSentence> RequestSeatrackList(ICDConnectState state)
        {
            return RequestWithMultipleReplies(ICDCommand.SeatrackList, "SEATRACKLIST", 7, 5000, state);
        }
        /// <summary>
        /// Builds the fixed command sentence and passes it to the reader, which takes a prebuilt
        /// sentence so RequestEventList can fill its fields first.
        /// </summary>
        private static List<Taltezo.Services.Nmea.NmeaSentence> RequestWithMultipleReplies(ICDCommand command, string commandName, int fieldCount, int timeout, ICDConnectState state)
        {
            Taltezo.Services.Nmea.NmeaSentence comm = CreateCommand(command);
            return RequestWithMultipleReplies(comm, commandName, fieldCount, timeout, state);
        }
        /// <summary>
        /// Returns null only when the send fails. Otherwise it returns the replies whose field 2
        /// matches commandName, which may be an empty list. Reading ends on a poll timeout, a
        /// rejected or too-short reply, the final index/count reply, a zero-byte receive or a
        /// SocketException. Whatever was gathered before that point is returned.
        /// </summary>
        private static List<Taltezo.Services.Nmea.NmeaSentence> RequestWithMultipleReplies(Taltezo.Services.Nmea.NmeaSentence command, string commandName, int fieldCount, int timeout, ICDConnectState state)
        {
            // This overload of Send uses its fixed 3000 ms send timeout, not the timeout argument.
            if (Send(state.WorkSocket, command.Sentence))
            {
                List<Taltezo.Services.Nmea.NmeaSentence> ret = new List<Taltezo.Services.Nmea.NmeaSentence>();
                // A sentence split across two reads is still found because each read is appended
                // to the scanner's accumulated data.
                byte[] receiveBuffer = new byte[1024];
                int receiveBytes = 0;
                Taltezo.Services.Nmea.NmeaBufferScanner scanner = new Taltezo.Services.Nmea.NmeaBufferScanner();
                Taltezo.Services.Nmea.NmeaSentence header = null;
                // Cleared after each successful poll. A poll that times out ends the loop, so a
                // peer that never answers cannot keep it waiting.
                bool tryAgain = false;

                scanner.NonconformingSentencesAllowed = true;

                // Bounds the Receive that follows a successful poll as well, in case the data seen
                // by Poll is not readable in time.
                state.WorkSocket.ReceiveTimeout = timeout;
                try
                {
                    bool STOP = false;
                    do
                    {
                        // The inner loop leaves header null whenever it drains the scanner. A
                        // non-null header here means a break already set STOP, so new data is read
                        // only while sentences are still expected.
                        if (header == null)
                        {
                            // Socket.Poll takes microseconds, while ReceiveTimeout takes
                            // milliseconds, so the timeout is scaled to give the same wait as
                            // Receive.
                            if (state.WorkSocket.Poll(timeout * 1000, System.Net.Sockets.SelectMode.SelectRead))
                            {
                                tryAgain = false;
                                receiveBytes = state.WorkSocket.Receive(receiveBuffer, receiveBuffer.Length, SocketFlags.None);
                                scanner.AppendBuffer(receiveBuffer, receiveBytes);
                            }
                            else
                                STOP = true;
                        }
                        // One receive may hold several sentences, so all complete ones are handled
                        // before the socket is read again.
                        header = scanner.GetNextSentence();
                        while (header != null)
                        {
                            // The field-count test comes first, so field 2 is read only when the
                            // reply is long enough. For EVTHIST, with fieldCount 3, that
                            // guarantees field 2 exists.
                            if (header.FieldCount < fieldCount
                                || header[2].Equals("INVALID") // Command string rejected
                                || header[2].Equals(BAD_RESPONSE))
                            {
                                STOP = true;
                                break;
                            }
                            else
                            {
                                // Replies for other commands, such as a late answer to an earlier
                                // request, are skipped without ending the read.
                                if (header[2].Equals(commandName.ToUpperInvariant()))
                                {
                                    int index;
                                    int count;
                                    // Fields 3 and 4 are taken as the reply's index and total
                                    // count. For example, 3 of 5 keeps reading and 5 of 5 stops. A
                                    // field that does not parse becomes 0, so two unparsable
                                    // fields also give 0 == 0 and stop the read.
                                    int.TryParse(header[3], out index);
                                    int.TryParse(header[4], out count);
                                    if (index == count) // Transfer complete
                                        STOP = true;
                                    // The last reply is still added even though it has just set
                                    // STOP.
                                    ret.Add(header);
                                    header = scanner.GetNextSentence();
                                    continue;
                                }
                                else
                                {
                                    header = scanner.GetNextSentence();
                                    continue;
                                }
                            }
                        }
                    }
                    while (!STOP && (receiveBytes > 0 || tryAgain));
                }
                catch (SocketException) {; }
                return ret;
            }
            return null;
        }
        /// <summary>
        /// Request the events that have happened for the last period of time
        /// </summary>
        /// <param name="period">The amount of time to cover. (E.g. the last 4 hours)</param>
        /// <param name="state">Connection to use</param>
        /// <returns>A list of "EVTHIST" replies</returns>
        public static List<Taltezo.Services.Nmea.NmeaSentence> RequestEventList(TimeSpan period, ICDConnectState state)
        {
            DateTime fromTime = Services.Conversion.GPSTime.UtcNow - period;
            DateTime toTime = Services.Conversion.GPSTime.UtcNow.AddSeconds(10);
            return RequestEventList(fromTime, toTime, state);
        }
        /// <summary>
        /// Request the events that have happened between the two times.
        /// </summary>
        /// <param name="from">Earliest time to return events for</param>
        /// <param name="to">Latest time to return events for</param>
        /// <param name="state">Connection to use</param>
        /// <returns>A list of "EVTHIST" replies</returns>
        public static List<Taltezo.Services.Nmea.NmeaSentence> RequestEventList(DateTime from, DateTime to, ICDConnectState state)
        {
            Taltezo.Services.Nmea.NmeaSentence comm = CreateCommand(ICDCommand.EventHistory);
            // Both ends are sent as seconds since GPSTime.UTCRefTime, written with the pattern "0"
            // so no decimal part is sent.
            comm[3] = ENFormat.DoubleToString((from - GPSTime.UTCRefTime).TotalSeconds,"0");
            comm[4] = ENFormat.DoubleToString((to - GPSTime.UTCRefTime).TotalSeconds, "0");
            // EVTHIST replies are only required to have 3 fields. The list read uses 1000, which
            // means a 1 s poll and a 1 s receive.
            List<Services.Nmea.NmeaSentence> ret = RequestWithMultipleReplies(comm, "EVTHIST", 3, 1000, state);
            if (ret != null && ret.Count > 0)
            {
                // A missing or non-numeric field 5 of the first or last reply leaves the value at
                // 0. The parsed values are not used afterwards.
                uint ifromYear = 0;
                uint itoYear = 0;
                if (ret[0].FieldCount > 5)
                    uint.TryParse(ret[0][5], out ifromYear);
                if (ret[ret.Count - 1].FieldCount > 5)
                    uint.TryParse(ret[ret.Count - 1][5], out itoYear);
            }

            return ret;
        }

        /// <summary>
        /// An acknowledgement is an event of type 3 for the given id and instance.
        /// </summary>
        public static bool SendAcknowledgement(uint id, uint instance, ICDConnectState state)
        {
            return SendEvent(id, instance, 3, state);
        }
        /// <summary>
        /// The id goes out as eight uppercase hex digits, so 255 becomes "000000FF". Instance and
        /// type go out in decimal. The engine gets 1500 ms to reply.
        /// </summary>
        public static bool SendEvent(uint id, uint instance, ushort type, ICDConnectState state)
        {
            Taltezo.Services.Nmea.NmeaSentence comm = CreateCommand(ICDCommand.SetEvent);
            comm[3] = id.ToString("X8");
            comm[4] = instance.ToString();
            comm[5] = type.ToString();
            return ExecuteCommand(comm, state, 1500);
        }
        public static bool SendMuteAlarms(ICDConnectState state, bool activate)
        {
            Taltezo.Services.Nmea.NmeaSentence comm = CreateCommand(ICDCommand.MuteAlarms);
            // Field 3 of MUTE is "ON" to mute and "OFF" to unmute.
            comm[3] = (activate ? "ON" : "OFF");
            return ExecuteCommand(comm, state, 1500);
        }
        /// <summary>
        /// Send a ping and wait for the answer
        /// </summary>
        /// <param name="state">Socket to use</param>
        /// <param name="timeout">The amount of time to wait</param>
        public static bool SendPing(ICDConnectState state, int timeout)
        {
            Taltezo.Services.Nmea.NmeaSentence comm = CreateCommand(ICDCommand.Ping);
            return ExecuteCommand(comm, state, timeout);
        }
        /// <summary>
        /// Send a start command and wait for the answer
        /// </summary>
        /// <param name="state">Socket to use</param>
        /// <param name="timeout">The amount of time to wait</param>
        public static bool SendStart(ICDConnectState state, int timeout)
        {
            Taltezo.Services.Nmea.NmeaSentence comm = CreateCommand(ICDCommand.Start);
            return ExecuteCommand(comm, state, timeout);
        }
        /// <summary>
        /// Send a stop command and wait for the answer
        /// </summary>
        /// <param name="state">Socket to use</param>
        /// <param name="timeout">The amount of time to wait</param>
        public static bool SendStop(ICDConnectState state, int timeout)
        {
            Taltezo.Services.Nmea.NmeaSentence comm = CreateCommand(ICDCommand.Stop_Engine);
            // Sends APPCONTROL,STOP, which ExecuteCommand accepts only if the reply names
            // APPCONTROL in field 2 or 3.
            return ExecuteCommand(comm, state, timeout);
        }
        /// <summary>
        /// Send a stop command and wait for the answer
        /// </summary>
        /// <param name="state">Socket to use</param>
        /// <param name="timeout">The amount of time to wait</param>
        public static bool SendShutdown(ICDConnectState state, int timeout)
        {
            // Unlike SendStop, this sends the HWPCONTROL keyword with STOP.
            Taltezo.Services.Nmea.NmeaSentence comm = CreateCommand(ICDCommand.Stop_HWP);
            return ExecuteCommand(comm, state, timeout);
        }
        /// <summary>
        /// Send a restart command and wait for the answer
        /// </summary>
        /// <param name="state">Socket to use</param>
        /// <param name="timeout">The amount of time to wait</param>
        public static bool SendRestart(ICDConnectState state, int timeout)
        {
            // Sends APPCONTROL,RESTART.
            Taltezo.Services.Nmea.NmeaSentence comm = CreateCommand(ICDCommand.Restart_Engine);
            return ExecuteCommand(comm, state, timeout);
        }
        /// <summary>
        /// Send a restart command and wait for the answer
        /// </summary>
        /// <param name="state">Socket to use</param>
        /// <param name="timeout">The amount of time to wait</param>
        public static bool SendReboot(ICDConnectState state, int timeout)
        {
            // Sends HWPCONTROL,RESTART, which is the HWPCONTROL counterpart of SendRestart.
            Taltezo.Services.Nmea.NmeaSentence comm = CreateCommand(ICDCommand.Restart_HWP);
            return ExecuteCommand(comm, state, timeout);
        }
        /// <summary>
        /// Each value maps to a wire code in SendInfo. For example, PRODUCT is sent as "LIC".
        /// </summary>
        public enum ICDInfoType { OS, PRODUCT, VERSION, GNSS_VERSION, IMU_VERSION }
        public static bool SendInfo(ICDInfoType type, ICDConnectState state, int timeout, out string response)
        {
            // Passing -1 as the id leaves field 4 of the INFO sentence empty.
            return SendInfo(type, -1, state, timeout, out response);
        }
        /// <summary>
        /// On success, response holds field 5 of the reply and the method returns true. Otherwise
        /// response stays empty. For example, VERSION with id 2 sends INFO,VER,2.
        /// </summary>
        public static bool SendInfo(ICDInfoType type, int id, ICDConnectState state, int timeout, out string response)
        {
            response = string.Empty;

            bool retVal = false;
            string infoTypeStr = string.Empty;
            // A value outside the five listed members leaves the code empty, and the command is
            // still sent.
            switch (type)
            {
                case ICDInfoType.OS:
                    infoTypeStr = "OS";
                    break;
                case ICDInfoType.PRODUCT:
                    infoTypeStr = "LIC";
                    break;
                case ICDInfoType.VERSION:
                    infoTypeStr = "VER";
                    break;
                case ICDInfoType.GNSS_VERSION:
                    infoTypeStr = "GNSS";
                    break;
                case ICDInfoType.IMU_VERSION:
                    infoTypeStr = "IMU";
                    break;
            }

            Taltezo.Services.Nmea.NmeaSentence comm = CreateCommand(ICDCommand.Info);

            comm[3] = infoTypeStr;
            // A non-negative id is formatted with ENFormat.FrameworkCulture, so the digits do not
            // depend on the machine's culture.
            comm[4] = id < 0 ? string.Empty : id.ToString(ENFormat.FrameworkCulture);
            string strResponse;
            if (ExecuteCommand(comm, state, timeout, out strResponse))
            {
                Taltezo.Services.Nmea.NmeaSentence resp = new Taltezo.Services.Nmea.NmeaSentence(strResponse);
                response = resp[5];
                retVal = true;
            }
            return retVal;
        }
        /// <param name="state">Socket to use</param>
        /// <param name="timeout">The amount of time to wait</param>
        public static DateTime SendConfigurationTimeStamp(ICDConnectState state, int timeout)
        {
            Taltezo.Services.Nmea.NmeaSentence comm = CreateCommand(ICDCommand.ConfigTimeStamp);
            string returnSentence;
            if (ExecuteCommand(comm, state, timeout, out returnSentence))
                return RetrieveDateTime(returnSentence);
            else
                return DateTime.MinValue;
        }
        public static DateTime SendCurrentEngineTime(ICDConnectState state, int timeout)
        {
            Taltezo.Services.Nmea.NmeaSentence comm = CreateCommand(ICDCommand.CurrentEngineTime);
            string returnSentence;
            if (ExecuteCommand(comm, state, timeout, out returnSentence))
                return RetrieveDateTime(returnSentence);
            else
                return DateTime.MinValue;
        }
        /// <summary>
        /// The reply must have exactly 9 fields. Fields 3 to 7 are year, month, day, hour and
        /// minute, and field 8 is the seconds with a fraction. The result is marked UTC, and any
        /// other field count gives DateTime.MinValue.
        /// </summary>
        private static DateTime RetrieveDateTime(string response)
        {
            Taltezo.Services.Nmea.NmeaSentence sentence = new Taltezo.Services.Nmea.NmeaSentence(response);
            if (sentence.FieldCount == 9)
            {
                double seconds = sentence.GetValue<double>( 8);
                // For example, 5.25 s gives sec = 5, and the 0.25 s is added back below as 250 ms.
                int sec = (int)seconds;
                // For example, 12.9996 s gives sec = 12 and fraction = 1000. The fraction is added
                // afterwards, so 1000 ms carries into the next second.
                int fraction = (int)(Math.Round(((seconds - sec) * 1000.0))); // Convert from seconds to milliseconds and round to nearest millisecond as resolution
                return new DateTime(sentence.GetValue<int>(3), sentence.GetValue<int>(4), sentence.GetValue<int>(5), sentence.GetValue<int>(6), sentence.GetValue<int>(7), sec, 0, DateTimeKind.Utc).AddMilliseconds(fraction);
            }
            else
                return DateTime.MinValue;
        }
        #endregion

        #region Command Execution

        /// <summary>
        /// Sequence digit written into field 1 of each command. It is a single static value shared
        /// by every command built in the process.
        /// </summary>
        private static int _seq_id = 0;

        /// <summary>
        /// Send a message on the socket
        /// </summary>
        /// <param name="message">Message to send</param>
        private static bool Send(Socket socket, string message)
        {
            return Send(socket, message, 3000);
        }
        /// <summary>
        /// The message is encoded as ASCII, so any non-ASCII character is sent as '?'. Returns
        /// false on a socket error or a disposed socket, and other exceptions reach the caller.
        /// </summary>
        private static bool Send(Socket socket, string message, int timeout)
        {
            bool retVal = false;
            try
            {
                socket.SendTimeout = timeout;
                byte[] msg = Encoding.ASCII.GetBytes(message);
                // The byte count returned by Send is not checked. Success means only that no
                // exception was thrown.
                socket.Send(msg, msg.Length, SocketFlags.None);
                retVal = true;
            }
            catch (SocketException ) { ; }
            catch (ObjectDisposedException ) { ; }
            return retVal;
        }
        /// <summary>
        /// Force synchronous read on the socket
        /// </summary>
        private static string Receive(Socket socket)
        {
            return Receive(socket, 3000);
        }
        /// <summary>
        /// Force synchronous read on the socket
        /// </summary>
        /// <param name="timeout">Timeout in milliseconds</param>
        private static string Receive(Socket socket, int timeout)
        {
            const int BUFFER_SIZE = 256;
            byte[] buffer = new byte[BUFFER_SIZE];
            int read = 0;
            string ret = "";
            socket.ReceiveTimeout = timeout;

            try
            {
                ret = string.Empty;
                read = socket.Receive(buffer, buffer.Length, SocketFlags.None);
                ret += ENFormat.ByteArrayToString(buffer, read);
            }
            catch (SocketException)
            {
                ret = TIMEOUT;
            }
            catch (ObjectDisposedException)
            {
                ret = "(Bad socket)";
            }
            return ret;
        }

        /// <summary>
        /// Written by ExecuteCommand and ProcessResponse and read through FailResponse.
        /// </summary>
        private static string last_fail = "";
        /// <summary>
        /// Every command is addressed as proprietary SXN with formatter "C". Field 2 holds the
        /// keyword, and the control commands also fill field 3. Any other parameter fields are left
        /// for the caller to fill before sending.
        /// </summary>
        private static Taltezo.Services.Nmea.NmeaSentence CreateCommand(ICDCommand cmd)
        {
            Taltezo.Services.Nmea.NmeaSentence ret = new Taltezo.Services.Nmea.NmeaSentence();

            ret.SetProprietaryAddress("SXN", "C");

            switch (cmd)
            {
                case ICDCommand.Restart_Engine:
                    ret.FieldCount = 4;
                    ret[2] = "APPCONTROL";
                    ret[3] = "RESTART";
                    break;
                case ICDCommand.Restart_HWP:
                    ret.FieldCount = 4;
                    ret[2] = "HWPCONTROL";
                    ret[3] = "RESTART";
                    break;
                case ICDCommand.Start:
                    ret.FieldCount = 4;
                    ret[2] = "APPCONTROL";
                    ret[3] = "START";
                    break;
                case ICDCommand.Stop_Engine:
                    ret.FieldCount = 4;
                    ret[2] = "APPCONTROL";
                    ret[3] = "STOP";
                    break;
                case ICDCommand.Stop_HWP:
                    ret.FieldCount = 4;
                    ret[2] = "HWPCONTROL";
                    ret[3] = "STOP";
                    break;
                case ICDCommand.SetEvent:
                    // SetEvent reserves fields 3 to 5 for the id, instance and type that SendEvent
                    // writes.
                    ret.FieldCount = 6;
                    ret[2] = "EVENT";
                    break;
                case ICDCommand.Baseline:
                    ret.FieldCount = 3;
                    ret[2] = "BASELINE";
                    break;
                case ICDCommand.EventHistory:
                    // EVTHIST reserves fields 3 and 4 for the start and end times that
                    // RequestEventList writes.
                    ret.FieldCount = 5;
                    ret[2] = "EVTHIST";
                    break;
                case ICDCommand.AsyncList:
                    ret.FieldCount = 3;
                    ret[2] = "ASYNCLIST";
                    break;
                case ICDCommand.EtherList:
                    ret.FieldCount = 3;
                    ret[2] = "ETHERLIST";
                    break;
                case ICDCommand.AnalogList:
                    ret.FieldCount = 3;
                    ret[2] = "ANALOGLIST";
                    break;
                case ICDCommand.SeatrackList:
                    ret.FieldCount = 3;
                    ret[2] = "SEATRACKLIST";
                    break;
                case ICDCommand.MuteAlarms:
                    ret.FieldCount = 4;
                    ret[2] = "MUTE";
                    break;
                case ICDCommand.ConfigTimeStamp:
                    ret.FieldCount = 3;
                    ret[2] = "TIMECFG";
                    break;
                case ICDCommand.CurrentEngineTime:
                    ret.FieldCount = 3;
                    ret[2] = "TIME";
                    break;
                case ICDCommand.Info:
                    // INFO reserves fields 3 and 4 for the info code and the optional id.
                    ret.FieldCount = 5;
                    ret[2] = "INFO";
                    break;
                default:
                case ICDCommand.Ping:
                    ret.FieldCount = 3;
                    ret[2] = "PING";
                    break;
            }
            // The digit is written before the counter advances, so the sequence runs 0, 1, … 9, 0.
            // After 9 the next command gets 0.
            ret[1] = _seq_id.ToString();

            _seq_id++;
            if (_seq_id > 9)
                _seq_id = 0;

            return ret;
        }
        /// <summary>
        /// Execute a specific ICD Command
        /// </summary>
        /// <param name="cmd">Command to execute</param>
        private static bool ExecuteCommand(Taltezo.Services.Nmea.NmeaSentence cmd,
                                           ICDConnectState state,
                                           int timeout)
        {
            string result;
            return ExecuteCommand(cmd, state, timeout, out result);
        }
        /// <summary>
        /// Execute a specific ICD Command
        /// </summary>
        /// <param name="cmd">Command to execute</param>
        private static bool ExecuteCommand(Taltezo.Services.Nmea.NmeaSentence cmd,
                                           ICDConnectState state,
                                           int timeout,
                                           out string response)
        {
            // Returns true only when the socket is initialised and connected, the send works, and
            // the reply matches the command and is not a FAIL reply. Response holds the raw reply
            // even when the result is false.
            response = string.Empty;

            // Nothing is sent unless the state reports both Initialized and Connected, and in that
            // case the method returns false with response left empty.
            if (state.Initialized && state.Connected)
            {
                try
                {

                    if (Send(state.WorkSocket, cmd.Sentence))
                    {
                        // The reply wait uses the caller's timeout, while the send uses the 3000
                        // ms default.
                        response = Receive(state.WorkSocket, timeout);
                        if (!string.IsNullOrEmpty(response))
                        {
                            Taltezo.Services.Nmea.NmeaSentence resp;
                            // ProcessResponse accepts a reply that names the command in field 3.
                            // The FAIL test on field 2 is therefore what rejects a FAIL,<keyword>
                            // reply.
                            if (ProcessResponse(cmd, response, out resp)
                                && string.Compare(resp[2], BAD_RESPONSE, true) != 0)
                                return true;
                            last_fail = response;
                        }
                    }
                }
                catch (SocketException ) { ; }
            }
            return false;
        }
        private static bool ProcessResponse(Taltezo.Services.Nmea.NmeaSentence cmd,
                                            string resultMessage)
        {
            Taltezo.Services.Nmea.NmeaSentence resp;
            return ProcessResponse(cmd, resultMessage, out resp);
        }
        /// <summary>
        /// A reply is accepted when it is a valid sentence, proprietary from SXN, has formatter
        /// "R", and names the command keyword in field 2 or field 3, ignoring case. The sequence
        /// digit is not compared. Anything else, including the Receive marker strings, is stored in
        /// last_fail and gives false.
        /// </summary>
        private static bool ProcessResponse(Taltezo.Services.Nmea.NmeaSentence cmd,
                                            string resultMessage,
                                            out Taltezo.Services.Nmea.NmeaSentence resp)
        {
            resp = null;
            if (Taltezo.Services.Nmea.NmeaSentence.IsValidFormat(resultMessage))
            {
                resp = new Services.Nmea.NmeaSentence(resultMessage);

                if (resp.IsProprietaryFrom("SXN")
                    && resp.SentenceFormatter == "R")
                {
                    if (string.Compare(cmd[2], resp[2], true) == 0
                        || string.Compare(cmd[2], resp[3], true) == 0)
                        return true;
                    // if we reach this code, response and command do not match, 
                    // and return value will be false
                }
            }
            last_fail = resultMessage;
            return false;
        }

        #endregion

        #region BaseLine support
        /// <summary>
        /// Headings are held in radians. ToString converts them back to degrees, formatted in
        /// fixed-width columns.
        /// </summary>
        public struct BaselineResponse
        {
            public double timestamp;
            public double gnssHeading;
            public double gyroHeading;
            public double baseLength;
            public double baseHeightDiff;
            public override string ToString()
            {
                return string.Format("{0,8:0.0} {1,8:0.000} {2,8:0.00} {3,8:0.000} {4,7:0.000}", timestamp, Units.RadToDeg(gnssHeading), Units.RadToDeg(gyroHeading), baseLength, baseHeightDiff);
            }
            /// <summary>
            /// Accepts a space-separated row of exactly six tokens and ignores the first one. The
            /// timestamp is cut to a whole number, so "12.7" becomes 12. Any other token count
            /// gives timestamp double.MinValue and NaN for every other field.
            /// </summary>
            public static BaselineResponse Parse(string row)
            {
                BaselineResponse res;
                res = new BaselineResponse();
                string[] strArr = (row.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries));

                if (strArr.Length == 6)
                {
                    res.timestamp = (int)ENFormat.StringToDouble(strArr[1]);
                    res.gnssHeading = Units.DegToRad(ENFormat.StringToDouble(strArr[2]));
                    res.gyroHeading = Units.DegToRad(ENFormat.StringToDouble(strArr[3]));
                    res.baseLength = ENFormat.StringToDouble(strArr[4]);
                    res.baseHeightDiff = ENFormat.StringToDouble(strArr[5]);
                }
                else
                {
                    res.timestamp = double.MinValue;
                    res.gnssHeading = double.NaN;
                    res.gyroHeading = double.NaN;
                    res.baseLength = double.NaN;
                    res.baseHeightDiff = double.NaN;
                }
                return res;
            }

        }

        /// <summary>
        /// The code is set only by SendBaseline and read through LastBaselineError and
        /// LastBaselineErrorText.
        /// </summary>
        public enum BaselineError : int { OK = 0, COMMUNICATION = 1, INVALID_RESPONSE = 2, MESSAGE_FORMAT = 3, COMMAND_REJECTED = 4, COMMAND_FAILED = 5, DATA_MISSING = 6 }

        /// <summary>
        /// Keeps its value until the next SendBaseline call, and it is shared by all callers.
        /// </summary>
        private static BaselineError _lastBaselineError = BaselineError.OK;

        /// <summary>
        /// Get the last error that occured if the Send command failed.
        /// </summary>
        public static BaselineError LastBaselineError
        {
            get
            {
                return _lastBaselineError;
            }
        }

        /// <summary>
        /// Gives fixed English text for each code. An undefined numeric value gives "Unspecified
        /// error".
        /// </summary>
        public static string LastBaselineErrorText 
        {
            get
            {
                switch (_lastBaselineError)
                {
                    case BaselineError.OK : return "OK";
                    case BaselineError.COMMUNICATION : return "Communication error";
                    case BaselineError.INVALID_RESPONSE : return "Invalid command response";
                    case BaselineError.MESSAGE_FORMAT : return "Message format error";
                    case BaselineError.COMMAND_REJECTED : return "Command rejected by NavEngine";
                    case BaselineError.COMMAND_FAILED : return "NavEngine failed to execute command";
                    case BaselineError.DATA_MISSING : return "Message data error";
                    default: return "Unspecified error";
                }
            }
        }
        /// <summary>
        /// Retrieves the info needed to handle the BASELINE command. Please note that there is no execute method, just the responsebytes.
        /// </summary>
        /// <param name="state">The connection state used by the ICD engine.</param>
        /// <param name="response">BaselineResponse as a struct to get the data in.</param>
        public static bool SendBaseline(ICDConnectState state, int timeout, out BaselineResponse response)
        {
            Services.Nmea.NmeaSentence comm = CreateCommand(ICDCommand.Baseline);
            response = new BaselineResponse();

            if (Send(state.WorkSocket, comm.Sentence, timeout))
            {
                Services.Nmea.NmeaSentence resp;
                if (ProcessResponse(comm, Receive(state.WorkSocket, timeout), out resp))
                {
                    if (String.Compare(comm[2], resp[2], true) == 0)
                    {
                        // Reply fields 3 to 7 hold the timestamp, GNSS heading in degrees, gyro
                        // heading in degrees, baseline length and height difference. Each heading
                        // is converted to radians and then normalised.
                        response.timestamp = ENFormat.StringToDouble(resp[3]);
                        response.gnssHeading = Units.NormalizeHeading(Units.DegToRad(ENFormat.StringToDouble(resp[4])));
                        response.gyroHeading = Units.NormalizeHeading(Units.DegToRad(ENFormat.StringToDouble(resp[5])));
                        response.baseLength = ENFormat.StringToDouble(resp[6]);
                        response.baseHeightDiff = ENFormat.StringToDouble(resp[7]);

                        if (double.IsNaN(response.timestamp)
                            || double.IsNaN(response.gnssHeading)
                            || double.IsNaN(response.baseLength)
                            || double.IsNaN(response.baseHeightDiff)
                            || double.IsNaN(response.gyroHeading))
                        {
                            _lastBaselineError = BaselineError.DATA_MISSING;
                        }
                        else
                        {
                            _lastBaselineError = BaselineError.OK;
                        }
                        return true;
                    }
                    else if (String.Compare(resp[2], BAD_RESPONSE, true) == 0 && String.Compare(resp[3], comm[2], true) == 0)
                    {
                        _lastBaselineError = BaselineError.COMMAND_FAILED;
                    }
                    else if (String.Compare(resp[2], "INVALID", true) == 0)
                    {
                        _lastBaselineError = BaselineError.COMMAND_REJECTED;
                    }
                    else
                    {
                        _lastBaselineError = BaselineError.INVALID_RESPONSE;
                    }
                }
                else
                {
                    // Covers a malformed reply, a wrong talker or formatter, a keyword mismatch
                    // and the Receive marker strings such as "(Timeout)".
                    _lastBaselineError = BaselineError.INVALID_RESPONSE;
                }
            }
            else
            {
                // The send failed, so no reply was read.
                _lastBaselineError = BaselineError.COMMUNICATION;
            }
            return false;
        }

        #endregion

        #region General command support
        /// <summary>
        /// Splits on single spaces without dropping empty entries. "A  B" therefore gives the
        /// fields A, empty and B, and an empty string gives one empty parameter, for a FieldCount
        /// of 4.
        /// </summary>
        public static string SendGeneral(string type, string parameters, ICDConnectState state, int timeout)
        {
            string[] parameterList = parameters.Split(" ".ToCharArray());
            return SendGeneral(type, parameterList, state, timeout);
        }
        /// <summary>
        /// Builds the sentence without CreateCommand, so it reuses the current sequence digit
        /// without advancing it. Returns the raw reply on success and the text "FAIL" on any
        /// failure.
        /// </summary>
        public static string SendGeneral(string type, string[] param_list, ICDConnectState state, int timeout)
        {
            Taltezo.Services.Nmea.NmeaSentence comm = new Services.Nmea.NmeaSentence();

            comm.SetProprietaryAddress("SXN", "C");

            // Three fields come before the parameters: the address field, the sequence digit and
            // the command keyword.
            comm.FieldCount = param_list.Length + 3;
            comm[1] = _seq_id.ToString();
            comm[2] = type;
            for (int i = 0; i < param_list.Length; i++)
            {
                comm[i + 3] = param_list[i];
            }

            string returnSentence;
            if (ExecuteCommand(comm, state, timeout, out returnSentence))
                return returnSentence;
            else
                return BAD_RESPONSE;
        }
        #endregion

        #region States

        /// <summary>
        /// Closes the ICD Socket and removes the references to the socket
        /// </summary>
        /// <param name="state">The state object that contains references to the socket & encoding</param>
        public static void EndTransaction(ICDConnectState state)
        {
            if (state != null)
                state.Dispose();
        }
        #endregion
    }
}
