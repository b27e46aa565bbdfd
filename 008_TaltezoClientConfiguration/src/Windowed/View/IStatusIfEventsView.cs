namespace Taltezo.ClientConfiguration.Windowed.View
{
    using HmiLib.Network;


    /// <summary>
    /// Status if events view. Used for all status if port monitors. 
    /// </summary>
    public interface IStatusIfEventsView : ISubView {

        #region Public interface

        /// <summary>
        /// Clears the view.
        /// </summary>
        void Clear();

        /// <summary>
        /// Populates the network interface list using the specified set of values.
        /// </summary>
        /// <param name="values">an array containing the configurable network interfaces</param>
        void PopulateIpNetworkInterfaceList(string[] values);

        /// <summary>
        /// Populates the serial network interface list using the specified set of valeus.
        /// </summary>
        /// <param name="values">an array containing the configurable network interfaces</param>
        void PopulateSerialNetworkInterfaceList(string[] values);

        /// <summary>
        /// Gets or sets the port setup
        /// </summary>
        PortSetup PortSetup { get; set; }

        /// <summary>
        /// Gets or sets the network interface for the port monitor
        /// </summary>
        string NetworkInterface { get; set; }

        /// <summary>
        /// Gets or sets the TCP port to be used for the port monitor
        /// </summary>
        string TcpPort { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether or not the control panel is enabled
        /// </summary>
        bool Enabled { get; set; }

        #endregion
    }
}
