/*
 * Carries a server-listing request's address and port, plus an optional network interface, all
 * fixed at construction; RequestResult, ApplicationId and ApplicationName have no constructor
 * parameter and are settable afterwards.
 */
using System; 

namespace Taltezo.UI.Views 
{ 
    /// <summary> 
    /// Holds information from the user about what to list... 
    /// </summary> 
    public class ListServersRequestEventArgs : EventArgs 
    { 
        private string _address;
        private ushort _port;
        private string _netIf;
        private bool _requestResult;
        private string _applicationId;
        private string _applicationName;

        public ListServersRequestEventArgs(string address, ushort port, string networkInterface)
        {
            _address = address;
            _port = port;
            _netIf = networkInterface;
        }

        /// <summary>
        /// With this overload _netIf is never assigned, so NetworkInterface returns null.
        /// </summary>
        public ListServersRequestEventArgs(string address, ushort port)
        {
            _address = address;
            _port = port;
        }

        public string Address
        {
            get { return _address; }
        }

        public ushort Port
        {
            get { return _port; }
        }

        public string NetworkInterface
        {
            get { return _netIf; }
        }

        /// <summary>
        /// Defaults to false; only the setter below changes it.
        /// </summary>
        public bool RequestResult
        {
            get { return _requestResult; }
            set { _requestResult = value; }
        }

        /// <summary>
        /// Null until set, like ApplicationName, since neither constructor assigns them.
        /// </summary>
        public string ApplicationId
        {
            get { return _applicationId; }
            set { _applicationId = value; }
        }

        public string ApplicationName
        {
            get { return _applicationName; }
            set { _applicationName = value; }
        }
    }

} 
