using System.Collections;
using System.Windows.Forms;
using Taltezo.Services.Ais.Filtering;

namespace Taltezo.UI.Controls.AisFilters
{
	/// <summary>
	/// Drops VDL sentences received again within the message timeout (seconds) of the duplicate
	/// filter.
	/// </summary>
	public class DuplicateVDLMessageControl : Taltezo.UI.Controls.AisFilters.FilterControl
	{
		private TextBox txtTimeout;

		public DuplicateVDLMessageControl()
		{
			Label lblTimeout = new Label();
			lblTimeout.SetBounds(8, 32, 96, 20);
			lblTimeout.Text = "Timeout (s)";
			txtTimeout = new TextBox();
			txtTimeout.SetBounds(112, 30, 56, 20);
			txtTimeout.Text = "10";
			Caption = "Duplicate messages";
			Controls.Add(lblTimeout);
			Controls.Add(txtTimeout);
			Name = "DuplicateVDLMessageControl";
			Size = new System.Drawing.Size(176, 64);
		}

		/// <summary>
		/// A timeout that is not a whole number keeps the filter's current one.
		/// </summary>
		public override void GetConfig(FilterSet filterset)
		{
			if (!filterset.Contains("duplicate"))
				filterset.Add("duplicate");
			int timeout;
			if (!int.TryParse(txtTimeout.Text, out timeout))
				return;
			foreach (FilterInfo fi in filterset.Filters)
				if (fi.ID.Equals("duplicate"))
					fi.Filter.SetConfiguration(new Hashtable() { { "MessageTimeout", timeout.ToString() } });
		}
	}
}
