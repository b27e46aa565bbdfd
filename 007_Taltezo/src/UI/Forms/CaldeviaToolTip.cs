using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.UI.Drawing;

namespace Taltezo.UI.Forms
{
	/// <summary>
	/// Themed tooltip made of items stacked top to bottom. It is a control laid over the window of
	/// the control it belongs to: SetToolTip makes it show when the mouse rests on that control
	/// for the given delay and hide the given time after the mouse leaves; ManualShowToolTip and
	/// ManualHideToolTip show and hide it from code.
	/// </summary>
	public class CaldeviaToolTip : Control
	{
		private const int Gap = 4;

		private readonly List<CaldeviaToolTipItem> items = new List<CaldeviaToolTipItem>();
		private Control owner;
		private Timer showTimer;
		private Timer hideTimer;

		public CaldeviaToolTip() : this(null)
		{
		}

		public CaldeviaToolTip(Control owner)
		{
			this.owner = owner;
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			this.Visible = false;
			this.Size = new Size(150, 24);
			this.State = CaldeviaToolTipState.Hidden;
			showTimer = new Timer();
			showTimer.Tick += (s, e) => { showTimer.Stop(); ManualShowToolTip(); };
			hideTimer = new Timer();
			hideTimer.Tick += (s, e) => { hideTimer.Stop(); ManualHideToolTip(); };
		}

		public CaldeviaToolTipState State { get; private set; }

		public void AddToolTipItem(CaldeviaToolTipItem item)
		{
			item.Owner = this;
			items.Add(item);
			Invalidate();
		}

		public CaldeviaToolTipItem ToolTipItemByIdentifier(string identifier)
		{
			return items.Find(item => item.Identifier == identifier);
		}

		public CaldeviaToolTipItem GetToolTipItem(string identifier)
		{
			return ToolTipItemByIdentifier(identifier);
		}

		/// <summary>
		/// Shows the tooltip when the mouse rests showDelay ms on the control given at construction,
		/// and hides it hideDelay ms after the mouse leaves it.
		/// </summary>
		public void SetToolTip(int showDelay, int hideDelay)
		{
			if (owner != null)
			{
				SetToolTip(owner, showDelay, hideDelay);
			}
			else
			{
				SetDelays(showDelay, hideDelay);
			}
		}

		public void SetToolTip(Control control, int showDelay, int hideDelay)
		{
			if (owner != null && owner != control)
			{
				owner.MouseEnter -= OnOwnerMouseEnter;
				owner.MouseLeave -= OnOwnerMouseLeave;
			}
			owner = control;
			SetDelays(showDelay, hideDelay);
			owner.MouseEnter -= OnOwnerMouseEnter;
			owner.MouseLeave -= OnOwnerMouseLeave;
			owner.MouseEnter += OnOwnerMouseEnter;
			owner.MouseLeave += OnOwnerMouseLeave;
		}

		private void SetDelays(int showDelay, int hideDelay)
		{
			showTimer.Interval = Math.Max(1, showDelay);
			hideTimer.Interval = Math.Max(1, hideDelay);
		}

		private void OnOwnerMouseEnter(object sender, EventArgs e)
		{
			hideTimer.Stop();
			State = CaldeviaToolTipState.Showing;
			showTimer.Start();
		}

		private void OnOwnerMouseLeave(object sender, EventArgs e)
		{
			showTimer.Stop();
			State = CaldeviaToolTipState.Hiding;
			hideTimer.Start();
		}

		/// <summary>
		/// Makes the tooltip at least as large as its items need.
		/// </summary>
		public void UpdateScale()
		{
			using (Graphics g = CreateGraphics())
			{
				int width = 0;
				int height = Gap;
				foreach (CaldeviaToolTipItem item in items)
				{
					Size size = item.Measure(g);
					width = Math.Max(width, size.Width);
					height += size.Height;
				}
				Size = new Size(Math.Max(Width, width + 2 * Gap), Math.Max(Height, height + Gap));
			}
			Invalidate();
		}

		/// <summary>
		/// Shows the tooltip in the window of its control: at Location when that has been set,
		/// otherwise just below the control.
		/// </summary>
		public void ManualShowToolTip()
		{
			Control host = owner == null ? null : owner.TopLevelControl;
			if (host != null && Parent != host)
			{
				Point below = host.PointToClient(owner.PointToScreen(new Point(0, owner.Height)));
				host.Controls.Add(this);
				if (Location == Point.Empty)
				{
					Location = below;
				}
			}
			BringToFront();
			Visible = true;
			State = CaldeviaToolTipState.Shown;
		}

		public void ManualHideToolTip()
		{
			Visible = false;
			State = CaldeviaToolTipState.Hidden;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(CaldeviaColours.GetColour(CaldeviaColourTypes.InfoColour));
			e.Graphics.DrawRectangle(CaldeviaPens.DarkDarkLine, 0, 0, Width - 1, Height - 1);
			int y = Gap;
			foreach (CaldeviaToolTipItem item in items)
			{
				int height = item.Measure(e.Graphics).Height;
				item.Paint(e.Graphics, new Rectangle(Gap, y, Width - 2 * Gap, height));
				y += height;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				showTimer.Dispose();
				hideTimer.Dispose();
				if (owner != null)
				{
					owner.MouseEnter -= OnOwnerMouseEnter;
					owner.MouseLeave -= OnOwnerMouseLeave;
				}
			}
			base.Dispose(disposing);
		}
	}
}
