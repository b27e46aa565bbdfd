/*
 * Edits the addresses of a set of network interfaces and of one gateway, and keeps the data in
 * NetworkInterfaceViewItem objects that the controls write into directly. Assigning
 * InterfaceCollection fills the interface combo and loads its first entry; assigning Gateway
 * afterwards fills the gateway combo from that same collection. Each text edit is checked by
 * raising ValidatingIpAddress: passing text is copied into the selected item or the gateway and
 * DataChanged is raised, failing text shows an error, and leaving the field restores the last
 * accepted value. The _changingInterface flag and the base view's EventsSuspended state keep
 * programmatic updates from being handled as user edits.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    public class NetworkView : BaseView, INetworkView
    {
        private ICollection<NetworkInterfaceViewItem> _interfaceCollection;
        private NetworkInterfaceViewItem _gateway;
        /// <summary>
        /// True only while OnInterfaceChanged copies an item into the controls, so the IP and
        /// subnet text handlers neither validate nor write the loaded values back. The DHCP handler
        /// does not test it.
        /// </summary>
        private bool _changingInterface;

        private IContainer components;
        private CaldeviaGroupBox networkGroupBox;
        private CaldeviaLabel lbIpAddress;
        private CaldeviaIpAddressTextBox ipAddress;
        private CaldeviaLabel lbSubnetMask;
        private CaldeviaIpAddressTextBox subnetMask;
        private CaldeviaComboBox cmbInterface;
        private CaldeviaLabel stxLabel4;
        private CaldeviaGroupBox grpGateway;
        private CaldeviaComboBox cmbGatewayInterface;
        private CaldeviaLabel stxLabel3;
        private CaldeviaLabel lblDefaultGateway;
        private CaldeviaIpAddressTextBox defaultGateway;
        private ErrorProvider errorProvider;
        private CaldeviaCheckBox chkUseDhcp;
        private CaldeviaPanel pnlInterfaceSettings;

        /// <summary>
        /// Raised for every interface, subnet and gateway check. The subscriber decides
        /// ValidationResult and Message, so with no subscriber the outcome is whatever the event
        /// args start with.
        /// </summary>
        public event EventHandler<IpAddressValidationEventArgs> ValidatingIpAddress;        

        #region Properties

        public ICollection<NetworkInterfaceViewItem> InterfaceCollection
        {
            get { return _interfaceCollection; }
            set
            {
                // A null collection makes the foreach in PopulateInterfaceView throw, after the
                // field already holds null.
                _interfaceCollection = value;
                PopulateInterfaceView(_interfaceCollection);
            }
        }

        /// <summary>
        /// Maps the selected combo text back to an item by an exact, case-sensitive string match.
        /// With duplicate names the first match wins, and null is returned when nothing is selected
        /// or no name matches.
        /// </summary>
        private NetworkInterfaceViewItem CurrentInterface
        {
            get
            {
                string currentInterface = cmbInterface.SelectedItem as string;

                if (currentInterface != null)
                    return (from candidate in _interfaceCollection where string.Equals(currentInterface, candidate.Interface) select candidate).FirstOrDefault();
                return null;
            }
        }

        /// <summary>
        /// Returns the instance that the gateway handlers edit in place, so reading it after user
        /// edits gives the edited values.
        /// </summary>
        public NetworkInterfaceViewItem Gateway
        {
            get
            {                
                return _gateway;
            }
            // Assign this after InterfaceCollection: the gateway combo is rebuilt from the current
            // collection, and the gateway's Interface must be among those names to be selected. A
            // null value is stored but leaves the controls unchanged.
            set
            {
                _gateway = value;

                if (_gateway != null)
                {
                    SuspendEvents();
                    PopulateGatewayCombo(_interfaceCollection);
                    cmbGatewayInterface.SelectedItem = _gateway.Interface;
                    defaultGateway.Text = _gateway.IpAddress;
                    ResumeEvents();
                }
                        
            }
        }

        public bool ShowGateway
        {
            get { return grpGateway.Visible; }
            set { grpGateway.Visible = value; }
        }

        /// <summary>
        ///     Sets whether the DHCP checkbox and option is visible.
        ///     This affects the positions of the ip address and subnet mask fields.
        /// </summary>
        public bool ShowDhcp
        {
            get { return chkUseDhcp.Visible; }
            set
            {
                chkUseDhcp.Visible = value;
                if (value)  // Show DHCP check box
                {
                    chkUseDhcp.Visible = true;
                    // Stacks the panel below the checkbox. With margins of 3, the checkbox bottom
                    // is 52 + 15 = 67, which gives a top of 67 + 3 + 3 = 73, the designer
                    // position.
                    pnlInterfaceSettings.Top = chkUseDhcp.Bottom + chkUseDhcp.Margin.Bottom + pnlInterfaceSettings.Margin.Top;
                }
                else  // Hide DHCP check box
                {
                    chkUseDhcp.Visible = false;
                    // Without the checkbox the panel moves up under the interface combo: 22 + 23 =
                    // 45, plus two margins of 3, gives 51.
                    pnlInterfaceSettings.Top = cmbInterface.Bottom + cmbInterface.Margin.Bottom + pnlInterfaceSettings.Margin.Top;
                }

                // Both branches then shrink or grow the group box to end just under the panel, and
                // move the gateway box to follow it.
                networkGroupBox.Height = pnlInterfaceSettings.Bottom + pnlInterfaceSettings.Margin.Bottom;
                grpGateway.Top = networkGroupBox.Bottom + networkGroupBox.Margin.Bottom + grpGateway.Margin.Top;
            }
        }
        #endregion

        public NetworkView()
        {
            // An empty list and a blank gateway keep CurrentInterface's query and the gateway
            // handlers from meeting null before the properties are assigned.
            _interfaceCollection = new List<NetworkInterfaceViewItem>(0);
            _gateway = new NetworkInterfaceViewItem();
            InitializeComponent();
            errorProvider.Icon = CaldeviaIcons.GetIcon(errorProvider.Icon);
        }

        #region Populate

        private void PopulateInterfaceView(ICollection<NetworkInterfaceViewItem> interfaces)
        {
            SuspendEvents();

            cmbInterface.Items.Clear();
            foreach (NetworkInterfaceViewItem item in interfaces)
                cmbInterface.Items.Add(item.Interface);

            // Selecting index 0 raises SelectedIndexChanged. OnInterfaceChanged does not test
            // EventsSuspended, so the first item's DHCP, IP and subnet values still reach the
            // fields here.
            if (cmbInterface.Items.Count > 0)
                cmbInterface.SelectedIndex = 0;

            ResumeEvents();
        }

        private void PopulateGatewayCombo(ICollection<NetworkInterfaceViewItem> interfaces)
        {
            SuspendEvents();

            cmbGatewayInterface.Items.Clear();
            foreach (NetworkInterfaceViewItem item in interfaces)
                cmbGatewayInterface.Items.Add(item.Interface);       

            ResumeEvents();
        }

        #endregion

        #region Event Handlers

        private void controls_TextChanged(object sender, EventArgs e)
        {
            if (!EventsSuspended) 
                OnDataChanged(e); 
        }
        
        
        /// <summary>
        /// Switching interfaces copies the chosen item's DHCP flag, IP and subnet into the controls
        /// under _changingInterface, so the TextChanged events this causes leave the item
        /// unchanged.
        /// </summary>
        private void OnInterfaceChanged(object sender, EventArgs e)
        {
            if (!_changingInterface)
            {
                NetworkInterfaceViewItem current = CurrentInterface;
                if (current != null)
                {
                    _changingInterface = true;
                    // Setting Checked raises OnUseDhcpChckedChanged, which enables or disables the
                    // address fields for the new item. When events are not suspended, it also
                    // writes the same flag back and raises DataChanged.
                    chkUseDhcp.Checked = current.UsingDhcp;
                    ipAddress.Text = current.IpAddress;
                    subnetMask.Text = current.SubnetMask;
                    _changingInterface = false;
                }
            }
        }

        /// <summary>
        /// Runs on every text change. A passing value is stored in the selected item and
        /// DataChanged is raised; a failing one only shows the message, so the item keeps the last
        /// value that passed.
        /// </summary>
        private void OnIpAddressChanged(object sender, EventArgs e)
        {
            if (!EventsSuspended && !_changingInterface)
            {
                IpAddressValidationEventArgs validationEventArgs = new IpAddressValidationEventArgs(ipAddress.Text, false);
                OnValidatingIpAddress(validationEventArgs);
                if (validationEventArgs.ValidationResult)
                {
                    errorProvider.SetError(ipAddress, string.Empty);
                    NetworkInterfaceViewItem current = CurrentInterface;
                    if (current != null)
                    {
                        current.IpAddress = ipAddress.Text;
                        OnDataChanged(e);
                    }
                }
                else
                    errorProvider.SetError(ipAddress, validationEventArgs.Message);
            }
        }

        /// <summary>
        /// Runs when focus leaves the field. Failing text is replaced by the item's last accepted
        /// address, and the error is cleared either way; e.Cancel is never set, so focus always
        /// moves on.
        /// </summary>
        private void OnIpAddressValidating(object sender, CancelEventArgs e)
        {
            if (!EventsSuspended && !_changingInterface)
            {
                IpAddressValidationEventArgs validationEventArgs = new IpAddressValidationEventArgs(ipAddress.Text, false);
                OnValidatingIpAddress(validationEventArgs);
                if (!validationEventArgs.ValidationResult)
                {
                    NetworkInterfaceViewItem current = CurrentInterface;
                    if (current != null)
                        ipAddress.Text = current.IpAddress;
                }

                errorProvider.SetError(ipAddress, string.Empty);
            }
        }

        /// <summary>
        /// Same flow as the IP address handler, checked through the same event with the same flag
        /// value, but the result is stored into SubnetMask.
        /// </summary>
        private void OnSubnetMaskChanged(object sender, EventArgs e)
        {
            if (!EventsSuspended && !_changingInterface)
            {
                IpAddressValidationEventArgs validationEventArgs = new IpAddressValidationEventArgs(subnetMask.Text, false);
                OnValidatingIpAddress(validationEventArgs);
                if (validationEventArgs.ValidationResult)
                {
                    errorProvider.SetError(subnetMask, string.Empty);
                    NetworkInterfaceViewItem current = CurrentInterface;
                    if (current != null)
                    {
                        current.SubnetMask = subnetMask.Text;
                        OnDataChanged(e);
                    }
                }
                else                
                    errorProvider.SetError(subnetMask, validationEventArgs.Message);                
            }
        }

        /// <summary>
        /// Mirrors OnIpAddressValidating: failing subnet text reverts to the item's SubnetMask,
        /// which in turn re-runs OnSubnetMaskChanged.
        /// </summary>
        private void OnSubnetMaskValidating(object sender, CancelEventArgs e)
        {
            if (!EventsSuspended && !_changingInterface)
            {
                IpAddressValidationEventArgs validationEventArgs = new IpAddressValidationEventArgs(subnetMask.Text, false);
                OnValidatingIpAddress(validationEventArgs);
                if (!validationEventArgs.ValidationResult)
                {
                    NetworkInterfaceViewItem current = CurrentInterface;
                    if (current != null)
                        subnetMask.Text = current.SubnetMask;
                }

                errorProvider.SetError(subnetMask, string.Empty);
            }
        }

        private void OnValidatingIpAddress(IpAddressValidationEventArgs e)
        {
            if (ValidatingIpAddress != null)
                ValidatingIpAddress(this, e);            
        }

		/// <summary>
		/// SelectionChangeCommitted is raised for user picks and not for the SelectedItem
		/// assignment in the Gateway setter, so only user choices reach _gateway here.
		/// </summary>
		private void OnGatewayInterfaceCommitted(object sender, EventArgs e)
		{
			if (!EventsSuspended && cmbGatewayInterface.SelectedItem != null)
			{
				_gateway.Interface = cmbGatewayInterface.SelectedItem.ToString();
				OnDataChanged(e);
			}
		}

		private void OnGatewayAddressChanged(object sender, EventArgs e)
		{
			if (!EventsSuspended)
			{
				// Gateway checks pass true as the second argument, where the interface fields pass
				// false. Interface switching never touches these fields, so only EventsSuspended
				// is tested.
				IpAddressValidationEventArgs validationEventArgs = new IpAddressValidationEventArgs(defaultGateway.Text, true);
				OnValidatingIpAddress(validationEventArgs);
                if (validationEventArgs.ValidationResult)
                {
                    errorProvider.SetError(defaultGateway, string.Empty);
                    _gateway.IpAddress = defaultGateway.Text;
                    OnDataChanged(e);
                }
                else
                    errorProvider.SetError(defaultGateway, validationEventArgs.Message);                                    
			}
		}

        /// <summary>
        /// When the text fails, restores the gateway's last accepted address, which re-runs
        /// OnGatewayAddressChanged on the restored value.
        /// </summary>
        private void OnGatewayAddressValidating(object sender, CancelEventArgs e)
        {
            if (!EventsSuspended)
            {
                IpAddressValidationEventArgs validationEventArgs = new IpAddressValidationEventArgs(defaultGateway.Text, true);
                OnValidatingIpAddress(validationEventArgs);
                if (!validationEventArgs.ValidationResult)
                    defaultGateway.Text = _gateway.IpAddress;

                errorProvider.SetError(defaultGateway, string.Empty);
            }
        }

        /// <summary>
        /// Whenever an interface is selected, the enabled state of the address fields follows the
        /// checkbox, even while events are suspended. Only the write-back to UsingDhcp and
        /// DataChanged depend on EventsSuspended. With no selection, nothing changes.
        /// </summary>
        private void OnUseDhcpChckedChanged(object sender, EventArgs e)
        {
            NetworkInterfaceViewItem current = CurrentInterface;
            if (current != null)
            {
                lbIpAddress.Enabled = !chkUseDhcp.Checked;
                lbSubnetMask.Enabled = !chkUseDhcp.Checked;
                ipAddress.Enabled = !chkUseDhcp.Checked;
                subnetMask.Enabled = !chkUseDhcp.Checked;

                if (!EventsSuspended)
                {
                    current.UsingDhcp = chkUseDhcp.Checked;
                    OnDataChanged(e);
                }
            }
        }

		#endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The interface combo is wired to SelectedIndexChanged, which also fires for changes made
        /// in code. The gateway combo uses SelectionChangeCommitted instead. Each address box hooks
        /// both TextChanged and Validating.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.networkGroupBox = new CaldeviaGroupBox();
            this.pnlInterfaceSettings = new CaldeviaPanel();
            this.lbIpAddress = new CaldeviaLabel();
            this.ipAddress = new CaldeviaIpAddressTextBox();
            this.subnetMask = new CaldeviaIpAddressTextBox();
            this.lbSubnetMask = new CaldeviaLabel();
            this.chkUseDhcp = new CaldeviaCheckBox();
            this.cmbInterface = new CaldeviaComboBox();
            this.stxLabel4 = new CaldeviaLabel();
            this.grpGateway = new CaldeviaGroupBox();
            this.cmbGatewayInterface = new CaldeviaComboBox();
            this.stxLabel3 = new CaldeviaLabel();
            this.lblDefaultGateway = new CaldeviaLabel();
            this.defaultGateway = new CaldeviaIpAddressTextBox();
            this.errorProvider = new ErrorProvider(this.components);
            this.networkGroupBox.SuspendLayout();
            this.pnlInterfaceSettings.SuspendLayout();
            this.grpGateway.SuspendLayout();
            ((ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // networkGroupBox
            // 
            this.networkGroupBox.Controls.Add(this.pnlInterfaceSettings);
            this.networkGroupBox.Controls.Add(this.chkUseDhcp);
            this.networkGroupBox.Controls.Add(this.cmbInterface);
            this.networkGroupBox.Controls.Add(this.stxLabel4);
            this.networkGroupBox.Location = new Point(3, 3);
            this.networkGroupBox.Name = "networkGroupBox";
            this.networkGroupBox.Size = new Size(281, 137);
            this.networkGroupBox.TabIndex = 2;
            this.networkGroupBox.TabStop = false;
            this.networkGroupBox.Text = "Interface settings";
            // 
            // pnlInterfaceSettings
            // 
            this.pnlInterfaceSettings.BackColor = Color.FromArgb(239, 239, 239);
            this.pnlInterfaceSettings.Controls.Add(this.lbIpAddress);
            this.pnlInterfaceSettings.Controls.Add(this.ipAddress);
            this.pnlInterfaceSettings.Controls.Add(this.subnetMask);
            this.pnlInterfaceSettings.Controls.Add(this.lbSubnetMask);
            this.pnlInterfaceSettings.DrawEdge = false;
            this.pnlInterfaceSettings.Location = new Point(6, 73);
            this.pnlInterfaceSettings.Name = "pnlInterfaceSettings";
            this.pnlInterfaceSettings.Size = new Size(269, 58);
            this.pnlInterfaceSettings.TabIndex = 8;
            // 
            // lbIpAddress
            // 
            this.lbIpAddress.AutoSize = true;
            this.lbIpAddress.BackColor = Color.FromArgb(239, 239, 239);
            this.lbIpAddress.FontColour = CaldeviaColourTypes.Black;
            this.lbIpAddress.FontType = CaldeviaFontTypes.Normal;
            this.lbIpAddress.ForeColor = Color.Black;
            this.lbIpAddress.Location = new Point(4, 5);
            this.lbIpAddress.Name = "lbIpAddress";
            this.lbIpAddress.Size = new Size(67, 15);
            this.lbIpAddress.TabIndex = 1;
            this.lbIpAddress.Text = "IP address";
            this.lbIpAddress.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // ipAddress
            // 
            this.ipAddress.BackColor = Color.White;
            this.ipAddress.Font = new Font("Arial", 9F);
            this.ipAddress.ForeColor = Color.Black;
            this.ipAddress.Location = new Point(114, 2);
            this.ipAddress.Name = "ipAddress";
            this.ipAddress.Size = new Size(138, 21);
            this.ipAddress.TabIndex = 2;
            this.ipAddress.TextChanged += new EventHandler(this.OnIpAddressChanged);
            this.ipAddress.Validating += new CancelEventHandler(this.OnIpAddressValidating);
            // 
            // subnetMask
            // 
            this.subnetMask.BackColor = Color.White;
            this.subnetMask.Font = new Font("Arial", 9F);
            this.subnetMask.ForeColor = Color.Black;
            this.subnetMask.Location = new Point(114, 29);
            this.subnetMask.Name = "subnetMask";
            this.subnetMask.Size = new Size(138, 21);
            this.subnetMask.TabIndex = 3;
            this.subnetMask.TextChanged += new EventHandler(this.OnSubnetMaskChanged);
            this.subnetMask.Validating += new CancelEventHandler(this.OnSubnetMaskValidating);
            // 
            // lbSubnetMask
            // 
            this.lbSubnetMask.AutoSize = true;
            this.lbSubnetMask.BackColor = Color.FromArgb(239, 239, 239);
            this.lbSubnetMask.FontColour = CaldeviaColourTypes.Black;
            this.lbSubnetMask.FontType = CaldeviaFontTypes.Normal;
            this.lbSubnetMask.ForeColor = Color.Black;
            this.lbSubnetMask.Location = new Point(3, 32);
            this.lbSubnetMask.Name = "lbSubnetMask";
            this.lbSubnetMask.Size = new Size(80, 15);
            this.lbSubnetMask.TabIndex = 1;
            this.lbSubnetMask.Text = "Subnet mask";
            this.lbSubnetMask.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // chkUseDhcp
            // 
            this.chkUseDhcp.AutoSize = true;
            this.chkUseDhcp.Cursor = Cursors.Hand;
            this.chkUseDhcp.Location = new Point(13, 52);
            this.chkUseDhcp.Name = "chkUseDhcp";
            this.chkUseDhcp.Size = new Size(57, 15);
            this.chkUseDhcp.TabIndex = 1;
            this.chkUseDhcp.Text = "DHCP";
            this.chkUseDhcp.UseVisualStyleBackColor = true;
            this.chkUseDhcp.CheckedChanged += new EventHandler(this.OnUseDhcpChckedChanged);
            // 
            // cmbInterface
            // 
            this.cmbInterface.BackColor = Color.White;
            this.cmbInterface.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbInterface.Font = new Font("Arial", 9F);
            this.cmbInterface.ForeColor = Color.Black;
            this.cmbInterface.FormattingEnabled = true;
            this.cmbInterface.Location = new Point(120, 22);
            this.cmbInterface.Name = "cmbInterface";
            this.cmbInterface.Size = new Size(138, 23);
            this.cmbInterface.TabIndex = 0;
            this.cmbInterface.SelectedIndexChanged += new EventHandler(this.OnInterfaceChanged);
            // 
            // stxLabel4
            // 
            this.stxLabel4.AutoSize = true;
            this.stxLabel4.BackColor = Color.FromArgb(239, 239, 239);
            this.stxLabel4.FontColour = CaldeviaColourTypes.Black;
            this.stxLabel4.FontType = CaldeviaFontTypes.Normal;
            this.stxLabel4.ForeColor = Color.Black;
            this.stxLabel4.Location = new Point(10, 25);
            this.stxLabel4.Name = "stxLabel4";
            this.stxLabel4.Size = new Size(54, 15);
            this.stxLabel4.TabIndex = 7;
            this.stxLabel4.Text = "Interface";
            this.stxLabel4.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // grpGateway
            // 
            this.grpGateway.Controls.Add(this.cmbGatewayInterface);
            this.grpGateway.Controls.Add(this.stxLabel3);
            this.grpGateway.Controls.Add(this.lblDefaultGateway);
            this.grpGateway.Controls.Add(this.defaultGateway);
            this.grpGateway.Location = new Point(3, 146);
            this.grpGateway.Name = "grpGateway";
            this.grpGateway.Size = new Size(281, 89);
            this.grpGateway.TabIndex = 3;
            this.grpGateway.TabStop = false;
            this.grpGateway.Text = "Gateway";
            // 
            // cmbGatewayInterface
            // 
            this.cmbGatewayInterface.BackColor = Color.White;
            this.cmbGatewayInterface.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbGatewayInterface.Font = new Font("Arial", 9F);
            this.cmbGatewayInterface.ForeColor = Color.Black;
            this.cmbGatewayInterface.FormattingEnabled = true;
            this.cmbGatewayInterface.Location = new Point(120, 26);
            this.cmbGatewayInterface.Name = "cmbGatewayInterface";
            this.cmbGatewayInterface.Size = new Size(138, 23);
            this.cmbGatewayInterface.TabIndex = 4;
            this.cmbGatewayInterface.SelectionChangeCommitted += new EventHandler(this.OnGatewayInterfaceCommitted);
            // 
            // stxLabel3
            // 
            this.stxLabel3.AutoSize = true;
            this.stxLabel3.BackColor = Color.FromArgb(239, 239, 239);
            this.stxLabel3.FontColour = CaldeviaColourTypes.Black;
            this.stxLabel3.FontType = CaldeviaFontTypes.Normal;
            this.stxLabel3.ForeColor = Color.Black;
            this.stxLabel3.Location = new Point(10, 29);
            this.stxLabel3.Name = "stxLabel3";
            this.stxLabel3.Size = new Size(104, 15);
            this.stxLabel3.TabIndex = 5;
            this.stxLabel3.Text = "Gateway interface";
            this.stxLabel3.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblDefaultGateway
            // 
            this.lblDefaultGateway.AutoSize = true;
            this.lblDefaultGateway.BackColor = Color.FromArgb(239, 239, 239);
            this.lblDefaultGateway.FontColour = CaldeviaColourTypes.Black;
            this.lblDefaultGateway.FontType = CaldeviaFontTypes.Normal;
            this.lblDefaultGateway.ForeColor = Color.Black;
            this.lblDefaultGateway.Location = new Point(10, 58);
            this.lblDefaultGateway.Name = "lblDefaultGateway";
            this.lblDefaultGateway.Size = new Size(94, 15);
            this.lblDefaultGateway.TabIndex = 3;
            this.lblDefaultGateway.Text = "Default gateway";
            this.lblDefaultGateway.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // defaultGateway
            // 
            this.defaultGateway.BackColor = Color.White;
            this.defaultGateway.Font = new Font("Arial", 9F);
            this.defaultGateway.ForeColor = Color.Black;
            this.defaultGateway.Location = new Point(120, 55);
            this.defaultGateway.Name = "defaultGateway";
            this.defaultGateway.Size = new Size(138, 21);
            this.defaultGateway.TabIndex = 5;
            this.defaultGateway.TextChanged += new EventHandler(this.OnGatewayAddressChanged);
            this.defaultGateway.Validating += new CancelEventHandler(this.OnGatewayAddressValidating);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // NetworkView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.grpGateway);
            this.Controls.Add(this.networkGroupBox);
            this.Name = "NetworkView";
            this.Size = new Size(364, 244);
            this.networkGroupBox.ResumeLayout(false);
            this.networkGroupBox.PerformLayout();
            this.pnlInterfaceSettings.ResumeLayout(false);
            this.pnlInterfaceSettings.PerformLayout();
            this.grpGateway.ResumeLayout(false);
            this.grpGateway.PerformLayout();
            ((ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
