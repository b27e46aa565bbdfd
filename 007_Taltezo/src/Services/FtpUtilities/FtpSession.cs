/*
 * Static entry point for opening and closing FTP sessions. Every call is forwarded to the shared
 * FtpSessionBuilder.Instance. The shorter BeginSession overloads fill in defaults and pass through
 * the longer ones, so all paths reach the same Begin call. EndSession hands a connection back to
 * that builder.
 */
using System.Linq;
using System.Net;
using EnterpriseDT.Net.Ftp;
using System.Web.UI;

namespace Taltezo.Services.FtpUtilities
{
    public static class FtpSession
    {
        public static FTPConnection BeginSession(string serverAddress, string username, string password, out string errorMessage)
        {
            // Binds to any local interface (IPAddress.Any) and otherwise takes the next overload's
            // defaults.
            return BeginSession(IPAddress.Any, serverAddress, username, password, out errorMessage);
        }
        public static FTPConnection BeginSession(IPAddress localInterface, string serverAddress, string username, string password, out string errorMessage)
        {
            // Defaults are a timeout of 5000 and silent set to false.
            return BeginSession(localInterface, serverAddress, username, password, 5000, false, out errorMessage);
        }
        public static FTPConnection BeginSession(IPAddress localInterface, string serverAddress, string username, string password, int timeout, bool silent, out string errorMessage)
        {
            // The out errorMessage comes straight from the builder.
            return FtpUtilities.FtpSessionBuilder.Instance.Begin(localInterface, serverAddress, username, password, timeout, silent, out errorMessage);
        }

        public static bool EndSession(FTPConnection ftpClient)
        {
            return FtpUtilities.FtpSessionBuilder.Instance.End(ftpClient);
        }
    }
}
