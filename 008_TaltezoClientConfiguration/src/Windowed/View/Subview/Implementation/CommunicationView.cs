#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using static Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity.DgnssProperties;
using Taltezo.ClientConfiguration.Windowed.View.Common;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using static Taltezo.HmiLib.Network.SerialPortSetup;
using Taltezo.UI.Controls;

#endregion

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    /// <summary>
    /// Class handling the communication tab in the client configuration.
    /// </summary>
    public partial class CommunicationView : BaseView, ICommunicationView
    {
        #region Constants

        /// <summary>
        /// The height of the collection editor when expanded.
        /// </summary>
        private const int IO_LIST_EXPANDED_HEIGHT = -1;

        /// <summary>
        /// The height of the collection editor when collapsed.
        /// </summary>
        private const int IO_LIST_COLLAPSED_HEIGHT = 150;

        #endregion

        /// <summary>
        /// The events performed by this view.
        /// </summary>
        #region Events

        #region Publisher

        /// <summary>
        /// Event raised when the configuration should be updated.
        /// </summary>
        public event EventHandler ConfigurationChanged;

        /// <summary>
        /// Event raised when the interface enable property has changed.
        /// </summary>
        public event EventHandler<InterfaceEnableChangedEventArgs> InterfaceEnableChanged;

        /// <summary>
        /// Event raised when the view requests a list of formats.
        /// </summary>
        public event EventHandler<FormatCollectionRequestEventArgs> FormatCollectionRequested;

        /// <summary>
        /// Event raised when the a list of interfaces are requested.
        /// </summary>
        public event EventHandler<InterfaceCollectionRequestEventArgs> InterfaceCollectionRequest;

        /// <summary>
        /// Event raised when a list of networkdirections are requested.
        /// </summary>
        public event EventHandler<NetworkDirectionCollectionRequestEventArgs> NetworkDirectionCollectionRequest;

        /// <summary>
        /// Event raised when the available telegram types for this configuration
        /// are requested.
        /// </summary>
        public event EventHandler<AvaliableIOTypesRequestEventArgs> AvaliableIOTypesRequest;

        /// <summary>
        /// Event raised when a list of available baudrates are requested.
        /// </summary>
        public event EventHandler<BaudRatesRequestEventArgs> BaudRatesRequest;

        /// <summary>
        /// Event raised when the default interface setup is requested.
        /// </summary>
        public event EventHandler<DefaultPortSetupRequestEventArgs> DefaultPortSetupRequest;

        /// <summary>
        /// Event raised when a list of possible datasources is requested.
        /// </summary>
        public event EventHandler<DataSourceRequestEventArgs> DataSourceRequest;

        /// <summary>
        /// Event raised when a list of monitoring points is requested.
        /// </summary>
        public event EventHandler<MonitoringPointCollectionRequestEventArgs> MonitoringPointCollectionRequest;

        /// <summary>
        /// Event raised when the read only telegram out format is clicked.
        /// </summary>
        public event EventHandler<SharedPropertiesCancelEventArgs> ReadOnlyTelegramOutFormatClick;

        /// <summary>
        /// Event raised when the view needs a string translation for Interface.Setup.
        /// </summary>
        public event EventHandler<RequestPortSetupTranslationEventArgs> RequestPortSetupTranslation;

        /// <summary>
        /// Event raised when validation of an interface is requested.
        /// </summary>
        public event EventHandler<InterfaceValidationRequestEventArgs> InterfaceValidationRequest;

        #endregion

        #endregion

        #region Fields

        /// <summary>
        /// Dictionary of all possible electronic interfaces.
        /// </summary>
        private IDictionary<EElectricalInterface, string> _electric;

        /// <summary>
        /// Dictionary of all possible parity options.
        /// </summary>
        private IDictionary<EParity, string> _parity;

        /// <summary>
        /// Collection of DGNSS formats 
        /// </summary>
        private List<string> _mp;

        /// <summary>
        /// Collection of RollBytes options.
        /// </summary>
        private IDictionary<ERollBytes, string> _dgnssRollBytes;

        /// <summary>
        /// Collection of eights options.
        /// </summary>
        private IDictionary<E6of8, string> _dgnss6of8;

        /// <summary>
        /// List of DGNSS RTCM supplier names.
        /// </summary>
        private ICollection<string> _dgnssRtcmSuppliers;

        /// <summary>
        /// The options for data bits
        /// </summary>
        private ICollection<string> _dataBits;
        
        /// <summary>
        /// The options for stop bits
        /// </summary>
        private ICollection<string> _stopBits;
        
        /// <summary>
        /// The options for DGNSS antenna
        /// </summary>
        private IDictionary<int, string> _dgnssAntennas;

        /// <summary>
        /// The options for Flow control types.
        /// </summary>
        private string[] _flowControl;
        
        /// <summary>
        /// The options for protocols.
        /// </summary>
        private Dictionary<string, string> _protocol, _protocolIn, _protocolOut, _protocolInOut;

        #endregion
        
        #region private variables

        /// <summary>
        /// Contains the designer components.
        /// </summary>
        private IContainer components;

        #endregion

        #region Designer

        /// <summary>
        /// GroupBox containing the input and output list.
        /// </summary>
        private CaldeviaGroupBox grpInputOutputList;

        /// <summary>
        /// Collection editor for inputs and outputs.
        /// </summary>
        private CommunicationConfigurationGrid inputOutputList;

        /// <summary>
        /// Main scrolling panel.
        /// </summary>
        private CaldeviaScrollPanel pnlConfiguration;

        /// <summary>
        /// Label describing the overall status of the communication.
        /// </summary>
        private CaldeviaLabel lblStatusLabel;

        /// <summary>
        /// Public, unlike the other designer fields, so code outside this view can reach this
        /// picture box directly. Renaming it or narrowing its access can break any such caller.
        /// </summary>
        public PictureBox pbLed;

        /// <summary>
        /// Panel for conflict content in this view.
        /// </summary>
        private CaldeviaPanel conflictPanel;

        /// <summary>
        /// Table layout placeholder for the top grid area of this view.
        /// </summary>
        private TableLayoutPanel tblTopGridPlaceHolder;

        /// <summary>
        /// Table layout placeholder for the Mrc filter area of this view.
        /// </summary>
        private TableLayoutPanel tblMrcFilterPlaceHolder;

        /// <summary>
        /// Label for the Mrc junction box choice.
        /// </summary>
        private CaldeviaLabel lblMrcJunctionBox;

        /// <summary>
        /// Panel kept under its designer-given name.
        /// </summary>
        private CaldeviaPanel caldeviaPanel1;

        /// <summary>
        /// Protected rather than private, so views deriving from this class can read or set the
        /// junction box choice. The same holds for the two radio buttons below. Renaming any of the
        /// three can break those derived views.
        /// </summary>
        protected CaldeviaRadioButton radMrcJunctionBoxNone;

        /// <summary>
        /// Radio button for the Mrc junction box 4 choice.
        /// </summary>
        protected CaldeviaRadioButton radMrcJunctionBox4;

        /// <summary>
        /// Radio button for the Mrc junction box 3 choice.
        /// </summary>
        protected CaldeviaRadioButton radMrcJunctionBox3;

        #endregion
    }
}
