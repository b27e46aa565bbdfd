using System.Drawing;
using System.Windows.Forms;
using Taltezo.UI.Drawing;

namespace Taltezo.UI.Forms
{
	/// <summary>
	/// Tooltip line with a plain text.
	/// </summary>
	public class CaldeviaToolTipTextItem : CaldeviaToolTipItem
	{
		private string text;

		public CaldeviaToolTipTextItem(string identifier, string text) : base(identifier)
		{
			this.text = text;
		}

		public string Text
		{
			get { return text; }
			set
			{
				text = value;
				Changed();
			}
		}

		public override Size Measure(Graphics g)
		{
			return TextRenderer.MeasureText(g, text ?? string.Empty, CaldeviaFonts.GetFont(FontType));
		}

		public override void Paint(Graphics g, Rectangle bounds)
		{
			TextRenderer.DrawText(g, text ?? string.Empty, CaldeviaFonts.GetFont(FontType), bounds, CaldeviaColours.GetColour(CaldeviaColourTypes.InfoText),
				TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
		}
	}
}
