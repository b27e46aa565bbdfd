/*
 * Connects a data pool view to its model for editing a data pool name, a network interface, and a
 * UDP address and port. The constructor subscribes to the view's change and validation events. The
 * validation handlers reject bad input and set the model's current value as the original.
 * PrepareForView first fills the interface list, labelling each logical name with its IP address
 * from GetIpAddressMap, then loads the model and the view. PrepareForSave reverses that path and
 * strips the address label before the interface name reaches the model.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.View;
using Taltezo.ClientConfiguration.Windowed.Model;
using Taltezo.HmiLib.VesselShape.Model;
using Taltezo.Services.Utils;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.HmiLib.Utils;
using System.Net;
using Taltezo.Services.i18n;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
	public class DataPoolController : BaseController, ISubController
	{
		private IDataPoolModel _model;
		private IDataPoolView _view;
		
		private TaltezoProduct _product;


		public DataPoolController(IDataPoolView view, IDataPoolModel model)
		{
			_view = view;
			_model = model;

			_view.DataChanged += new EventHandler(_view_DataChanged);

			_view.ValidatingUdpAddress += new EventHandler<ValidationEventArgs<string>>(OnValidatingUdpAddress);
			_view.ValidatingUdpPort += new EventHandler<ValidationEventArgs<string>>(OnValidatingUdpPort);
		}

		/// <summary>
		/// Accepts integers from 1025 to 65535 parsed with the framework culture, so 1024 is
		/// rejected and 65535 is accepted. Out-of-range and non-numeric input get different
		/// messages. On either failure, OriginalValue is set to the model's current port as text.
		/// </summary>
		private void OnValidatingUdpPort(object sender, ValidationEventArgs<string> e)
		{
			int value;
			if (int.TryParse(e.Value, System.Globalization.NumberStyles.Integer, ENFormat.FrameworkCulture, out value))
			{
				if (value > 1024 && value <= 65535)
				{
					e.ValidationResult = true;
				}
				else
				{
					e.Message = "Port should have a value in the range <1024, 65535]";
					e.ValidationResult = false;
					e.OriginalValue = _model.UdpPort.ToString(ENFormat.FrameworkCulture);
				}
			}
			else
			{
				e.Message = "Port should be number";
				e.ValidationResult = false;
				e.OriginalValue = _model.UdpPort.ToString(ENFormat.FrameworkCulture);
			}

		}

		/// <summary>
		/// Any text IPAddress.TryParse accepts passes. On failure, OriginalValue is the model's
		/// current address as text.
		/// </summary>
		private void OnValidatingUdpAddress(object sender, ValidationEventArgs<string> e)
		{
			IPAddress ipAddress;
			if (IPAddress.TryParse(e.Value, out ipAddress))
				e.ValidationResult = true;
			else
			{
				e.Message = "The value given as address is not a valid IP address";
				e.ValidationResult = false;
				e.OriginalValue = _model.UdpAddress.ToString();
			}
		}

		private void _view_DataChanged(object sender, EventArgs e)
		{
			if (DataChanged != null)
				DataChanged(this, e);
		}
		#region ISubController Members

		public void Load()
		{
			_view.HideView();
			_view.Clear();

			_view.DataPoolName = _model.DataPoolName;
			_view.NetworkInterface = _model.NetworkInterface;
			_view.UdpAddress = _model.UdpAddress.ToString();
			_view.UdpPort = _model.UdpPort.ToString();

			_view.ShowView();
		}

		public bool Save()
		{
            _model.DataPoolName = _view.DataPoolName;
            // Keeps the text before the first " (", which undoes the "name (address)" label built
            // by PopulateNetworkInterfaceList. A name without that label passes through whole.
            _model.NetworkInterface = _view.NetworkInterface.Split(new string[] { " (" }, StringSplitOptions.None)[0];

			IPAddress address;
			// Name and interface are stored before these parses, so a false return leaves them
			// updated. This parse accepts any port from 0 to 65535, a wider range than the
			// validation handler allows.
			if (!IPAddress.TryParse(_view.UdpAddress, out address))
				return false;
			_model.UdpAddress = address;

			ushort port;
			if (!ushort.TryParse(_view.UdpPort, out port))
				return false;
			_model.UdpPort = port;

			return true;
		}

		public event EventHandler DataChanged;

		public string Identifier
		{
			get { return "CommunicationInterface.DataPool"; }
		}

		public Taltezo.Services.Utils.TaltezoProduct Product
		{
			set { _product = value; }
		}

		public Taltezo.UI.Controls.CaldeviaUserControl PrepareForView(Taltezo.HmiLib.VesselShape.Model.IStorageContainer storageContainer, IDictionary<string, Taltezo.HmiLib.VesselShape.Model.IStorageContainer> externals, System.Collections.Generic.IDictionary<string, ConfigurationPanelSpecification> panels)
		{
			// The interface list is rebuilt on every call, even when the container is null and no
			// model data is loaded.
			PopulateNetworkInterfaceList(GetIpAddressMap());

			if (storageContainer != null)
			{

				if (!_model.Load(storageContainer))
				{
                    ErrorStatusMessage = "DataPool: Loading parameters failed.";
					return null;
				}
				Load();
			}
			return _view as CaldeviaUserControl;
		}

		public bool PrepareForSave(Taltezo.HmiLib.VesselShape.Model.IStorageContainer storageContainer, IDictionary<string, Taltezo.HmiLib.VesselShape.Model.IStorageContainer> externals)
		{
			if (storageContainer != null)
			{
				if (!Save())
					return false;

				return _model.Save(storageContainer);
			}
			return false;
		}

		public void ShowView()
		{
			_view.Enabled = _view.Enabled && ValidNetworkInterfaceMapper;
			_view.ShowView();
		}

		public void HideView()
		{
			_view.HideView();
		}

		public void ShutDown()
		{
			// This controller disposes its view when it shuts down.
			_view.Dispose();
		}

		#endregion

		/// <summary>
		/// Example: with logical names A and B and a map that holds only A, the list becomes "A
		/// (address of A)" and "B". A null map leaves every name bare.
		/// </summary>
		private void PopulateNetworkInterfaceList(Dictionary<string, string> ipAddressMap)
		{
            List<String> names = new List<string>();
            string[] logicalNames = _model.GetNetworkInterfaceNames();
            
            string dataPoolEntry;
            foreach (string name in logicalNames)
            {
                dataPoolEntry = name;

                if (ipAddressMap != null)
                {
                    if (ipAddressMap.ContainsKey(name))
                    {
                        dataPoolEntry = string.Format("{0} ({1})", name, ipAddressMap[name]);
                    }
                }

                names.Add(dataPoolEntry);
            }

			// Goes through the controller's ShowView rather than the view's, so each refill checks
			// the enabled state against ValidNetworkInterfaceMapper again.
			HideView();
            _view.PopulateNetworkInterfaceList(names.ToArray());
            ShowView();
		}

		public override bool HasErrors
		{
			get
			{
				// Reports the model's error state instead of the base class default of false.
				return _model.HasErrors;
			}
		}
	}
}
