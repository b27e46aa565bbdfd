/*
 * Edits the UDP endpoint of one Ethernet I/O: local interface, IP address, one port box, and a
 * Broadcast/Multicast/Unicast choice combined with a direction set from outside. Each value lives
 * in a DirtyValue field, and data flows two ways. Loads arrive through InitialValueChanged
 * handlers that fill the controls inside SuspendEvents/ResumeEvents. User edits arrive through
 * control events that write DirtyValue.Value, whose ValueChanged reaches OnConfigurationChanged.
 * Type and direction changes both meet in TypeOrDirectionChanged, which derives
 * NetworkTransferType and rewrites the unused port. Default addresses come from the owner through
 * RequestDefaultIpAddress, and clicks on the interface label are forwarded as two events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using Taltezo.ClientConfiguration.Common;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.HmiLib.Network;
using Taltezo.Services.Network;
using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;

namespace Taltezo.ClientConfiguration.Windowed.View.Common
{
    internal class EthernetProperties : CommunicationBaseControl
    {
        /// <summary>
        /// Raised only from TypeOrDirectionChanged, and only while events are not suspended,
        /// carrying the newly derived EUdpType.
        /// </summary>
        public event EventHandler<EthernetTransferTypeChangedEventArgs> NetworkTypeChanged;

        /// <summary>
        /// Forwarded from lbNetworkInterface when it is clicked while showing its INVALID state.
        /// </summary>
        public event EventHandler InvalidNetworkInterfaceClick;

        /// <summary>
        /// Forwarded from lbNetworkInterface when it is clicked while showing an interface name
        /// that matched no combo item.
        /// </summary>
        public event EventHandler AdvancedNetworkInterfaceClick;

        /// <summary>
        /// Raised by ValidateIpAddress when the typed address does not suit the chosen type;
        /// whatever DefaultIpAddress holds afterwards is copied into txtIpAddress.
        /// </summary>
        public event EventHandler<RequestDefaultIpAddressEventArgs> RequestDefaultIpAddress;
        
        /// <summary>
        /// The four string values push loads into controls and send edits to OnDataFieldChanged.
        /// The transfer type only reports edits. Direction and type both lead into
        /// TypeOrDirectionChanged.
        /// </summary>
        public EthernetProperties()
        {
            _ipAddress = new DirtyValue<string>();
            _ipAddress.InitialValueChanged += OnIpAddressInitialValueChanged;
            _ipAddress.ValueChanged += OnDataFieldChanged;

            _localInterface = new DirtyValue<string>();
            _localInterface.InitialValueChanged += OnLocalInterfaceInitialValueChanged;
            _localInterface.ValueChanged += OnDataFieldChanged;

            _localPort = new DirtyValue<string>();
            _localPort.InitialValueChanged += OnLocalPortInitialValueChanged;
            _localPort.ValueChanged += OnDataFieldChanged;

            _remotePort = new DirtyValue<string>();
            _remotePort.InitialValueChanged += OnRemotePortInitialValueChanged;
            _remotePort.ValueChanged += OnDataFieldChanged;

            _networkTransferType = new DirtyValue<UdpPortSetup.EUdpType>();
            _networkTransferType.ValueChanged += OnDataFieldChanged;

            // With Type at Unknown, RetrieveNetworkDirectionFromControls matches no case and
            // yields default(EUdpType) until Type is set.
            _direction = new DirtyValue<NetworkDirection>(NetworkDirection.Undefined);
            _direction.ValueChanged += OnNetworkDirectionValueChanged;

            _type = new DirtyValue<NetworkType>(NetworkType.Unknown);
            _type.ValueChanged += OnInternalTypeValueChanged;
            InitializeComponent();
        }

        /// <summary>
        /// Shared ValueChanged target of the IP, interface, port and transfer-type values, so an
        /// edit to any of them reaches the base OnConfigurationChanged.
        /// </summary>
        private void OnDataFieldChanged(object sender, EventArgs e)
        {
            OnConfigurationChanged(e);
        }

        #region Events

        /// <summary>
        /// Sizes the whole control to the group box, so collapsing the box also shrinks the space
        /// this control takes.
        /// </summary>
        private void GroupExpandedStatusChanged()
        {
            Height = grpProperties.Height;
        }

        private void grpProperties_ControlCollapsed(object sender, EventArgs e)
        {
            GroupExpandedStatusChanged();
        }

        private void grpProperties_ControlExpanded(object sender, EventArgs e)
        {
            GroupExpandedStatusChanged();
        }

        /// <summary>
        /// Tests multicast first, then broadcast; anything neither test accepts is Unicast, so once
        /// called the out value is never Unknown.
        /// </summary>
        private void AnalyzeIpAddress(IPAddress address, out NetworkType type)
        {
            type = NetworkType.Unknown;
            var broadcast = IPAddressUtil.IsMulticastAddress(address);
            if (broadcast)
            {
                type = NetworkType.Multicast;
                return;
            }

            var multicast = IPAddressUtil.IsBroadcastAddress(address);
            if (multicast)
            {
                type = NetworkType.Broadcast;
                return;
            }

            type = NetworkType.Unicast;
        }

        /// <summary>
        /// Writes typed text back only for live edits. OnIpAddressInitialValueChanged fills the box
        /// with events suspended, so a load is not written back into IpAddress.Value.
        /// </summary>
        private void OnIpAddressChanged(object sender, EventArgs e)
        {
            if (!EventsSuspended)
            {
                _ipAddress.Value = txtIpAddress.Text;
            }
        }

        /// <summary>
        /// Resetting the dirty flag after recomputing means a type change is reported through
        /// NetworkTransferType rather than through _type.
        /// </summary>
        private void OnInternalTypeValueChanged(object sender, EventArgs e)
        {
            TypeOrDirectionChanged();
            _type.ResetDirtyFlag();
        }

        /// <summary>
        /// InOut leaves Unicast as the only selectable type; any other direction re-enables the
        /// broadcast and multicast buttons.
        /// </summary>
        private void OnNetworkDirectionValueChanged(object sender, EventArgs e)
        {
            if (NetworkDirection == NetworkDirection.InOut)
            {
                rbBroadcast.Enabled = false;
                rbMulticast.Enabled = false;
            }
            else
            {
                rbBroadcast.Enabled = true;
                rbMulticast.Enabled = true;
            }
            TypeOrDirectionChanged();
            _direction.ResetDirtyFlag();
        }

        /// <summary>
        /// With events live, this publishes the new EUdpType, sets the port the mode ignores to
        /// "any", and raises NetworkTypeChanged. Example: Broadcast with Out gives BROADCAST_TX and
        /// sets LocalPort to "any". While suspended, as during a load or a NetworkDirection set, it
        /// only writes NetworkTransferType.InitialValue and touches no port.
        /// </summary>
        private void TypeOrDirectionChanged()
        {
            var value = RetrieveNetworkDirectionFromControls();
            if (!EventsSuspended)
            {
                NetworkTransferType.Value = value;
                switch (value)
                {
                    case UdpPortSetup.EUdpType.BROADCAST_TX:
                    case UdpPortSetup.EUdpType.MULTICAST_TX:
                        LocalPort.Value = "any";
                        break;
                    case UdpPortSetup.EUdpType.BROADCAST_RX:
                    case UdpPortSetup.EUdpType.MULTICAST_RX:
                        RemotePort.Value = "any";
                        break;
                    // Unicast keeps one port for both ends. For In and InOut the local port is
                    // copied to the remote; for Out and Undefined the remote is copied to the
                    // local.
                    case UdpPortSetup.EUdpType.UNICAST:
                        switch (NetworkDirection)
                        {
                            case NetworkDirection.In:
                            case NetworkDirection.InOut:
                                RemotePort.Value = LocalPort.Value;
                                break;
                            default:
                                LocalPort.Value = RemotePort.Value;
                                break;
                        }
                        break;
                }

                if (NetworkTypeChanged != null)
                {
                    NetworkTypeChanged(this, new EthernetTransferTypeChangedEventArgs(value));
                }
            }
            else
            {
                NetworkTransferType.InitialValue = value;
            }
        }

        /// <summary>
        /// CheckedChanged also fires on the button losing its check, so only the newly checked one
        /// acts. ValidateIpAddress runs before Type is assigned, so any default address is already
        /// in IpAddress.Value when the type change reaches TypeOrDirectionChanged.
        /// </summary>
        private void OnUnicastCheckedChanged(object sender, EventArgs e)
        {
            if (!EventsSuspended && rbUnicast.Checked)
            {
                var type = NetworkType.Unicast;
                ValidateIpAddress(type);
                Type = type;
                lblIPAddress.Visible = true;
                txtIpAddress.Visible = true;
            }
        }

        private void OnMulticastCheckedChanged(object sender, EventArgs e)
        {
            if (!EventsSuspended && rbMulticast.Checked)
            {
                var type = NetworkType.Multicast;
                ValidateIpAddress(type);
                Type = type;
                lblIPAddress.Visible = true;
                txtIpAddress.Visible = true;
            }
        }

        /// <summary>
        /// Broadcast hides the address box, but its text is still validated and kept in IpAddress.
        /// </summary>
        private void OnBroadcastCheckedChanged(object sender, EventArgs e)
        {
            if (!EventsSuspended && rbBroadcast.Checked)
            {
                var type = NetworkType.Broadcast;
                ValidateIpAddress(type);
                Type = type;
                lblIPAddress.Visible = false;
                txtIpAddress.Visible = false;
            }
        }

        /// <summary>
        /// Only In gives the RX variant; Out, InOut and Undefined all give TX. Examples: Multicast
        /// with In gives MULTICAST_RX, Broadcast with Undefined gives BROADCAST_TX, and Unknown
        /// gives default(EUdpType).
        /// </summary>
        private UdpPortSetup.EUdpType RetrieveNetworkDirectionFromControls()
        {
            var direction = default(UdpPortSetup.EUdpType);
            switch (Type)
            {
                case NetworkType.Multicast:
                    direction = (NetworkDirection == NetworkDirection.In) ? UdpPortSetup.EUdpType.MULTICAST_RX : UdpPortSetup.EUdpType.MULTICAST_TX;
                    break;
                case NetworkType.Broadcast:
                    direction = (NetworkDirection == NetworkDirection.In) ? UdpPortSetup.EUdpType.BROADCAST_RX : UdpPortSetup.EUdpType.BROADCAST_TX;
                    break;
                case NetworkType.Unicast:
                    direction = UdpPortSetup.EUdpType.UNICAST;
                    break;
            }
            return direction;
        }

        private void OnInvalidInterfaceLabelClick(object sender, EventArgs e)
        {
            if (InvalidNetworkInterfaceClick != null)
            {
                InvalidNetworkInterfaceClick(this, e);
            }
        }

        private void OnAdvancedInterfaceLabelClick(object sender, EventArgs e)
        {
            if (AdvancedNetworkInterfaceClick != null)
            {
                AdvancedNetworkInterfaceClick(this, e);
            }
        }

        /// <summary>
        /// Keeps the typed address when it suits the type: Broadcast needs a broadcast address,
        /// Multicast a multicast one, and Unicast neither. Otherwise the owner is asked for a
        /// default. Text that does not parse is left as it is. Here only Out picks TX, so In, InOut
        /// and Undefined ask for an RX default.
        /// </summary>
        private void ValidateIpAddress(NetworkType networkType)
        {
            IPAddress address;
            if (IPAddress.TryParse(txtIpAddress.Text, out address))
            {
                if (networkType == NetworkType.Broadcast)
                {
                    if (!IPAddressUtil.IsBroadcastAddress(address))
                    {
                        var type = NetworkDirection == NetworkDirection.Out
                                       ? UdpPortSetup.EUdpType.BROADCAST_TX
                                       : UdpPortSetup.EUdpType.BROADCAST_RX;
                        var eventArgs = new RequestDefaultIpAddressEventArgs(type);
                        OnRequestDefaultIpAddress(eventArgs);
                        // Assigning Text fires OnIpAddressChanged, which stores the default in
                        // IpAddress.Value while events are live.
                        txtIpAddress.Text = eventArgs.DefaultIpAddress;
                    }
                }
                else if (networkType == NetworkType.Multicast)
                {
                    if (!IPAddressUtil.IsMulticastAddress(address))
                    {
                        var type = NetworkDirection == NetworkDirection.Out
                                       ? UdpPortSetup.EUdpType.MULTICAST_TX
                                       : UdpPortSetup.EUdpType.MULTICAST_RX;
                        var eventArgs = new RequestDefaultIpAddressEventArgs(type);
                        OnRequestDefaultIpAddress(eventArgs);
                        txtIpAddress.Text = eventArgs.DefaultIpAddress;
                    }
                }
                else if (IPAddressUtil.IsBroadcastAddress(address) || IPAddressUtil.IsMulticastAddress(address))
                {
                    var eventArgs = new RequestDefaultIpAddressEventArgs(UdpPortSetup.EUdpType.UNICAST);
                    OnRequestDefaultIpAddress(eventArgs);
                    txtIpAddress.Text = eventArgs.DefaultIpAddress;
                }
            }
        }

        /// <summary>
        /// The single port box feeds whichever port the mode uses. Example: Multicast with Out and
        /// text "5000" gives RemotePort "5000" and LocalPort "any"; Unicast gives "5000" to both.
        /// Broadcast or Multicast with InOut or Undefined changes neither port here.
        /// </summary>
        private void OnPortChanged(object sender, EventArgs e)
        {
            if (!EventsSuspended)
            {
                switch (Type)
                {
                    case NetworkType.Broadcast:
                        if (NetworkDirection == NetworkDirection.Out)
                        {
                            RemotePort.Value = txtPort.Text;
                            LocalPort.Value = "any";
                        }
                        else if (NetworkDirection == NetworkDirection.In)
                        {
                            LocalPort.Value = txtPort.Text;
                            RemotePort.Value = "any";
                        }
                        break;
                    case NetworkType.Multicast:
                        if (NetworkDirection == NetworkDirection.Out)
                        {
                            RemotePort.Value = txtPort.Text;
                            LocalPort.Value = "any";
                        }
                        else if (NetworkDirection == NetworkDirection.In)
                        {
                            LocalPort.Value = txtPort.Text;
                            RemotePort.Value = "any";
                        }
                        break;
                    case NetworkType.Unicast:
                        RemotePort.Value = txtPort.Text;
                        LocalPort.Value = txtPort.Text;
                        break;
                }
                // Empty ports become "any", so clearing the box in Unicast sets both ports to
                // "any".
                _remotePort.Value = string.IsNullOrEmpty(_remotePort.Value) ? "any" : _remotePort.Value;
                _localPort.Value = string.IsNullOrEmpty(_localPort.Value) ? "any" :_localPort.Value;
            }
        }

        /// <summary>
        /// The remote port is shown only when the box edits it, that is for Unicast or Out. A
        /// case-insensitive "any" shows as an empty box. The txtPort write fires OnPortChanged,
        /// which does nothing while EventsSuspended is set.
        /// </summary>
        private void OnRemotePortInitialValueChanged(object sender, EventArgs e)
        {
            SuspendEvents();
            if (Type == NetworkType.Unicast || NetworkDirection == NetworkDirection.Out)
            {
                if (string.Equals(RemotePort.Value, "any", StringComparison.OrdinalIgnoreCase))
                {
                    txtPort.Text = string.Empty;
                }
                else
                {
                    txtPort.Text = RemotePort.Value;
                }
            }
            ResumeEvents();
        }

        /// <summary>
        /// Mirror of the remote-port handler: the local port is shown for Unicast or In, and "any"
        /// shows as empty.
        /// </summary>
        private void OnLocalPortInitialValueChanged(object sender, EventArgs e)
        {
            SuspendEvents();
            if (Type == NetworkType.Unicast || NetworkDirection == NetworkDirection.In)
            {
                if (string.Equals(LocalPort.Value, "any", StringComparison.OrdinalIgnoreCase))
                {
                    txtPort.Text = string.Empty;
                }
                else
                {
                    txtPort.Text = LocalPort.Value;
                }
            }
            ResumeEvents();
        }

        /// <summary>
        /// There are three outcomes. If UdpPortSetup flags the interface invalid, the label shows
        /// INVALID. If a combo item starts with the value, compared case-insensitively and with
        /// "any" read as "Automatic", that item is selected and the label hidden. Otherwise the
        /// label shows the value itself. The label sits at the combo's location and size, so a
        /// shown label covers the combo.
        /// </summary>
        private void OnLocalInterfaceInitialValueChanged(object sender, EventArgs e)
        {
            SuspendEvents();

            if (UdpPortSetup.IsNetworkInterfaceInvalid(LocalInterface.Value))
            {
                lbNetworkInterface.Visible = true;
                lbNetworkInterface.InvalidInterface = true;
                lbNetworkInterface.Text = "INVALID";
                networkInterfaceToolTip.SetToolTip(lbNetworkInterface, "Click to change invalid network interface");
            }
            else
            {
                var localInterface = string.Equals("any", LocalInterface.Value, StringComparison.OrdinalIgnoreCase) ? "Automatic" : LocalInterface.Value;
                var interfaceFound = false;
                foreach (string interf in cmbLocalInterface.Items)
                {
                    if (interf.StartsWith(localInterface, StringComparison.OrdinalIgnoreCase))
                    {
                        cmbLocalInterface.SelectedItem = interf;
                        interfaceFound = true;
                        break;
                    }
                }

                if (interfaceFound)
                {
                    lbNetworkInterface.Visible = false;
                }
                else
                {
                    lbNetworkInterface.Visible = true;
                    lbNetworkInterface.InvalidInterface = false;
                    lbNetworkInterface.Text = localInterface;
                    networkInterfaceToolTip.SetToolTip(lbNetworkInterface, "Click to change advanced setting");
                }
            }

            ResumeEvents();
        }

        /// <summary>
        /// On a parse, the box is filled and Type is derived while events are suspended, so
        /// NetworkTransferType only gets its InitialValue. The matching radio button is checked
        /// after ResumeEvents, so its handler runs live. The derived type already suits the
        /// address, so ValidateIpAddress requests no default. Unparsable text leaves the box, Type
        /// and the buttons untouched. A button that is already checked raises no CheckedChanged.
        /// </summary>
        private void OnIpAddressInitialValueChanged(object sender, EventArgs e)
        {
            var type = NetworkType.Unknown;
            SuspendEvents();
            IPAddress address;
            if (IPAddress.TryParse(IpAddress.Value, out address))
            {
                txtIpAddress.Text = IpAddress.Value;
                AnalyzeIpAddress(address, out type);
                Type = type;
            }
            ResumeEvents();
            switch (type)
            {
                case NetworkType.Unicast:
                    rbUnicast.Checked = true;
                    break;
                case NetworkType.Multicast:
                    rbMulticast.Checked = true;
                    break;
                case NetworkType.Broadcast:
                    rbBroadcast.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Bound to SelectionChangeCommitted, so it runs on user selection, not on DataSource or
        /// SelectedItem writes. A shown label wins: its INVALID state or its text becomes the
        /// value. Otherwise the item text before " (" is the interface, and "Automatic" maps back
        /// to "any". Example: "eth0 (x)" gives "eth0".
        /// </summary>
        private void OnLocalInterfaceChanged(object sender, EventArgs e)
        {
            if (lbNetworkInterface.Visible)
            {
                if (lbNetworkInterface.InvalidInterface)
                {
                    LocalInterface.Value = "INVALID";
                }
                else
                {
                    LocalInterface.Value = lbNetworkInterface.Text;
                }
            }
            else
            {
                var localInterface = cmbLocalInterface.SelectedItem as string;
                if (!string.IsNullOrEmpty(localInterface))
                {
                    var networkInterface = cmbLocalInterface.SelectedItem.ToString().Split(new[] { " (" }, StringSplitOptions.None)[0];
                    LocalInterface.Value = string.Equals("Automatic", networkInterface, StringComparison.OrdinalIgnoreCase) ? "any" : networkInterface;
                }
                else
                {
                    LocalInterface.Value = "any";
                }
            }
        }

        private void OnRequestDefaultIpAddress(RequestDefaultIpAddressEventArgs ea)
        {
            if (RequestDefaultIpAddress != null)
            {
                RequestDefaultIpAddress(this, ea);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Changed only through the NetworkDirection setter.
        /// </summary>
        private DirtyValue<NetworkDirection> _direction;

        public DirtyValue<string> IpAddress
        {
            get
            {
                return _ipAddress;
            }
        }

        /// <summary>
        /// Derived from a loaded address or from the radio buttons; never set from outside.
        /// </summary>
        private DirtyValue<NetworkType> _type;

        private DirtyValue<string> _ipAddress;

        private DirtyValue<string> _localInterface;

        private DirtyValue<string> _localPort;

        private DirtyValue<string> _remotePort;

        private DirtyValue<UdpPortSetup.EUdpType> _networkTransferType;

        /// <summary>
        /// The setter suspends events, so a direction change takes the InitialValue path in
        /// TypeOrDirectionChanged and raises neither NetworkTypeChanged nor a port rewrite.
        /// </summary>
        public NetworkDirection NetworkDirection
        {
            get
            {
                return _direction.Value;
            }
            set
            {
                SuspendEvents();
                _direction.Value = value;
                ResumeEvents();
            }
        }

        private NetworkType Type
        {
            get
            {
                return _type.Value;
            }
            set
            {
                _type.Value = value;
            }
        }

        private enum NetworkType
        {
            Unknown,            // 0
            Multicast,          // 1
            Broadcast,          // 2
            Unicast,            // 3
        }

        public bool EnableIpAddress
        {
            set
            {
                txtIpAddress.Enabled = value;
            }
        }

        /// <summary>
        /// The value must not be null, since Count is read. The combo is enabled only with two or
        /// more entries. The interface captured before rebinding is written back as InitialValue.
        /// </summary>
        public ICollection<string> LocalInterfaceDataSource
        {
            set
            {
                var current = LocalInterface.Value;

                cmbLocalInterface.DataSource = value;
                cmbLocalInterface.Enabled = value.Count > 1;

                if (current != null)
                {
                    // Restore value if it has been reset by DataSource
                    LocalInterface.InitialValue = current;
                }
            }
        }

        public DirtyValue<string> LocalInterface
        {
            get
            {
                return _localInterface;
            }
        }

        public bool EnableLocalInterface
        {
            get
            {
                return cmbLocalInterface.Enabled;
            }
            set
            {
                cmbLocalInterface.Enabled = value;
            }
        }

        public DirtyValue<string> LocalPort
        {
            get
            {
                return _localPort;
            }
        }

        public DirtyValue<string> RemotePort
        {
            get
            {
                return _remotePort;
            }
        }

        public DirtyValue<UdpPortSetup.EUdpType> NetworkTransferType
        {
            get
            {
                return _networkTransferType;
            }
        }

        /// <summary>
        /// Null or empty hides and undocks the error label. Otherwise it is docked to fill the
        /// group box, covering its other controls, and shows the text.
        /// </summary>
        public string TypeMismatchError
        {
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    lblErrorLabel.Visible = false;
                    lblErrorLabel.Dock = DockStyle.None;
                }
                else
                {
                    lblErrorLabel.Dock = DockStyle.Fill;
                    lblErrorLabel.Visible = true;
                    lblErrorLabel.Text = value;
                }
            }
        }

        /// <summary>
        /// True only when the current transfer type equals the given one.
        /// </summary>
        public bool CheckNetworkTypeMatch(UdpPortSetup.EUdpType configuredType)
        {
            var retVal = true;
            if (NetworkTransferType.Value != configuredType)
            {
                retVal = false;
            }
            return retVal;
        }

        #endregion

        /// <summary>
        /// Does nothing unless the label is shown. Otherwise it takes the combo's selection as the
        /// interface, with the same parsing as OnLocalInterfaceChanged. It then re-runs the load
        /// handler to refresh the label and selection, and reports a configuration change.
        /// </summary>
        public void ChangeToValidNetworkInterface()
        {
            if (lbNetworkInterface.Visible)
            {
                var localInterface = cmbLocalInterface.SelectedItem as string;
                if (!string.IsNullOrEmpty(localInterface))
                {
                    var networkInterface = cmbLocalInterface.SelectedItem.ToString().Split(new[] { " (" }, StringSplitOptions.None)[0];
                    LocalInterface.Value = string.Equals("Automatic", networkInterface, StringComparison.OrdinalIgnoreCase) ? "any" : networkInterface;
                }
                else
                {
                    LocalInterface.Value = "any";
                }

                OnLocalInterfaceInitialValueChanged(this, EventArgs.Empty);
                OnDataFieldChanged(this, EventArgs.Empty);
            }
        }

        #region Component Designer generated code

        private IContainer components;

        private CaldeviaExpandableGroupBox grpProperties;

        private CaldeviaLabel lblPort;

        private CaldeviaLabel lblIPAddress;

        private CaldeviaLabel lblLocalInterface;

        private CaldeviaLimitedTextBox txtPort;

        private CaldeviaIpAddressTextBox txtIpAddress;

        private CaldeviaLabel lblErrorLabel;

        private CaldeviaRadioButton rbBroadcast;

        private CaldeviaRadioButton rbMulticast;

        private CaldeviaRadioButton rbUnicast;

        private CaldeviaComboBox cmbLocalInterface;

        private NetworkInterfaceLabel lbNetworkInterface;

        /// <summary>
        /// Its text is switched between the invalid and advanced hints by
        /// OnLocalInterfaceInitialValueChanged.
        /// </summary>
        private ToolTip networkInterfaceToolTip;

        /// <summary>
        /// The designer container owns networkInterfaceToolTip, so disposing it disposes the tool
        /// tip.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// lbNetworkInterface shares the combo's location and size and starts hidden. txtPort and
        /// txtIpAddress report through TextChanged, the radio buttons through CheckedChanged, and
        /// the combo through SelectionChangeCommitted.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.grpProperties = new CaldeviaExpandableGroupBox();
            this.lbNetworkInterface = new NetworkInterfaceLabel();
            this.rbBroadcast = new CaldeviaRadioButton();
            this.rbMulticast = new CaldeviaRadioButton();
            this.rbUnicast = new CaldeviaRadioButton();
            this.lblErrorLabel = new CaldeviaLabel();
            this.txtIpAddress = new CaldeviaIpAddressTextBox();
            this.txtPort = new CaldeviaLimitedTextBox();
            this.cmbLocalInterface = new CaldeviaComboBox();
            this.lblPort = new CaldeviaLabel();
            this.lblIPAddress = new CaldeviaLabel();
            this.lblLocalInterface = new CaldeviaLabel();
            this.networkInterfaceToolTip = new ToolTip(this.components);
            this.grpProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpProperties
            // 
            this.grpProperties.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.grpProperties.AnimateControl = false;
            this.grpProperties.Controls.Add(this.lbNetworkInterface);
            this.grpProperties.Controls.Add(this.rbBroadcast);
            this.grpProperties.Controls.Add(this.rbMulticast);
            this.grpProperties.Controls.Add(this.rbUnicast);
            this.grpProperties.Controls.Add(this.lblErrorLabel);
            this.grpProperties.Controls.Add(this.txtIpAddress);
            this.grpProperties.Controls.Add(this.txtPort);
            this.grpProperties.Controls.Add(this.cmbLocalInterface);
            this.grpProperties.Controls.Add(this.lblPort);
            this.grpProperties.Controls.Add(this.lblIPAddress);
            this.grpProperties.Controls.Add(this.lblLocalInterface);
            this.grpProperties.Expanded = true;
            this.grpProperties.ExpandedHeight = 100;
            this.grpProperties.Location = new Point(0, 0);
            this.grpProperties.Name = "grpProperties";
            this.grpProperties.Size = new Size(565, 98);
            this.grpProperties.TabIndex = 0;
            this.grpProperties.TabStop = false;
            this.grpProperties.Text = "I/O properties";
            this.grpProperties.ControlExpanded += new EventHandler(this.grpProperties_ControlExpanded);
            this.grpProperties.ControlCollapsed += new EventHandler(this.grpProperties_ControlCollapsed);
            // 
            // lbNetworkInterface
            // 
            this.lbNetworkInterface.BackColor = Color.FromArgb(239, 239, 239);
            this.lbNetworkInterface.BorderStyle = BorderStyle.FixedSingle;
            this.lbNetworkInterface.FontColour = CaldeviaColourTypes.Black;
            this.lbNetworkInterface.FontType = CaldeviaFontTypes.Normal;
            this.lbNetworkInterface.ForeColor = Color.Black;
            this.lbNetworkInterface.InvalidInterface = false;
            this.lbNetworkInterface.Location = new Point(115, 41);
            this.lbNetworkInterface.Name = "lbNetworkInterface";
            this.lbNetworkInterface.Size = new Size(160, 23);
            this.lbNetworkInterface.TabIndex = 13;
            this.lbNetworkInterface.Text = "INVALID";
            this.lbNetworkInterface.TextAlign = ContentAlignment.MiddleCenter;
            this.lbNetworkInterface.Visible = false;
            this.lbNetworkInterface.InvalidNetworkInterfaceClick += new EventHandler(this.OnInvalidInterfaceLabelClick);
            this.lbNetworkInterface.AdvancedNetworkInterfaceClick += new EventHandler(this.OnAdvancedInterfaceLabelClick);
            // 
            // rbBroadcast
            // 
            this.rbBroadcast.AutoSize = true;
            this.rbBroadcast.Cursor = Cursors.UpArrow;
            this.rbBroadcast.Location = new Point(25, 19);
            this.rbBroadcast.Name = "rbBroadcast";
            this.rbBroadcast.Size = new Size(79, 15);
            this.rbBroadcast.TabIndex = 12;
            this.rbBroadcast.TabStop = true;
            this.rbBroadcast.Text = "Broadcast";
            this.rbBroadcast.UseVisualStyleBackColor = true;
            this.rbBroadcast.CheckedChanged += new EventHandler(this.OnBroadcastCheckedChanged);
            // 
            // rbMulticast
            // 
            this.rbMulticast.AutoSize = true;
            this.rbMulticast.Cursor = Cursors.UpArrow;
            this.rbMulticast.Location = new Point(181, 19);
            this.rbMulticast.Name = "rbMulticast";
            this.rbMulticast.Size = new Size(71, 15);
            this.rbMulticast.TabIndex = 11;
            this.rbMulticast.TabStop = true;
            this.rbMulticast.Text = "Multicast";
            this.rbMulticast.UseVisualStyleBackColor = true;
            this.rbMulticast.CheckedChanged += new EventHandler(this.OnMulticastCheckedChanged);
            // 
            // rbUnicast
            // 
            this.rbUnicast.AutoSize = true;
            this.rbUnicast.Cursor = Cursors.UpArrow;
            this.rbUnicast.Location = new Point(110, 19);
            this.rbUnicast.Name = "rbUnicast";
            this.rbUnicast.Size = new Size(65, 15);
            this.rbUnicast.TabIndex = 10;
            this.rbUnicast.TabStop = true;
            this.rbUnicast.Text = "Unicast";
            this.rbUnicast.UseVisualStyleBackColor = true;
            this.rbUnicast.CheckedChanged += new EventHandler(this.OnUnicastCheckedChanged);
            // 
            // lblErrorLabel
            // 
            this.lblErrorLabel.BackColor = Color.FromArgb(239, 239, 239);
            this.lblErrorLabel.FontColour = CaldeviaColourTypes.Black;
            this.lblErrorLabel.FontType = CaldeviaFontTypes.Normal;
            this.lblErrorLabel.ForeColor = Color.Black;
            this.lblErrorLabel.Location = new Point(519, 45);
            this.lblErrorLabel.Name = "lblErrorLabel";
            this.lblErrorLabel.Size = new Size(25, 13);
            this.lblErrorLabel.TabIndex = 9;
            this.lblErrorLabel.Text = "Error label";
            this.lblErrorLabel.TextAlign = ContentAlignment.MiddleCenter;
            this.lblErrorLabel.Visible = false;
            // 
            // txtIpAddress
            // 
            this.txtIpAddress.AutoCompleteCustomSource.AddRange(new string[] { "123.333.444.555" });
            this.txtIpAddress.BackColor = Color.White;
            this.txtIpAddress.Font = new Font("Arial", 9F);
            this.txtIpAddress.ForeColor = Color.Black;
            this.txtIpAddress.Location = new Point(354, 41);
            this.txtIpAddress.Name = "txtIpAddress";
            this.txtIpAddress.Size = new Size(114, 21);
            this.txtIpAddress.TabIndex = 2;
            this.txtIpAddress.TextChanged += new EventHandler(this.OnIpAddressChanged);
            // 
            // txtPort
            // 
            this.txtPort.BackColor = Color.White;
            this.txtPort.Font = new Font("Arial", 9F);
            this.txtPort.ForeColor = Color.Black;
            this.txtPort.Location = new Point(115, 70);
            this.txtPort.MaximumSize = new Size(150, 21);
            this.txtPort.MaxLength = 10;
            this.txtPort.Name = "txtPort";
            this.txtPort.RegexPattern = "^[\\d]$";
            this.txtPort.Size = new Size(55, 21);
            this.txtPort.TabIndex = 3;
            this.txtPort.TextChanged += new EventHandler(this.OnPortChanged);
            // 
            // cmbLocalInterface
            // 
            this.cmbLocalInterface.BackColor = Color.White;
            this.cmbLocalInterface.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbLocalInterface.Font = new Font("Arial", 9F);
            this.cmbLocalInterface.ForeColor = Color.Black;
            this.cmbLocalInterface.FormattingEnabled = true;
            this.cmbLocalInterface.Location = new Point(115, 41);
            this.cmbLocalInterface.Name = "cmbLocalInterface";
            this.cmbLocalInterface.Size = new Size(160, 23);
            this.cmbLocalInterface.TabIndex = 0;
            this.cmbLocalInterface.SelectionChangeCommitted += new EventHandler(this.OnLocalInterfaceChanged);
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.BackColor = Color.FromArgb(239, 239, 239);
            this.lblPort.FontColour = CaldeviaColourTypes.Black;
            this.lblPort.FontType = CaldeviaFontTypes.Normal;
            this.lblPort.ForeColor = Color.Black;
            this.lblPort.Location = new Point(22, 73);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new Size(29, 15);
            this.lblPort.TabIndex = 3;
            this.lblPort.Text = "Port";
            this.lblPort.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblIPAddress
            // 
            this.lblIPAddress.AutoSize = true;
            this.lblIPAddress.BackColor = Color.FromArgb(239, 239, 239);
            this.lblIPAddress.FontColour = CaldeviaColourTypes.Black;
            this.lblIPAddress.FontType = CaldeviaFontTypes.Normal;
            this.lblIPAddress.ForeColor = Color.Black;
            this.lblIPAddress.Location = new Point(281, 44);
            this.lblIPAddress.Name = "lblIPAddress";
            this.lblIPAddress.Size = new Size(67, 15);
            this.lblIPAddress.TabIndex = 2;
            this.lblIPAddress.Text = "IP address";
            this.lblIPAddress.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblLocalInterface
            // 
            this.lblLocalInterface.AutoSize = true;
            this.lblLocalInterface.BackColor = Color.FromArgb(239, 239, 239);
            this.lblLocalInterface.FontColour = CaldeviaColourTypes.Black;
            this.lblLocalInterface.FontType = CaldeviaFontTypes.Normal;
            this.lblLocalInterface.ForeColor = Color.Black;
            this.lblLocalInterface.Location = new Point(22, 44);
            this.lblLocalInterface.Name = "lblLocalInterface";
            this.lblLocalInterface.Size = new Size(87, 15);
            this.lblLocalInterface.TabIndex = 0;
            this.lblLocalInterface.Text = "Local interface";
            this.lblLocalInterface.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // EthernetProperties
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.grpProperties);
            this.Name = "EthernetProperties";
            this.Size = new Size(565, 101);
            this.grpProperties.ResumeLayout(false);
            this.grpProperties.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// A label whose clicks are routed by InvalidInterface to one of two events, which
        /// EthernetProperties forwards to its own owner.
        /// </summary>
        private class NetworkInterfaceLabel : CaldeviaLabel
        {
            public event EventHandler InvalidNetworkInterfaceClick;

            public event EventHandler AdvancedNetworkInterfaceClick;

            /// <summary>
            /// Set by EthernetProperties together with Text each time the label is shown.
            /// </summary>
            public bool InvalidInterface { get; set; }

            /// <summary>
            /// The base click runs first, so ordinary Click subscribers still fire before the
            /// routed event.
            /// </summary>
            protected override void OnClick(EventArgs e)
            {
                base.OnClick(e);
                if (InvalidInterface)
                {
                    OnInvalidNetworkInterfaceClick(EventArgs.Empty);
                }
                else
                {
                    OnAdvancedNetworkInterfaceClick(EventArgs.Empty);
                }
            }

            private void OnInvalidNetworkInterfaceClick(EventArgs e)
            {
                if (InvalidNetworkInterfaceClick != null)
                {
                    InvalidNetworkInterfaceClick(this, e);
                }
            }

            private void OnAdvancedNetworkInterfaceClick(EventArgs e)
            {
                if (AdvancedNetworkInterfaceClick != null)
                {
                    AdvancedNetworkInterfaceClick(this, e);
                }
            }
        }
    }
}
