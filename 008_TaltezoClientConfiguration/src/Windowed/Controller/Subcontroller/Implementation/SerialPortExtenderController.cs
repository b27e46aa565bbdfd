/*
 * Connects the serial port extender's settings panel to its model. The constructor subscribes to
 * the view's events and fills the type list. PrepareForView loads the model for the current
 * operating system and gives the view its initial address and type. PrepareForSave copies the
 * edited values back and saves them. Address edits are checked as IP addresses, and a
 * configuration request opens the address as an HTTP URI.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Conversion;
using Taltezo.Services.Utils;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
    /// <summary>
    /// Panel for the serial port extender: its IP address and, where the model reads it (the Linux
    /// and GNSS operating systems), its type. "Open configuration" shows the extender's own web
    /// pages at the address.
    /// </summary>
    public class SerialPortExtenderController : BaseController, ISubController
    {
        private readonly ISerialPortExtenderModel _model;
        private readonly ISerialPortExtenderView _view;

        public event EventHandler DataChanged;

        public SerialPortExtenderController(ISerialPortExtenderModel model, ISerialPortExtenderView view)
        {
            _model = model;
            _view = view;
            _view.DataChanged += OnViewDataChanged;
            _view.ValidatingAddress += OnValidatingAddress;
            _view.ShowConfigurationDialogRequest += OnShowConfigurationDialogRequest;

            // Each enum member is listed with its display text from the model, so the list follows
            // the enum without changes here.
            Dictionary<SerialPortExtenderType, string> types = new Dictionary<SerialPortExtenderType, string>();
            foreach (SerialPortExtenderType type in Enum.GetValues(typeof(SerialPortExtenderType)))
                types.Add(type, SerialPortExtenderModel.SerialPortExtenderTypeToString(type));
            _view.ExtenderTypeDataSource = types;
        }

        public string Identifier
        {
            get { return "CommunicationInterface.SerialPortExtender"; }
        }

        /// <summary>
        /// The product is ignored because nothing in this panel depends on it.
        /// </summary>
        public TaltezoProduct Product { set { } }

        public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, IDictionary<string, ConfigurationPanelSpecification> panels)
        {
            // When loading fails, the panel is not shown: null is returned and the error text is
            // left in ErrorStatusMessage for the caller.
            if (!_model.Load(storageContainer, OperatingSystem))
            {
                ErrorStatusMessage = "Serial port extender: Loading parameters failed.";
                return null;
            }
            // The model reads and stores the type only for the Linux and GNSS operating systems. No
            // part names the application that adds and removes the extender's ports, so its button
            // stays hidden.
            _view.ExtenderTypeVisible = OperatingSystem == EngineNetworkInterfaceMapper.EOS.Linux || OperatingSystem == EngineNetworkInterfaceMapper.EOS.GNSS;
            _view.AddRemovePortButtonVisible = false;
            _view.Address.InitialValue = _model.Address;
            _view.ExtenderType.InitialValue = _model.Type;
            // The as cast gives null if the view is not a CaldeviaUserControl.
            return _view as CaldeviaUserControl;
        }

        public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, SaveReason reason)
        {
            // The view's values are copied into the model before Save, so the user's edits are
            // what gets stored; Save's result is returned unchanged.
            _model.Address = _view.Address.Value;
            _model.Type = _view.ExtenderType.Value;
            return _model.Save(storageContainer, OperatingSystem);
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
            _view.Dispose();
        }

        private void OnViewDataChanged(object sender, EventArgs e)
        {
            // The event is raised again with this controller as sender, so subscribers see the
            // subcontroller rather than the view.
            if (DataChanged != null)
                DataChanged(this, e);
        }

        private void OnValidatingAddress(object sender, ValidationEventArgs<string> e)
        {
            IPAddress address;
            // IPAddress.TryParse decides validity; on failure the message is set for the view to
            // show.
            if (IPAddress.TryParse(e.Value, out address))
            {
                e.ValidationResult = true;
            }
            else
            {
                e.Message = "The value given as address is not a valid IP address";
                e.ValidationResult = false;
            }
        }

        private void OnShowConfigurationDialogRequest(object sender, EventArgs e)
        {
            _view.ShowConfigurationDialog(new UriBuilder(Uri.UriSchemeHttp, _view.Address.Value).Uri);
        }
    }
}
