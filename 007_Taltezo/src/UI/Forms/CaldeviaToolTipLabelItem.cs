using System;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.UI.Drawing;

namespace Taltezo.UI.Forms
{
	/// <summary>
	/// Tooltip line "label  value": the value is turned into text by the item's FormatValue, and
	/// the label takes LabelWidth (a fraction) of the line.
	/// </summary>
	public class CaldeviaToolTipLabelItem : CaldeviaToolTipItem
	{
		public delegate string FormatValue(object value);

		private readonly FormatValue format;
		private string labelText;
		private object value;

		public CaldeviaToolTipLabelItem(string identifier, FormatValue format, string labelText, object value)
			: this(identifier, format, labelText, value, 0.5)
		{
		}

		public CaldeviaToolTipLabelItem(string identifier, FormatValue format, string labelText, object value, double labelWidth)
			: base(identifier)
		{
			this.format = format;
			this.labelText = labelText;
			this.value = value;
			LabelWidth = labelWidth;
		}

		public double LabelWidth { get; set; }

		public string LabelText
		{
			get { return labelText; }
			set
			{
				labelText = value;
				Changed();
			}
		}

		public object Value
		{
			get { return value; }
			set
			{
				this.value = value;
				Changed();
			}
		}

		/// <summary>
		/// The value as the item's formatter writes it (empty without one).
		/// </summary>
		public string ValueText
		{
			get { return format == null ? Convert.ToString(value) : format(value) ?? string.Empty; }
		}

		public override Size Measure(Graphics g)
		{
			Font font = CaldeviaFonts.GetFont(FontType);
			Size label = TextRenderer.MeasureText(g, labelText ?? string.Empty, font);
			Size text = TextRenderer.MeasureText(g, ValueText, font);
			return new Size(label.Width + text.Width + 4, Math.Max(label.Height, text.Height));
		}

		public override void Paint(Graphics g, Rectangle bounds)
		{
			Font font = CaldeviaFonts.GetFont(FontType);
			Color colour = CaldeviaColours.GetColour(CaldeviaColourTypes.InfoText);
			int labelWidth = (int)(bounds.Width * Math.Max(0.0, Math.Min(1.0, LabelWidth)));
			Rectangle label = new Rectangle(bounds.X, bounds.Y, labelWidth, bounds.Height);
			Rectangle text = new Rectangle(bounds.X + labelWidth, bounds.Y, bounds.Width - labelWidth, bounds.Height);
			TextFormatFlags flags = TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak;
			TextRenderer.DrawText(g, labelText ?? string.Empty, font, label, colour, flags);
			TextRenderer.DrawText(g, ValueText, font, labelWidth >= bounds.Width ? label : text, colour, flags);
		}
	}
}
