using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.UI.Drawing;

namespace Taltezo.UI.Controls
{
	/// <summary>
	/// Group box whose caption toggles it between its expanded height and the caption alone.
	/// With AnimateControl the height changes in steps instead of at once.
	/// </summary>
	public class CaldeviaExpandableGroupBox : CaldeviaGroupBox
	{
		private bool expanded = true;
		private int expandedHeight = 100;
		private Timer animation;

		public event EventHandler ControlExpanded;
		public event EventHandler ControlCollapsed;

		[DefaultValue(true)]
		public bool AnimateControl { get; set; } = true;

		[DefaultValue(100)]
		public int ExpandedHeight
		{
			get { return expandedHeight; }
			set
			{
				expandedHeight = value;
				if (expanded)
				{
					Height = value;
				}
			}
		}

		[DefaultValue(true)]
		public bool Expanded
		{
			get { return expanded; }
			set
			{
				if (expanded == value)
				{
					return;
				}
				expanded = value;
				int target = expanded ? expandedHeight : CollapsedHeight;
				if (AnimateControl && IsHandleCreated)
				{
					Animate(target);
				}
				else
				{
					Height = target;
				}
				EventHandler handler = expanded ? ControlExpanded : ControlCollapsed;
				if (handler != null)
				{
					handler(this, EventArgs.Empty);
				}
				Invalidate();
			}
		}

		private int CollapsedHeight
		{
			get { return CaptionHeight + 2; }
		}

		private void Animate(int target)
		{
			if (animation == null)
			{
				animation = new Timer { Interval = 15 };
				animation.Tick += (s, e) =>
				{
					int goal = expanded ? expandedHeight : CollapsedHeight;
					int step = Math.Max(1, Math.Abs(goal - Height) / 3);
					Height += Math.Sign(goal - Height) * step;
					if (Height == goal)
					{
						animation.Stop();
					}
				};
			}
			animation.Start();
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			if (e.Y <= CaptionHeight)
			{
				Expanded = !Expanded;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// The expand/collapse mark sits at the right end of the caption line.
			int size = CaptionHeight / 2;
			int x = Width - size - 8;
			Point[] mark = expanded
				? new[] { new Point(x, size), new Point(x + size, size), new Point(x + size / 2, 2) }
				: new[] { new Point(x, 2), new Point(x + size, 2), new Point(x + size / 2, size) };
			e.Graphics.FillRectangle(CaldeviaBrushes.WindowBackground, x - 2, 0, size + 4, size + 2);
			e.Graphics.FillPolygon(CaldeviaBrushes.ControlText, mark);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && animation != null)
			{
				animation.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
