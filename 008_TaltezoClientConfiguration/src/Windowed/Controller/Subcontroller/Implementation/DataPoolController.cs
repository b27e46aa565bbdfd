/*
 * Binds a data pool's settings (name, network interface, UDP address and port) between an
 * IDataPoolModel and an IDataPoolView, as one sub-controller of the configuration window.
 * PrepareForView fills the interface list, loads the model from the storage container and copies
 * its values into the view. PrepareForSave parses the view's text back into the model and writes
 * the model to the container. While the user edits, the port and address handlers answer the
 * view's validation events, and the view's DataChanged event is passed on to this controller's
 * subscribers.
 */
using System;
using System.Collections.Generic;
using Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Interface;
using Taltezo.ClientConfiguration.Windowed.Model;
using Taltezo.ClientConfiguration.Windowed.View;
using Taltezo.Services.Utils;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using System.Net;
using Taltezo.Services.i18n;

namespace Taltezo.ClientConfiguration.Windowed.Controller.Subcontroller.Implementation
{
    public class DataPoolController : BaseController, ISubController
    {
        IDataPoolModel _model;
        IDataPoolView _view;
        TaltezoProduct _product;

        public event EventHandler DataChanged;

        #region Construction / destruction
        public DataPoolController(IDataPoolView view, IDataPoolModel model)
        {
            this._view = view;
            this._model = model;

            this._view.DataChanged += new EventHandler(_view_DataChanged);
			this._view.ValidatingUdpAddress+=new EventHandler<ValidationEventArgs<string>>(OnValidatingUdpAddress);
			this._view.ValidatingUdpPort+=new EventHandler<ValidationEventArgs<string>>(OnValidatingUdpPort);
 
        }

		private void OnValidatingUdpPort(object sender, ValidationEventArgs<string> e)
		{
			int port;
			if (int.TryParse(e.Value, System.Globalization.NumberStyles.Integer,ENFormat.FrameworkCulture,out port))
			{
				// Accepts 1025 through 65535, so 1024 itself is rejected, as the open bound in the
				// message says. On rejection OriginalValue carries the model's current port so the
				// view can go back to it.
				if (port>1024 && port<=65535)
				{
					e.ValidationResult=true;
				}
				else
				{
					e.Message="Port should have a value in the range <1024, 65535]";
					e.ValidationResult=false;
					e.OriginalValue=this._model.UdpPort.ToString(ENFormat.FrameworkCulture);
				}

			}
			else
			{
				e.Message="Port should be number";
				e.ValidationResult=false;
				e.OriginalValue=this._model.UdpPort.ToString(ENFormat.FrameworkCulture);
			}
		}

		private void OnValidatingUdpAddress(object sender, ValidationEventArgs<string> e)
		{
			IPAddress temp;
			// Any text IPAddress.TryParse accepts passes, IPv4 or IPv6. On failure the model's
			// stored address is offered as the value to restore.
			if (IPAddress.TryParse(e.Value,out temp))
			{
				e.ValidationResult=true;
			}
			else
			{
				e.Message="The value given as address is not a valid IP address";
				e.ValidationResult=false;
				e.OriginalValue=this._model.UdpAddress.ToString();
			}
		}
		#endregion

        private void _view_DataChanged(object sender, EventArgs e)
        {
            // Raises the view's change again with this controller as sender, and only when there
            // is a subscriber.
            if (this.DataChanged != null)
            {
                DataChanged(this, e);
            }
        }

        /// <summary>
        /// Shows the model's values in the view
        /// </summary>
        public void Load()
        {
            // The view is hidden during the updates and then shown through its own ShowView, so
            // the Enabled adjustment in this controller's ShowView is not applied here.
            this._view.HideView();

            this._view.Clear();

            this._view.DataPoolName = this._model.DataPoolName;
            this._view.NetworkInterface = this._model.NetworkInterface;
            this._view.UdpAddress = this._model.UdpAddress.ToString();
            this._view.UdpPort = this._model.UdpPort.ToString();


            this._view.ShowView();
        }

        /// <summary>
        /// Current user input is parsed and saved 
        /// </summary>
        public bool Save()
        {
            this._model.DataPoolName = this._view.DataPoolName;
            // Drops the " (address)" suffix that PopulateNetworkInterfaceList appends, so "eth0
            // (addr)" is stored as "eth0". Names without the suffix pass through unchanged.
            this._model.NetworkInterface = this._view.NetworkInterface.Split(new string[] { " (" }, StringSplitOptions.None)[0];
            IPAddress address;
            // Name and interface are already written at this point, so a bad address or port
            // returns false with the model partly updated.
            if (!IPAddress.TryParse(this._view.UdpAddress, out address))
            {
                return false;
            }
            this._model.UdpAddress = address;
            ushort port;
            // Any value from 0 to 65535 parses here. The above-1024 rule is applied only in
            // OnValidatingUdpPort.
            if (!UInt16.TryParse(this._view.UdpPort, out port)) {
                return false;
            }
            this._model.UdpPort = port;

            return true;
        }


        /// <summary>
        /// Fills list of network interfaces, adds '(ip-address)' to each item 
        /// </summary>
        /// <param name="ipAddressMap">Maps network interface names to ipaddress</param>
        private void PopulateNetworkInterfaceList(Dictionary<string, string> ipAddressMap)
        {
            List<string> temp = new List<string>();

            string[] nwInterfaces = this._model.GetNetworkInterfaceNames();
            foreach (string iface in nwInterfaces)
            {
                string option = iface;
                // With a null map, or an interface missing from it, the interface is listed by its
                // bare name.
                if (ipAddressMap != null && ipAddressMap.ContainsKey(iface)) 
                {
                    option = String.Format("{0} ({1})", iface, ipAddressMap[iface]);
                }
                temp.Add(option);
            }
            this.HideView();
            this._view.PopulateNetworkInterfaceList(temp.ToArray());
            this.ShowView();
        }

        #region ISubController implementation
        public string Identifier
        {
            get { return "CommunicationInterface.DataPool"; }
        }

        public TaltezoProduct Product
        {
            set { this._product = value; }
        }

        public Taltezo.UI.Controls.CaldeviaUserControl PrepareForView(HmiLib.VesselShape.Model.IStorageContainer storageContainer, System.Collections.Generic.IDictionary<string, Taltezo.HmiLib.VesselShape.Model.IStorageContainer> externals, System.Collections.Generic.IDictionary<string, Taltezo.ClientConfiguration.Windowed.Model.DataEntity.ConfigurationPanelSpecification> panels)
        {
            // The list is filled even when storageContainer is null. In that case the view is
            // returned without loading any values.
            PopulateNetworkInterfaceList(GetIpAddressMap());
          
            if (storageContainer != null)
            {
                if (!this._model.Load(storageContainer))
                {
					// A null return signals failure to the caller, and the reason is left in
					// ErrorStatusMessage.
					ErrorStatusMessage ="DataPool: Loading parameters failed.";
                    return null;
                }

                this.Load();
            }

            return this._view as Taltezo.UI.Controls.CaldeviaUserControl;
        }

        public bool PrepareForSave(HmiLib.VesselShape.Model.IStorageContainer storageContainer, System.Collections.Generic.IDictionary<string, Taltezo.HmiLib.VesselShape.Model.IStorageContainer> externals, SaveReason reason)
        {
            // A null container gives false. A parse failure returns false before anything is
            // written to the container.
            if (storageContainer != null)
            {
                if (!Save()) {
                    return false;
                }
                return this._model.Save(storageContainer); 
            }

            return false;
        }

        public void ShowView()
        {
            // This line can clear Enabled but never set it: Enabled stays true only when it was
            // already true and ValidNetworkInterfaceMapper holds.
            this._view.Enabled = this._view.Enabled && ValidNetworkInterfaceMapper;
            this._view.ShowView();
        }

        public void HideView()
        {
            this._view.HideView();
        }

        public void ShutDown()
        {
            this._view.Dispose();
        }

        public override bool CheckForErrors(out string message)
        {
            // The || short-circuits. When the base reports an error, its message is kept and the
            // model is not checked; otherwise the message comes from the model.
            return base.CheckForErrors(out message) || _model.CheckForErrors(out message);
        }
        #endregion
    }
}
