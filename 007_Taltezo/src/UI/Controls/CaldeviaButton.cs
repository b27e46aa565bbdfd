/*
 * An owner-drawn button painted in theme colours and fonts. The mouse overrides set the mousehover
 * and mousedown flags, and OnPaint reads them to pick the pressed, night or gradient background
 * and the focus frame. When there is text and an image, the text goes in the top half and the
 * image in the bottom half. In toggle mode, each mouse release flips Pushed, which raises
 * PushedChanged only when the value actually changes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using Taltezo.UI.Drawing;

namespace Taltezo.UI.Controls
{
	[ToolboxBitmap(typeof(CaldeviaButton))]
	public class CaldeviaButton : Button
	{
		protected bool mousehover = false;
		protected bool mousedown  = false;
		protected CaldeviaColourTypes colour = CaldeviaColourTypes.ControlText;
		private CaldeviaFontTypes fonttype = CaldeviaFontTypes.Small;
		private bool toggle = false;
		private bool pushed = false;
		/// <summary>
		/// A private backing delegate for the explicit PushedChanged accessors.
		/// </summary>
		private event EventHandler pushedChanged;
		
		public CaldeviaButton()
		{
			this.BackColor  = CaldeviaColours.WindowBackground;
			this.ForeColor  = CaldeviaColours.GetColour(colour);
			// With UserPaint set, OnPaint and OnPaintBackground draw everything. Double buffering
			// keeps the full repaints on hover and press from flickering.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}

		/// <summary>
		/// Unlike FontType, this setter repaints even when the value is unchanged.
		/// </summary>
		public virtual CaldeviaColourTypes FontColour
		{
			
			get {return colour;}
			set
			{
				colour = value;
				this.Refresh();
			}
		}

		public CaldeviaFontTypes FontType
		{
			get {return fonttype;}
			set
			{
				if(fonttype != value)
				{
					fonttype = value;
					this.Refresh();
				}
			}
		}

		/// <summary>
		/// Read only in OnMouseUp. Setting Pushed from code works whether or not toggle mode is on.
		/// </summary>
		public bool ToggleButton
		{
			get {return toggle;}
			set {toggle = value;}
		}

		public event EventHandler PushedChanged
		{
			add
			{
				pushedChanged += value;
			}
			remove
			{
				pushedChanged -= value;
			}
		}

		public bool Pushed
		{
			get {return pushed;}
			set 
			{
				if(pushed == value)
					return;

				// The setter does not repaint. OnMouseUp calls Refresh after a toggle, so callers
				// setting Pushed from code may need to refresh.
				pushed = value;
				

				if(pushedChanged != null)
					pushedChanged(this, EventArgs.Empty);
			}
		}

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			pevent.Graphics.Clear(CaldeviaColours.WindowBackground);
		}

		protected override void OnPaint(PaintEventArgs pevent)
		{
			// ForeColor is reassigned on every paint, so a change in Enabled shows up at the next
			// repaint.
			this.ForeColor = this.Enabled ? CaldeviaColours.GetColour(colour) : CaldeviaColours.DisabledControlText;
			pevent.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            
			// Width and height are reduced by one because DrawRectangle covers one pixel beyond
			// its size, and this keeps the border inside the client area.
			Rectangle rect    = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width-1, ClientRectangle.Height-1);
			Rectangle textrec = rect;
			Rectangle imgrec  = rect;

			if(mousedown || Pushed)
			    pevent.Graphics.FillRectangle(CaldeviaBrushes.LightBackground, rect);
			else if(CaldeviaColours.ColourMode == ColourMode.Night)
			{
				pevent.Graphics.FillRectangle(CaldeviaBrushes.WindowBackground, rect);
				pevent.Graphics.DrawRectangle(CaldeviaPens.DarkBackground, rect);
			}
			else
				DrawingUtils.FillGradient(pevent.Graphics, rect);
			
			pevent.Graphics.DrawRectangle(CaldeviaPens.DarkDarkLine, rect);

			if(mousehover || this.Focused)
			{
				if(this.Enabled)
				{
					DrawingUtils.PaintFocusRectangle(pevent.Graphics, this.ClientRectangle);
				}
			}
		    
			textrec = rect;
			imgrec  = rect;
   
			// Integer halving splits the area. For example, a height of 39 gives a text area of 19
			// at Y and an image area of 19 starting at Y+19.
			if(this.Text.Length > 0 && this.Image != null)
			{
				textrec.Height /= 2;
				imgrec.Height  /= 2;
				imgrec.Y += textrec.Height;
			}

			if(this.Text.Length > 0)
			{
				TextFormatFlags sf = GetFormatFlags();
                
			    TextRenderer.DrawText(pevent.Graphics, Text, CaldeviaFonts.GetFont(fonttype), textrec, ForeColor, sf);
			}

			if(this.Image != null)
			{
				// Centres the image. For example, an area (0,19,99,19) with a 16x16 image gives x
				// = 49 - 8 = 41 and y = 19 + 9 - 8 = 20.
				int x = imgrec.X + imgrec.Width/2  - this.Image.Width/2;
				int y = imgrec.Y + imgrec.Height/2 - this.Image.Height/2;

				Image img = CaldeviaImages.GetImage(this.Image);

				// While pressed, the image shifts one pixel right and down for a sunken look.
				pevent.Graphics.DrawImage(img, x+(mousedown ? 1 : 0) , y+(mousedown ? 1 : 0));

				img.Dispose();
			}
		}

		/// <summary>
		/// Maps TextAlign to TextRenderer flags. Each case assigns rather than ORs, so the starting
		/// NoPadding survives only if no case matches. EndEllipsis is always added.
		/// </summary>
		protected TextFormatFlags GetFormatFlags()
		{
			TextFormatFlags sf = TextFormatFlags.NoPadding;
			
			switch(TextAlign)
			{
				case ContentAlignment.BottomCenter:
					sf = TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter;
					break;
				case ContentAlignment.BottomLeft:
					sf = TextFormatFlags.Bottom;
					break;
				case ContentAlignment.BottomRight:
					sf = TextFormatFlags.Bottom | TextFormatFlags.Right;
					break;

				case ContentAlignment.MiddleCenter:
					sf = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
					break;
				case ContentAlignment.MiddleLeft:
					sf = TextFormatFlags.VerticalCenter;
					break;
				case ContentAlignment.MiddleRight:
					sf = TextFormatFlags.Right | TextFormatFlags.VerticalCenter;
					break;

				case ContentAlignment.TopCenter:
					sf = TextFormatFlags.HorizontalCenter;
					break;
				case ContentAlignment.TopLeft:
					sf = TextFormatFlags.Default;
					break;
				case ContentAlignment.TopRight:
					sf = TextFormatFlags.Right;
					break;
			}

            sf |= TextFormatFlags.EndEllipsis;

			return sf;
		}

		#region Events

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter (e);
			mousehover = true;
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);
			mousehover = false;
			// Leaving also clears mousedown, so releasing the button outside the control does not
			// leave the pressed look.
			mousedown  = false;
		}

		protected override void OnMouseDown(MouseEventArgs mevent)
		{
			base.OnMouseDown (mevent);
			mousedown = true;
		}

		protected override void OnMouseUp(MouseEventArgs mevent)
		{
			base.OnMouseUp (mevent);
			mousedown = false;

			// OnMouseUp runs for any mouse button, so in toggle mode a right click also flips
			// Pushed.
			if(toggle)
			{
				Pushed = !Pushed;
				this.Refresh();
			}
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick (e);
			// OnClick also fires from the keyboard, so it clears mousedown and repaints here as
			// well.
			mousedown = false;
			this.Refresh();
		}
		#endregion
	}
}
