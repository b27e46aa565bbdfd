using System.Drawing;
using System.Windows.Forms;
using Taltezo.UI.Drawing;

namespace Taltezo.UI.Controls
{
	/// <summary>
	/// Combo box in the theme's font and colours.
	/// </summary>
	[ToolboxBitmap(typeof(ComboBox))]
	public class CaldeviaComboBox : ComboBox
	{
		public CaldeviaComboBox()
		{
			this.FlatStyle = FlatStyle.Flat;
			this.Font = CaldeviaFonts.GetFont(CaldeviaFontTypes.Small);
			ApplyColours();
			CaldeviaColours.SystemColoursChanged += OnSystemColoursChanged;
		}

		private void OnSystemColoursChanged(object sender, System.EventArgs e)
		{
			ApplyColours();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				CaldeviaColours.SystemColoursChanged -= OnSystemColoursChanged;
			base.Dispose(disposing);
		}

		private void ApplyColours()
		{
			this.BackColor = CaldeviaColours.ControlBackground;
			this.ForeColor = CaldeviaColours.ControlText;
		}
	}
}
