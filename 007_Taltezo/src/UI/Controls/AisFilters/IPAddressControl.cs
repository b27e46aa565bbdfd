/*
 * Lets the user type the source addresses of the ipaddress filter and carries that text both ways.
 * GetConfig adds the filter to the set when it is absent and writes the text as its address
 * setting. SetConfig reads the setting back into the box after the base class has handled the set.
 */
using System.Collections;
using System.Windows.Forms;
using Taltezo.Services.Ais.Filtering;

namespace Taltezo.UI.Controls.AisFilters
{
	/// <summary>
	/// Passes messages received from the listed addresses only: semicolon separated, 255 in a
	/// byte matches any value (e.g. 10.0.255.255).
	/// </summary>
	public class IPAddressControl : Taltezo.UI.Controls.AisFilters.FilterControl
	{
		private TextBox txtAddresses;

		public IPAddressControl()
		{
			Label lblAddresses = new Label();
			lblAddresses.SetBounds(8, 24, 160, 16);
			lblAddresses.Text = "Source addresses";
			txtAddresses = new TextBox();
			txtAddresses.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			txtAddresses.SetBounds(8, 44, 160, 20);
			Caption = "Source IP address";
			Controls.Add(lblAddresses);
			Controls.Add(txtAddresses);
			Name = "IPAddressControl";
			Size = new System.Drawing.Size(176, 72);
		}

		public override void GetConfig(FilterSet filterset)
		{
			if (!filterset.Contains("ipaddress"))
				filterset.Add("ipaddress");
			foreach (FilterInfo fi in filterset.Filters)
				if (fi.ID.Equals("ipaddress"))
					fi.Filter.SetConfiguration(new Hashtable() { { "address", txtAddresses.Text } });
		}

		public override void SetConfig(FilterSet filterset)
		{
			base.SetConfig(filterset);
			foreach (FilterInfo fi in filterset.Filters)
				if (fi.ID.Equals("ipaddress"))
					txtAddresses.Text = fi.Filter.Configuration["address"] as string;
		}
	}
}
