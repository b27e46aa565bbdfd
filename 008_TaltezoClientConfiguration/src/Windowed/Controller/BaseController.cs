using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.HmiLib.Utils;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.Services.Conversion;

namespace Taltezo.ClientConfiguration.Windowed.Controller
{
    /// <summary>
    /// This class will reveal a set of common functions needed in a controller.
    /// </summary>
    public abstract class BaseController
    {
        #region Properties
        /// <summary>
        /// Get and set the operating system to apply. Is used when processing the network interface mapper. It will only be set once at start up.
        /// </summary>
        public EngineNetworkInterfaceMapper.EOS OperatingSystem { protected get; set; }

        /// <summary>
        /// Gets or sets a value that indicates whether the NIM has been successfully initialised
        /// </summary>
        public bool ValidNetworkInterfaceMapper { get; set; }

        /// <summary>
        /// Gets or sets a bool-value indicating if navigation-engine is in remote-mode
        /// </summary>
        public bool NavEngineIsRemote { get; set; }

        /// <summary>
        /// Gets or sets the query interface to retrieve data from the configuration model
        /// </summary>
        public IControllerQuery QueryInterface { get; set; }
        #endregion Properties

        #region Events
        /// <summary>
        /// Event to request the parent controller acquire a configuration lock
        /// </summary>
        public event System.EventHandler<RequestLockEventArgs> RequestLock;

        /// <summary>
        /// Event to request ICD-connection to be established...
        /// </summary>
        public event System.EventHandler<RequestICDConnectionEventArgs> RequestICDConnection;
        #endregion Events

        #region Delegate definitions

        /// <summary>
        /// Defines a method for delegation of transfer of error-messages
        /// </summary>
        /// <param name="text"></param>
        public delegate void ErrorStatusWriterDelegate(string text);

        #endregion Delegate definitions

        #region Delegates

        /// <summary>
        /// Holds a single writer; each registration replaces the previous one.
        /// </summary>
        private ErrorStatusWriterDelegate _errorStatusWriter;

        #endregion Delegates

        #region Protected

        /// <summary>
        /// Formats and writes the ErrorStatus with the supplied message
        /// </summary>
        protected string ErrorStatusMessage
        {
            // With no writer registered, the message is dropped without error.
            set { if (_errorStatusWriter != null) _errorStatusWriter(value); }
        }

        /// <summary>
        /// Returns a dictionary with a lookup pattern from the logical network interface name
        /// to the IP-address assigned to it.
        /// </summary>
        /// <returns>A dictionary taking the logical network interface name as key and the IP-address as value</returns>
        protected Dictionary<string, string> GetIpAddressMap()
        {
            Dictionary<string, string> ipMap = new Dictionary<string, string>();
            // Both calls go through the shared NavEngineInterfaceMapper instance.
            string[] ipNameArray = NavEngineInterfaceMapper.Instance.GetIpLogicalNames(false);

            foreach (var logicalName in ipNameArray)
            {
                var ipAddress = NavEngineInterfaceMapper.Instance.GetIpAddress(logicalName);
                // Dictionary.Add throws if the same logical name is returned twice.
                ipMap.Add(logicalName, ipAddress);
            }

            return ipMap;
        }

        /// <summary>
        /// Emitts an event to the parent-controller requesting a lock for the configuration
        /// </summary>
        /// <param name="e">The arguments pertaining to the lock-request</param>
        protected void OnRequestLock(RequestLockEventArgs e)
        {
            // With no subscriber, the lock request is dropped and the caller gets no response.
            if (RequestLock != null)
                RequestLock(this, e);
        }

        /// <summary>
        /// Emitts an event to the parent-controller requesting a ClientOperation to create an ICD-connection
        /// </summary>
        /// <param name="e">The arguments pertaining to the ICD-request</param>
        protected void OnRequestICDConnection(RequestICDConnectionEventArgs e)
        {
            // Same as OnRequestLock: with no subscriber nothing happens.
            if (RequestICDConnection != null)
                RequestICDConnection(this, e);
        }
        #endregion Protected

        /// <summary>
        /// Requests the controller to populate the supplied errorStatusWriter delegate with any error-messages pertaining
        /// to the configuration of this controller. This usually will be invoked as a response to shutdown or 'VerifyConfiguration'
        /// </summary>
        /// <param name="message">An text-buffer to be populated with error-messages</param>
        /// <returns>False, if no error(s) was detected</returns>
        public virtual bool CheckForErrors(out string message)
        {
            // Base default: no errors and an empty message. Controllers with checks override this.
            message = string.Empty;
            return false;
        }

        /// <summary>
        /// Sets a delegate to deliver error-messages pertaining to this controllers configuration. Note that it is expected
        ///  that the controllers ErrorStatus is the only registered writer to this delegate.
        /// </summary>
        /// <param name="writer"></param>
        public void RegisterErrorStatusWriter(ErrorStatusWriterDelegate writer)
        {
            // Passing null removes the current writer.
            _errorStatusWriter = writer;
        }

        /// <summary>
        /// Queries if a controller wants the client to restart the MRU (and perhaps ETS)
        /// </summary>
        /// <param name="message">Message to give to user explaining the need for restart</param>
        /// <param name="caption">Caption for restart message box</param>
        /// <returns>True if restart should occur based on outside changes</returns>
        public virtual bool RequiresPuRestart(out string message, out string caption)
        {
            // Base default: never asks for a restart.
            message = string.Empty;
            caption = string.Empty;
            return false;
        }

        /// <summary>
        /// Returns true if we allow the client to shutdown.
        /// </summary>
        /// <returns>True if shutdown should occur. False otherwise.</returns>
        public virtual bool CanShutDown()
        {
            // Base default: never blocks shutdown.
            return true;
        }
    }
}
