/*
 * An owner-drawn label that renders its text with TextRenderer in a theme font and colour. The
 * background is filled from a cached brush unless Transparent is set. The label subscribes to the
 * static CaldeviaColours.SystemColoursChanged event to reapply its colours and unsubscribes in
 * Dispose. The draw flag is flipped by Animate and reset by ForceDisplay, and FontColour reads it
 * when choosing the colour.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

using Taltezo.UI.Drawing;

namespace Taltezo.UI.Controls
{
	/// <summary>
	/// Label painted in theme colours. Through ICaldeviaAnimate, repeated Animate calls make the
	/// text blink between its colour and the alarm colour.
	/// </summary>
	[ToolboxBitmap(typeof(CaldeviaLabel))]
	public class CaldeviaLabel : Label, ICaldeviaAnimate
	{
		private bool transparent;
		/// <summary>
		/// The cached fill must match BackColor. BackgroundColour disposes it and replaces it
		/// whenever it changes the colour.
		/// </summary>
		private SolidBrush backgroundBrush;
		private bool wordWrap;
		private CaldeviaFontTypes fonttype = CaldeviaFontTypes.Small;
		CaldeviaColourTypes backColour = CaldeviaColourTypes.WindowBackground;
		CaldeviaColourTypes colour = CaldeviaColourTypes.ControlText;
		/// <summary>
		/// False while a blink shows the alarm colour.
		/// </summary>
		bool draw = true;

		public CaldeviaLabel()
		{
			this.ForeColor = CaldeviaColours.GetColour(colour);
			this.BackColor = CaldeviaColours.GetColour(backColour);
			TextAlign = ContentAlignment.MiddleCenter;
			this.AutoSize = false;
			this.transparent = false;
			backgroundBrush = new SolidBrush(BackColor);

			this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
			// The static event keeps a reference to this label until Dispose removes the handler.
			CaldeviaColours.SystemColoursChanged += new EventHandler(OnSystemColoursChanged);

		}

		private void OnSystemColoursChanged(object sender, EventArgs e)
		{
			this.ForeColor = CaldeviaColours.GetColour(colour);
			if (Transparent)
				BackColor = Color.Transparent;
			else
				BackgroundColour = backColour;
		}
		
public CaldeviaFontTypes FontType
{
	get 
	{
		return fonttype;
	}

	set
	{
		if(fonttype != value)
		{
			fonttype = value;
			Refresh();
		}
	}
}

		public override Size GetPreferredSize(System.Drawing.Size proposedSize)
		{
			// Ignores proposedSize and measures within 1000x1000 using the same flags as OnPaint,
			// so the measured size matches the drawn text.
			return TextRenderer.MeasureText(Text, CaldeviaFonts.GetFont(FontType), new Size(1000, 1000), TextFormat);
		}

		public CaldeviaColourTypes FontColour
		{
			
			// Disabled wins over blinking, and blinking wins over the stored colour, so the getter
			// may differ from the value last set.
			get 
			{
				if(!Enabled)
					return CaldeviaColourTypes.DisabledControlText;
				
				if(!draw)
					return CaldeviaColourTypes.AlarmColour;
				
				return colour;
			}
			set
			{
				if(colour != value)
				{
					colour = value;
					this.Refresh();
				}
			}
		}

		[DefaultValue(CaldeviaColourTypes.WindowBackground)]
		public CaldeviaColourTypes BackgroundColour
		{
			get 
			{
				return backColour;
			}
			
			set
			{
				backColour = value;
				if (!Transparent)
				{
					BackColor = CaldeviaColours.GetColour(backColour);
					backgroundBrush.Dispose();
					backgroundBrush = new SolidBrush(BackColor);
				}
				else
					BackColor = Color.Transparent;
			}
		}

		[DefaultValue(false)]
		public bool Transparent
		{
			get 
			{
				return transparent;
			}
			set
			{
				if(transparent != value)
				{
					transparent = value;
					this.BackColor = Color.Transparent;
					this.Refresh();
				}
			}
		}

		public virtual void Animate()
		{
			draw = !draw;
			this.Refresh();
		}

		public void ForceDisplay()
		{
			draw = true;
			this.Refresh();
		}

		private TextFormatFlags TextFormat
		{
			get 
			{
				// NoPrefix draws an ampersand literally instead of as a mnemonic underline.
				TextFormatFlags format = TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding;
				if (WordWrap)
					format |= TextFormatFlags.WordBreak;

				switch(TextAlign)
				{
					case ContentAlignment.BottomCenter:
						format |= TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter;
						break;
					case ContentAlignment.BottomLeft:
						format |= TextFormatFlags.Bottom;
						break;
					case ContentAlignment.BottomRight:
						format |= TextFormatFlags.Bottom | TextFormatFlags.Right;
						break;

					case ContentAlignment.MiddleCenter:
						format |= TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
						break;
					case ContentAlignment.MiddleLeft:
						format |= TextFormatFlags.VerticalCenter;
						break;
					case ContentAlignment.MiddleRight:
						format |= TextFormatFlags.Right | TextFormatFlags.VerticalCenter;
						break;

					case ContentAlignment.TopCenter:
						format |= TextFormatFlags.HorizontalCenter;
						break;
					case ContentAlignment.TopLeft:
						format = format;
						break;
					case ContentAlignment.TopRight:
						format |= TextFormatFlags.Right;
						break;
				}

				return format;
			}
		}

		[Description("Enable word wrap."), DefaultValue(false)]
		public bool WordWrap
		{
			// Changing this does not repaint, so the new wrapping shows at the next paint.
			get { return wordWrap; }
			set { wordWrap = value; }
		}

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			// When transparent, base painting lets the parent show through. Otherwise only the
			// invalidated clip area is filled.
			if (Transparent)
				base.OnPaintBackground(pevent);
			else
				pevent.Graphics.FillRectangle(backgroundBrush, pevent.ClipRectangle);
		}

		protected override void OnPaint(PaintEventArgs e) 
		{
			e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			TextRenderer.DrawText(e.Graphics, Text, CaldeviaFonts.GetFont(fonttype), ClientRectangle, CaldeviaColours.GetColour(FontColour), TextFormat);
		}

		protected override void Dispose(bool disposing)
		{
			// The brush is disposed after base disposal and only when disposing is true, together
			// with removing the static event handler.
			base.Dispose(disposing);
			if (disposing)
			{
				CaldeviaColours.SystemColoursChanged -= new EventHandler(OnSystemColoursChanged);
				backgroundBrush.Dispose();
			}
		}
	}
}
