/*
 * A user control that edits one connection's Ethernet settings: transfer type (broadcast,
 * multicast or unicast), IP address, local interface, local port and remote port. Each setting
 * lives in a DirtyValue. The handlers attached to each DirtyValue's InitialValueChanged push a
 * value into the widgets with events suspended. Widget handlers write user edits back into the
 * DirtyValues, whose ValueChanged is turned into the base class's configuration-changed
 * notification unless events are suspended. Picking a transfer type checks the current IP address
 * against it and asks listeners for a replacement through RequestDefaultIpAddress. An empty port
 * box and the combo's "Automatic" entry are both stored as "any".
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.HmiLib.Network;
using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;
using Taltezo.Services.Network;

namespace Taltezo.ClientConfiguration.Windowed.View.Common {
    public partial class EthernetProperties : CommunicationBaseControl {
        #region Class NetworkInterfaceLabel

        /// <summary>
        /// A label placed over the interface combo at the same location and size. It is shown when
        /// the stored interface is invalid or not found in the list. A click raises
        /// InvalidNetworkInterfaceClick when InvalidInterface is true, otherwise
        /// AdvancedNetworkInterfaceClick.
        /// </summary>
        private class NetworkInterfaceLabel : CaldeviaLabel {

            public event EventHandler InvalidNetworkInterfaceClick;
            public event EventHandler AdvancedNetworkInterfaceClick;

            /// <summary>
            /// Chooses which of the two events a click raises; OnLocalInterfaceInitialValueChanged
            /// keeps it in step with the label text.
            /// </summary>
            public bool InvalidInterface { get; set; }

            protected override void OnClick(EventArgs e) {
                base.OnClick(e);
                if (this.InvalidInterface) {
                    this.OnInvalidNetworkInterfaceClick(EventArgs.Empty);
                }
                else {
                    this.OnAdvancedNetworkInterfaceClick(EventArgs.Empty);
                }
            }

            private void OnInvalidNetworkInterfaceClick(EventArgs e) {
                if (this.InvalidNetworkInterfaceClick != null) {
                    this.InvalidNetworkInterfaceClick(this, e);
                }
            }

            private void OnAdvancedNetworkInterfaceClick(EventArgs e) {
                if (this.AdvancedNetworkInterfaceClick != null) {
                    this.AdvancedNetworkInterfaceClick(this, e);
                }
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised by ChangeNetworkType with the previous and new type, but only while events are
        /// not suspended.
        /// </summary>
        public event EventHandler<EthernetTransferTypeChangedEventArgs> NetworkTypeChanged;

        public event EventHandler InvalidNetworkInterfaceClick;

        public event EventHandler AdvancedNetworkInterfaceClick;

        /// <summary>
        /// ValidateIpAddress raises this and then copies whatever DefaultIpAddress holds after the
        /// handlers return into both the editor and IpAddress.
        /// </summary>
        public event EventHandler<RequestDefaultIpAddressEventArgs> RequestDefaultIpAddress;

        #endregion

        #region Fields

        /// <summary>
        /// Each field is created in the constructor and wired to a handler for its initial value
        /// and to OnDataFieldChanged for user changes.
        /// </summary>
        private DirtyValue<string> _ipAddress;
        private DirtyValue<NetworkType> _type;
        private DirtyValue<string> _localInterface;
        private DirtyValue<string> _localPort;
        private DirtyValue<string> _remotePort;
        
        #endregion

        #region Construction

        /// <summary>
        /// The DirtyValues are created before InitializeComponent wires up the widget handlers that
        /// write into them. Type starts at Unknown, which matches none of the radio buttons.
        /// </summary>
        public EthernetProperties() {
            this._ipAddress = new DirtyValue<string>();
            this._ipAddress.InitialValueChanged += this.OnIpAddressInitialValueChanged;
            this._ipAddress.ValueChanged += this.OnDataFieldChanged;

            this._localInterface = new DirtyValue<string>();
            this._localInterface.InitialValueChanged += this.OnLocalInterfaceInitialValueChanged;
            this._localInterface.ValueChanged += this.OnDataFieldChanged;

            this._localPort = new DirtyValue<string>();
            this._localPort.InitialValueChanged += this.OnLocalPortInitialValueChanged;
            this._localPort.ValueChanged += this.OnDataFieldChanged;

            this._remotePort = new DirtyValue<string>();
            this._remotePort.InitialValueChanged += this.OnRemotePortInitialValueChanged;
            this._remotePort.ValueChanged += this.OnDataFieldChanged;

            this._type = new DirtyValue<NetworkType>(NetworkType.Unknown);
            this._type.InitialValueChanged += this.OnTypeInitialValueChanged;
            this._type.ValueChanged += this.OnDataFieldChanged;

            this.InitializeComponent();
        }

        #endregion

        #region Properties

        public DirtyValue<string> IpAddress { get { return this._ipAddress; } }

        public DirtyValue<NetworkType> Type { get { return this._type; } }

        public bool EnableIpAddress {
            set {
                this.txtIpAddress.Enabled = value;
            }
        }

        /// <summary>
        /// Moves the remote port pair so it does not leave a gap. When the local port is shown, the
        /// remote port takes the IP address column (label x 281, box x 362). When the local port is
        /// hidden, it takes the local port column (label x 22, box x 115).
        /// </summary>
        public bool ShowLocalPort {
            set {
                if (value) {
                    this.lblLocalPort.Visible = true;
                    this.txtLocalPort.Visible = true;
                    this.lblRemotePort.Left = this.lblIPAddress.Left;
                    this.txtRemotePort.Left = this.txtIpAddress.Left;
                }
                else {
                    this.lblLocalPort.Visible = false;
                    this.txtLocalPort.Visible = false;
                    this.lblRemotePort.Left = this.lblLocalPort.Left;
                    this.txtRemotePort.Left = this.txtLocalPort.Left;
                }
            }
        }

        public bool EnableLocalPort {
            set {
                this.txtLocalPort.Enabled = value;
            }
        }

        /// <summary>
        /// On show, the remote port moves into the local port column only if the local port is
        /// hidden. On hide, it goes back to the IP address column, so a later ShowLocalPort or
        /// ShowRemotePort starts from a known place.
        /// </summary>
        public bool ShowRemotePort { 
            set {
                if (value) {
                    this.lblRemotePort.Visible = true;
                    this.txtRemotePort.Visible = true;

                    if (!this.lblLocalPort.Visible) {
                        this.lblRemotePort.Left = this.lblLocalPort.Left;
                        this.txtRemotePort.Left = this.txtLocalPort.Left;
                    }
                }
                else {
                    this.lblRemotePort.Visible = false;
                    this.txtRemotePort.Visible = false;
                    this.lblRemotePort.Left = this.lblIPAddress.Left;
                    this.txtRemotePort.Left = this.txtIpAddress.Left;
                }
            }
        }

        public bool EnableRemotePort { 
            set {
                this.txtRemotePort.Enabled = value;
            }
        }

        /// <summary>
        /// Rebinding the combo can change its selection, so the current interface value is saved
        /// first and then assigned again as the initial value. That reruns the matching against the
        /// new list. value must not be null because its Count is read.
        /// </summary>
        public ICollection<string> LocalInterfaceDataSource { 
            set {
                string currentValue = this.LocalInterface.Value;

                this.cmbLocalInterface.DataSource = value;
                // A list with zero or one entry leaves nothing to choose, so the combo is
                // disabled. This overrides any earlier EnableLocalInterface setting.
                this.cmbLocalInterface.Enabled = value.Count > 1;

                if (currentValue != null) {
                    this.LocalInterface.InitialValue = currentValue;
                }
            }
        }

        public DirtyValue<string> LocalInterface { 
            get { return this._localInterface; } 
        }

        public bool EnableLocalInterface { 
            get { return this.cmbLocalInterface.Enabled; }
            set { this.cmbLocalInterface.Enabled = value; }
        }

        public DirtyValue<string> LocalPort { 
            get { return this._localPort; } 
        }

        public DirtyValue<string> RemotePort { 
            get { return this._remotePort; } 
        }

        /// <summary>
        /// A non-empty message docks the error label to fill the group box and brings it to the
        /// front, covering the other fields. A null or empty message hides it and undocks it.
        /// </summary>
        public string TypeMismatchError {
            set {
                if (string.IsNullOrEmpty(value)) {
                    this.lblErrorLabel.Visible = false;
                    this.lblErrorLabel.Dock = DockStyle.None;
                }
                else {
                    this.lblErrorLabel.Dock = DockStyle.Fill;
                    this.lblErrorLabel.Visible = true;
                    this.lblErrorLabel.BringToFront();
                    this.lblErrorLabel.Text = value;
                }
            }
        }

        #endregion

        #region Operations

        /// <summary>
        /// Each UDP type maps to one NetworkType, checked in the order broadcast, multicast,
        /// unicast. A configured type that none of the three tests accepts counts as a match and
        /// returns true.
        /// </summary>
        public bool CheckNetworkTypeMatch(UdpPortSetup.EUdpType configuredType) {
            bool match = true;
            if (UdpPortSetup.IsBroadCast(configuredType)) {
                match = this.Type.Value == NetworkType.Broadcast;
            }
            else if (UdpPortSetup.IsMulticast(configuredType)) {
                match = this.Type.Value == NetworkType.Multicast;
            }
            else if (UdpPortSetup.IsUnicast(configuredType)) {
                match = this.Type.Value == NetworkType.Unicast;
            }
            return match;
        }

        /// <summary>
        /// Acts only while the overlay label is visible. It takes the combo's current item as the
        /// stored interface, then reruns the initial-value handler so the overlay and selection are
        /// rebuilt. Finally it raises the configuration-changed notification directly.
        /// </summary>
        public void ChangeToValidNetworkInterface() {
            if (this.lbNetworkInterface.Visible) {
                string currentSelected = this.cmbLocalInterface.SelectedItem as string;
                if (!string.IsNullOrEmpty(currentSelected)) {
                    string viewValue = this.cmbLocalInterface.SelectedItem.ToString().Split(new[] { " (" }, StringSplitOptions.None)[0];
                    this.LocalInterface.Value = string.Equals("Automatic", viewValue, StringComparison.OrdinalIgnoreCase) ? "any" : viewValue;   
                }
                else {
                    this.LocalInterface.Value = "any";
                }            

                this.OnLocalInterfaceInitialValueChanged(this, EventArgs.Empty);
                this.OnDataFieldChanged(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Event handling

        /// <summary>
        /// Shared ValueChanged handler for all five DirtyValues. It turns any field change into the
        /// base class configuration-changed notification.
        /// </summary>
        private void OnDataFieldChanged(object sender, EventArgs e) {
            if (!this.EventsSuspended) {
                base.OnConfigurationChanged(e);
            }
        }

        #region Grouping handler

        /// <summary>
        /// Keeps the control's height equal to the group box height after it collapses or expands.
        /// </summary>
        private void GroupExpandedStatusChanged() {
            this.Height = this.grpProperties.Height;
        }

        private void grpProperties_ControlCollapsed(object sender, EventArgs e) {
            this.GroupExpandedStatusChanged();
        }

        private void grpProperties_ControlExpanded(object sender, EventArgs e) {
            this.GroupExpandedStatusChanged();
        }
        #endregion

        /// <summary>
        /// Tests for multicast first, then broadcast. Every branch assigns type, so the result is
        /// never Unknown; any address that is neither multicast nor broadcast counts as Unicast.
        /// </summary>
        private void AnalyzeIpAddress(IPAddress address, out NetworkType type) {
            type = NetworkType.Unknown;

            if (IPAddressUtil.IsMulticastAddress(address)) {
                type = NetworkType.Multicast;
            }   
            else if (IPAddressUtil.IsBroadcastAddress(address)) {
                type = NetworkType.Broadcast;
            }
            else {
                type = NetworkType.Unicast;
            }
        }

        #region TextProperties

        /// <summary>
        /// Wired to both ValueChanged and TextChanged of the editor, so one edit can store the same
        /// string twice. It stores the raw text only; typing an address does not change Type.
        /// </summary>
        private void OnIpAddressChanged(object sender, EventArgs e) {
            if (!this.EventsSuspended) {
                this._ipAddress.Value = this.txtIpAddress.Value;
            }
        }

        /// <summary>
        /// Because of the suspension check, a ChangeNetworkType call made while events are
        /// suspended, as in OnIpAddressInitialValueChanged, notifies no one.
        /// </summary>
        private void OnNetworkTypeChanged(EthernetTransferTypeChangedEventArgs e) {
            if (!this.EventsSuspended) {
                if (this.NetworkTypeChanged != null) {
                    this.NetworkTypeChanged(this, e);
                }
            }
        }

        #endregion

        #region Type
        /// <summary>
        /// CheckedChanged also fires on the button being unchecked, so only the newly checked one
        /// acts. Events stay suspended while the address is checked, so writing the editor does not
        /// loop back through OnIpAddressChanged. They are resumed before ChangeNetworkType so
        /// NetworkTypeChanged reaches listeners.
        /// </summary>
        private void OnUnicastCheckedChanged(object sender, EventArgs e) {
            if (!this.EventsSuspended &&  this.rbUnicast.Checked) {
                this.SuspendEvents();
                NetworkType newType = NetworkType.Unicast;
                this.ValidateIpAddress(newType);
                this.lblIPAddress.Visible = true;
                this.txtIpAddress.Visible = true;
                this.ResumeEvents();
                this.ChangeNetworkType(newType);
            }
        }

        private void OnMulticastCheckedChanged(object sender, EventArgs e) {
            if (!this.EventsSuspended && this.rbMulticast.Checked) {
                this.SuspendEvents();
                NetworkType newType = NetworkType.Multicast;
                this.ValidateIpAddress(newType);
                this.lblIPAddress.Visible = true;
                this.txtIpAddress.Visible = true;
                this.ResumeEvents();
                this.ChangeNetworkType(newType);
            }
        }

        /// <summary>
        /// Same sequence as the other two type handlers, except the IP address field is hidden for
        /// broadcast.
        /// </summary>
        private void OnBroadcastCheckedChanged(object sender, EventArgs e) {
            if (!this.EventsSuspended && this.rbBroadcast.Checked) {
                this.SuspendEvents();
                NetworkType newType = NetworkType.Broadcast;
                this.ValidateIpAddress(newType);
                this.lblIPAddress.Visible = false;
                this.txtIpAddress.Visible = false;
                this.ResumeEvents();
                this.ChangeNetworkType(newType);
            }
        }

        /// <summary>
        /// The previous type is read before it is overwritten. The event is raised even when the
        /// new type equals the previous one.
        /// </summary>
        private void ChangeNetworkType(NetworkType newType) {
            NetworkType previousNetworkType = this.Type.Value;
            this.Type.Value = newType;
            this.OnNetworkTypeChanged(new EthernetTransferTypeChangedEventArgs(previousNetworkType, this.Type.Value));
        }

        /// <summary>
        /// Re-raises the overlay label's click with this control as the sender.
        /// </summary>
        private void OnInvalidInterfaceLabelClick(object sender, EventArgs e) {
            if (this.InvalidNetworkInterfaceClick != null) {
                this.InvalidNetworkInterfaceClick(this, e);
            }
        }

        /// <summary>
        /// Re-raises the overlay label's click with this control as the sender.
        /// </summary>
        private void OnAdvancedInterfaceLabelClick(object sender, EventArgs e) {
            if (this.AdvancedNetworkInterfaceClick != null) {
                this.AdvancedNetworkInterfaceClick(this, e);
            }
        }

        private void ValidateIpAddress(NetworkType networkType) {
            IPAddress ipAddress;
            if (IPAddress.TryParse(this.txtIpAddress.Value, out ipAddress)) {
                if (networkType == NetworkType.Broadcast) {
                    if (!IPAddressUtil.IsBroadcastAddress(ipAddress)) {
                        RequestDefaultIpAddressEventArgs e = new RequestDefaultIpAddressEventArgs(NetworkType.Broadcast);
                        this.OnRequestDefaultIpAddress(e);
                        this.txtIpAddress.Value = e.DefaultIpAddress;
                        this.IpAddress.Value = e.DefaultIpAddress;
                    }
                }
                else if (networkType == NetworkType.Multicast) {
                    if (!IPAddressUtil.IsMulticastAddress(ipAddress)) {
                        RequestDefaultIpAddressEventArgs e = new RequestDefaultIpAddressEventArgs(NetworkType.Multicast);
                        this.OnRequestDefaultIpAddress(e);
                        this.txtIpAddress.Value = e.DefaultIpAddress;
                        this.IpAddress.Value = e.DefaultIpAddress;
                    }
                }
                else {
                    if (IPAddressUtil.IsBroadcastAddress(ipAddress) || IPAddressUtil.IsMulticastAddress(ipAddress)) {
                        RequestDefaultIpAddressEventArgs e = new RequestDefaultIpAddressEventArgs(NetworkType.Unicast);
                        this.OnRequestDefaultIpAddress(e);
                        this.txtIpAddress.Value = e.DefaultIpAddress;
                        this.IpAddress.Value = e.DefaultIpAddress;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// An empty box is stored as "any"; OnLocalPortInitialValueChanged reverses this mapping.
        /// </summary>
        private void OnLocalPortChanged(object sender, EventArgs e) {
            if (!this.EventsSuspended) {
                this.LocalPort.Value = string.IsNullOrEmpty(this.txtLocalPort.Text) ?
                    "any" : this.txtLocalPort.Text;
            }
        }

        /// <summary>
        /// An empty box is stored as "any"; OnRemotePortInitialValueChanged reverses this mapping.
        /// </summary>
        private void OnRemotePortChanged(object sender, EventArgs e) {
            if (!this.EventsSuspended) {
                this.RemotePort.Value = string.IsNullOrEmpty(this.txtRemotePort.Text) ? 
                    "any" : this.txtRemotePort.Text;
            }
        }

        #region DirtyPropertyOrEntity

        /// <summary>
        /// Events are suspended so checking a button does not run the type handlers and their
        /// address validation. Unknown checks no button and leaves the previous one checked.
        /// </summary>
        private void OnTypeInitialValueChanged(object sender, EventArgs e) {
            this.SuspendEvents();
            switch (this.Type.Value) {
                case NetworkType.Broadcast:
                    this.rbBroadcast.Checked = true;
                    break;
                case NetworkType.Multicast:
                    this.rbMulticast.Checked = true;
                    break;
                case NetworkType.Unicast:
                    this.rbUnicast.Checked = true;
                    break;
            }
            this.ResumeEvents();
        }

        /// <summary>
        /// "any", in any letter case, is shown as an empty box, matching OnRemotePortChanged.
        /// </summary>
        private void OnRemotePortInitialValueChanged(object sender, EventArgs e) {
            this.SuspendEvents();
            if (string.Equals(this.RemotePort.Value, "any", StringComparison.OrdinalIgnoreCase)) {
                this.txtRemotePort.Text = string.Empty;
            }
            else {
                this.txtRemotePort.Text = this.RemotePort.Value;
            }
            this.ResumeEvents();
        }

        private void OnLocalPortInitialValueChanged(object sender, EventArgs e) {
            this.SuspendEvents();
            if (string.Equals(this.LocalPort.Value, "any", StringComparison.OrdinalIgnoreCase)) {
                this.txtLocalPort.Text = string.Empty;
            }
            else {
                this.txtLocalPort.Text = this.LocalPort.Value;
            }            
            this.ResumeEvents();
        }

        /// <summary>
        /// An invalid interface shows "INVALID" on the overlay. Otherwise "any" is looked up as
        /// "Automatic", and the first combo item in list order whose text begins with that word,
        /// ignoring case, is selected. If no item matches, the overlay shows the raw value and a
        /// click raises the advanced event instead.
        /// </summary>
        private void OnLocalInterfaceInitialValueChanged(object sender, EventArgs e) {
            this.SuspendEvents();
            if (UdpPortSetup.IsNetworkInterfaceInvalid(this.LocalInterface.Value)) {
                this.lbNetworkInterface.Visible = true;
                this.lbNetworkInterface.InvalidInterface = true;
                this.lbNetworkInterface.Text = "INVALID";
                this.networkInterfaceToolTip.SetToolTip(this.lbNetworkInterface, "Click to change invalid network interface");
            }
            else {
                string lastValidWord = string.Equals("any", this.LocalInterface.Value, StringComparison.OrdinalIgnoreCase) ? "Automatic" : this.LocalInterface.Value;
                bool matched = false;
                foreach (string item in this.cmbLocalInterface.Items) {
                    if (item.StartsWith(lastValidWord, StringComparison.OrdinalIgnoreCase)) {
                        this.cmbLocalInterface.SelectedItem = item;
                        matched = true;
                        break;
                    }
                }
                if (matched) {
                    this.lbNetworkInterface.Visible = false;
                }
                else {
                    this.lbNetworkInterface.Visible = true;
                    this.lbNetworkInterface.InvalidInterface = false;
                    this.lbNetworkInterface.Text = lastValidWord;
                    this.networkInterfaceToolTip.SetToolTip(this.lbNetworkInterface, "Click to change advanced setting");
                }
            }
            this.ResumeEvents();
        }

        /// <summary>
        /// An unparsable value leaves the editor untouched and the type Unknown, so no radio button
        /// changes. A parsable one derives the type, and the first ChangeNetworkType runs while
        /// events are suspended, so it raises nothing. The radio button is checked after resuming.
        /// If that button was not already checked, its handler runs and calls ChangeNetworkType
        /// again, now raising NetworkTypeChanged with previous equal to new. Validation passes
        /// because the type came from the same address.
        /// </summary>
        private void OnIpAddressInitialValueChanged(object sender, EventArgs e) {
            NetworkType networkType = NetworkType.Unknown;
            this.SuspendEvents();
            IPAddress ipAddress;
            if (IPAddress.TryParse(this.IpAddress.Value, out ipAddress)) {
                this.txtIpAddress.Value = this.IpAddress.Value;
                this.AnalyzeIpAddress(ipAddress, out networkType);
                this.ChangeNetworkType(networkType);
            }
            this.ResumeEvents();

            switch (networkType) {
                case NetworkType.Unicast:
                    this.rbUnicast.Checked = true;
                    break;
                case NetworkType.Multicast:
                    this.rbMulticast.Checked = true;
                    break;
                case NetworkType.Broadcast:
                    this.rbBroadcast.Checked = true;
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Bound to SelectionChangeCommitted. While the overlay is visible, the combo selection is
        /// ignored and the stored value becomes "INVALID" or the overlay text. Otherwise the
        /// selection is mapped as in ChangeToValidNetworkInterface, and an empty selection becomes
        /// "any".
        /// </summary>
        private void OnLocalInterfaceChanged(object sender, EventArgs e) {
            if (this.lbNetworkInterface.Visible) {
                if (this.lbNetworkInterface.InvalidInterface) {
                    this.LocalInterface.Value = "INVALID";
                }
                else {
                    this.LocalInterface.Value = this.lbNetworkInterface.Text;
                }
            }
            else {
                string currentSelected = this.cmbLocalInterface.SelectedItem as string;
                if (!string.IsNullOrEmpty(currentSelected)) {
                    string viewValue = this.cmbLocalInterface.SelectedItem.ToString().Split(new[] { " (" }, StringSplitOptions.None)[0];
                    this.LocalInterface.Value = string.Equals("Automatic", viewValue, StringComparison.OrdinalIgnoreCase) ? "any" : viewValue;
                }
                else {
                    this.LocalInterface.Value = "any";
                }            
            }
        }
               
        /// <summary>
        /// With no subscriber, the args keep whatever DefaultIpAddress they were created with.
        /// </summary>
        private void OnRequestDefaultIpAddress(RequestDefaultIpAddressEventArgs ea) {
            if (this.RequestDefaultIpAddress != null) {
                this.RequestDefaultIpAddress(this, ea);
            }
        }

        #endregion      
    }
}
