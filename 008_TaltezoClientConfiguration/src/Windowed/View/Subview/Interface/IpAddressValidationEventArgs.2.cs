using System;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface
{
    /// <summary>
    /// Provides data for the IpAddressValidating event.
    /// </summary>
    public class IpAddressValidationEventArgs : EventArgs
    {
        /// <summary>
        /// Creates an instance of this class that holds data for the
        /// IpAddressValidating event.
        /// </summary>
        public IpAddressValidationEventArgs(string ipAddress, bool isGateway)
        {
            IpAddress = ipAddress;
            IsGateway = isGateway;
        }

        /// <summary>
        /// IP address.
        /// </summary>
        public string IpAddress
        {
            get;
            private set;
        }

        /// <summary>
        /// True when the address being checked is a gateway rather than an interface address.
        /// </summary>
        public bool IsGateway
        {
            get;
            private set;
        }

        /// <summary>
        /// Validation result.
        /// </summary>
        public bool ValidationResult
        {
            get;
            set;
        }

        /// <summary>
        /// Message, if any, describing the validation result.
        /// </summary>
        public string Message
        {
            get;
            set;
        }

        /// <summary>
        /// Original ip address, if any.
        /// </summary>
        public string OriginalIpAddress
        {
            get;
            set;
        }
    }
}
