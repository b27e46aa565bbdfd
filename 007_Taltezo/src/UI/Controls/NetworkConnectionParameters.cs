/*
 * Windows Forms user control that edits a network endpoint as a protocol choice of TCP, UDP or UDP
 * multicast, plus a host and a port. The Host, Port and Protocol setters store into the host, port
 * and protocol fields and then call UpdateUI to push that state into the radio buttons, text box,
 * address editor and port combo. In the other direction, the control handlers copy user edits back
 * into those fields and call RaiseEvent, which fires ValuesChanged. The raise_event flag is
 * cleared while UpdateUI runs, so programmatic updates do not fire ValuesChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Net.Sockets;
using Taltezo.Services.Network;

namespace Taltezo.UI.Controls
{
	/// <summary>
	/// A simple control for editing a network connection.
	/// </summary>
	public class NetworkConnectionParameters : System.Windows.Forms.UserControl
	{
		private IPAddressEditor ipAddress;
		private System.Windows.Forms.ComboBox cbPort;
		private System.Windows.Forms.RadioButton rbMulticast;
		public System.Windows.Forms.RadioButton rbUDP;
		public System.Windows.Forms.Label lblIP;
		public System.Windows.Forms.TextBox txtHost;
		public System.Windows.Forms.RadioButton rbTCP;
		public System.Windows.Forms.Label lblPort;
		private System.Windows.Forms.Label lblProtocol;
		private System.Windows.Forms.ErrorProvider errorProvider;
		private System.EventHandler ValuesChangedHandler;
		private string host = "localhost";
		private ProtocolType protocol = ProtocolType.Tcp;
		private int port = 8041;

		/// <summary>
		///		Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public NetworkConnectionParameters()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

      // Set after InitializeComponent so it replaces the address that the designer code assigns.
      ipAddress.Value = "224.1.2.3";
		}

		/// <summary>
		///		Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components!= null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ipAddress = new IPAddressEditor();
			this.cbPort = new System.Windows.Forms.ComboBox();
			this.rbMulticast = new System.Windows.Forms.RadioButton();
			this.rbUDP = new System.Windows.Forms.RadioButton();
			this.lblIP = new System.Windows.Forms.Label();
			this.txtHost = new System.Windows.Forms.TextBox();
			this.rbTCP = new System.Windows.Forms.RadioButton();
			this.lblPort = new System.Windows.Forms.Label();
			this.lblProtocol = new System.Windows.Forms.Label();
			this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// ipAddress
			// 
			this.ipAddress.Location = new System.Drawing.Point(112, 32);
			this.ipAddress.Name = "ipAddress";
			this.ipAddress.Size = new System.Drawing.Size(136, 20);
			this.ipAddress.TabIndex = 6;
			this.ipAddress.Value = "255.255.255.255";
			this.ipAddress.Visible = false;
			this.ipAddress.ValueChanged += new System.EventHandler(this.ipAddress_ValueChanged);
			// 
			// cbPort
			// 
			this.cbPort.Items.AddRange(new object[] {
														"4711",
														"4712",
														"4713",
														"8000",
														"8010",
														"8020",
														"8030",
														"8040",
														"8041",
														"8050",
														"8060",
														"8070",
														"8080",
														"8090",
														"8100",
														"8150",
														"8200",
														"8250"});
			this.cbPort.Location = new System.Drawing.Point(112, 56);
			this.cbPort.Name = "cbPort";
			this.cbPort.Size = new System.Drawing.Size(64, 21);
			this.cbPort.TabIndex = 8;
			this.cbPort.Text = "8041";
			this.cbPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbPort_KeyPress);
			this.cbPort.TextChanged += new System.EventHandler(this.cbPort_TextChanged);
			// 
			// rbMulticast
			// 
			this.rbMulticast.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbMulticast.Location = new System.Drawing.Point(224, 8);
			this.rbMulticast.Name = "rbMulticast";
			this.rbMulticast.Size = new System.Drawing.Size(104, 16);
			this.rbMulticast.TabIndex = 3;
			this.rbMulticast.Text = "UDP Multicast";
			this.rbMulticast.CheckedChanged += new System.EventHandler(this.rbProtocol_CheckedChanged);
			// 
			// rbUDP
			// 
			this.rbUDP.Cursor = System.Windows.Forms.Cursors.Default;
			this.rbUDP.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbUDP.Location = new System.Drawing.Point(112, 8);
			this.rbUDP.Name = "rbUDP";
			this.rbUDP.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.rbUDP.Size = new System.Drawing.Size(48, 16);
			this.rbUDP.TabIndex = 1;
			this.rbUDP.TabStop = true;
			this.rbUDP.Text = "UDP";
			this.rbUDP.CheckedChanged += new System.EventHandler(this.rbProtocol_CheckedChanged);
			// 
			// lblIP
			// 
			this.lblIP.AutoSize = true;
			this.lblIP.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblIP.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblIP.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblIP.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblIP.Location = new System.Drawing.Point(8, 32);
			this.lblIP.Name = "lblIP";
			this.lblIP.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblIP.Size = new System.Drawing.Size(32, 14);
			this.lblIP.TabIndex = 4;
			this.lblIP.Text = "Host:";
			// 
			// txtHost
			// 
			this.txtHost.AcceptsReturn = true;
			this.txtHost.BackColor = System.Drawing.SystemColors.Window;
			this.txtHost.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtHost.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtHost.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtHost.Location = new System.Drawing.Point(112, 32);
			this.txtHost.MaxLength = 0;
			this.txtHost.Name = "txtHost";
			this.txtHost.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtHost.Size = new System.Drawing.Size(120, 21);
			this.txtHost.TabIndex = 5;
			this.txtHost.Text = "255.255.255.255";
			this.txtHost.TextChanged += new System.EventHandler(this.txtHost_TextChanged);
			// 
			// rbTCP
			// 
			this.rbTCP.Cursor = System.Windows.Forms.Cursors.Default;
			this.rbTCP.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbTCP.Location = new System.Drawing.Point(168, 8);
			this.rbTCP.Name = "rbTCP";
			this.rbTCP.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.rbTCP.Size = new System.Drawing.Size(48, 16);
			this.rbTCP.TabIndex = 2;
			this.rbTCP.TabStop = true;
			this.rbTCP.Text = "TCP";
			this.rbTCP.CheckedChanged += new System.EventHandler(this.rbProtocol_CheckedChanged);
			// 
			// lblPort
			// 
			this.lblPort.AutoSize = true;
			this.lblPort.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblPort.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblPort.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblPort.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblPort.Location = new System.Drawing.Point(8, 56);
			this.lblPort.Name = "lblPort";
			this.lblPort.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblPort.Size = new System.Drawing.Size(29, 14);
			this.lblPort.TabIndex = 7;
			this.lblPort.Text = "Port:";
			// 
			// lblProtocol
			// 
			this.lblProtocol.AutoSize = true;
			this.lblProtocol.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblProtocol.Location = new System.Drawing.Point(8, 8);
			this.lblProtocol.Name = "lblProtocol";
			this.lblProtocol.Size = new System.Drawing.Size(49, 13);
			this.lblProtocol.TabIndex = 0;
			this.lblProtocol.Text = "Protocol:";
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			// 
			// NetworkConnectionParameters
			// 
			this.Controls.Add(this.ipAddress);
			this.Controls.Add(this.cbPort);
			this.Controls.Add(this.rbMulticast);
			this.Controls.Add(this.rbUDP);
			this.Controls.Add(this.lblIP);
			this.Controls.Add(this.txtHost);
			this.Controls.Add(this.rbTCP);
			this.Controls.Add(this.lblPort);
			this.Controls.Add(this.lblProtocol);
			this.Name = "NetworkConnectionParameters";
			this.Size = new System.Drawing.Size(336, 88);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region UI handling

		/// <summary>
		/// Updates the UI to match the object state
		/// </summary>
		private void UpdateUI()
		{
			// Setting Checked and Text below fires the change handlers, which would otherwise
			// raise ValuesChanged once for each step.
			raise_event = false;

			if(protocol == ProtocolType.Tcp)
			{
				rbTCP.Checked = true;
				txtHost.Text = host;
			}
			else if(IPAddressUtil.IsValid(host) && IPAddressUtil.IsMulticastAddress(System.Net.IPAddress.Parse(host)))
			{
				rbMulticast.Checked = true;
				ipAddress.Value = host;
			}
			else rbUDP.Checked = true;

			string itemport = port.ToString();
			// A port that is not in the preset list, such as 9000, is appended so the combo can
			// show it.
			if(!cbPort.Items.Contains(itemport))
			{
				cbPort.Items.Add(itemport);
			}

			cbPort.Text = itemport;

			raise_event = true;
		}

		#endregion

		/// <summary>
		/// Gets/sets the host address information
		/// </summary>
		public string Host
		{
			get
			{
				if(rbTCP.Checked) return txtHost.Text;
				else if(rbUDP.Checked) return "0.0.0.0";
				else return ipAddress.Value;
			}
			set
			{
				host = value;
				UpdateUI();
			}
		}

		/// <summary>
		/// Gets or sets the current port
		/// </summary>
		public int Port
		{
			get
			{
				return port;
			}
			set
			{
				port = value;
				UpdateUI();
			}
		}

		/// <summary>
		/// Gets or sets the current protocol
		/// </summary>
		public System.Net.Sockets.ProtocolType Protocol
		{
			get
			{
				return protocol;
			}
			set
			{
				protocol = value;
				UpdateUI();
			}
		}

		/// <summary>
		/// Raised when one of the fields has changed
		/// </summary>
		[Description("Raised when one of the fields has changed")]
		public event System.EventHandler ValuesChanged
		{
			// Synchronized makes add and remove lock on this instance while the delegate is
			// combined or removed.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				ValuesChangedHandler += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				ValuesChangedHandler -= value;
			}
		}

		/// <summary>
		/// Enable/disable multicast configuration
		/// </summary>
		[Description("Enable/disable multicast configuration")]
		public bool EnableUDPMulticast
		{
			get
			{
				return rbMulticast.Visible;
			}
			set
			{
				rbMulticast.Visible = value;
			}
		}

		private void cbPort_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Only digits and backspace (char 8) reach the combo; every other key is marked
			// handled and dropped.
			if((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == 8) 
			{
				e.Handled = false;
			}
			else 
			{
				e.Handled = true;
			}
		}

		private void rbProtocol_CheckedChanged(object sender, System.EventArgs e)
		{
			// Every radio change lands here; plain UDP hides all host fields, and the label text
			// separates multicast (IP Address) from TCP (Host).
			if(rbUDP.Checked)
			{
				lblIP.Visible = false;
				txtHost.Visible = false;
				ipAddress.Visible = false;
				protocol = ProtocolType.Udp;
			}
			else
			{
				lblIP.Visible = true;

				if(rbMulticast.Checked)
				{
					lblIP.Text = "IP Address:";
					txtHost.Visible = false;
					ipAddress.Visible = true;
					protocol = ProtocolType.Udp;
				}
				else
				{
					lblIP.Text = "Host:";
					txtHost.Visible = true;
					ipAddress.Visible = false;
					protocol = ProtocolType.Tcp;
				}
			}

			RaiseEvent();
		}

		private void ipAddress_ValueChanged(object sender, System.EventArgs e)
		{
			// The error icon shows only while multicast is selected, and the value is still stored
			// in host and reported even when it is flagged.
			if(!IPAddressUtil.IsMulticastAddress(ipAddress.Address) && rbMulticast.Checked)
			{
				errorProvider.SetError(ipAddress, "The address specified must be a valid multicast address!");
			}
			else
			{
				errorProvider.SetError(ipAddress, null);
			}

			host = ipAddress.Value;
			RaiseEvent();
		}

		/// <summary>
		/// Cleared only by UpdateUI; while it is false, the handlers still update the fields but
		/// notify no one.
		/// </summary>
		bool raise_event = true;
		private void RaiseEvent()
		{
			if(raise_event && ValuesChangedHandler != null) ValuesChangedHandler(this, EventArgs.Empty);
		}

		private void txtHost_TextChanged(object sender, System.EventArgs e)
		{
			host = txtHost.Text;
			RaiseEvent();
		}

		private void cbPort_TextChanged(object sender, System.EventArgs e)
		{
			int value;
			// Text that fails to parse, such as an empty combo, leaves port at its last value but
			// still raises ValuesChanged.
			if(int.TryParse(cbPort.Text, out value)) port = value;
			RaiseEvent();
		}
	}
}
