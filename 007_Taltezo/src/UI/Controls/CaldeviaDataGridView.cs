using System;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.UI.Drawing;

namespace Taltezo.UI.Controls
{
	/// <summary>
	/// Data grid in the theme's font and colours.
	/// </summary>
	[ToolboxBitmap(typeof(DataGridView))]
	public class CaldeviaDataGridView : DataGridView
	{
		public CaldeviaDataGridView()
		{
			this.Font = CaldeviaFonts.GetFont(CaldeviaFontTypes.Small);
			ApplyColours();
			CaldeviaColours.SystemColoursChanged += OnSystemColoursChanged;
			this.VerticalScrollBar.VisibleChanged += (s, e) =>
			{
				EventHandler handler = VerticalScrollBarVisibleChanged;
				if (handler != null)
					handler(this, EventArgs.Empty);
			};
		}

		/// <summary>
		/// Raised when the vertical scroll bar appears or goes.
		/// </summary>
		public event EventHandler VerticalScrollBarVisibleChanged;

		public bool VerticalScrollBarVisible
		{
			get { return this.VerticalScrollBar.Visible; }
		}

		private void OnSystemColoursChanged(object sender, EventArgs e)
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
			this.BackgroundColor = CaldeviaColours.WindowBackground;
			this.DefaultCellStyle.BackColor = CaldeviaColours.ControlBackground;
			this.DefaultCellStyle.ForeColor = CaldeviaColours.ControlText;
			this.ColumnHeadersDefaultCellStyle.ForeColor = CaldeviaColours.LabelText;
		}
	}
}
