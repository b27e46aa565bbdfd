/*
 * Keeps a scrolling vertical stack of FilterBuilderItem rows and turns them into configured
 * FilterInfo objects. The `filters` list and the control's Controls collection hold the same rows
 * and are changed together. Each row's add and delete buttons call back here to append a row at
 * the bottom, or to remove the sending row and restack the others. SelectedFilters reads the rows'
 * parameters and pushes them into the matching global filter entries, and its setter rebuilds the
 * rows from an array. At least one row exists after construction, after a delete and after a set.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Taltezo.Services.Ais.Filtering;

namespace Taltezo.UI.Controls.AisFilters
{
	public class FilterBuilder : System.Windows.Forms.UserControl
	{
		ArrayList filters;

		private System.ComponentModel.Container components = null;

		public FilterBuilder()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			filters = new ArrayList();
			AddNewFilter();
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
			// 
			// FilterBuilder
			// 
			this.AutoScroll = true;
			this.Name = "FilterBuilder";
			this.Size = new System.Drawing.Size(464, 256);
		}
		#endregion

		private FilterBuilderItem AddNewFilter()
		{
			FilterBuilderItem t = new FilterBuilderItem();

			// The row count is read before the Add, so the new row lands below the existing ones.
			// AutoScrollPosition.Y is zero or negative once scrolled, so adding it gives client
			// coordinates. For example, with 3 rows of height 30 scrolled down by 40, Top is 90 -
			// 40 = 50.
			t.Top = filters.Count * t.Height + AutoScrollPosition.Y;
			t.Left = 0;
			t.Visible = true;
			t.AddFilterClicked += new EventHandler(item_AddFilterClicked);
			t.DeleteFilterClicked += new EventHandler(item_DeleteFilterClicked);
			t.Width = ClientSize.Width;
			t.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			filters.Add(t);
			Controls.Add(t);

			t.Controls[0].Focus();
			t.Focus();
			// Every row, not only the new one, gets the new total, because the count changed for
			// all of them.
			foreach (FilterBuilderItem item in filters)
				item.PeerCount = filters.Count;

			return t;
		}

		private void item_AddFilterClicked(object sender, EventArgs e)
		{
			AddNewFilter();
		}

		private void item_DeleteFilterClicked(object sender, EventArgs e)
		{
			// A delete on the last remaining row is ignored, so the list is never empty.
			if (filters.Count > 1)
			{
				filters.Remove(sender);
				Controls.Remove(sender as Control);

				// Rows are restacked by index so no gap is left where the removed row was.
				for (int i = 0; i < filters.Count; i++)
				{
					FilterBuilderItem t = filters[i] as FilterBuilderItem;
					t.Top = i * t.Height + AutoScrollPosition.Y;
					t.PeerCount = filters.Count;
				}
			}
		}

		public FilterInfo[] SelectedFilters
		{
			get
			{
				if (filters == null || DesignMode)
					return null;

				Hashtable filterHash = new Hashtable();

				foreach (FilterBuilderItem item in filters)
				{
					if (item.FilterID != null)
					{
						// Rows without a FilterID are skipped. If two rows share an ID, only the
						// first row's parameters are used.
						if (!filterHash.ContainsKey(item.FilterID))
						{
							Hashtable ht = new Hashtable();
							item.GetUserParameters(ht);
							filterHash.Add(item.FilterID, ht);
						}
					}
				}

				// The loop runs over the global FilterList, so results follow that list's order,
				// not row order, and IDs missing from it are dropped.
				FilterInfo[] plugs = FilterInfo.FilterList;
				ArrayList resultFilters = new ArrayList();

				foreach (FilterInfo item in plugs) 
				{
					if (filterHash.ContainsKey(item.ID))
					{
						Hashtable h = item.Configuration as Hashtable;
						Hashtable newP = (Hashtable)filterHash[item.ID];

						if (h == null)
							h = new Hashtable();
							
						// User values overwrite matching keys in any existing configuration, and
						// keys the row did not supply keep their old values.
						foreach (string key in newP.Keys)
							h[key] = newP[key];

						item.Configuration = h;
						item.Filter.SetConfiguration(h);

						resultFilters.Add(item);
					}
				}
				return (FilterInfo[])resultFilters.ToArray(typeof(FilterInfo));
			}
			set
			{
				if (filters == null || DesignMode)
					return;

				foreach (FilterBuilderItem f in filters)
					Controls.Remove(f);

				// Cleared first so AddNewFilter positions the new rows from the top. An empty
				// array leaves one blank row.
				filters.Clear();

				foreach (FilterInfo fi in value)
				{
					FilterBuilderItem fbi = AddNewFilter();
					fbi.FilterID = fi.ID;
					// Each new row gets the filter's stored configuration as its parameters, and a
					// non-Hashtable configuration is passed as null.
					fbi.SetUserParameters(fi.Configuration as Hashtable);
				}

				if (filters.Count == 0)
					AddNewFilter();
			}
		}
	}
}
