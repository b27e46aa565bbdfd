using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;

namespace Taltezo.ClientConfiguration.Windowed.View.Common {
    partial class EthernetProperties {
        private IContainer components;
        private CaldeviaExpandableGroupBox grpProperties;
        private CaldeviaLabel lblLocalPort;
        private CaldeviaLabel lblIPAddress;
        private CaldeviaLabel lblLocalInterface;
        private CaldeviaLimitedTextBox txtLocalPort;
        private IPAddressEditor txtIpAddress;
        private CaldeviaLabel lblErrorLabel;
        private CaldeviaRadioButton rbBroadcast;
        private CaldeviaRadioButton rbMulticast;
        private CaldeviaRadioButton rbUnicast;
        private CaldeviaComboBox cmbLocalInterface;
        private NetworkInterfaceLabel lbNetworkInterface;
        private ToolTip networkInterfaceToolTip;
        private CaldeviaLabel lblRemotePort;
        private CaldeviaLimitedTextBox txtRemotePort;

        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent() {
            this.components = new Container();
            this.grpProperties = new CaldeviaExpandableGroupBox();
            this.lblRemotePort = new CaldeviaLabel();
            this.txtRemotePort = new CaldeviaLimitedTextBox();
            this.lbNetworkInterface = new NetworkInterfaceLabel();
            this.rbBroadcast = new CaldeviaRadioButton();
            this.rbMulticast = new CaldeviaRadioButton();
            this.rbUnicast = new CaldeviaRadioButton();
            this.lblErrorLabel = new CaldeviaLabel();
            this.txtIpAddress = new IPAddressEditor();
            this.txtLocalPort = new CaldeviaLimitedTextBox();
            this.cmbLocalInterface = new CaldeviaComboBox();
            this.lblLocalPort = new CaldeviaLabel();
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
            this.grpProperties.Controls.Add(this.lblRemotePort);
            this.grpProperties.Controls.Add(this.txtRemotePort);
            this.grpProperties.Controls.Add(this.lbNetworkInterface);
            this.grpProperties.Controls.Add(this.rbBroadcast);
            this.grpProperties.Controls.Add(this.rbMulticast);
            this.grpProperties.Controls.Add(this.rbUnicast);
            this.grpProperties.Controls.Add(this.lblErrorLabel);
            this.grpProperties.Controls.Add(this.txtIpAddress);
            this.grpProperties.Controls.Add(this.txtLocalPort);
            this.grpProperties.Controls.Add(this.cmbLocalInterface);
            this.grpProperties.Controls.Add(this.lblLocalPort);
            this.grpProperties.Controls.Add(this.lblIPAddress);
            this.grpProperties.Controls.Add(this.lblLocalInterface);
            this.grpProperties.Expanded = true;
            this.grpProperties.ExpandedHeight = 100;
            this.grpProperties.FontType = CaldeviaFontTypes.Normal;
            this.grpProperties.Location = new Point(0, 0);
            this.grpProperties.Name = "grpProperties";
            this.grpProperties.Size = new Size(565, 98);
            this.grpProperties.TabIndex = 0;
            this.grpProperties.TabStop = false;
            this.grpProperties.Text = "I/O properties";
            this.grpProperties.ControlCollapsed += this.grpProperties_ControlCollapsed;
            this.grpProperties.ControlExpanded += this.grpProperties_ControlExpanded;
            // 
            // lblRemotePort
            // 
            this.lblRemotePort.AutoSize = true;
            this.lblRemotePort.BackColor = Color.FromArgb(239, 239, 239);
            this.lblRemotePort.FontColour = CaldeviaColourTypes.Black;
            this.lblRemotePort.FontType = CaldeviaFontTypes.Normal;
            this.lblRemotePort.ForeColor = Color.Black;
            this.lblRemotePort.Location = new Point(281, 73);
            this.lblRemotePort.Name = "lblRemotePort";
            this.lblRemotePort.Size = new Size(75, 15);
            this.lblRemotePort.TabIndex = 15;
            this.lblRemotePort.Text = "Remote port";
            this.lblRemotePort.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // txtRemotePort
            // 
            this.txtRemotePort.BackColor = Color.White;
            this.txtRemotePort.Font = new Font("Arial", 9F);
            this.txtRemotePort.FontType = CaldeviaFontTypes.Normal;
            this.txtRemotePort.ForeColor = Color.Black;
            this.txtRemotePort.Location = new Point(362, 70);
            this.txtRemotePort.MaximumSize = new Size(150, 21);
            this.txtRemotePort.MaxLength = 10;
            this.txtRemotePort.Name = "txtRemotePort";
            this.txtRemotePort.RegexPattern = "^[\\d]$";
            this.txtRemotePort.Size = new Size(55, 21);
            this.txtRemotePort.TabIndex = 14;
            this.txtRemotePort.TextChanged += this.OnRemotePortChanged;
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
            this.lbNetworkInterface.InvalidNetworkInterfaceClick += this.OnInvalidInterfaceLabelClick;
            this.lbNetworkInterface.AdvancedNetworkInterfaceClick += this.OnAdvancedInterfaceLabelClick;
            // 
            // rbBroadcast
            // 
            this.rbBroadcast.AutoSize = true;
            this.rbBroadcast.Cursor = Cursors.Hand;
            this.rbBroadcast.Location = new Point(25, 19);
            this.rbBroadcast.Name = "rbBroadcast";
            this.rbBroadcast.Size = new Size(79, 15);
            this.rbBroadcast.TabIndex = 12;
            this.rbBroadcast.TabStop = true;
            this.rbBroadcast.Text = "Broadcast";
            this.rbBroadcast.UseVisualStyleBackColor = true;
            this.rbBroadcast.CheckedChanged += this.OnBroadcastCheckedChanged;
            // 
            // rbMulticast
            // 
            this.rbMulticast.AutoSize = true;
            this.rbMulticast.Cursor = Cursors.Hand;
            this.rbMulticast.Location = new Point(181, 19);
            this.rbMulticast.Name = "rbMulticast";
            this.rbMulticast.Size = new Size(71, 15);
            this.rbMulticast.TabIndex = 11;
            this.rbMulticast.TabStop = true;
            this.rbMulticast.Text = "Multicast";
            this.rbMulticast.UseVisualStyleBackColor = true;
            this.rbMulticast.CheckedChanged += this.OnMulticastCheckedChanged;
            // 
            // rbUnicast
            // 
            this.rbUnicast.AutoSize = true;
            this.rbUnicast.Cursor = Cursors.Hand;
            this.rbUnicast.Location = new Point(110, 19);
            this.rbUnicast.Name = "rbUnicast";
            this.rbUnicast.Size = new Size(65, 15);
            this.rbUnicast.TabIndex = 10;
            this.rbUnicast.TabStop = true;
            this.rbUnicast.Text = "Unicast";
            this.rbUnicast.UseVisualStyleBackColor = true;
            this.rbUnicast.CheckedChanged += this.OnUnicastCheckedChanged;
            // 
            // lblErrorLabel
            // 
            this.lblErrorLabel.BackColor = Color.FromArgb(239, 239, 239);
            this.lblErrorLabel.FontColour = CaldeviaColourTypes.Black;
            this.lblErrorLabel.FontType = CaldeviaFontTypes.Normal;
            this.lblErrorLabel.ForeColor = Color.Black;
            this.lblErrorLabel.Location = new Point(381, 65);
            this.lblErrorLabel.Name = "lblErrorLabel";
            this.lblErrorLabel.Size = new Size(290, 13);
            this.lblErrorLabel.TabIndex = 9;
            this.lblErrorLabel.Text = "Error label";
            this.lblErrorLabel.TextAlign = ContentAlignment.MiddleCenter;
            this.lblErrorLabel.Visible = false;
            // 
            // txtIpAddress
            // 
            this.txtIpAddress.BackColor = Color.White;
            this.txtIpAddress.Font = new Font("Arial", 9F);
            this.txtIpAddress.ForeColor = Color.Black;
            this.txtIpAddress.Location = new Point(362, 41);
            this.txtIpAddress.Name = "txtIpAddress";
            this.txtIpAddress.Size = new Size(114, 21);
            this.txtIpAddress.TabIndex = 2;
            this.txtIpAddress.Value = "255.255.255.255";
            this.txtIpAddress.ValueChanged += this.OnIpAddressChanged;
            this.txtIpAddress.TextChanged += this.OnIpAddressChanged;
            // 
            // txtLocalPort
            // 
            this.txtLocalPort.BackColor = Color.White;
            this.txtLocalPort.Font = new Font("Arial", 9F);
            this.txtLocalPort.FontType = CaldeviaFontTypes.Normal;
            this.txtLocalPort.ForeColor = Color.Black;
            this.txtLocalPort.Location = new Point(115, 70);
            this.txtLocalPort.MaximumSize = new Size(150, 21);
            this.txtLocalPort.MaxLength = 10;
            this.txtLocalPort.Name = "txtLocalPort";
            this.txtLocalPort.RegexPattern = "^[\\d]$";
            this.txtLocalPort.Size = new Size(55, 21);
            this.txtLocalPort.TabIndex = 3;
            this.txtLocalPort.TextChanged += this.OnLocalPortChanged;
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
            this.cmbLocalInterface.SelectionChangeCommitted += this.OnLocalInterfaceChanged;
            // 
            // lblLocalPort
            // 
            this.lblLocalPort.AutoSize = true;
            this.lblLocalPort.BackColor = Color.FromArgb(239, 239, 239);
            this.lblLocalPort.FontColour = CaldeviaColourTypes.Black;
            this.lblLocalPort.FontType = CaldeviaFontTypes.Normal;
            this.lblLocalPort.ForeColor = Color.Black;
            this.lblLocalPort.Location = new Point(22, 73);
            this.lblLocalPort.Name = "lblLocalPort";
            this.lblLocalPort.Size = new Size(61, 15);
            this.lblLocalPort.TabIndex = 3;
            this.lblLocalPort.Text = "Local port";
            this.lblLocalPort.TextAlign = ContentAlignment.MiddleCenter;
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
    }
}
