/*
 * A WinForms row control for building one AIS filter. A type drop-down chooses the category, and
 * RefreshFilterValues fills a second drop-down with that category's values or shows an MMSI text
 * box instead. Each value is a FilterItem whose caption is displayed and whose ID, such as "vdl5"
 * or "ship52", is what FilterID reads and writes. The + and - buttons re-raise their clicks as
 * AddFilterClicked and DeleteFilterClicked with the row as sender, and the host sets PeerCount.
 * MMSI text travels through a Hashtable in Get/SetUserParameters.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Taltezo.UI.Controls.AisFilters
{
	public class FilterBuilderItem : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.ComboBox cboFilterType;
		/// <summary>
		/// cboFilterValue and txtMMSI sit at the same location; RefreshFilterValues decides which
		/// of them is shown.
		/// </summary>
		private System.Windows.Forms.ComboBox cboFilterValue;
		private System.Windows.Forms.TextBox txtMMSI;
		private System.Windows.Forms.Label lblHeading;

		/// <summary>
		/// Pairs a display caption with an ID. ToString returns the caption so the combo box shows
		/// it, while FilterID reports the ID.
		/// </summary>
		private class FilterItem
		{
			private string caption;
			private string id;

			public FilterItem(string caption, string id)
			{
				this.caption = caption;
				this.id = id;
			}
		
			public string ID
			{
				get { return id; }
			}

			public string Caption
			{
				get { return caption; }
			}

			public override string ToString()
			{
				return caption;
			}
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The type entries must stay in this order: their indices are the cases in
		/// RefreshFilterValues and the indices the FilterID setter picks by prefix.
		/// RefreshFilterValues is called directly because setting SelectedIndex in code does not
		/// raise SelectionChangeCommitted, which fires only on a user choice.
		/// </summary>
		public FilterBuilderItem()
		{
			InitializeComponent();
			cboFilterType.Items.Add("Duplicate data");			
			cboFilterType.Items.Add("VDL Message #");
            cboFilterType.Items.Add("Ship Type");
            cboFilterType.Items.Add("Navigational Status");
            cboFilterType.Items.Add("MMSI number");
			cboFilterType.SelectedIndex = 0;
			RefreshFilterValues();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.cboFilterType = new System.Windows.Forms.ComboBox();
			this.lblHeading = new System.Windows.Forms.Label();
			this.cboFilterValue = new System.Windows.Forms.ComboBox();
			this.txtMMSI = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// btnAdd
			// 
			this.btnAdd.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAdd.Location = new System.Drawing.Point(352, 8);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(24, 23);
			this.btnAdd.TabIndex = 0;
			this.btnAdd.Text = "+";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnDelete.Location = new System.Drawing.Point(384, 8);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(24, 23);
			this.btnDelete.TabIndex = 1;
			this.btnDelete.Text = "-";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// cboFilterType
			// 
			this.cboFilterType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboFilterType.Location = new System.Drawing.Point(8, 8);
			this.cboFilterType.Name = "cboFilterType";
			this.cboFilterType.Size = new System.Drawing.Size(160, 21);
			this.cboFilterType.TabIndex = 2;
			this.cboFilterType.SelectionChangeCommitted += new System.EventHandler(this.cboFilterType_SelectionChangeCommitted);
			// 
			// lblHeading
			// 
			this.lblHeading.Location = new System.Drawing.Point(176, 8);
			this.lblHeading.Name = "lblHeading";
			this.lblHeading.Size = new System.Drawing.Size(16, 23);
			this.lblHeading.TabIndex = 3;
			this.lblHeading.Text = "is";
			this.lblHeading.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cboFilterValue
			// 
			this.cboFilterValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cboFilterValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboFilterValue.Location = new System.Drawing.Point(192, 8);
			this.cboFilterValue.Name = "cboFilterValue";
			this.cboFilterValue.Size = new System.Drawing.Size(152, 21);
			this.cboFilterValue.TabIndex = 4;
			// 
			// txtMMSI
			// 
			this.txtMMSI.Location = new System.Drawing.Point(192, 8);
			this.txtMMSI.Name = "txtMMSI";
			this.txtMMSI.Size = new System.Drawing.Size(88, 20);
			this.txtMMSI.TabIndex = 5;
			this.txtMMSI.Text = "";
			// 
			// FilterBuilderItem
			// 
			this.Controls.Add(this.txtMMSI);
			this.Controls.Add(this.cboFilterValue);
			this.Controls.Add(this.lblHeading);
			this.Controls.Add(this.cboFilterType);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnAdd);
			this.Name = "FilterBuilderItem";
			this.Size = new System.Drawing.Size(416, 40);
			this.ResumeLayout(false);
		}
		#endregion

		#region Events
		/// <summary>
		/// The events use explicit add/remove over private delegate fields. The click handlers
		/// check for null first, so a row with no subscribers ignores clicks.
		/// </summary>
		private EventHandler addFilterClicked;
		public event EventHandler AddFilterClicked
		{
			add { addFilterClicked+=value; }
			remove { addFilterClicked-=value; }
		}

		private EventHandler deleteFilterClicked;
		public event EventHandler DeleteFilterClicked
		{
			add { deleteFilterClicked+=value; }
			remove { deleteFilterClicked-=value; }
		}

		/// <summary>
		/// Passes this rather than the button as sender, so the handler learns which row was
		/// clicked.
		/// </summary>
		private void btnAdd_Click(object sender, EventArgs e)
		{
			if (addFilterClicked!=null)
				addFilterClicked(this,e);
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			if (deleteFilterClicked!=null)
				deleteFilterClicked(this,e);
		}
		#endregion

        #region UI Events
        private void cboFilterType_SelectionChangeCommitted(object sender, EventArgs e)
		{
			RefreshFilterValues();
		}

		/// <summary>
		/// Visibility is reset to the default layout (value list and "is" label shown, text box
		/// hidden) before each case adjusts it, so nothing carries over from the previous category.
		/// </summary>
		private void RefreshFilterValues()
		{
			cboFilterValue.Items.Clear();
			cboFilterValue.Visible = true;
			txtMMSI.Visible = false;
			lblHeading.Visible = true;
			switch (cboFilterType.SelectedIndex)
			{
				// The duplicate filter has one fixed value, preselected and hidden along with the
				// label, so FilterID yields "duplicate" with nothing else to choose.
				case 0:
					cboFilterValue.Items.Add(new FilterItem("removed","duplicate"));
					cboFilterValue.SelectedIndex = 0;
					cboFilterValue.Visible = false;
					lblHeading.Visible = false;
					break;
				// Cases 1 to 3 leave the list with no selection, so FilterID returns null until
				// the user picks a value or the setter selects one. Each VDL ID is "vdl" plus the
				// message number in its caption.
				case 1:
					cboFilterValue.Items.Add(new FilterItem("number 1 (Scheduled position report)","vdl1"));
					cboFilterValue.Items.Add(new FilterItem("number 2 (Assigned position report)","vdl2"));
					cboFilterValue.Items.Add(new FilterItem("number 3 (Special position report)","vdl3"));
					cboFilterValue.Items.Add(new FilterItem("number 4 (Base station report)","vdl4"));
					cboFilterValue.Items.Add(new FilterItem("number 5 (Static and voyage related data)","vdl5"));
					cboFilterValue.Items.Add(new FilterItem("number 6 (Binary addressed message)","vdl6"));
					cboFilterValue.Items.Add(new FilterItem("number 7 (Binary acknowledgement)","vdl7"));
					cboFilterValue.Items.Add(new FilterItem("number 8 (Binary broadcast message)","vdl8"));
					cboFilterValue.Items.Add(new FilterItem("number 9 (SAR aircraft position report)","vdl9"));
					cboFilterValue.Items.Add(new FilterItem("number 10 (UTC/Date inquiry)","vdl10"));
					cboFilterValue.Items.Add(new FilterItem("number 11 (UTC/Date response)","vdl11"));
					cboFilterValue.Items.Add(new FilterItem("number 12 (Addressed safety related message)","vdl12"));
					cboFilterValue.Items.Add(new FilterItem("number 13 (Safety related acknowledgement)","vdl13"));
					cboFilterValue.Items.Add(new FilterItem("number 14 (Safety related broadcast message)","vdl14"));
					cboFilterValue.Items.Add(new FilterItem("number 15 (Interrogation)","vdl15"));
					cboFilterValue.Items.Add(new FilterItem("number 16 (Assignment mode command)","vdl16"));
					cboFilterValue.Items.Add(new FilterItem("number 17 (DGNSS broadcast binary message)","vdl17"));
					cboFilterValue.Items.Add(new FilterItem("number 18 (Class B equip. position report)","vdl18"));
					cboFilterValue.Items.Add(new FilterItem("number 19 (Class B equip. extended position report)","vdl19"));
					cboFilterValue.Items.Add(new FilterItem("number 20 (Data link management message)","vdl20"));
					cboFilterValue.Items.Add(new FilterItem("number 21 (Aids-to-navigation report)","vdl21"));
					cboFilterValue.Items.Add(new FilterItem("number 22 (Channel management)","vdl22"));
					break;
				// The IDs jump between groups, e.g. ship37 to ship40. The setter matches whole
				// IDs, so these strings must stay identical to the stored ones.
				case 2:
					cboFilterValue.Items.Add(new FilterItem("Not available","ship0"));
					cboFilterValue.Items.Add(new FilterItem("WIG","ship20"));
					cboFilterValue.Items.Add(new FilterItem("WIG DG, HS, IMO category A","ship21"));
					cboFilterValue.Items.Add(new FilterItem("WIG DG, HS, IMO category B","ship22"));
					cboFilterValue.Items.Add(new FilterItem("WIG DG, HS, IMO category C","ship23"));
					cboFilterValue.Items.Add(new FilterItem("WIG DG, HS, IMO category D","ship24"));
					cboFilterValue.Items.Add(new FilterItem("Fishing vessel","ship30"));
					cboFilterValue.Items.Add(new FilterItem("Towing vessel","ship31"));
					cboFilterValue.Items.Add(new FilterItem("Towing vessel with large tow","ship32"));
					cboFilterValue.Items.Add(new FilterItem("Dredging, Underwater operations","ship33"));
					cboFilterValue.Items.Add(new FilterItem("Diving operations","ship34"));
					cboFilterValue.Items.Add(new FilterItem("Military vessel","ship35"));
					cboFilterValue.Items.Add(new FilterItem("Sailing vessel","ship36"));
					cboFilterValue.Items.Add(new FilterItem("Pleasure vessel","ship37"));
					cboFilterValue.Items.Add(new FilterItem("HSC","ship40"));
					cboFilterValue.Items.Add(new FilterItem("HSC DG cat A","ship41"));
					cboFilterValue.Items.Add(new FilterItem("HSC DG cat B","ship42"));
					cboFilterValue.Items.Add(new FilterItem("HSC DG cat C","ship43"));
					cboFilterValue.Items.Add(new FilterItem("HSC DG cat D","ship44"));
					cboFilterValue.Items.Add(new FilterItem("Pilot vessel","ship50"));
					cboFilterValue.Items.Add(new FilterItem("SAR vessel","ship51"));
					cboFilterValue.Items.Add(new FilterItem("Tug","ship52"));
					cboFilterValue.Items.Add(new FilterItem("Port tender","ship53"));
					cboFilterValue.Items.Add(new FilterItem("Anti-poll. vessel","ship54"));
					cboFilterValue.Items.Add(new FilterItem("Law enforcement","ship55"));
					cboFilterValue.Items.Add(new FilterItem("Local vessel 1","ship56"));
					cboFilterValue.Items.Add(new FilterItem("Local vessel 2","ship57"));
					cboFilterValue.Items.Add(new FilterItem("Medical transport","ship58"));
					cboFilterValue.Items.Add(new FilterItem("RR res no 18","ship59"));
					cboFilterValue.Items.Add(new FilterItem("Passenger ship","ship60"));
					cboFilterValue.Items.Add(new FilterItem("Passenger DG cat A","ship61"));
					cboFilterValue.Items.Add(new FilterItem("Passenger DG cat B","ship62"));
					cboFilterValue.Items.Add(new FilterItem("Passenger DG cat C","ship63"));
					cboFilterValue.Items.Add(new FilterItem("Passenger DG cat D","ship64"));
					cboFilterValue.Items.Add(new FilterItem("Cargo ship","ship70"));
					cboFilterValue.Items.Add(new FilterItem("Cargo DG cat A","ship71"));
					cboFilterValue.Items.Add(new FilterItem("Cargo DG cat B","ship72"));
					cboFilterValue.Items.Add(new FilterItem("Cargo DG cat C","ship73"));
					cboFilterValue.Items.Add(new FilterItem("Cargo DG cat D","ship74"));
					cboFilterValue.Items.Add(new FilterItem("Tanker ship","ship80"));
					cboFilterValue.Items.Add(new FilterItem("Tanker DG cat A","ship81"));
					cboFilterValue.Items.Add(new FilterItem("Tanker DG cat B","ship82"));
					cboFilterValue.Items.Add(new FilterItem("Tanker DG cat C","ship83"));
					cboFilterValue.Items.Add(new FilterItem("Tanker DG cat D","ship84"));
					cboFilterValue.Items.Add(new FilterItem("Other ship","ship90"));
					cboFilterValue.Items.Add(new FilterItem("Other DG cat A","ship91"));
					cboFilterValue.Items.Add(new FilterItem("Other DG cat B","ship92"));
					cboFilterValue.Items.Add(new FilterItem("Other DG cat C","ship93"));
					cboFilterValue.Items.Add(new FilterItem("Other DG cat D","ship94"));
					break;
				case 3:
					cboFilterValue.Items.Add(new FilterItem("Under way using engine","nav0"));
					cboFilterValue.Items.Add(new FilterItem("At anchor","nav1"));
					cboFilterValue.Items.Add(new FilterItem("Not under command","nav2"));
					cboFilterValue.Items.Add(new FilterItem("Restricted manoeverability","nav3"));
					cboFilterValue.Items.Add(new FilterItem("Constrained by her draught","nav4"));
					cboFilterValue.Items.Add(new FilterItem("Moored","nav5"));
					cboFilterValue.Items.Add(new FilterItem("Aground","nav6"));
					cboFilterValue.Items.Add(new FilterItem("Engaged in fishing","nav7"));
					cboFilterValue.Items.Add(new FilterItem("Under way sailing","nav8"));
					cboFilterValue.Items.Add(new FilterItem("Reserved future WIG (9)","nav9"));
					cboFilterValue.Items.Add(new FilterItem("Reserved future HSC (10)","nav10"));
					cboFilterValue.Items.Add(new FilterItem("Reserved (11)","nav11"));
					cboFilterValue.Items.Add(new FilterItem("Reserved (12)","nav12"));
					cboFilterValue.Items.Add(new FilterItem("Reserved (13)","nav13"));
					cboFilterValue.Items.Add(new FilterItem("Reserved (14)","nav14"));
					cboFilterValue.Items.Add(new FilterItem("Not set","nav15"));
					break;
                // A hidden single "mmsi" item stays selected so FilterID reports it, and the text
                // box takes the value list's place; the "is" label stays visible.
                case 4:
                    cboFilterValue.Items.Add(new FilterItem("MMSI", "mmsi"));
                    cboFilterValue.SelectedIndex = 0;
                    cboFilterValue.Visible = false;
                    txtMMSI.Visible = true;
					break;
			}
		}

		#endregion

		#region Public Properties
		/// <summary>
		/// The getter returns the selected item's ID, or null when nothing is selected. The setter
		/// picks the type by ID prefix, reloads the list and then selects the matching item, e.g.
		/// "ship52" picks type index 2 and then "Tug". An unknown prefix keeps the current type and
		/// leaves only the selection RefreshFilterValues made, if any; null is ignored.
		/// </summary>
		public string FilterID
		{
			get{ FilterItem f = cboFilterValue.SelectedItem as FilterItem;
				if (f!=null)
					return f.ID;
				else
					return null;
			}
			set
			{
				if (value!=null)
				{
					if (value.StartsWith("duplicate"))
					{
						cboFilterType.SelectedIndex = 0;
					}
					else 	if (value.StartsWith("vdl"))
					{
						cboFilterType.SelectedIndex = 1;
					}
					else 	if (value.StartsWith("ship"))
					{
						cboFilterType.SelectedIndex = 2;
					}
					else 	if (value.StartsWith("nav"))
					{
						cboFilterType.SelectedIndex = 3;
					}
                    else if (value.StartsWith("mmsi"))
                    {
                        cboFilterType.SelectedIndex = 4;
                    }
					RefreshFilterValues();
					// Equals needs a full-ID match, so "vdl1" never selects the "vdl10" item.
					foreach(FilterItem f in cboFilterValue.Items)
					{
						if (f.ID.Equals(value))
						{
							cboFilterValue.SelectedItem = f;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Write-only: a value of exactly 1 disables the delete button, and any other value,
		/// including 0, enables it.
		/// </summary>
		public int PeerCount
		{
			set
			{
				if (value==1)
					this.btnDelete.Enabled=false;
				else
					this.btnDelete.Enabled=true;
			}
		}

		/// <summary>
		/// Adds the MMSI text under key "mmsi" only for the MMSI filter. Hashtable.Add throws if
		/// that key is already present, so the table must not hold it yet.
		/// </summary>
		public void GetUserParameters(Hashtable settings)
		{
            if (this.FilterID.Equals("mmsi"))
            {
                settings.Add("mmsi", this.txtMMSI.Text);
            }
		}
		/// <summary>
		/// Restores the MMSI text only when this row is already an MMSI filter, so FilterID must be
		/// set first. A missing or non-string entry becomes null through the as cast.
		/// </summary>
		public void SetUserParameters(Hashtable settings)
		{
            if (this.FilterID.Equals("mmsi") && settings != null)
            {
                this.txtMMSI.Text = settings["mmsi"] as string;
            }
		}
		#endregion
	}
}
