using System.Drawing;
using Taltezo.UI.Drawing;

namespace Taltezo.UI.Forms
{
	/// <summary>
	/// One line of a CaldeviaToolTip, found again by its identifier.
	/// </summary>
	public abstract class CaldeviaToolTipItem
	{
		protected CaldeviaToolTipItem(string identifier)
		{
			Identifier = identifier;
			FontType = CaldeviaFontTypes.Small;
		}

		public string Identifier { get; private set; }

		public CaldeviaFontTypes FontType { get; set; }

		/// <summary>
		/// The tooltip that shows this item; it is redrawn when the item changes.
		/// </summary>
		internal CaldeviaToolTip Owner { get; set; }

		/// <summary>
		/// Size the item needs when drawn with g.
		/// </summary>
		public abstract Size Measure(Graphics g);

		public abstract void Paint(Graphics g, Rectangle bounds);

		protected void Changed()
		{
			if (Owner != null)
			{
				Owner.Invalidate();
			}
		}

		public override string ToString()
		{
			return Identifier;
		}
	}
}
