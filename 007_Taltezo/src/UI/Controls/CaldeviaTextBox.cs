using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Taltezo.UI.Drawing;

namespace Taltezo.UI.Controls
{
	/// <summary>
	/// Customised TextBox which changes colours depending on the ReadOnly setting
	/// </summary>
	[ToolboxBitmap(typeof(CaldeviaTextBox))]
	public class CaldeviaTextBox : TextBox
	{
		/// <summary>
		/// Initialises a new instance of the CaldeviaTextBox class.
		/// </summary>
		public CaldeviaTextBox()
		{
			this.BackColor = CaldeviaColours.WindowBackground;
			this.ForeColor = CaldeviaColours.ControlText;
			// The fonttype field initialiser runs before this constructor body, so the default
			// font is Small.
			this.Font = CaldeviaFonts.GetFont(fonttype);
		}

		/// <summary>
		/// Get or sets the style of font to scale according to
		/// </summary>
		public CaldeviaFontTypes FontType
		{
			get
			{
				return fonttype;
			}
			set
			{
				// The font is reset and the box redrawn only when the value actually changes.
				if (fonttype != value)
				{
					fonttype = value;
					this.Font = CaldeviaFonts.GetFont(fonttype);
					this.Refresh();
				}
			}
		}

		// Private variables
		private CaldeviaFontTypes fonttype = CaldeviaFontTypes.Small;

		/// <summary>
		/// Gets the background colour for this control. Depends on ReadOnly.
		/// </summary>
		private Color BackgroundColor
		{
			get
			{
				// A read-only or disabled box uses the window background. Only an enabled,
				// editable box uses the control background.
				if (this.Enabled)
				{
					if (this.ReadOnly)
					{
						return CaldeviaColours.WindowBackground;
					}
					else
					{
						return CaldeviaColours.ControlBackground;
					}
				}
				else
				{
					return CaldeviaColours.WindowBackground;
				}
			}
		}

		/// <summary>
		/// Gets the foreground colour for this control. Copes with disabled and enabled.
		/// </summary>
		private Color ForegroundColor
		{
			get
			{
				if (!this.Enabled)
				{
					return CaldeviaColours.DisabledControlText;
				}
				else
				{
					return CaldeviaColours.ControlText;
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to use the control's back colour directly or to draw the background for consistency
		/// </summary>
		[DefaultValue(false)]
		[System.Obsolete("Not used")]
		public bool OverrideBackColor
		{
			get; set;
		}

		/// <summary>
		/// Message pump for Windows messages
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			// 15 = WM_PAINT
			if (m.Msg == 15)
			{
				// Before each paint, the colours are brought in line with the current Enabled and
				// ReadOnly state. Assigning BackColor only when it differs avoids setting the
				// property again on every paint.
				if (this.BackColor != BackgroundColor)
				{
					this.BackColor = BackgroundColor;
					this.ForeColor = ForegroundColor;
				}
			}

			base.WndProc(ref m);

			// The border is drawn after the base handler has processed the message, so the default
			// painting does not overwrite it.
			DrawingUtils.DrawControlBorder(ref m, Width, Height, true);
		}
	}	// class CaldeviaTextBox
}
