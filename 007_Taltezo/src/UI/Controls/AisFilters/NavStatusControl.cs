using System.Windows.Forms;
using Taltezo.Services.Ais.Filtering;
using Taltezo.Services.Ais.Filtering.Filters;

namespace Taltezo.UI.Controls.AisFilters
{
	/// <summary>
	/// One tick per navigational status; each ticked status is a nav filter (nav0 to nav15) in
	/// the set, and a vessel passes once it has reported any of them.
	/// </summary>
	public class NavStatusControl : Taltezo.UI.Controls.AisFilters.FilterControl
	{
		private CheckedListBox chklbNavStatus;

		public NavStatusControl()
		{
			chklbNavStatus = new CheckedListBox();
			chklbNavStatus.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			chklbNavStatus.CheckOnClick = true;
			chklbNavStatus.SetBounds(8, 24, 200, 244);
			string[] captions = { "Under way using engine", "At anchor", "Not under command", "Restricted manoeuvrability",
				"Constrained by her draught", "Moored", "Aground", "Engaged in fishing", "Under way sailing",
				"Reserved future HSC (9)", "Reserved future WIG (10)", "Reserved (11)", "Reserved (12)", "Reserved (13)",
				"Reserved (14)", "Not set" };
			// The index is the status code, so item i stands for filter "nav" + i.
			chklbNavStatus.Items.AddRange(captions);
			Caption = "Navigational status";
			Controls.Add(chklbNavStatus);
			Name = "NavStatusControl";
			Size = new System.Drawing.Size(216, 276);
		}

		public override void SetConfig(FilterSet filterset)
		{
			base.SetConfig(filterset);
			for (int i = 0; i < chklbNavStatus.Items.Count; i++)
				chklbNavStatus.SetItemChecked(i, filterset.Contains("nav" + i));
		}

		public override void GetConfig(FilterSet filterset)
		{
			filterset.RemoveAllOfType(typeof(NavStatusFilter));
			foreach (int i in chklbNavStatus.CheckedIndices)
				filterset.Add("nav" + i);
		}
	}
}
