/*
 * Connects the network settings view to its model. PrepareForView loads the interfaces and gateway
 * from storage into view items, the user edits them, and PrepareForSave copies the edited items
 * back into the model, which writes them. When the model reports that the current operating system
 * does not support network changes, the view methods show or hide a placeholder control with an
 * explanation instead of the network view. A data change on a product with a remote PU sets a
 * restart request, which RequiresPuRestart reports once.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel;
using Taltezo.ClientConfiguration.Windowed.View;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Utils;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
	public class NetworkController : BaseController, ISubController
	{
		private INetworkModel _model;
		private INetworkView _view;
        /// <summary>
        /// Placeholder returned and shown instead of the network view when the operating system
        /// cannot take network changes; it is created once here and disposed in ShutDown.
        /// </summary>
        private NotAvailableView _notAvailableView;
        private TaltezoProduct _product;
        /// <summary>
        /// Set on each view data change when the product has a remote PU. RequiresPuRestart clears
        /// it once it has reported it, so the restart prompt appears once per batch of changes.
        /// </summary>
        private bool _requiresRestart;

        #region Construction

        public NetworkController(INetworkView view, INetworkModel model)
        {
            this._view = view;
            this._model = model;
            this._notAvailableView = new NotAvailableView();

            // Both handlers stay hooked for the controller's life: the view raises validation for
            // each entered address and DataChanged after edits.
            this._view.DataChanged += new EventHandler(_view_DataChanged);
            this._view.ValidatingIpAddress += new EventHandler<IpAddressValidationEventArgs>(OnValidatingIpAddress);
        }

        #endregion Construction

        #region Properties

        public INetworkView View
        {
            get
            {
                return this._view;
            }
        }

        public INetworkModel Model
        {
            get 
            {
                return this._model;
            }
        }

        #endregion Properties

        #region Event handling

        /// <summary>
        /// Forwards the view's change to listeners with this controller as sender, then recomputes
        /// whether a restart is needed. For a product without a remote PU the flag is reset to
        /// false, even if it was set earlier.
        /// </summary>
        void _view_DataChanged(object sender, EventArgs e)
        {
            if (this.DataChanged != null) 
                DataChanged(this, e);

            this._requiresRestart = TaltezoProductUtils.HasRemotePU(this.Product);
        }

        #endregion Event handling

        #region ISubController Members

        public event EventHandler DataChanged;

        public string Identifier
        {
            get { return "CommunicationInterface.Network"; }
        }

        /// <summary>
        /// The setter also passes the product to the view. The getter is protected, so outside code
        /// can only assign the product. ShowView reads it to choose between the MRC layout and the
        /// full layout.
        /// </summary>
        public TaltezoProduct Product
        {
            protected get
            {
                return this._product;
            }
            set
            {
                this._product = value;
                this._view.Product = value;
            }
        }

        /// <summary>
        /// Answers true at most once per pending change, because the flag is cleared before the
        /// restart instructions are returned. Otherwise the base class decides and fills message
        /// and caption.
        /// </summary>
        public override bool RequiresPuRestart(out string message, out string caption)
        {
            if (this._requiresRestart)
            {
                this._requiresRestart = false;
                message = "PU needs to be restarted to activate the changes.\r\n" +
                    "\nClose this tool, then select \"System | Restart | Processing Unit\"."; 
                caption = "Network settings changed";

                return true;
            }

            return base.RequiresPuRestart(out message, out caption);
        }

        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, SaveReason reason)
        {
            // Nothing is shown, so nothing is saved, for an operating system without network changes.
            if (!this._model.SupportsNetworkChanges(this.OperatingSystem))
                return true;

            // Builds fresh model items from the view rows, so the model's list is replaced as a
            // whole rather than merged. IP addresses are copied exactly as the view holds them.
            ICollection<NetworkInterfaceModelItem> interfaceCollection = 
                new List<NetworkInterfaceModelItem>(this._view.InterfaceCollection.Count);
            foreach (NetworkInterfaceViewItem nic in this._view.InterfaceCollection)
            {
                NetworkInterfaceModelItem newItem = new NetworkInterfaceModelItem();
                {
                    newItem.Interface = nic.Interface;
                    newItem.UsingDhcp = nic.UsingDhcp;
                    newItem.IpAddress = nic.IpAddress;
                    newItem.SubnetMask = nic.SubnetMask;
                }
                interfaceCollection.Add(newItem);
            }

            this._model.InterfaceCollection = interfaceCollection;

            // The gateway fields are written onto the model's existing Gateway object instead of
            // replacing it.
            this._model.Gateway.Interface = this._view.Gateway.Interface;
            this._model.Gateway.IpAddress = this._view.Gateway.IpAddress;
            this._model.Gateway.SubnetMask = this._view.Gateway.SubnetMask;

            // Apart from the unsupported case, which reports success, the outcome of the save is
            // the model's.
            return this._model.Save(storageContainer, this.OperatingSystem);
        }

        public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
        {
            if (!this._model.SupportsNetworkChanges(this.OperatingSystem))
            {
                // Cleared so that no earlier error status stays alongside the placeholder.
                ErrorStatusMessage = string.Empty;
                this._notAvailableView.Message = string.Format(@"Network changes are not supported for {0}",
                    this.OperatingSystem);
                return this._notAvailableView;
            }

            // With no container, or when loading fails, the view is returned without new data and
            // InitializeView is not called, so it keeps whatever it held before.
            if ((storageContainer != null) &&
                this._model.Load(storageContainer, this.OperatingSystem))
            {
                ICollection<NetworkInterfaceViewItem> interfaceCollection =
                    new List<NetworkInterfaceViewItem>(this._model.InterfaceCollection.Count);
                foreach (NetworkInterfaceModelItem nic in this._model.InterfaceCollection)
                {
                    NetworkInterfaceViewItem newItem = new NetworkInterfaceViewItem();
                    {
                        newItem.Interface = nic.Interface;
                        newItem.UsingDhcp = nic.UsingDhcp;
                        // For a DHCP interface the stored address is not shown, and the field is
                        // left empty.
                        newItem.IpAddress = nic.UsingDhcp ? string.Empty : nic.IpAddress;
                        newItem.SubnetMask = nic.SubnetMask;
                    }
                    interfaceCollection.Add(newItem);
                }

                this._view.InterfaceCollection = interfaceCollection;

                this._view.Gateway = new NetworkInterfaceViewItem()
                {
                    Interface = this._model.Gateway.Interface,
                    IpAddress = this._model.Gateway.IpAddress,
                    SubnetMask = this._model.Gateway.SubnetMask
                };

                // The panels are handed over only after the collection and the gateway are set, so
                // the view initializes with the loaded data.
                this._view.InitializeView(panels);
            }

            return this._view as CaldeviaUserControl;
        }

        public void ShowView()
        {
            if (!this._model.SupportsNetworkChanges(this.OperatingSystem))
            {
                this._notAvailableView.Show();
                return;
            }

            if (TaltezoProductUtils.IsMrc(this.Product))
            {
                // Hide the default gateway and DHCP options for MRC.
                this._view.ShowGateway = false;
                this._view.ShowDhcp = false;
            }
            else
            {
                this._view.ShowGateway = true;
                this._view.ShowDhcp = true;
            }

            this._view.ShowView();
        }

        public void HideView()
        {
            if (!this._model.SupportsNetworkChanges(this.OperatingSystem))
            {
                this._notAvailableView.Hide();
                return;
            }

            this._view.HideView();
        }

        /// <summary>
        /// Only the placeholder is disposed here; this controller does not release the network
        /// view.
        /// </summary>
        public void ShutDown()
        {
            this._notAvailableView.Dispose();
        }

        #endregion ISubController Members

        #region Methods

        /// <summary>
        /// Short-circuits: when the base class reports an error, its message is kept and the model
        /// is not checked. Otherwise the model's check decides, and its message replaces the
        /// base's.
        /// </summary>
        public override bool CheckForErrors(out string message)
        {
            return base.CheckForErrors(out message) || this._model.CheckForErrors(out message);
        }

        private void OnValidatingIpAddress(object sender, IpAddressValidationEventArgs e)
        {
            IPAddress ipAddress;
            if (IPAddress.TryParse(e.IpAddress, out ipAddress))
            {
                e.ValidationResult = true;
                return;
            }

            if (e.IsGateway)
            {
                if (NetworkModel.IpAddressIsEmpty(e.IpAddress))
                {
                    e.ValidationResult = true;
                    return;
                }

                e.Message = "The value given as address is not a valid IP address";
                e.ValidationResult = false;
                return;
            }

            e.Message = "The value given as address is not a valid IP address";
            e.ValidationResult = false;
        }

        #endregion Methods
    }
}
