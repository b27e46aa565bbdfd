using System;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;

namespace Taltezo.ClientConfiguration.Windowed.View {
    /// <summary>
    /// Interface for the System
    /// </summary>
    public interface IDataPoolView : ISubView, IDisposable {
        /// <summary>
        /// Raised when the user has entered a new UDP address. Use this to validate the new UDP
        /// address.
        /// </summary>
        event EventHandler<ValidationEventArgs<string>> ValidatingUdpAddress;
        /// <summary>
        /// Raised when the user has entered a new UDP port. Use this to validate the new UDP port.
        /// </summary>
        event EventHandler<ValidationEventArgs<string>> ValidatingUdpPort;

        /// <summary>
        /// Clears the entire view.
        /// </summary>
        void Clear();

        /// <summary>
        /// Gets or sets the name of the group.
        /// </summary>
        string DataPoolName { get; set; }

        /// <summary>
        /// Gets or sets the selected network interface.
        /// </summary>
        string NetworkInterface { get; set; }

        /// <summary>
        /// Populates the network interface config with the given values.
        /// </summary>
        void PopulateNetworkInterfaceList(string[] values);

        /// <summary>
        /// Gets or sets the UDP address.
        /// </summary>
        string UdpAddress { get; set; }

        /// <summary>
        /// Gets or sets the UDP port.
        /// </summary>
        string UdpPort { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether or not the view is enabled for interaction.
        /// </summary>
        bool Enabled { get; set; }
    }
}
