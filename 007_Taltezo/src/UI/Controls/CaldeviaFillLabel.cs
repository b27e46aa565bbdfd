/*
 * A label that sizes its own font to fill its area and paints its text itself. Changing Text or
 * Bold, and each resize, call CheckFont. CheckFont rebuilds the privately owned font either from
 * Height / FillRatio alone, or by shrinking until the longer of Text and MaxText fits Width.
 * OnPaint then draws with that font through TextRenderer, aligned by flags derived from TextAlign.
 * FillRatio and ScaleHeightOnly only repaint, so their effect on the font appears at the next
 * CheckFont.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using Taltezo.UI.Drawing;
using System.Drawing;
using System.Drawing.Design;

namespace Taltezo.UI.Controls
{
    [System.Drawing.ToolboxBitmap(typeof(CaldeviaFillLabel))] 
    public class CaldeviaFillLabel : CaldeviaLabel
    {
       
        #region Declarations
                
        bool bold = false;
        /// <summary>
        /// Owned by this label: disposed whenever CheckFont replaces it and in Dispose, and also
        /// handed to the base Font property.
        /// </summary>
        Font font = null;
        string maxtext = String.Empty;
        /// <summary>
        /// Height divided by this gives the font's pixel size; for example, Height 26 / 1.3 = 20
        /// px.
        /// </summary>
        float ratio = 1.3f;
        
        bool heightonly  = true;

        #endregion
        public CaldeviaFillLabel()
        {
            AutoSize = false;
            DoubleBuffered = true;
            ResizeRedraw = true;
        }
        
        protected override void Dispose(bool disposing)
        {
        	if (disposing && font != null) {
        		font.Dispose();
        	}        	
        	base.Dispose (disposing);
        }        
        
        
        /// <summary>
        /// The normal height to width ratio for a text
        /// </summary>
        public float FillRatio {
        	get { return ratio;}
        	set {
        		if (ratio != value) {
        			ratio = value;
        			Refresh();
        		}
        	}
        }
        
        /// <summary>
        /// Sets the text to measure against for defining fonts size when fitting
        /// </summary>
        public string MaxText {
        	set {
        		maxtext = value;
        	}
        	get { return maxtext; }
        }
        #region private functions

        /// <summary>
        /// Each TextAlign value maps to a vertical and horizontal flag pair; NoPadding and
        /// EndEllipsis are always added on return, so overlong text is cut with an ellipsis.
        /// </summary>
        private TextFormatFlags GetFormatFlags()
        {
            TextFormatFlags flaggs = 
            	TextFormatFlags.NoPrefix | 
            	TextFormatFlags.NoPadding;
                        
            switch (TextAlign)
            {
                case ContentAlignment.BottomCenter:
                    flaggs = TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter;
                    break;
                case ContentAlignment.BottomLeft:
                    flaggs = TextFormatFlags.Bottom;
                    break;
                case ContentAlignment.BottomRight:
                    flaggs = TextFormatFlags.Bottom | TextFormatFlags.Right;
                    break;
                case ContentAlignment.MiddleCenter:
                    flaggs = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
                    break;
                case ContentAlignment.MiddleLeft:
                    flaggs = TextFormatFlags.VerticalCenter;
                    break;
                case ContentAlignment.MiddleRight:
                    flaggs = TextFormatFlags.Right | TextFormatFlags.VerticalCenter;
                    break;
                case ContentAlignment.TopCenter:
                    flaggs = TextFormatFlags.HorizontalCenter;
                    break;
                case ContentAlignment.TopLeft:
                    flaggs = TextFormatFlags.Default;
                    break;
                case ContentAlignment.TopRight:
                    flaggs = TextFormatFlags.Right;
                    break;
            }
            return flaggs | TextFormatFlags.NoPadding | TextFormatFlags.EndEllipsis;                            
        } 
         

        #endregion

		/// <summary>
		/// Tells if the font is bolded
		/// </summary>        
		public bool Bold
		{
			get { return bold; }
			set
			{
				if (bold != value)
				{
					bold = value;
					Graphics graph = null;
					try
					{
						// Reading Handle can throw, for instance once the control is disposed;
						// then the new bold value is kept but the font is not rebuilt until the
						// next CheckFont.
						graph = Graphics.FromHwnd(Handle);	
					}
					catch (Exception)
					{
						return;
					}
									
					CheckFont(graph);
					Refresh();
				}
			}
		}
		
		/// <summary>
		/// If true, the size of the font is calculated from the height of the object, and also renders 'to fit', by not scaling the
		/// width of the font.
		/// If false, the origial calculation is used, calculating the size of the font from the width and the desier height/width fill ratio
		/// </summary>
		public bool ScaleHeightOnly {
			get {return heightonly;}
			set {
				if (heightonly != value) {
					heightonly = value;
					Refresh();
				}
			}
		}
		
		public override string Text
		{
			get {return base.Text; }
			set
			{
			    // Only a changed value triggers work. If no Graphics can be obtained, the text is
			    // stored but the font stays as it was.
			    if (!String.Equals(base.Text, value, StringComparison.InvariantCulture))
				{
					base.Text = value;
					using (Graphics graph = GraphicsFromControl)
					{
                        if (graph == null) return;
						CheckFont(graph);
						Refresh();
					}
				}
			}
		}

		void CheckFont(Graphics g)
		{         
			// In height-only mode a zero or negative height keeps the old font. Otherwise sizing
			// starts at 90% of Height / ratio (Height 26 gives 18 px). It measures the longer of
			// Text and MaxText and drops 1 px per pass until the width fits or the size reaches 0.
			float fontsize = Font.Size;	
			FontFamily family = CaldeviaFonts.GetFont(FontType).FontFamily;
			if (heightonly) {
				fontsize = ((float)Height)/ratio;
				if (fontsize > 0) {
					if (font != null) {				
						font.Dispose();
					}
					font = new Font(family, fontsize, bold ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Pixel);	
				}
			}
			else {
				fontsize = ((float)Height)/ratio *0.9F;				
				if (fontsize <= 0) return;
				var size = SizeF.Empty;
				do
	            {
					if (font != null) {
						font.Dispose();
					}
					font = new Font(family, fontsize, bold ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Pixel);
	                size = g.MeasureString(Text.Length > maxtext.Length?Text:maxtext, font);

	                if (size.Width > Width) fontsize--;
	            }
	            while (size.Width > Width && fontsize > 0);
			}			
			Font = font;
		}

		#region Override functions
		
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			Graphics graph = GraphicsFromControl;
			if (graph == null) {
				return;
			}
          	CheckFont(graph);
          	graph.Dispose();
		}
		
		protected override void OnPaint(PaintEventArgs e)
		{                       
			e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;			
            // Fonts under 3 px, or no font yet, skip drawing the text entirely.
            if (font == null || font.Size < 3) {
            	return;
            }
            TextRenderer.DrawText(e.Graphics, Text, font, ClientRectangle,
                                           CaldeviaColours.GetColour(FontColour), GetFormatFlags());
		}
		
		#endregion
		#region Properties
		
		/// <summary>
		/// Returns null when no window handle can be had; callers must dispose a non-null result.
		/// </summary>
		Graphics GraphicsFromControl
		{
			get
			{
				try {
					return Graphics.FromHwnd(Handle);
				}
				catch (Exception) {}
				return null;
				
			}
		}
		#endregion
    }
}
