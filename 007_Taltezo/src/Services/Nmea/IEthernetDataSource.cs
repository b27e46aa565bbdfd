using System;
using System.ComponentModel;
using System.Net.Sockets;

using Taltezo.Services.Network;


namespace Taltezo.Services.Nmea
{
	/// <summary>
	/// Interface to be implemented by classes providing NMEA data
	/// over TCP/IP or UDP.
	/// </summary>
	public interface IEthernetDataSource
	{
		/// <summary>
		/// Raised when Connect is called, separate from StatusChanged, which follows the connection
		/// state.
		/// </summary>
		event EventHandler ConnectCalled;
		event EventHandler DisconnectCalled;
		/// <summary>
		/// Raised on each change of Status. Read Status inside the handler to get the new state.
		/// </summary>
		event EventHandler StatusChanged;
		/// <summary>
		/// Raised when the address filter changes, for example after SetFilter is assigned.
		/// </summary>
		event EventHandler IpFilterChanged;
		/// <summary>
		/// Carries incoming data from the source.
		/// </summary>
		event DataArrivedEventHandler DataArrived;

		/// <summary>
		/// Host and Port report the endpoint last passed to Connect.
		/// </summary>
		string Host { get; }
		int Port { get; }
		/// <summary>
		/// Filter parsed from the string assigned to SetFilter. This is the only read-back of the
		/// filter.
		/// </summary>
		IpAddressFilter IpAddressFilter { get; }

		/// <summary>
		/// Connect to a specific data source identified
		/// by hostname and port.
		/// </summary>
		/// <param name="hostnameaddr">string containging the hostname of the server</param>
		/// <param name="serverport">int containing the port used</param>
        /// <param name="protocol">The ProtocolType to use for communication to the server</param>
        /// <returns>true if the connection is established, false if an error has occured</returns>
        bool Connect(string hostnameaddr, int serverport, ProtocolType protocol);

        /// <summary>
        /// Connect to a specific data source identified by hostname and port for a specified network interface.
        /// </summary>
        /// <param name="hostnameaddr">string containging the hostname of the server</param>
        /// <param name="serverport">int containing the port used</param>
        /// <param name="protocol">The ProtocolType to use for communication to the server</param>
        /// <param name="networkIf">String object containing the network interface wanted to be used by the connection</param>
        /// <returns>true if the connection is established, false if an error has occurred</returns>
        bool Connect(string hostnameaddr, int serverport, ProtocolType protocol, string networkIf);

        /// <summary>
        /// Disconnect from the data server.
        /// </summary>
        void Disconnect();

        /// <summary>
        /// Enable and disable extended data feature.
        /// Extended data gives additional information about the connection
        /// such as GSV and SatInfo
        /// </summary>
        bool ExtendedData { get; }
		
		/// <summary>
		/// Get the status of the connection.
		/// </summary>
		/// <value>
		/// DataClientStatus element containing the current state,
		/// if the data source is still looking for new data or if
		/// it is disconnected.
		/// </value>
		DataClientStatus Status { get; }

		/// <summary>
		/// If true, server tries to connect whenever connection to server is lost
		/// </summary>
		bool Reconnect { get; set; }

        /// <summary>
        /// Use this property to set an IP filter for this datasource.
        /// Use it with the subnet/mask convention e.g. 1.2.3.4/255.255.0.0.
        /// </summary>
        /// <remarks>
        /// This is inted to be a write-only property. So there is no way to read
        /// it back in the same state as written.
        /// </remarks>
        string SetFilter { set; }

		/// <summary>
		/// Get/set the SynchronizingObject used by this component.
		/// </summary>
		/// <value>
		/// a ISynchronizeInvoke object, or null if no SynchronizingObject
		/// has been set.
		/// </value>
		ISynchronizeInvoke SynchronizingObject { get; set;}
		
	}
}
