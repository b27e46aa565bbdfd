using System.Drawing;
using System.Windows.Forms;
using Taltezo.UI.Drawing;

namespace Taltezo.UI.Controls
{
	/// <summary>
	/// Progress bar drawn in the theme: the done part in the value colour inside a one-pixel frame.
	/// </summary>
	[ToolboxBitmap(typeof(ProgressBar))]
	public class CaldeviaProgressBar : ProgressBar
	{
		public CaldeviaProgressBar()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(CaldeviaColours.ControlBackground);
			int range = Maximum - Minimum;
			int width = range > 0 ? (int)((long)(Width - 2) * (Value - Minimum) / range) : 0;
			if (width > 0)
			{
				e.Graphics.FillRectangle(CaldeviaBrushes.ValueColour, 1, 1, width, Height - 2);
			}
			e.Graphics.DrawRectangle(CaldeviaPens.DarkDarkLine, 0, 0, Width - 1, Height - 1);
		}
	}
}
