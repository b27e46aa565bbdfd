using System;
using System.Windows.Forms;
using System.Drawing;
using Taltezo.UI.Drawing;

namespace Taltezo.UI.Controls
{
	/// <summary>
	/// A panel using the shade effects as a background
	/// </summary>
	[ToolboxBitmap(typeof(CaldeviaShadePanel))]
	public class CaldeviaShadePanel : Panel
	{
		/// <summary>
		/// Paints the background of the panel
		/// </summary>
		/// <param name="e">The event data</param>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// NOTE platform specific - this will not work on Windows CE
			e.Graphics.Clear(CaldeviaColours.WindowBackground);
			// In night mode the gradient is skipped and only a bottom separator line is drawn over
			// the flat background.
			if (CaldeviaColours.ColourMode == ColourMode.Night)
			{
				e.Graphics.DrawLine(CaldeviaPens.DarkBackground, 0, this.Height - 1, this.ClientRectangle.Width - 1, this.Height - 1);
			}
			else
			{
				DrawingUtils.FillGradient(e.Graphics, this.ClientRectangle);
			}
			// The right-hand edge line is drawn in both colour modes, after any gradient, so the
			// gradient cannot cover it.
			e.Graphics.DrawLine(CaldeviaPens.DarkBackground, this.ClientRectangle.Width - 1, 0, this.ClientRectangle.Width - 1, this.Height);
		}

		/// <summary>
		/// Refreshes the panel when the size changes
		/// </summary>
		/// <param name="eventargs">The event data</param>
		protected override void OnResize(EventArgs eventargs)
		{
			base.OnResize(eventargs);
			// The gradient and edge lines depend on the panel size, so the whole panel is
			// repainted after a resize.
			Refresh();
		}
	}

	/// <summary>
	/// A top bar for a window
	/// </summary>
	public abstract class CaldeviaTopBarPanel : CaldeviaShadePanel
	{
	} // class CaldeviaTopBarPanel
}
