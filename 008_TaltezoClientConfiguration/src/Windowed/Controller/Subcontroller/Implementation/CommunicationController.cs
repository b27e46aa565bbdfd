/*
 * Connects the I/O interface view to its model. Most view events are requests: the handler fills
 * the event arguments synchronously with a list, dictionary or default that the model builds from
 * the interface's shared properties. Edit events push the changed interface into the model.
 * PrepareForView loads the model from the storage container and copies its option lists into the
 * view before the view builds itself, and PrepareForSave writes the model back. Every data change
 * re-raises DataChanged and decides whether the next RequiresPuRestart call asks for an engine
 * restart.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.HmiLib.Network;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.MRU;
using Taltezo.Services.Utils;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
    /// <summary>
    /// Sub-controller of the I/O interfaces: the model loads the interfaces (serial, UDP, analog) with
    /// their input and output telegrams from the configuration, the view edits them and asks the model
    /// for every list it offers, the model checks an interface against the others (port conflicts) and
    /// writes them back.
    /// </summary>
    public class CommunicationController : BaseController, ISubController
    {
        private readonly ICommunicationModel _model;
        private readonly ICommunicationView _view;
        private TaltezoProduct _product;
        /// <summary>
        /// Set on each data change and cleared when RequiresPuRestart reports it, so the restart
        /// prompt appears once per set of changes.
        /// </summary>
        private bool _requiresRestart;

        public CommunicationController(ICommunicationView view, ICommunicationModel model)
        {
            _view = view;
            _model = model;

            _view.DataChanged += OnViewDataChanged;
            _view.FormatCollectionRequested += (s, e) => e.FormatList = _model.ConstructFormatList(e.Type, e.Properties);
            _view.InterfaceCollectionRequest += (s, e) => e.InterfaceCollection = _model.ConstructInterfaceList(e.InterfaceType, e.Properties);
            _view.MruProtocolCollectionRequest += OnMruProtocolCollectionRequest;
            _view.NetworkDirectionCollectionRequest += (s, e) => e.DirectionDictionary = _model.ConstructNetworkDirectionDictionary(e.Properties);
            _view.AvaliableIOTypesRequest += (s, e) => e.IoTypesDictionary = _model.ConstructAvaliableIOTypes(e.Properties);
            _view.BaudRatesRequest += (s, e) => e.BaudRates = _model.ConstructBaudRates();
            _view.DefaultPortSetupRequest += (s, e) => e.Setup = _model.CreateValidPortSetup(e.Type, e.Properties);
            _view.DataSourceRequest += OnDataSourceRequest;
            _view.MonitoringPointCollectionRequest += (s, e) => e.MonitoringPoints = _model.ConstructMonitoringPointCollection(e.Properties);
            // The model is updated before DataChanged is raised, so listeners see the new enabled
            // state.
            _view.InterfaceEnableChanged += (s, e) => { _model.UpdateInterface(e.Interface, e.Enabled); OnViewDataChanged(s, EventArgs.Empty); };
            _view.ReadOnlyTelegramOutFormatClick += OnReadOnlyInterfaceClick;
            _view.RequestPortSetupTranslation += (s, e) => e.TranslatedPortString = _model.TranslatePortString(e.Properties, e.Raw);
            _view.CascadingUpdate += (s, e) => _model.UpdateAllIntefacesOfType(e.Interface, e.PropertyName);
            _view.InterfaceValidationRequest += OnInterfaceValidationRequest;
            _view.InterfaceChanged += OnInterfaceChanged;
            _view.DgnssFormatChanged += OnInterfaceChanged;
            // A broadcast protocol is checked before multicast. Any other protocol type gets a
            // unicast default address.
            _view.RequestDefaultIpAddress += (s, e) => e.DefaultIpAddress = _model.CreateValidDefaultEthernetAddress(
                UdpPortSetup.IsBroadCast(e.ProtocolType) ? NetworkType.Broadcast : UdpPortSetup.IsMulticast(e.ProtocolType) ? NetworkType.Multicast : NetworkType.Unicast);
        }

        public ICommunicationView View { get { return _view; } }

        public ICommunicationModel Model { get { return _model; } }

        #region ISubController
        public event EventHandler DataChanged;

        public string Identifier
        {
            get { return "CommunicationInterface.IO"; }
        }

        public TaltezoProduct Product
        {
            // Readable only by this class and derived ones. OnViewDataChanged reads it to decide
            // on a restart.
            protected get { return _product; }
            set
            {
                _product = value;
                // The interface entities read the product (their format lists, port rules) from SharedProperties.
                SharedProperties.Product = value;
                _model.Product = value;
                _view.Product = value;
            }
        }

        public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
        {
            // Must run before the view assignments below, which read the model's lists. A load
            // error goes to ErrorStatusMessage instead of stopping the preparation.
            _model.InitializeData(storageContainer, externals);
            ErrorStatusMessage = _model.InitializeDataErrorMessage;

            _view.Electric = _model.Electric;
            _view.Parity = new List<string>(_model.Parity.Values);
            _view.DGNSSRollBytes = _model.DGNSSRollBytes;
            _view.DGNSS6of8 = _model.DGNSS6of8;
            _view.DGNSSRtcmSuppliers = _model.DGNSSRtcmSuppliers;
            _view.DgnssAntennas = _model.DGNSSAntennas;
            _view.DataBits = _model.DataBits;
            _view.StopBits = _model.StopBits;
            _view.Protocol = _model.Protocol;
            _view.ProtocolIn = _model.ProtocolIn;
            _view.ProtocolOut = _model.ProtocolOut;
            _view.ProtocolInOut = _model.ProtocolInOut;
            _view.IpAddressMap = GetIpAddressMap();
            _view.InterfaceList = _model.OutList;
            // The view builds its panels only after all option lists are set, and then fills the
            // interface list.
            _view.InitializeView(panels);
            _view.InitializeList(false);

            // A view that is not a CaldeviaUserControl makes this return null.
            return _view as CaldeviaUserControl;
        }

        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, SaveReason reason)
        {
            // The save reason does not change what is written.
            return _model.Save(storageContainer, externals);
        }

        public void ShowView()
        {
            _view.ShowView();
        }

        public void HideView()
        {
            _view.HideView();
        }

        public void ShutDown()
        {
        }

        /// <summary>An interface in conflict with another, or an invalid one, keeps the changes from being applied.</summary>
        public override bool CheckForErrors(out string message)
        {
            // The base check runs first, then the model's check, then view conflicts. The message
            // comes from the first check that fails.
            if (base.CheckForErrors(out message) || _model.CheckForErrors(out message))
                return true;
            if (_view.HasConflicts)
            {
                message = "Some interfaces are in conflict with each other";
                return true;
            }
            return false;
        }

        public override bool RequiresPuRestart(out string message, out string caption)
        {
            if (_requiresRestart)
            {
                // Clearing the flag here makes the restart request a one-time answer.
                _requiresRestart = false;
                message = "The NavEngine needs to be restarted to activate the interface changes.";
                caption = "Interfaces changed";
                return true;
            }
            return base.RequiresPuRestart(out message, out caption);
        }
        #endregion

        #region View requests
        private void OnViewDataChanged(object sender, EventArgs e)
        {
            // Each change overwrites the flag, so a restart is requested only when the current
            // product has a remote processing unit.
            _requiresRestart = TaltezoProductUtils.HasRemotePU(Product);
            var handler = DataChanged;
            if (handler != null)
                handler(this, e);
        }

        private void OnInterfaceChanged(object sender, InterfaceChangedEventArgs e)
        {
            // The enabled state passed to the model is the inverse of the interface's IsDisabled
            // flag.
            _model.UpdateInterface(e.Interface, !e.Interface.IsDisabled);
            OnViewDataChanged(sender, EventArgs.Empty);
        }

        private void OnInterfaceValidationRequest(object sender, InterfaceValidationRequestEventArgs e)
        {
            string message;
            e.ValidationResult = _model.ValidateInterface(e.Interface, out message);
            e.ValidationMessage = message;
            // A valid interface clears the status message, and an invalid one shows its validation
            // message.
            ErrorStatusMessage = e.ValidationResult ? string.Empty : message;
        }

        private void OnDataSourceRequest(object sender, DataSourceRequestEventArgs e)
        {
            Type dataSourceType;
            e.DataSource = _model.ConstructDataSource(e.Properties, e.Type, out dataSourceType);
            e.DataSourceType = dataSourceType;
        }

        /// <summary>A read-only (system defined) interface becomes one the user can edit.</summary>
        private void OnReadOnlyInterfaceClick(object sender, SharedPropertiesCancelEventArgs e)
        {
            ISharedProperties properties = e.Interface;
            // The model may replace the object by reference. The replacement is handed back to the
            // view through the event arguments.
            _model.MakeInterfaceUserEditable(ref properties);
            e.Interface = properties;
        }

        private void OnMruProtocolCollectionRequest(object sender, MruProtocolCollectionRequestEventArgs e)
        {
            e.ProtocolList = _model.ConstructMruProtocolList(e.Properties);
        }
        #endregion
    }
}
