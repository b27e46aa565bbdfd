/*
 * A checked list box that takes its colours from the Caldevia palette according to whether it is
 * enabled. It hooks the window procedure so that, after default handling, it clears the background
 * on erase messages and draws a one-pixel border on paint messages.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Taltezo.UI.Drawing;

namespace Taltezo.ClientConfiguration.Windowed.View.Common
{
	[ToolboxBitmap(typeof(Taltezo.UI.Controls.CaldeviaListBox))]
	public class CaldeviaCheckedListBox : CheckedListBox
	{
		private const int WM_ERASEBKGND = 0x0014;
		private const int WM_PAINT = 0x000F;
		private const int WM_NCPAINT = 0x0085;

		public CaldeviaCheckedListBox() : base()
		{
			SelectionMode = SelectionMode.One;
			
			Font = CaldeviaFonts.SmallFont;
		}

		//disallow changing of back and fore colors
		[System.ComponentModel.Browsable(false)]
		public override Color BackColor
		{
			get
			{
				if (!Enabled)
				{
					return CaldeviaColours.WindowBackground;
				}

				return CaldeviaColours.ControlBackground;
			}
			// Assignments are ignored, so the getter's palette colour always wins.
			set
			{}
		}

		[System.ComponentModel.Browsable(false)]
		public override Color ForeColor
		{
			get{ if (!Enabled){
					return CaldeviaColours.DisabledControlText;
				}

				return CaldeviaColours.ControlText;
			}
			set{}
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged (e);
			// Refresh repaints at once, so the enabled-dependent colour getters take effect.
			Refresh();
		}

		//redefine how to draw control

		protected override void WndProc(ref Message m)
		{
			// Default processing runs first, so the custom erase and border are drawn over it.
			base.WndProc (ref m);
			EraseBackground(m);
			DrawControlBorder(m);
		}

		private void EraseBackground(Message m)
		{
			if ((m.Msg == WM_ERASEBKGND) && (m.WParam != IntPtr.Zero))
			{
				// For erase messages WParam carries the device context; a zero value is skipped.
				IntPtr hdc = m.WParam;
				using (Graphics g = Graphics.FromHdc(hdc))
				{
					g.Clear(BackColor);
				}
				m.Result = new IntPtr(1);
			}
		}

		private void DrawControlBorder(Message m)
		{
			bool requestsToRedrawBorder =
				(m.Msg == WM_PAINT) ||
				(m.Msg == WM_NCPAINT);

			if (!requestsToRedrawBorder)
			{
				return;
			}

			if (m.HWnd == IntPtr.Zero)
			{
				return;
			}

			using (Graphics g = Graphics.FromHwnd(m.HWnd))
			{
				// Width - 1 and Height - 1 keep the right and bottom edges visible: a control 100
				// wide draws its border at x 0 to 99.
				g.DrawRectangle(CaldeviaPens.DarkDarkLine, 0, 0, Width - 1, Height - 1);
			}
		}
	}
}
