using System.Windows.Forms;

namespace Taltezo.Extensions
{
	/// <summary>
	/// Keeps the splitters of all split containers under a control inside their panels' minimum
	/// sizes after a resize, where a container would otherwise keep a splitter distance that no
	/// longer fits (or throw when it is set).
	/// </summary>
	public static class SplitContainerFix
	{
		public static void FixSplitContainers(this Control control)
		{
			foreach (Control child in control.Controls)
			{
				SplitContainer split = child as SplitContainer;
				if (split != null)
				{
					int length = split.Orientation == Orientation.Vertical ? split.Width : split.Height;
					int max = length - split.Panel2MinSize - split.SplitterWidth;
					if (max >= split.Panel1MinSize)
					{
						if (split.SplitterDistance > max)
							split.SplitterDistance = max;
						else if (split.SplitterDistance < split.Panel1MinSize)
							split.SplitterDistance = split.Panel1MinSize;
					}
				}
				FixSplitContainers(child);
			}
		}
	}
}
