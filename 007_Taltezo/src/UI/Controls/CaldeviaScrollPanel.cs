using System.ComponentModel;
using System.Windows.Forms;

namespace Taltezo.UI.Controls
{
	/// <summary>
	/// Scrolling theme panel. With AutoPositionControls its visible children are stacked top to
	/// bottom in the order they were added, each as wide as the panel.
	/// </summary>
	public class CaldeviaScrollPanel : CaldeviaPanel
	{
		public CaldeviaScrollPanel()
		{
			this.AutoScroll = true;
			this.DrawEdge = false;
		}

		[DefaultValue(false)]
		public bool AutoPositionControls { get; set; }

		protected override void OnLayout(LayoutEventArgs levent)
		{
			if (AutoPositionControls)
			{
				int y = AutoScrollPosition.Y;
				for (int i = 0; i < Controls.Count; i++)
				{
					Control c = Controls[i];
					if (!c.Visible)
					{
						continue;
					}
					c.SetBounds(0, y, ClientSize.Width, c.Height);
					y += c.Height;
				}
			}
			base.OnLayout(levent);
		}
	}
}
