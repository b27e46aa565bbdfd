using System;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.UI.Drawing;

namespace Taltezo.UI.Controls.EventList
{
	/// <summary>
	/// Top-bar panel that stands in the alarm panel's place while the product has no valid licence
	/// or the connection is lost, and says which. WarningStateChanged tells when HasWarning flips.
	/// </summary>
	public class TopBarWarningPanel : CaldeviaShadePanel
	{
		private bool licenseOK = true;
		private bool connectionOK = true;

		public event EventHandler WarningStateChanged;

		public bool LicenseOK
		{
			get { return licenseOK; }
			set { SetState(value, connectionOK); }
		}

		public bool ConnectionOK
		{
			get { return connectionOK; }
			set { SetState(licenseOK, value); }
		}

		public bool HasWarning
		{
			get { return !licenseOK || !connectionOK; }
		}

		public string WarningText
		{
			get
			{
				if (!licenseOK)
				{
					return connectionOK ? "No valid license" : "No valid license - no connection";
				}
				return connectionOK ? string.Empty : "No connection";
			}
		}

		private void SetState(bool license, bool connection)
		{
			bool warning = HasWarning;
			licenseOK = license;
			connectionOK = connection;
			Invalidate();
			if (warning != HasWarning && WarningStateChanged != null)
			{
				WarningStateChanged(this, EventArgs.Empty);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (HasWarning)
			{
				Rectangle r = Rectangle.Inflate(ClientRectangle, -3, -3);
				e.Graphics.FillRectangle(CaldeviaBrushes.CautionBackground, r);
				TextRenderer.DrawText(e.Graphics, WarningText, CaldeviaFonts.GetFont(CaldeviaFontTypes.AlarmMedium), r,
					CaldeviaColours.GetColour(CaldeviaColourTypes.CautionForeground), TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
			}
		}
	}
}
