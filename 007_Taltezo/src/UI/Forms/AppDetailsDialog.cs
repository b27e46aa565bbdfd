/*
 * Shows name/value pairs in a two-column details list, added as an Application section and an
 * Assemblies section, each optionally under a group heading.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.UI.Controls;

namespace Taltezo.UI.Forms
{
	/// <summary>
	/// Lists the details of an application: name/value pairs of the application and the versions
	/// of its assemblies, each section under a heading when the other section is shown too.
	/// </summary>
	public class AppDetailsDialog : DialogBox
	{
		private CaldeviaListView list;

		public AppDetailsDialog()
		{
			list = new CaldeviaListView();
			list.View = System.Windows.Forms.View.Details;
			list.FullRowSelect = true;
			list.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			list.Columns.Add("Name", 220);
			list.Columns.Add("Value", 220);
			list.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.ClientSize = new Size(480, 400);
			list.Location = new Point(8, TitleBarHeight + 8);
			// Leaves 8 pixels on the left, right and top of the list and 24 below it; at 480 by
			// 400 the list is 464 pixels wide.
			list.Size = new Size(ClientSize.Width - 16, ClientSize.Height - TitleBarHeight - 32);
			this.Controls.Add(list);
			this.StartPosition = FormStartPosition.Manual;
		}

		public void AddDetailedInfo(IDictionary<string, string> details, bool withHeading)
		{
			AddSection("Application", details, withHeading);
		}

		public void AddAssemblyInfo(IDictionary<string, string> assemblies, bool withHeading)
		{
			AddSection("Assemblies", assemblies, withHeading);
		}

		private void AddSection(string heading, IDictionary<string, string> entries, bool withHeading)
		{
			// An empty dictionary adds nothing, not even its heading.
			if (entries.Count == 0)
			{
				return;
			}
			ListViewGroup group = null;
			if (withHeading)
			{
				group = new ListViewGroup(heading);
				list.Groups.Add(group);
			}
			foreach (KeyValuePair<string, string> entry in entries)
			{
				// Without a heading the group is null, so the rows are added ungrouped, in the
				// dictionary's enumeration order.
				ListViewItem item = new ListViewItem(new[] { entry.Key, entry.Value }, group);
				list.Items.Add(item);
			}
		}
	}
}
