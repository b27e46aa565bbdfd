/*
 * Declares the contract between the communication-settings subview and the code that drives it.
 * The first group of events lets the view ask for lookup data such as formats, interfaces, network
 * directions, baud rates, the default port setup and monitoring points. The later events report
 * user actions: enabling, changing or validating an interface, clicks on read-only or invalid
 * entries, and DGNSS interface or format changes. Lookup tables flow the other way through the
 * setter-only properties, and the two SharedProperties lists are read-write. CheckForConflicts is
 * the only method that returns a result.
 */
using System;
using System.Collections.Generic;

using static Taltezo.HmiLib.Network.SerialPortSetup;
using Taltezo.Services.NetworkSetup;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface {
	public interface ICommunicationView : ISubView {
		/// <summary>
		/// These request events return nothing, as event handlers return void, so any answer must
		/// come back through the args object or through the setter properties below.
		/// </summary>
		event EventHandler<FormatCollectionRequestEventArgs> FormatCollectionRequested;
		event EventHandler<InterfaceCollectionRequestEventArgs> InterfaceCollectionRequest;
        event EventHandler<NetworkDirectionCollectionRequestEventArgs> NetworkDirectionCollectionRequest;
		event EventHandler<AvaliableIOTypesRequestEventArgs> AvaliableIOTypesRequest;
		event EventHandler<BaudRatesRequestEventArgs> BaudRatesRequest;
        event EventHandler<DefaultPortSetupRequestEventArgs> DefaultPortSetupRequest;
        event EventHandler<DataSourceRequestEventArgs> DataSourceRequest;
		event EventHandler<MonitoringPointCollectionRequestEventArgs> MonitoringPointCollectionRequest;
       
		event EventHandler<InterfaceEnableChangedEventArgs> InterfaceEnableChanged;
		/// <summary>
		/// Four click events share SharedPropertiesCancelEventArgs, so a handler cannot tell from
		/// the args type which click fired and must subscribe to each event separately.
		/// </summary>
		event EventHandler<SharedPropertiesCancelEventArgs> ReadOnlyTelegramOutFormatClick;
		event EventHandler<RequestPortSetupTranslationEventArgs> RequestPortSetupTranslation;
		event EventHandler<InterfaceValidationRequestEventArgs> InterfaceValidationRequest;
		event EventHandler<InterfaceChangedEventArgs> InterfaceChanged;
		event EventHandler<SharedPropertiesCancelEventArgs> InvalidSerialPortClick;
		event EventHandler<SharedPropertiesCancelEventArgs> InvalidEthernetInterfaceClick;

		event EventHandler<SharedPropertiesCancelEventArgs> AdvancedEthernetInterfaceClick;

		event EventHandler<RequestDefaultIpAddressEventArgs> RequestDefaultIpAddress;

		event EventHandler<DgnssInterfaceChangedEventArgs> DgnssInterfaceChanged;
		event EventHandler<DgnssFormatChangedEventArgs>    DgnssFormatChanged;


		/// <summary>
		/// Both lists are read-write, so the caller can swap a whole list and not only edit its
		/// items.
		/// </summary>
		List<SharedProperties> InterfaceList { get; set; }
		List<SharedProperties> AvaliableInterfaceList { get; set; }
        /// <summary>
        /// The flag's name says whether the current selection is kept; what the view actually does
        /// with it is up to the implementation.
        /// </summary>
        void InitializeList(bool preserveSelection);
        /// <summary>
        /// Apart from Enabled, every lookup member from here down is write-only: the caller pushes
        /// display tables in and cannot read them back from the view.
        /// </summary>
        IDictionary<EElectricalInterface, string> Electric { set; }
		IDictionary<EParity, string> Parity { set; }
		IDictionary<DgnssProperties.ERollBytes, string> DGNSSRollBytes { set; }
		IDictionary<DgnssProperties.E6of8, string> DGNSS6of8 { set; }
		ICollection<string> DGNSSRtcmSuppliers { set; }
        ICollection<string> DataBits { set; }
        ICollection<string> StopBits { set; }
        IDictionary<Int32, string> DgnssAntennas { set; }
        string[] FlowControl { set; }
        Dictionary<string, string> Protocol { set; }
        Dictionary<string, string> ProtocolIn { set; }
        Dictionary<string, string> ProtocolOut { set; }
        Dictionary<string, string> ProtocolInOut { set; }
        Dictionary<string, string> IpAddressMap { set; }
        bool Enabled { set; get; }

		/// <summary>
		/// The bool result gives the outcome and message holds the text; as an out parameter,
		/// message must be assigned on every normal return of an implementation.
		/// </summary>
		bool CheckForConflicts(out string message);
	}
}
