using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Model;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.Services.Conversion;
using Taltezo.Services.Utils;
using Taltezo.UI.Controls;
using Taltezo.HmiLib.Utils;

namespace Taltezo.ClientConfiguration.Windowed.Controller
{
	/// <summary>
	/// Shared base for the configuration sub-controllers. It forwards status messages, raises the
	/// lock and connection request events and provides the IP address lookup.
	/// </summary>
	public abstract class BaseController
	{
        public delegate void ErrorStatusWriterDelegate(string text);
        private ErrorStatusWriterDelegate _errorStatusWriter = null;
        
		public event EventHandler<RequestLockEventArgs> RequestLock;
		public event EventHandler<RequestICDConnectionEventArgs> RequestICDConnection;

        /// <summary>
        ///  Implements the deletgate for registering an "function" witeStatus(string message) thereby enabling the controller to write some status message
        /// </summary>
        public void RegisterErrorStatusWriter(ErrorStatusWriterDelegate writer)
        {
            // Only one writer is kept. Registering again replaces it, and registering null turns
            // status output off.
            _errorStatusWriter = writer;
        }

        /// Sets the error status message by invoking the associated writer
        protected string ErrorStatusMessage
        {
            set
            {
                // A message set before a writer is registered is dropped without notice.
                if (_errorStatusWriter!=null)
                {
                    _errorStatusWriter(value);
                }
            }
        }
        
        public EngineNetworkInterfaceMapper.EOS OperatingSystem { protected get; set; }
	    public bool ValidNetworkInterfaceMapper { get; set; }

        /// <summary>
        /// Subclasses override this to report validation errors. The base never reports any.
        /// </summary>
        public virtual bool HasErrors
        {
            get { return false; }
        }

        /// <summary>
        /// True if enginge runs on remote, the EngineAddress is not empty so no point to try to connect locally.
        /// </summary>
        public bool NavEngineIsRemote { get; set; } 

        public IControllerQuery QueryInterface { get; set; }

        public virtual bool CanShutDown()
        {
            return true;
        }

        /// <summary>
        /// Collect IP addresses of the IP logical names
        /// </summary>
        protected Dictionary<string, string> GetIpAddressMap()
        {
            // Maps each IP logical name to its address. A logical name repeated by the mapper
            // would make Add throw.
            Dictionary<string, string> ipAddressMap = new Dictionary<string, string>();

            string[] ipLogicalNames = NavEngineInterfaceMapper.Instance.GetIpLogicalNames(false);
            foreach (string logicalName in ipLogicalNames)
            {
                string ipAddress = NavEngineInterfaceMapper.Instance.GetIpAddress(logicalName);
                ipAddressMap.Add(logicalName, ipAddress);
            }

            return ipAddressMap;
        }

        protected void OnRequestLock(RequestLockEventArgs e)
		{
			// Raising the event with no subscribers does nothing.
			if (RequestLock != null)
			{
				RequestLock(this, e);
			}
		}

		protected void OnRequestICDConnection(RequestICDConnectionEventArgs e)
		{
			if (RequestICDConnection != null)
			{
				RequestICDConnection(this, e);
			}
		}
	}
}
