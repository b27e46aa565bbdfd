using System;
using System.Windows.Forms;
using System.Drawing;
using Taltezo.UI.Drawing;

namespace Taltezo.UI.Controls
{
	/// <summary>
	/// A small panel that draws one window outline when normal and two overlapping outlines when
	/// maximised. The outlines use a darker colour while the mouse is over it.
	/// </summary>
	internal class MaximiseButton : Panel
	{
		public MaximiseButton()
		{
			Cursor = Cursors.UpArrow;
		}

		/// <summary>
		/// Paints the background of the panel
		/// </summary>
		/// <param name="e">The event data</param>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			base.OnPaintBackground(e);
			// A zero-sized client area has nothing to fill, so painting stops here.
			if (ClientRectangle.Width == 0 || ClientRectangle.Height == 0)
			{
				return;
			}
			e.Graphics.FillRectangle(Taltezo.UI.Drawing.CaldeviaBrushes.WindowBackground, ClientRectangle);
		}


		/// <summary>
		/// Highlights the button when the mouse enters the area.
		/// </summary>
		/// <param name="e">The event data</param>
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			// The hover flag changes the pen and brush colours in OnPaint, so the button is
			// redrawn straight away.
			hovering = true;
			Refresh();
		}

		/// <summary>
		/// Re-renders the button when the mouse leaves the area
		/// </summary>
		/// <param name="e">The event data</param>
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			hovering = false;
			Refresh();
		}


		/// <summary>
		/// Fires when the size is changed. Re-renders the button
		/// </summary>
		/// <param name="eventargs">The event data</param>
		protected override void OnResize(EventArgs eventargs)
		{
			base.OnResize(eventargs);
			Refresh();
		}


		/// <summary>
		/// Renders the button
		/// </summary>
		/// <param name="e">The event data</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

			// check that this doesnt generate exceptions when resizing etc
			if (this.ClientRectangle.Width == 0 || this.ClientRectangle.Height == 0)
			{
				return;
			}
			// The outline is inset by 2 pixels on each side and then reduced by 1 more, because
			// DrawRectangle draws one pixel past its width and height. For a 20 by 20 button this
			// gives a 15 by 15 outline at (2, 2).
			Rectangle r = new Rectangle(new Point(2, 2), new Size(ClientRectangle.Width - 5, ClientRectangle.Height - 5));
			e.Graphics.DrawRectangle(hovering ? CaldeviaPens.DarkDarkLine : CaldeviaPens.DarkBackground, r);
			r.Inflate(-2, -2);

			Brush b = hovering ? CaldeviaBrushes.DarkDarkLine : CaldeviaBrushes.DarkBackground;
			Pen p = hovering ? CaldeviaPens.DarkDarkLine : CaldeviaPens.DarkBackground;

			if (Maximized)
			{
				// The two window outlines are offset from each other by a third of the inner
				// width. For an inner width of 12, each window is 8 wide, with one starting 4 to
				// the right and the other 4 lower.
				int off = r.Width / 3;
				Rectangle wnd = new Rectangle(r.Left + off, r.Top, r.Width - off, r.Height - off);
				Rectangle top = wnd;
				// The top quarter of each window is filled to draw its title bar.
				top.Height = top.Height / 4;
				Rectangle wnd2 = new Rectangle(r.Left, r.Top + off, r.Width - off, r.Height - off);
				Rectangle top2 = wnd2;
				top2.Height = top2.Height / 4;

				e.Graphics.FillRectangle(CaldeviaBrushes.WindowBackground, wnd);
				e.Graphics.FillRectangle(b, top);
				e.Graphics.DrawRectangle(p, wnd);

				// The second window is drawn after the first, so it sits on top where the two
				// overlap.
				e.Graphics.FillRectangle(CaldeviaBrushes.WindowBackground, wnd2);
				e.Graphics.FillRectangle(b, top2);
				e.Graphics.DrawRectangle(p, wnd2);
			}
			else
			{
				Rectangle top = r;
				top.Height = top.Height / 4;

				e.Graphics.FillRectangle(CaldeviaBrushes.WindowBackground, r);
				e.Graphics.FillRectangle(b, top);
				e.Graphics.DrawRectangle(p, r);
			}
		}

		/// <summary>
		/// Sets the arrow to point right
		/// </summary>
		public bool PointingRight
		{
			get
			{
				// This setting is stored but not used when painting. PointingLeft is its inverse,
				// backed by the same field.
				return right;
			}
			set
			{
				right = value;
			}
		}

		/// <summary>
		/// Sets the arrow to point left
		/// </summary>
		public bool PointingLeft
		{
			get
			{
				return !right;
			}
			set
			{
				right = !value;
			}
		}

		/// <summary>
		/// Triggers the drawing of the maximised image on the button
		/// </summary>
		public bool Maximized
		{
			get
			{
				return maximized;
			}
			set
			{
				// Changing this value does not trigger a redraw. The new image appears on the next
				// paint.
				maximized = value;
			}
		}

		private bool hovering = false;
		private bool maximized = false;
		private bool right = true;
	}	// class MaximiseButton
}
