/*
 * Carries an IP address and gateway flag in an event; settable properties let handlers return a
 * result and message.
 */
using System;
namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface
{
	public class IpAddressValidationEventArgs : EventArgs
	{
		public IpAddressValidationEventArgs(string ipAddress, bool isGateway)
		{
			IpAddress = ipAddress;
			IsGateway = isGateway;
		}
		public string IpAddress { get; private set; }
		public bool IsGateway { get; private set; }
		/// <summary>
		/// False unless a handler sets it.
		/// </summary>
		public bool ValidationResult { get; set; }
		public string Message { get; set; }
        public string OriginalIpAddress { get; set; }
	}
}
