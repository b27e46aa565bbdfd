using System.Windows.Forms;

namespace Taltezo.HmiLib.Views
{
	/// <summary>
	/// Creating a double-buffered Panel
	/// </summary>
	internal class DoubleBufferedPanel : System.Windows.Forms.Panel
	{
		public DoubleBufferedPanel()
		{
			// Painting only in WM_PAINT together with the off-screen buffer stops the background
			// erase that causes flicker; ResizeRedraw repaints the whole area on resize.
			SetStyle(
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.UserPaint |
				ControlStyles.OptimizedDoubleBuffer |
				ControlStyles.ResizeRedraw,
				true
				);
		}
	}

	/// <summary>
	/// Creating a double-buffered TabPage
	/// <remarks>
	/// This tabpage is intended to avoid flickering in user panels.
	/// </remarks>
	/// </summary>
	internal class DoubleBufferedTabPage : System.Windows.Forms.TabPage
	{
		public DoubleBufferedTabPage()
		{
			// Same styles as DoubleBufferedPanel, applied to a tab page.
			SetStyle(
				ControlStyles.AllPaintingInWmPaint | 
				ControlStyles.UserPaint | 
				ControlStyles.OptimizedDoubleBuffer | 
				ControlStyles.ResizeRedraw, 
				true
				);
		}
	}
}
