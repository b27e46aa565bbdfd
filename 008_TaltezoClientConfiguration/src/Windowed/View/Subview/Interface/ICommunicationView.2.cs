using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.HmiLib.Network;
using static Taltezo.HmiLib.Network.SerialPortSetup;
using Taltezo.ClientConfiguration.Common;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface {
    /// <summary>
    /// Communications view. Allows the user to change network settings. All text is
    /// culture independent. Code is provided on UTF-8.
    /// </summary>
    public interface ICommunicationView : ISubView {
        /// <summary>
        /// Raised when the format control for a row is right clicked.
        /// </summary>
        event EventHandler<FormatCollectionRequestEventArgs> FormatCollectionRequested;

        /// <summary>
        /// Raised when the user right clicks the Format text box. Must be
        /// populated with all the available input types in the system.
        /// </summary>
        event EventHandler<InterfaceCollectionRequestEventArgs> InterfaceCollectionRequest;

        /// <summary>
        ///  Raised when the user right clicks the Format text box. Must be populated with all available
        /// MRU protocols in the system
        /// </summary>
        event EventHandler<MruProtocolCollectionRequestEventArgs> MruProtocolCollectionRequest;

        /// <summary>
        /// Raised when filtering the selections of network communication rows in the communications view.
        /// This instance passes on in direction so that the creator of the request can filter the available selection
        /// group based on whether or not it is an in, out or inout type communication.
        /// </summary>
        event EventHandler<NetworkDirectionCollectionRequestEventArgs> NetworkDirectionCollectionRequest;

        /// <summary>
        /// Raised when the user opens the available I/O types list for a given port.
        /// </summary>
        event EventHandler<AvaliableIOTypesRequestEventArgs> AvaliableIOTypesRequest;

        /// <summary>
        /// Raised when the collection of available baud rates for an interface is being requested.
        /// </summary>
        event EventHandler<BaudRatesRequestEventArgs> BaudRatesRequest;

        /// <summary>
        /// Raised when the user opens the list of available IO types for a given port.
        /// </summary>
        event EventHandler<DefaultPortSetupRequestEventArgs> DefaultPortSetupRequest;

        /// <summary>
        /// Raised when the dgnss row validates its port setup.
        /// </summary>
        event EventHandler<DataSourceRequestEventArgs> DataSourceRequest;

        /// <summary>
        /// Raised when the collection of available monitoring points is being requested.
        /// </summary>
        event EventHandler<MonitoringPointCollectionRequestEventArgs> MonitoringPointCollectionRequest;

        /// <summary>
        /// Raised when the user requests the interface be enabled or disabled
        /// </summary>
        event EventHandler<InterfaceEnableChangedEventArgs> InterfaceEnableChanged;

        #region Shared Properties events

        /// <summary>
        /// Fired when the telegram out format is right clicked when read only.
        /// </summary>
        event EventHandler<SharedPropertiesCancelEventArgs> ReadOnlyTelegramOutFormatClick;

        #endregion

        /// <summary>
        /// Raised when the external model wants to be notified about a port setup change.
        /// </summary>
        event EventHandler<RequestPortSetupTranslationEventArgs> RequestPortSetupTranslation;

        /// <summary>
        /// Fired when one or more interfaces would like to apply port setup changes
        /// to others in a cascading style.
        /// </summary>
        event EventHandler<CascadingUpdateEventArgs> CascadingUpdate;

        /// <summary>
        /// Raised when the user requests interface validation.
        /// </summary>
        event EventHandler<InterfaceValidationRequestEventArgs> InterfaceValidationRequest;

        /// <summary>
        /// Raised when an interface has changed. This can occur whenever a port is re-mapped or
        /// an interface's state (whether or not it's enabled) is changed.
        /// </summary>
        event EventHandler<InterfaceChangedEventArgs> InterfaceChanged;


        /// <summary>
        /// DGNSS serial port is incompatible or invalid
        /// </summary>
        event EventHandler<SharedPropertiesCancelEventArgs> InvalidSerialPortClick;

        /// <summary>
        /// DGNSS Ethernet was invalid
        /// </summary>
        event EventHandler<SharedPropertiesCancelEventArgs> InvalidEthernetInterfaceClick;

        /// <summary>
        /// DGNSS Ethernet Click, just to show the advanced properties of ethernet.
        /// </summary>
        event EventHandler<SharedPropertiesCancelEventArgs> AdvancedEthernetInterfaceClick;

        /// <summary>
        /// Request default IPAddresses.
        /// </summary>
        event EventHandler<RequestDefaultIpAddressEventArgs> RequestDefaultIpAddress;

        /// <summary>
        /// DGNSS format type changed, default port must be updated
        /// </summary>
        event EventHandler<DgnssFormatChangedEventArgs> DgnssFormatChanged;

        /// <summary>
        /// Gets or sets the interface list
        /// </summary>
        List<SharedProperties> InterfaceList { get; set; }

        /// <summary>
        /// Gets or sets the available interface list
        /// </summary>
        List<SharedProperties> AvaliableInterfaceList { get; set; }

        /// <summary>
        /// Once the interface list and avaliable interface lists are set, 
        /// initialize the list in the view.
        /// </summary>
        /// <param name="preserveSelection">flag if the model should try to preserve the selection and stay calm</param>
        void InitializeList(bool preserveSelection);

        /// <summary>
        /// Sets the list of available electric interfaces
        /// </summary>
        IDictionary<EElectricalInterface, string> Electric { set; }

        /// <summary>
        /// Sets the list of available parity settings.
        /// </summary>
        List<string> Parity { set; }

        /// <summary>
        /// Collection set of defined DGNSS roll bytes
        /// </summary>
        IDictionary<DgnssProperties.ERollBytes, string> DGNSSRollBytes { set; }

        /// <summary>
        /// Collection set of DGNSS 6/8 modes
        /// </summary>
        IDictionary<DgnssProperties.E6of8, string> DGNSS6of8 { set; }

        /// <summary>
        /// Collection set of supported formats by RTCM
        /// </summary>
        ICollection<string> DGNSSRtcmSuppliers { set; }

        /// <summary>
        /// Set of available Data Bits
        /// </summary>
        ICollection<string> DataBits { set; }

        /// <summary>
        /// Set of available Stop Bits
        /// </summary>
        ICollection<string> StopBits { set; }

        /// <summary>
        /// Sets a map containing the configured DGNSS stations
        /// </summary>
        IDictionary<int, string> DgnssAntennas { set; }

        /// <summary>
        /// Array of available Flow Control
        /// </summary>
        string[] FlowControl { set; }

        /// <summary>
        /// Collection set of protocols for communication
        /// </summary>
        Dictionary<string, string> Protocol { set; }

        /// <summary>
        /// Set collection of Input Protocol
        /// </summary>
        Dictionary<string, string> ProtocolIn { set; }

        /// <summary>
        /// Collection set of Output Protocol
        /// </summary>
        Dictionary<string, string> ProtocolOut { set; }

        /// <summary>
        /// Collection set of IOProtocol
        /// </summary>
        Dictionary<string, string> ProtocolInOut { set; }

        /// <summary>
        /// collection set of ip addresses
        /// </summary>
        Dictionary<string, string> IpAddressMap { set; }

        /// <summary>
        /// Gets or sets a value indicating whether or not the view is enabled for interaction.
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// Gets a value indicating whether or not there are conflicts
        /// </summary>
        bool HasConflicts { get; }

    }
}
