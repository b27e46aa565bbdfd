using System.Drawing;
using System.Windows.Forms;
using Taltezo.UI.Drawing;

namespace Taltezo.UI.Controls
{
	/// <summary>
	/// List view in the theme's font and colours.
	/// </summary>
	[ToolboxBitmap(typeof(ListView))]
	public class CaldeviaListView : ListView
	{
		public CaldeviaListView()
		{
			this.Font = CaldeviaFonts.GetFont(CaldeviaFontTypes.Small);
			this.BackColor = CaldeviaColours.ControlBackground;
			this.ForeColor = CaldeviaColours.ControlText;
			CaldeviaColours.SystemColoursChanged += OnSystemColoursChanged;
		}

		private void OnSystemColoursChanged(object sender, System.EventArgs e)
		{
			this.BackColor = CaldeviaColours.ControlBackground;
			this.ForeColor = CaldeviaColours.ControlText;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				CaldeviaColours.SystemColoursChanged -= OnSystemColoursChanged;
			base.Dispose(disposing);
		}
	}
}
