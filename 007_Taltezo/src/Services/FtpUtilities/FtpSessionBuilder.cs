using System;
using System.Collections.Generic;
using System.Net;
using EnterpriseDT.Net.Ftp;

namespace Taltezo.Services.FtpUtilities
{
    /// <summary>
    /// Opens and closes the FTP sessions of FtpSession; one shared instance keeps the sessions
    /// it opened.
    /// </summary>
    public class FtpSessionBuilder
    {
        private static readonly FtpSessionBuilder _instance = new FtpSessionBuilder();
        private readonly List<FTPConnection> _sessions = new List<FTPConnection>();

        public static FtpSessionBuilder Instance { get { return _instance; } }

        /// <summary>
        /// Connects and logs in; on failure gives null and the reason in errorMessage. The
        /// local interface is left to the system.
        /// </summary>
        public FTPConnection Begin(IPAddress localInterface, string serverAddress, string username, string password, int timeout, bool silent, out string errorMessage)
        {
            errorMessage = null;
            FTPConnection connection = new FTPConnection() { ServerAddress = serverAddress, UserName = username, Password = password, Timeout = timeout };
            try
            {
                connection.Connect();
            }
            catch (Exception ex)
            {
                errorMessage = String.Format("Could not open an FTP session to {0}: {1}", serverAddress, ex.Message);
                if (!silent)
                    System.Diagnostics.Trace.WriteLine(errorMessage);
                connection.Close();
                return null;
            }
            lock (_sessions) _sessions.Add(connection);
            return connection;
        }

        /// <summary>Closes a session this builder opened; false for any other.</summary>
        public bool End(FTPConnection connection)
        {
            lock (_sessions)
            {
                if (connection == null || !_sessions.Remove(connection))
                    return false;
            }
            connection.Close();
            return true;
        }
    }
}
