using System.Drawing;
using System.Windows.Forms;
using Taltezo.UI.Drawing;

namespace Taltezo.UI.Controls
{
	/// <summary>
	/// Group box drawn in the theme: a one-pixel frame with the caption in the chosen theme font.
	/// </summary>
	[ToolboxBitmap(typeof(GroupBox))]
	public class CaldeviaGroupBox : GroupBox
	{
		private CaldeviaFontTypes fonttype = CaldeviaFontTypes.SmallBold;

		public CaldeviaGroupBox()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
			this.Font = CaldeviaFonts.GetFont(fonttype);
			this.BackColor = CaldeviaColours.WindowBackground;
			this.ForeColor = CaldeviaColours.ControlText;
		}

		public CaldeviaFontTypes FontType
		{
			get { return fonttype; }
			set
			{
				fonttype = value;
				this.Font = CaldeviaFonts.GetFont(fonttype);
				this.Invalidate();
			}
		}

		/// <summary>
		/// Height of the caption line.
		/// </summary>
		protected int CaptionHeight
		{
			get { return this.Font.Height; }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(CaldeviaColours.WindowBackground);
			int top = CaptionHeight / 2;
			Size text = TextRenderer.MeasureText(Text, Font);
			e.Graphics.DrawRectangle(CaldeviaPens.DarkDarkLine, 0, top, Width - 1, Height - top - 1);
			if (Text.Length > 0)
			{
				Rectangle caption = new Rectangle(6, 0, text.Width, CaptionHeight);
				e.Graphics.FillRectangle(CaldeviaBrushes.WindowBackground, caption);
				TextRenderer.DrawText(e.Graphics, Text, Font, caption, Enabled ? CaldeviaColours.ControlText : CaldeviaColours.DisabledControlText);
			}
		}
	}
}
