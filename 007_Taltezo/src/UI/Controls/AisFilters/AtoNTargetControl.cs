/*
 * Shows one fixed label stretched over the panel, and its GetConfig adds the "aton" filter when
 * the set lacks it, but never removes it.
 */
using System.Windows.Forms;
using Taltezo.Services.Ais.Filtering;

namespace Taltezo.UI.Controls.AisFilters
{
	/// <summary>
	/// Panel with no inputs. Including it only puts an aton filter in the set.
	/// </summary>
	public class AtoNTargetControl : Taltezo.UI.Controls.AisFilters.FilterControl
	{
		public AtoNTargetControl()
		{
			Label label1 = new Label();
			label1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			// The bounds leave an 8-pixel margin on each side of the 176 x 88 panel (8 + 160 + 8,
			// 24 + 56 + 8), and the anchors keep those margins when the panel is resized.
			label1.SetBounds(8, 24, 160, 56);
			label1.Text = "Allow reports from aids to navigation";
			label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			Caption = "AtoN targets";
			Controls.Add(label1);
			Name = "AtoNTargetControl";
			Size = new System.Drawing.Size(176, 88);
		}

		public override void GetConfig(FilterSet filterset)
		{
			// The check makes repeated GetConfig calls leave a single "aton" entry.
			if (!filterset.Contains("aton"))
				filterset.Add("aton");
		}
	}
}
