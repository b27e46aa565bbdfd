/*
 * Edits router output entries kept as registry subkeys under the shared RegKeyName, and offers
 * static helpers that list, create, rename and delete those entries. Assigning HandlerName picks
 * one entry and reloads it at once: LoadConfig first fills the input list from
 * RouterSourceConfiguration.ConfiguredSources and the interface list from the machine's adapters,
 * then applies the stored values to the controls. SaveConfig writes the controls back and removes
 * values that the chosen protocol does not use. RegKeyName must be set before any helper, load or
 * save runs. Most registry errors are caught and show up only as a false result, an empty list or
 * no change.
 */
namespace Taltezo.UI.Controls
{
	public class RouterDestinationConfiguration : BaseConfig
	{
		/// <summary>
		/// Holds one output name, which is the name of its registry subkey.
		/// </summary>
		public class Info
		{
			public string Name;
		}

		private string handler_name;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.CheckBox chkExtended;
		private System.Windows.Forms.CheckBox chkLogClients;
		private System.Windows.Forms.CheckBox chkClientID;
		private System.Windows.Forms.TextBox tbFilters;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBox2;
		private IPAddressEditor ipeAddress;
		private System.Windows.Forms.RadioButton rbUDP;
		private System.Windows.Forms.TextBox tbPort;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.RadioButton rbTCP;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox tbDescription;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox chkEnabled;
		private System.Windows.Forms.CheckedListBox clbSources;
		private Taltezo.UI.Controls.ServiceChecker service;
		/// <summary>
		/// Static, so every panel and every static helper shares one path; the setter passes each
		/// new value through FixRegKeyName before storing it.
		/// </summary>
		private static string reg_key_name = "";
		public static string RegKeyName
		{
			get
			{
				return reg_key_name;
			}
			set
			{
				reg_key_name = value;
				reg_key_name = FixRegKeyName( reg_key_name );
			}
		}

		private System.Windows.Forms.Label lblTTL;
		private System.Windows.Forms.NumericUpDown numTTL;
		private System.Windows.Forms.Label lbAddress;
		private System.Windows.Forms.Label lblOutputName;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox cbNetIf;

		/// <summary>
		/// Reads the registry again on every access and returns a new list with one Info per
		/// subkey. An empty or null RegKeyName throws before the try block, so the caller sees that
		/// exception. A missing key or any later error gives an empty or partial list.
		/// </summary>
		public static System.Collections.ICollection ConfiguredOutputs
		{
			get
			{
				System.Collections.ArrayList result = new System.Collections.ArrayList();
				Microsoft.Win32.RegistryKey key = null;
				if ( string.IsNullOrEmpty( RegKeyName ) )
					throw new System.ArgumentNullException( "No path to Outputs registry key" );
				try
				{
					key = OpenConfigKey( RegKeyName );
					if ( key != null )
					{
						foreach ( string sub_key in key.GetSubKeyNames() )
						{
							Info source  = new Info();
							source.Name  = sub_key;
							result.Add( source );
						}
					}
				}
				catch ( System.Exception )
				{
				}
				finally
				{
					if ( key != null )
						key.Close();
				}
				return result;
			}
		}

		public RouterDestinationConfiguration()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			RequireAdministratorToSave = true ;
		}

		/// <summary>
		/// Setting this reloads the controls at once. A null name makes LoadConfig return true and
		/// leave the controls as they are.
		/// </summary>
		public string HandlerName
		{
			set
			{
				handler_name = value;
				LoadConfig();
			}
			get
			{
				return handler_name;
			}
		}

		public static void CreateNewOutput()
		{
			CreateNewOutput( "NewOutput" );
		}

		/// <summary>
		/// Finds a free name by adding a counter to the base name. If "NewOutput" and "NewOutput1"
		/// both exist, the first pass raises the count to 1 and tries "NewOutput1", and the second
		/// raises it to 2 and tries "NewOutput2". After 100 collisions it stops and warns instead
		/// of creating a key.
		/// </summary>
		public static void CreateNewOutput(string newName)
		{
			Microsoft.Win32.RegistryKey outputs = null;
			try
			{
				int similarly_named = 0;
				if(newName.Length == 0)
					newName = "NewOutput";
				string tmpName = "";
				outputs = OpenConfigKey( RegKeyName );

				tmpName = newName;
				// Each pass reads ConfiguredOutputs again from the registry, so the check sees the
				// current set of subkeys.
				while ( similarly_named < 100 )
				{
					bool not_unique = false;
					foreach ( Info info in ConfiguredOutputs )
					{
						if ( tmpName.Equals( info.Name ) )
						{
							similarly_named++;
							not_unique = true;
							break;
						}
					}
					if ( ! not_unique )
						break;

					tmpName = string.Format( "{0}{1}", newName, similarly_named );
				}
				if ( similarly_named < 100 )
				{
					Microsoft.Win32.RegistryKey new_key = outputs.CreateSubKey( tmpName );
					new_key.Close();

					// If a NMEA output handler is watching the key IT is the
					// one who will call us again. Delay a little and just
					// return.
					System.Threading.Thread.Sleep( 100 );
				}
				else
				{
					System.Windows.Forms.MessageBox.Show(
						"Maximum ID of similarly named handlers is 99",
						"New output",
						System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Warning );
				}
			}
			catch ( System.Exception )
			{
			}
			finally
			{
				if ( outputs != null )
					outputs.Close();
			}
		}

		/// <summary>
		/// Refuses a newName that matches an existing output exactly (the match is case-sensitive).
		/// Otherwise it moves the key by copying it, so the values and subkeys survive under the
		/// new name.
		/// </summary>
		public static bool RenameOutput(string oldName, string newName)
		{
			foreach ( Info source_info in ConfiguredOutputs )
			{
				if ( source_info.Name.Equals( newName ) )
				{
					System.Windows.Forms.MessageBox.Show(
						"The new name already exist in the output list",
						"New output",
						System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Warning );
					return false;
				}
			}

			Microsoft.Win32.RegistryKey outputs      = null;
			Microsoft.Win32.RegistryKey old_key      = null;
			Microsoft.Win32.RegistryKey new_key      = null;
			try
			{
				outputs = OpenConfigKey( RegKeyName );
				if ( outputs != null )
				{
					old_key = outputs.OpenSubKey( oldName, true );

					// This means that someone has deleted this output
					if ( old_key == null )
					{
						CreateNewOutput( newName );

						// If a NMEA output handler is watching the key IT is the
						// one who will call us again. Delay a little and just
						// return.
						System.Threading.Thread.Sleep( 100 );
					}
					else
					{
						int enabled = 0;
						// Keeps the old Enabled value so it can be put back on the copy at the
						// end. A missing value counts as 0, and a value that is not an int throws
						// into the catch and the method returns false.
						enabled = old_key.GetValue( "Enabled", 0 ) == null ? 0 : ( int ) old_key.GetValue( "Enabled", 0 );

						// Disable the other output for the time being
						old_key.SetValue( "Enabled", 0 );

						// Copy the entire key to the new name
						new_key = outputs.CreateSubKey( newName );
						Taltezo.Services.Utils.RegUtil.CopyKey( old_key, new_key );
						// Nulling old_key after closing it keeps the finally block from closing it
						// a second time.
						old_key.Close();
						old_key = null;
						System.Threading.Thread.Sleep( 100 );

						// Remove the old key/name
						DeleteOutput( oldName );

						// Restore the enabled status
						new_key.SetValue( "Enabled", enabled );
					}
				}
				return true;
			}
			catch ( System.Exception )
			{
			}
			finally
			{
				if ( outputs != null ) outputs.Close();
				if ( old_key != null ) old_key.Close();
				if ( new_key != null ) new_key.Close();
			}
			return false;
		}

		/// <summary>
		/// Clears the values of each direct child and deletes it, then deletes the output key
		/// itself. Passing false to DeleteSubKey means a name that is already gone raises no error.
		/// </summary>
		public static void DeleteOutput(string name)
		{
			Microsoft.Win32.RegistryKey outputs     = null;
			Microsoft.Win32.RegistryKey output      = null;

			try
			{
				// This function will delete a output from the registry

				outputs = OpenConfigKey( RegKeyName );
				output  = outputs.OpenSubKey( name, true );
				
				foreach( string sub_name in output.GetSubKeyNames() )
				{
					// Delete all settings
					Taltezo.Services.Utils.RegUtil.DeleteKeyValues( output.OpenSubKey( sub_name, true ) );
					output.DeleteSubKey( sub_name );
				}
				output.Close();
				output = null;
				outputs.DeleteSubKey( name, false );
			}
			catch( System.Exception )
			{
			}
			finally
			{
				if ( output != null )  output.Close();
				if ( outputs != null ) outputs.Close();
			}
		}

		/// <summary>
		/// Fills the input list and the interface list before reading the registry, because the
		/// stored Sources and Network Interface values are matched against those items. Returns
		/// false when the key cannot be opened or any read fails. A checkbox whose value is missing
		/// keeps its earlier state.
		/// </summary>
		public override bool LoadConfig()
		{
			if ( handler_name == null )
				return true;

			Microsoft.Win32.RegistryKey hkey = null;
			try
			{
				service.ServiceName = GetServiceNameFromRegKey( RegKeyName );

				clbSources.Items.Clear();
				foreach ( RouterSourceConfiguration.Info source_info in RouterSourceConfiguration.ConfiguredSources )
				{
					clbSources.Items.Add( source_info.Name, false );
				}

				// Fill network interface list
				cbNetIf.Items.Clear();
				System.Net.NetworkInformation.NetworkInterface[] netIfList = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
				foreach ( System.Net.NetworkInformation.NetworkInterface netIf in netIfList )
				{
					System.Net.NetworkInformation.NetworkInterfaceType netIfType = netIf.NetworkInterfaceType;
					switch ( netIfType )
					{
						case System.Net.NetworkInformation.NetworkInterfaceType.Ethernet:
						case System.Net.NetworkInformation.NetworkInterfaceType.Ethernet3Megabit:
						case System.Net.NetworkInformation.NetworkInterfaceType.FastEthernetT:
						case System.Net.NetworkInformation.NetworkInterfaceType.FastEthernetFx:
						case System.Net.NetworkInformation.NetworkInterfaceType.GigabitEthernet:
						case System.Net.NetworkInformation.NetworkInterfaceType.Wireless80211:
							cbNetIf.Items.Add( netIf.Name );
							break;
					}
				}
				// These two fixed entries follow the adapters, so the count is at least 2 and the
				// default below is always the first item.
				cbNetIf.Items.Add( "Loopback Interface" );
				cbNetIf.Items.Add( "Any" );
				cbNetIf.SelectedItem = ( cbNetIf.Items.Count > 0 ) ? cbNetIf.Items[0] : null;

				// Load registry settings
				hkey = OpenConfigKey( RegKeyName, handler_name );
				if ( hkey != null )
				{
					lblOutputName.Text          = string.Format( "Taltezo Data Router Output Configuration: {0}", handler_name );

					object value                = hkey.GetValue( "Enabled" );
					if ( value != null )
						chkEnabled.Checked      = ( int ) value == 0 ? false : true;

					value                       = hkey.GetValue( "Description" );
					if ( value != null && value is string )
						tbDescription.Text      = value as string;
					else
						tbDescription.Text      = "";

					value                       = hkey.GetValue( "Sources" );
					if ( value != null )
					{
						string[] include        = ( string [] ) value ;
						foreach ( string item in include )
						{
							// FindString matches the first item that starts with the text,
							// ignoring case. Stored names with no matching input are skipped.
							int idx = clbSources.FindString( item );
							if ( idx != -1 )
								clbSources.SetItemChecked( idx, true );
						}
					}

					value                       = hkey.GetValue( "Protocol" );
					if ( value != null )
					{
						// The stored protocol is compared without regard to case. A missing value
						// selects TCP, and any other text leaves the radio buttons unchanged.
						if ( ( ( string ) value ).ToLower().Equals( "tcp" ) )
							rbTCP.Checked       = true;
						else if ( ( ( string ) value ).ToLower().Equals( "udp" ) )
							rbUDP.Checked       = true;
					}
					else
					{
						rbTCP.Checked           = true;
					}

					ipeAddress.Visible          = rbUDP.Checked;
					if ( rbUDP.Checked )
					{
						value                   = hkey.GetValue( "Destination Address" );
						if ( value != null )
							ipeAddress.Value    = ( string ) value;
						else
							ipeAddress.Value    = "127.0.0.1";

						if ( Taltezo.Services.Network.IPAddressUtil.IsMulticastAddress( ipeAddress.Address ) )
						{
							numTTL.Enabled      = true;
							numTTL.Visible      = true;
							lblTTL.Visible      = true;
							value               = hkey.GetValue( "Multicast TTL" );
							if ( value != null )
								numTTL.Value    = ( int ) value;
							else
								numTTL.Value    = 5;
						}
						else
						{
							numTTL.Visible      = false;
							lblTTL.Visible      = false;
						}
					}

					value                       = hkey.GetValue( "Destination Port" );
					if ( value != null ) tbPort.Text = ( ( int ) value ).ToString();
					else tbPort.Text            = rbUDP.Checked ? "4715" : "8040";

					value                       = hkey.GetValue( "Send AIS Extended Info" );
					if ( value != null ) chkExtended.Checked = ( int ) value == 0 ? false : true;

					value                       = hkey.GetValue( "NMEA Filters" );
					if ( value != null )
					{
						// Each filter goes on its own CRLF-ended line. When no filters are stored,
						// the text box keeps what it already showed.
						tbFilters.Text          = "";
						string[] filters        = ( string [] ) value;
						foreach ( string filter in filters )
							tbFilters.Text      += filter + '\r' + '\n';
					}

					value                       = hkey.GetValue( "Log Clients" );
					if ( value != null ) chkLogClients.Checked = ( int ) value == 0 ? false : true;

					value                       = hkey.GetValue( "Accept Client ID" );
					if ( value != null ) chkClientID.Checked = ( int ) value == 0 ? false : true;

					value                       = hkey.GetValue( "Network Interface" );
					if ( value != null )
						for( int i = 0; i < cbNetIf.Items.Count; i++ )
							if( cbNetIf.Items[i].ToString() == value.ToString() )
							{
								cbNetIf.SelectedIndex = i;
								break;
							};

					hkey.Close();

					return true;
				}
			}
			catch ( System.Exception )
			{
			}
			finally
			{
				if ( hkey != null ) hkey.Close();
			}
			return false;
		}

		public override bool SaveConfig()
		{
			if ( handler_name == null )
				return false;

			Microsoft.Win32.RegistryKey hkey = null;
			try
			{
				hkey = BaseConfig.OpenConfigKey( RegKeyName, handler_name );
				if ( hkey == null )
					return false;

				hkey.SetValue( "Enabled", chkEnabled.Checked ? 1 : 0 );
				// An empty description deletes the value instead of storing an empty string.
				if ( tbDescription.Text.Length > 0 )
					hkey.SetValue( "Description", tbDescription.Text );
				else
					hkey.DeleteValue( "Description", false );

				// The inputs are saved in the order of the checked items in the list.
				string[] sources = new string[ clbSources.CheckedItems.Count ];
				for ( int idx = 0; idx < clbSources.CheckedItems.Count; idx++ )
					sources[ idx ] = ( string ) clbSources.CheckedItems[ idx ];
				hkey.SetValue( "Sources", sources );
				// The combo's Text is saved, so a name typed into the box is stored as entered.
				hkey.SetValue( "Network Interface", cbNetIf.Text );

				if ( rbUDP.Checked )
					hkey.SetValue( "Protocol", "UDP" );
				else
					hkey.SetValue( "Protocol", "TCP" );

				// A port that is not a number throws here. The catch then returns false, but the
				// values written above stay in the registry.
				hkey.SetValue( "Destination Port", System.Int32.Parse( tbPort.Text ) );
				hkey.SetValue( "Send AIS Extended Info",  chkExtended.Checked ? 1 : 0 );

				// CR becomes a space, the text is split on LF, and each piece is trimmed. For
				// example, "NMEA ALL\r\n" becomes "NMEA ALL \n", splits into "NMEA ALL " and "",
				// and is stored as "NMEA ALL" plus an empty entry.
				string filter_string = tbFilters.Text.Replace( '\r', ' ' );
				string[] filters = filter_string.Split( "\n".ToCharArray() );
				for ( int i = 0; i < filters.Length; i++ )
					filters[ i ] = filters[ i ].Trim();
				hkey.SetValue( "NMEA Filters", filters );

				// TCP specific settings
				if ( rbTCP.Checked )
				{
					hkey.SetValue( "Log Clients", chkLogClients.Checked ? 1 : 0 );
					hkey.SetValue( "Accept Client ID", chkClientID.Checked ? 1 : 0 );
				}

				// UDP specific settings
				if ( rbUDP.Checked )
				{
					hkey.SetValue( "Destination Address", ipeAddress.Value );
					System.Net.IPAddress address = System.Net.IPAddress.Parse( ipeAddress.Value );
					if ( address.GetAddressBytes()[ 0 ] >= 224 && address.GetAddressBytes()[ 0 ] < 240 )
						hkey.SetValue( "Multicast TTL", ( int ) numTTL.Value );
					else
						hkey.DeleteValue( "Multicast TTL", false );
				}
				else
				{
					hkey.DeleteValue( "Destination Address", false );
					hkey.DeleteValue( "Multicast TTL", false );
				}

				return true;
			}
			catch ( System.Exception )
			{
			}
			finally
			{
				if ( hkey != null )
					hkey.Close();
			}

			return false;
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Handles both radio buttons and the address editor's ValueChanged, so the TTL row appears
		/// or disappears as the address moves into or out of the multicast range.
		/// </summary>
		private void Protocol_CheckedChanged(object sender, System.EventArgs e)
		{
			ipeAddress.Visible  = rbUDP.Checked;
			lbAddress.Visible   = ipeAddress.Visible;
			numTTL.Visible      = rbUDP.Checked &&
				Taltezo.Services.Network.IPAddressUtil.IsMulticastAddress( ipeAddress.Address );
			lblTTL.Visible      = numTTL.Visible;

			// TCP specific
			chkClientID.Enabled = rbTCP.Checked;
			chkLogClients.Enabled = rbTCP.Checked;
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.chkExtended = new System.Windows.Forms.CheckBox();
            this.chkLogClients = new System.Windows.Forms.CheckBox();
            this.chkClientID = new System.Windows.Forms.CheckBox();
            this.tbFilters = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.numTTL = new System.Windows.Forms.NumericUpDown();
            this.ipeAddress = new Taltezo.UI.Controls.IPAddressEditor();
            this.lblTTL = new System.Windows.Forms.Label();
            this.tbPort = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.lbAddress = new System.Windows.Forms.Label();
            this.rbUDP = new System.Windows.Forms.RadioButton();
            this.rbTCP = new System.Windows.Forms.RadioButton();
            this.label8 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbDescription = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chkEnabled = new System.Windows.Forms.CheckBox();
            this.clbSources = new System.Windows.Forms.CheckedListBox();
            this.service = new Taltezo.UI.Controls.ServiceChecker();
            this.lblOutputName = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cbNetIf = new System.Windows.Forms.ComboBox();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTTL)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(288, 356);
            this.toolTip.SetToolTip(this.btnApply, "Save settings");
            // 
            // btnRevert
            // 
            this.btnRevert.Location = new System.Drawing.Point(376, 356);
            this.toolTip.SetToolTip(this.btnRevert, "Revert to saved settings");
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.chkExtended);
            this.groupBox3.Controls.Add(this.chkLogClients);
            this.groupBox3.Controls.Add(this.chkClientID);
            this.groupBox3.Controls.Add(this.tbFilters);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox3.Location = new System.Drawing.Point(264, 62);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(208, 168);
            this.groupBox3.TabIndex = 13;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Advanced";
            // 
            // chkExtended
            // 
            this.chkExtended.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkExtended.Location = new System.Drawing.Point(8, 136);
            this.chkExtended.Name = "chkExtended";
            this.chkExtended.Size = new System.Drawing.Size(184, 24);
            this.chkExtended.TabIndex = 12;
            this.chkExtended.Text = "Send AIS Extended messages";
            this.toolTip.SetToolTip(this.chkExtended, "Check to send data source information with every AIS data packet.");
            // 
            // chkLogClients
            // 
            this.chkLogClients.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkLogClients.Location = new System.Drawing.Point(8, 112);
            this.chkLogClients.Name = "chkLogClients";
            this.chkLogClients.Size = new System.Drawing.Size(144, 24);
            this.chkLogClients.TabIndex = 11;
            this.chkLogClients.Text = "Log client connections";
            this.toolTip.SetToolTip(this.chkLogClients, "Check to create a log over when clients log in and out.");
            // 
            // chkClientID
            // 
            this.chkClientID.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkClientID.Location = new System.Drawing.Point(8, 88);
            this.chkClientID.Name = "chkClientID";
            this.chkClientID.Size = new System.Drawing.Size(104, 24);
            this.chkClientID.TabIndex = 10;
            this.chkClientID.Text = "Accept Client ID";
            this.toolTip.SetToolTip(this.chkClientID, "Check to accept a client description upon login. This will be logged to the clien" +
        "t log if the next checkbox is checked.");
            // 
            // tbFilters
            // 
            this.tbFilters.Location = new System.Drawing.Point(8, 32);
            this.tbFilters.Multiline = true;
            this.tbFilters.Name = "tbFilters";
            this.tbFilters.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbFilters.Size = new System.Drawing.Size(192, 48);
            this.tbFilters.TabIndex = 9;
            this.tbFilters.Text = "NMEA ALL";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 16);
            this.label2.TabIndex = 0;
            this.label2.Text = "NMEA Filters:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cbNetIf);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.numTTL);
            this.groupBox2.Controls.Add(this.ipeAddress);
            this.groupBox2.Controls.Add(this.lblTTL);
            this.groupBox2.Controls.Add(this.tbPort);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.lbAddress);
            this.groupBox2.Controls.Add(this.rbUDP);
            this.groupBox2.Controls.Add(this.rbTCP);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox2.Location = new System.Drawing.Point(8, 238);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(248, 141);
            this.groupBox2.TabIndex = 12;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "IP Settings";
            // 
            // numTTL
            // 
            this.numTTL.Location = new System.Drawing.Point(184, 118);
            this.numTTL.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numTTL.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numTTL.Name = "numTTL";
            this.numTTL.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.numTTL.Size = new System.Drawing.Size(48, 20);
            this.numTTL.TabIndex = 8;
            this.numTTL.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip.SetToolTip(this.numTTL, "Select number of router hops the datagrams shall survive");
            this.numTTL.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // ipeAddress
            // 
            this.ipeAddress.Location = new System.Drawing.Point(120, 94);
            this.ipeAddress.Name = "ipeAddress";
            this.ipeAddress.Size = new System.Drawing.Size(112, 20);
            this.ipeAddress.TabIndex = 7;
            this.ipeAddress.Value = "255.255.255.255";
            this.ipeAddress.ValueChanged += new System.EventHandler(this.Protocol_CheckedChanged);
            // 
            // lblTTL
            // 
            this.lblTTL.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblTTL.Location = new System.Drawing.Point(8, 118);
            this.lblTTL.Name = "lblTTL";
            this.lblTTL.Size = new System.Drawing.Size(100, 20);
            this.lblTTL.TabIndex = 7;
            this.lblTTL.Text = "TTL";
            this.lblTTL.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbPort
            // 
            this.tbPort.Location = new System.Drawing.Point(184, 70);
            this.tbPort.Name = "tbPort";
            this.tbPort.Size = new System.Drawing.Size(48, 20);
            this.tbPort.TabIndex = 6;
            this.tbPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip.SetToolTip(this.tbPort, "Output service port");
            // 
            // label7
            // 
            this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label7.Location = new System.Drawing.Point(8, 70);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(100, 20);
            this.label7.TabIndex = 1;
            this.label7.Text = "Port";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbAddress
            // 
            this.lbAddress.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbAddress.Location = new System.Drawing.Point(8, 94);
            this.lbAddress.Name = "lbAddress";
            this.lbAddress.Size = new System.Drawing.Size(100, 20);
            this.lbAddress.TabIndex = 0;
            this.lbAddress.Text = "IP Address";
            this.lbAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rbUDP
            // 
            this.rbUDP.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rbUDP.Location = new System.Drawing.Point(120, 46);
            this.rbUDP.Name = "rbUDP";
            this.rbUDP.Size = new System.Drawing.Size(48, 20);
            this.rbUDP.TabIndex = 4;
            this.rbUDP.Text = "UDP";
            this.rbUDP.CheckedChanged += new System.EventHandler(this.Protocol_CheckedChanged);
            // 
            // rbTCP
            // 
            this.rbTCP.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rbTCP.Location = new System.Drawing.Point(184, 46);
            this.rbTCP.Name = "rbTCP";
            this.rbTCP.Size = new System.Drawing.Size(48, 20);
            this.rbTCP.TabIndex = 5;
            this.rbTCP.Text = "TCP";
            this.rbTCP.CheckedChanged += new System.EventHandler(this.Protocol_CheckedChanged);
            // 
            // label8
            // 
            this.label8.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label8.Location = new System.Drawing.Point(8, 46);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(100, 20);
            this.label8.TabIndex = 2;
            this.label8.Text = "Protocol";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.tbDescription);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.chkEnabled);
            this.groupBox1.Controls.Add(this.clbSources);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox1.Location = new System.Drawing.Point(8, 62);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(248, 168);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "General";
            // 
            // label3
            // 
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label3.Location = new System.Drawing.Point(8, 80);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 16);
            this.label3.TabIndex = 12;
            this.label3.Text = "Inputs";
            // 
            // tbDescription
            // 
            this.tbDescription.Location = new System.Drawing.Point(80, 40);
            this.tbDescription.Multiline = true;
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.Size = new System.Drawing.Size(160, 32);
            this.tbDescription.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label1.Location = new System.Drawing.Point(8, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 16);
            this.label1.TabIndex = 6;
            this.label1.Text = "Description";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkEnabled
            // 
            this.chkEnabled.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkEnabled.Location = new System.Drawing.Point(8, 16);
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.chkEnabled.Size = new System.Drawing.Size(232, 24);
            this.chkEnabled.TabIndex = 1;
            this.chkEnabled.Text = "Enabled";
            this.chkEnabled.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // clbSources
            // 
            this.clbSources.CheckOnClick = true;
            this.clbSources.Location = new System.Drawing.Point(80, 80);
            this.clbSources.Name = "clbSources";
            this.clbSources.Size = new System.Drawing.Size(160, 79);
            this.clbSources.TabIndex = 3;
            this.clbSources.ThreeDCheckBoxes = true;
            // 
            // service
            // 
            this.service.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.service.Location = new System.Drawing.Point(8, 30);
            this.service.Name = "service";
            this.service.ServiceDisplayName = "n/a";
            this.service.ServiceName = "n/a";
            this.service.Size = new System.Drawing.Size(464, 24);
            this.service.TabIndex = 14;
            // 
            // lblOutputName
            // 
            this.lblOutputName.AutoSize = true;
            this.lblOutputName.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOutputName.Location = new System.Drawing.Point(4, 4);
            this.lblOutputName.Name = "lblOutputName";
            this.lblOutputName.Size = new System.Drawing.Size(285, 18);
            this.lblOutputName.TabIndex = 15;
            this.lblOutputName.Text = "Output \'<name>\' Configuration";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 22);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(49, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Interface";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbNetIf
            // 
            this.cbNetIf.FormattingEnabled = true;
            this.cbNetIf.Location = new System.Drawing.Point(120, 22);
            this.cbNetIf.Name = "cbNetIf";
            this.cbNetIf.Size = new System.Drawing.Size(121, 21);
            this.cbNetIf.TabIndex = 10;
            // 
            // RouterDestinationConfiguration
            // 
            this.Controls.Add(this.lblOutputName);
            this.Controls.Add(this.service);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "RouterDestinationConfiguration";
            this.Size = new System.Drawing.Size(480, 388);
            this.Controls.SetChildIndex(this.btnRevert, 0);
            this.Controls.SetChildIndex(this.btnApply, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.groupBox2, 0);
            this.Controls.SetChildIndex(this.groupBox3, 0);
            this.Controls.SetChildIndex(this.service, 0);
            this.Controls.SetChildIndex(this.lblOutputName, 0);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTTL)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
