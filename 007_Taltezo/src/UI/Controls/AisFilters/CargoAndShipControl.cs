/*
 * Shows a checkable list of cargo and ship categories and converts between the ticked entries and
 * a FilterSet. The constructor fills the list with FilterItem objects, each pairing a display
 * caption with the ID string kept in the set. SetConfig ticks each entry whose ID the set contains
 * and unticks the rest. GetConfig removes this control's filter type from the set and adds one ID
 * per ticked entry, so the two calls carry the selection into and out of the set.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Taltezo.Services.Ais.Filtering;
using Taltezo.Services.Ais.Filtering.Filters;

namespace Taltezo.UI.Controls.AisFilters
{
	public class CargoAndShipControl : Taltezo.UI.Controls.AisFilters.FilterControl
	{
		private System.Windows.Forms.CheckedListBox chklbCargoAndShip;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public CargoAndShipControl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Entries start unticked, and SetConfig sets the real ticks. Only the IDs are compared
			// with and stored in the set, never the captions, so each ID must match the set's name
			// for that category.
			chklbCargoAndShip.Items.Add(new FilterItem("Not available", "ship0"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("WIG", "ship20"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("WIG DG, HS, IMO category A", "ship21"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("WIG DG, HS, IMO category B", "ship22"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("WIG DG, HS, IMO category C", "ship23"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("WIG DG, HS, IMO category D", "ship24"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("Fishing vessel", "ship30"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("Towing vessel", "ship31"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("Towing vessel with large tow", "ship32"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("Dredging, Underwater operations", "ship33"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("Diving operations", "ship34"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("Military vessel", "ship35"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("Sailing vessel", "ship36"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("Pleasure vessel", "ship37"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("HSC", "ship40"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("HSC DG cat A", "ship41"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("HSC DG cat B", "ship42"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("HSC DG cat C", "ship43"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("HSC DG cat D", "ship44"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("Pilot vessel", "ship50"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("SAR vessel", "ship51"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("Tug", "ship52"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("Port tender", "ship53"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("Anti-poll. vessel", "ship54"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("Law enforcement", "ship55"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("Local vessel 1", "ship56"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("Local vessel 2", "ship57"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("Medical transport", "ship58"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("RR res no 18", "ship59"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("Passenger ship", "ship60"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("Passenger DG cat A", "ship61"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("Passenger DG cat B", "ship62"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("Passenger DG cat C", "ship63"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("Passenger DG cat D", "ship64"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("Cargo ship", "ship70"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("Cargo DG cat A", "ship71"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("Cargo DG cat B", "ship72"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("Cargo DG cat C", "ship73"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("Cargo DG cat D", "ship74"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("Tanker ship", "ship80"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("Tanker DG cat A", "ship81"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("Tanker DG cat B", "ship82"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("Tanker DG cat C", "ship83"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("Tanker DG cat D", "ship84"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("Other ship", "ship90"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("Other DG cat A", "ship91"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("Other DG cat B", "ship92"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("Other DG cat C", "ship93"), false);
			chklbCargoAndShip.Items.Add(new FilterItem("Other DG cat D", "ship94"), false);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// The container may never have been created, so it is checked for null before it
				// is disposed.
				if(components != null)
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
			this.chklbCargoAndShip = new System.Windows.Forms.CheckedListBox();
			this.SuspendLayout();
			// 
			// lblFilterCaption
			// 
			this.lblFilterCaption.Name = "lblFilterCaption";
			this.lblFilterCaption.Size = new System.Drawing.Size(208, 14);
			this.lblFilterCaption.Text = "Cargo and ship";
			// 
			// chklbCargoAndShip
			// 
			this.chklbCargoAndShip.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.chklbCargoAndShip.CheckOnClick = true;
			this.chklbCargoAndShip.Location = new System.Drawing.Point(8, 24);
			this.chklbCargoAndShip.Name = "chklbCargoAndShip";
			this.chklbCargoAndShip.Size = new System.Drawing.Size(200, 319);
			this.chklbCargoAndShip.TabIndex = 3;
			// 
			// CargoAndShipControl
			// 
			this.Caption = "Cargo and ship";
			this.Controls.Add(this.chklbCargoAndShip);
			this.Name = "CargoAndShipControl";
			this.Size = new System.Drawing.Size(216, 352);
			this.Controls.SetChildIndex(this.chklbCargoAndShip, 0);
			this.Controls.SetChildIndex(this.lblFilterCaption, 0);
			this.ResumeLayout(false);

		}
		#endregion

		public override void SetConfig(FilterSet filterset)
		{
			// After the base class receives the set, every entry's tick is rewritten from the set,
			// so ticks left from the user or an earlier call are discarded.
			base.SetConfig (filterset);
			for(int i=0; i<chklbCargoAndShip.Items.Count; i++) 
			{
				// The cast works because the constructor adds only FilterItem objects to this
				// list.
				FilterItem fi = chklbCargoAndShip.Items[i] as FilterItem;
				// For example, if the set holds "ship30" and "ship52", only Fishing vessel and Tug
				// end up ticked, and the else branch unticks every other entry.
				if(filterset.Contains(fi.ID)) 
				{
					chklbCargoAndShip.SetItemChecked(i, true);
				} else 
				{
					chklbCargoAndShip.SetItemChecked(i, false);
				}
			}
		}

		public override void GetConfig(FilterSet filterset)
		{
			// Removing this filter type first means the earlier entries of that type do not
			// survive next to the newly added ones.
			filterset.RemoveAllOfType(typeof(CargoAndShipFilter));
			// Add filter for each shiptype select to the filter set
			foreach(FilterItem fi in chklbCargoAndShip.CheckedItems)
			{
				// With nothing ticked, nothing is added after the removal.
				filterset.Add(fi.ID);
			}
		}

		/// <summary>
		/// Item kept in the CheckedListBox: the list shows what ToString returns, so users see the
		/// caption while SetConfig and GetConfig work only with ID.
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
				get 
				{
					return id;
				}
			}

			/// <summary>
			/// Changing this changes only the visible text of an entry, not what is written to the
			/// FilterSet.
			/// </summary>
			public override string ToString()
			{
				return caption;
			}
		}
	}
}
