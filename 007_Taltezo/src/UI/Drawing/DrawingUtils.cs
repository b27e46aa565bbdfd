using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Taltezo.UI.Drawing
{
	/// <summary>
	/// Drawing helpers shared by the themed controls.
	/// </summary>
	public static class DrawingUtils
	{
		private const int WM_PAINT = 0x000F;
		private const int WM_NCPAINT = 0x0085;

		/// <summary>
		/// Location that centres a rectangle of the given size within the given bounds.
		/// </summary>
		public static Point CenterRectangle(Size size, Rectangle bounds)
		{
			return new Point(bounds.X + (bounds.Width - size.Width) / 2, bounds.Y + (bounds.Height - size.Height) / 2);
		}

		/// <summary>
		/// Fills the rectangle with the theme's top-to-bottom shade, light to dark background.
		/// </summary>
		public static void FillGradient(Graphics g, Rectangle rect)
		{
			FillGradient(CaldeviaColours.LightBackground, CaldeviaColours.DarkBackground, g, rect);
		}

		/// <summary>
		/// Fills the rectangle with a vertical shade from one colour to the other.
		/// </summary>
		public static void FillGradient(Color from, Color to, Graphics g, Rectangle rect)
		{
			if (rect.Width <= 0 || rect.Height <= 0)
			{
				return;
			}
			using (LinearGradientBrush brush = new LinearGradientBrush(rect, from, to, LinearGradientMode.Vertical))
			{
				g.FillRectangle(brush, rect);
			}
		}

		/// <summary>
		/// Draws the focus cue just inside the rectangle.
		/// </summary>
		public static void PaintFocusRectangle(Graphics g, Rectangle rect)
		{
			Rectangle r = Rectangle.Inflate(rect, -3, -3);
			if (r.Width > 0 && r.Height > 0)
			{
				ControlPaint.DrawFocusRectangle(g, r, CaldeviaColours.ControlText, CaldeviaColours.ControlBackground);
			}
		}

		/// <summary>
		/// After a paint message, draws the themed one-pixel border over the control's own frame;
		/// with hideInnerFrame the pixel inside it is painted in the control background as well.
		/// </summary>
		public static void DrawControlBorder(ref Message m, int width, int height, bool hideInnerFrame)
		{
			if ((m.Msg != WM_PAINT && m.Msg != WM_NCPAINT) || m.HWnd == System.IntPtr.Zero || width < 2 || height < 2)
			{
				return;
			}
			using (Graphics g = Graphics.FromHwnd(m.HWnd))
			{
				if (hideInnerFrame)
				{
					using (Pen inner = new Pen(CaldeviaColours.ControlBackground))
					{
						g.DrawRectangle(inner, 1, 1, width - 3, height - 3);
					}
				}
				g.DrawRectangle(CaldeviaPens.DarkDarkLine, 0, 0, width - 1, height - 1);
			}
		}
	}
}
