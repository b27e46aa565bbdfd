/*
 * A sub-controller for network interface settings that copies data between an INetworkModel and an
 * INetworkView. PrepareForView loads the model from storage and fills the view with one item per
 * interface plus the gateway. PrepareForSave builds model items from the view and saves them. When
 * the model reports that the current OperatingSystem does not support network changes, a
 * NotAvailableView with a message takes the real view's place in PrepareForView, ShowView and
 * HideView. The controller also answers the view's IP address validation requests and re-raises
 * the view's DataChanged as its own.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.View;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
    public class NetworkController : BaseController, ISubController
    {
        private INetworkModel _model;
        private INetworkView _view;
        private NotAvailableView _notAvailableView;
        /// <summary>
        /// Pushed into the view by the setter and read by ShowView to decide whether the gateway
        /// and DHCP controls are visible.
        /// </summary>
        private TaltezoProduct _product;

        public NetworkController(INetworkView view, INetworkModel model)
        {
            _view = view;
            _model = model;
            // The fallback view is created once here and disposed in ShutDown.
            _notAvailableView = new NotAvailableView();
            _view.DataChanged += _view_DataChanged;
            _view.ValidatingIpAddress += OnValidatingIpAddress;

        }

        public INetworkView View
        {
            get { return _view; }
        }

        public INetworkModel Model
        {
            get { return _model; }
        }


        private void _view_DataChanged(object sender, EventArgs e)
        {
            // Re-raised with this controller as the sender.
            if (DataChanged != null)
                DataChanged(this, e);
        }

        #region ISubController Members

        public event EventHandler DataChanged;

        public string Identifier
        {
            get { return "CommunicationInterface.Network"; }
        }


        public TaltezoProduct Product
        {
            protected get
            {
                return _product;
            }
            set
            {
                this._product = value;
                this._view.Product = value;
            }
        }


        public override bool HasErrors
        {
            get
            {
                // Errors from either the base controller or the model count.
                return base.HasErrors || _model.HasErrors;
            }
        }

        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals)
        {
            // Fresh model items are built from every view item, and the model's collection is
            // replaced as a whole, not merged.
            var networkInterfaceCollection = new List<NetworkInterfaceModelItem>(_view.InterfaceCollection.Count);

            foreach (var viewItem in _view.InterfaceCollection)
            {
                NetworkInterfaceModelItem modelItem = new NetworkInterfaceModelItem()
                {
                    Interface = viewItem.Interface,
                    UsingDhcp = viewItem.UsingDhcp,
                    IpAddress = viewItem.IpAddress,
                    SubnetMask = viewItem.SubnetMask
                };

                networkInterfaceCollection.Add(modelItem);
            }

            this._model.InterfaceCollection = networkInterfaceCollection;
            // Gateway fields are copied onto the model's existing Gateway object, which is
            // dereferenced and so must not be null.
            this._model.Gateway.Interface = _view.Gateway.Interface;
            this._model.Gateway.IpAddress = _view.Gateway.IpAddress;
            this._model.Gateway.SubnetMask = _view.Gateway.SubnetMask;

            return _model.Save(storageContainer, OperatingSystem);
        }

        public Taltezo.UI.Controls.CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
        {
            if (!_model.SupportsNetworkChanges(OperatingSystem))
            {
                // The status message is cleared and the placeholder is returned, so the model is
                // never loaded in this case.
                ErrorStatusMessage = string.Empty;
                _notAvailableView.Message = "Network changes are not supported for " + OperatingSystem.ToString();
                return _notAvailableView;
            }
            if (storageContainer != null)
            {
                // If the container is null or loading fails, the view keeps its previous contents
                // but is still returned below.
                if (_model.Load(storageContainer, OperatingSystem))
                {
                    var availableInterfacesCollection = new List<NetworkInterfaceViewItem>(_model.InterfaceCollection.Count);

                    NetworkInterfaceViewItem viewItem;
                    foreach (var modelItem in _model.InterfaceCollection)
                    {
                        // For a DHCP interface the view shows an empty IP address instead of the
                        // stored one.
                        viewItem = new NetworkInterfaceViewItem()
                                       {
                                           Interface = modelItem.Interface,
                                           UsingDhcp = modelItem.UsingDhcp,
                                           IpAddress = modelItem.UsingDhcp ? String.Empty : modelItem.IpAddress,
                                           SubnetMask = modelItem.SubnetMask
                                       };                   

                        availableInterfacesCollection.Add(viewItem);
                    }

                    this._view.InterfaceCollection = availableInterfacesCollection;
                    // The gateway view item is rebuilt from the model, and its UsingDhcp stays at
                    // its default.
                    this._view.Gateway = new NetworkInterfaceViewItem() { Interface = this._model.Gateway.Interface, IpAddress = this._model.Gateway.IpAddress, SubnetMask = this._model.Gateway.SubnetMask };
                    // Runs after the interface list and gateway are assigned, so initialization
                    // sees the loaded data.
                    this._view.InitializeView(panels);
                }
            }
            return _view as Taltezo.UI.Controls.CaldeviaUserControl;
        }

        public void ShowView()
        {
            // Repeats the support check from PrepareForView, so show and hide act on whichever
            // control that method returned.
            if (!_model.SupportsNetworkChanges(OperatingSystem))
            {
                _notAvailableView.Show();
                return;
            }
            //Set visibility for Gateway and Dhcp features based product flag
            if (TaltezoProductUtils.IsMrc(Product) == true)
            {
                // When TaltezoProductUtils.IsMrc is true for Product, the gateway and DHCP
                // controls are hidden; every other product shows both.
                _view.ShowGateway = false;
                _view.ShowDhcp = false;
            }
            else
            {
                _view.ShowGateway = true;
                _view.ShowDhcp = true;
            }
            _view.ShowView();
        }

        public void HideView()
        {
            if (!_model.SupportsNetworkChanges(OperatingSystem))
            {
                _notAvailableView.Hide();
                return;
            }
            _view.HideView();
        }

        public void ShutDown()
        {
            // Only the fallback view is disposed here; _view is not.
            _notAvailableView.Dispose();
        }

        #endregion



        private void OnValidatingIpAddress(object sender, IpAddressValidationEventArgs e)
        {
            System.Net.IPAddress ipAddress;
            // Any string that IPAddress.TryParse accepts passes, whether it is a gateway or an
            // interface address.
            if (System.Net.IPAddress.TryParse(e.IpAddress, out ipAddress))
            {
                e.ValidationResult = true;
            }
            else if (e.IsGateway)
            {
                // A gateway may also be left empty, as judged by NetworkModel.IpAddressIsEmpty; an
                // unparsable interface address always fails.
                if (NetworkModel.IpAddressIsEmpty(e.IpAddress))
                {
                    e.ValidationResult = true;
                }
                else
                {
                    e.Message = "The value given as address is not a valid IP address";
                    e.ValidationResult = false;
                }
            }
            else
            {
                e.Message = "The value given as address is not a valid IP address";
                e.ValidationResult = false;
            }
        }
    }
}
