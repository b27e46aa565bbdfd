/*
 * Binds a status-events view to its model for editing a port setup, a network interface and a TCP
 * port. The constructor fills the view's interface lists once. PrepareForView loads the model from
 * a storage container and copies its values into the view through Load. PrepareForSave copies the
 * view's values back through Save, then lets the model write them to the container. Change events
 * from the view are raised again with this controller as the sender.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.View;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Utils;
using Taltezo.ClientConfiguration.Windowed.Model;
using Taltezo.UI.Controls;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;

namespace Taltezo.ClientConfiguration.Windowed.Controller
{
    public class StatusIfEventsController : BaseController, ISubController 
	{
		private IStatusIfEventsModel _model;
		private IStatusIfEventsView _view;

		private TaltezoProduct _product;

		public StatusIfEventsController(IStatusIfEventsView view, IStatusIfEventsModel model)
		{
			_view = view;
			_model = model;
			_view.DataChanged += (sender, e) => { if (DataChanged != null) DataChanged(this, e); };

			List<String> ipInterfaces = new List<string>();
			List<String> comInterfaces = new List<string>();

			// "any" and "---" are placed first in the two lists, ahead of the interface names the
			// model supplies.
			ipInterfaces.Add("any");
			ipInterfaces.AddRange(_model.GetIpNetworkInterfaceNames());
			comInterfaces.Add("---");
			comInterfaces.AddRange(_model.GetSerialNetworkInterfaceNames());


			_view.PopulateIpNetworkInterfaceList(ipInterfaces.ToArray());
			_view.PopulateSerialNetworkInterfaceList(comInterfaces.ToArray());
		}

		public void Load()
		{
			// The view is hidden while it is cleared and refilled, then shown again. The numeric
			// TCP port reaches the view as text.
			_view.HideView();
			_view.Clear();
			_view.PortSetup = _model.PortSetup;
			_view.NetworkInterface = _model.NetworkInterface;
			_view.TcpPort = _model.TcpPort.ToString();
			_view.ShowView();
		}

		public bool Save()
		{
			_model.PortSetup = _view.PortSetup;
			_model.NetworkInterface = _view.NetworkInterface;
            
            // Port setup and interface are written to the model before this parse. A false return
            // for non-numeric or out-of-range text, such as "70000" (above 65535), therefore
            // leaves those two updated and the port unchanged.
            ushort tcpport;
            if (!ushort.TryParse(_view.TcpPort, out tcpport))
                return false;

            _model.TcpPort = tcpport;
          
			return true;
		}

		public event EventHandler DataChanged;

		public string Identifier
		{
			get { return "CommunicationInterface.Status.Events"; }
		}

		public TaltezoProduct Product
		{
			set { _product = value; }
		}

		public CaldeviaUserControl PrepareForView(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals, System.Collections.Generic.IDictionary<string, Taltezo.ClientConfiguration.Windowed.Model.DataEntity.ConfigurationPanelSpecification> panels)
		{
			// With a null container nothing is loaded and the view is returned as it is. A failed
			// model load is reported through ErrorStatusMessage and returns null.
			if (storageContainer != null)
			{
				if (!_model.Load(storageContainer))
				{
                    ErrorStatusMessage = "Status events: Loading parameters failed.";
					return null;
				}
				Load();
			}
			return _view as CaldeviaUserControl;
		}

		/// <summary>
		/// The save reason is ignored, so both overloads behave the same.
		/// </summary>
		public bool PrepareForSave(IStorageContainer storageContainer, System.Collections.Generic.IDictionary<string, IStorageContainer> externals, Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation.SaveReason reason) { return PrepareForSave(storageContainer, externals); }

		public bool PrepareForSave(IStorageContainer storageContainer, IDictionary<string, IStorageContainer> externals)
		{
			if (storageContainer != null)
			{
				if (!Save())
					return false;

				return _model.Save(storageContainer);
			}
			// A null container counts as a failed save.
			return false;
		}

		public void ShowView()
		{
			// The view stays enabled only if it already was and ValidNetworkInterfaceMapper is
			// true. This method never re-enables a view that is disabled.
			_view.Enabled = _view.Enabled && ValidNetworkInterfaceMapper;
			_view.ShowView();
		}

		public void HideView()
		{
			_view.HideView();
		}

		public void ShutDown()
		{
			// Do nothing don't own the view
		}
	}
}
