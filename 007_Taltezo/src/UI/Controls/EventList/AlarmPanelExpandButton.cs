/*
 * A tall button that shows an alarm count in its top half and an expand/collapse icon below it. It
 * paints over a gradient that runs from a light or night base colour to a colour chosen by
 * Severity. Text can only be set through Number, which caps the count at 99 and blanks it for
 * negatives. State picks the icon from an image list keyed by the enum name. The count font is
 * rebuilt on resize at a quarter of the height.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Taltezo.Services.AppFramework;
using Taltezo.Properties;
using Taltezo.Services.AppFramework.Events;
using Taltezo.UI.Drawing;

namespace Taltezo.UI.Controls.EventList
{
    public class AlarmPanelExpandButton : CaldeviaButton
    {
        private ImageList image_list;
        private ButtonState state;
        private int nalarms;
        private EventSeverity severity;        
        /// <summary>
        /// Owned font for the count, replaced in OnResize only when the computed size changes.
        /// </summary>
        private Font font;
        
        public enum ButtonState { Empty, CollapsedAll, CollapsedMore, Expanded };

        public AlarmPanelExpandButton()
        {
            Width = 25;
            // Default size is 25 x 50, so each half used by OnPaint is 25 x 25.
            Height = 2 * Width;
            AddImage(ButtonState.CollapsedAll, Resources.ExpandDisabled);
            AddImage(ButtonState.CollapsedMore, Resources.Expand);
            AddImage(ButtonState.Expanded, Resources.Collapse);

            Severity = EventSeverity.Unknown;
            // base.Text is used because this class's own Text setter discards values.
            base.Text = "";
            Number = 0;
            
            // Set through the field, not State, so Image is not touched here; Empty has no image
            // in the list anyway.
            state = ButtonState.Empty;
            Enabled = true;           
        }
        public override string Text
        {
        	// The empty setter drops every assignment from outside; only Number changes the shown
        	// text.
        	get { return base.Text;; }
        	set {}
        }

        public bool ShowFocus { get; set; }

        public EventSeverity Severity
        {
            get { return severity; }
            set { severity = value; Refresh(); }
        }

        private void AddImage(ButtonState state, System.Drawing.Icon img)
        {
            if (image_list == null) image_list = new ImageList();
            // Images are keyed by the enum name; a second add for the same state is ignored, so
            // the first icon stays.
            if (!image_list.Images.ContainsKey(state.ToString())) image_list.Images.Add(state.ToString(), img);
        }
        /// <summary>
        /// Only Emergency and Alarm get their own text colours; Warning, Info and Unknown all use
        /// ControlText.
        /// </summary>
        public override CaldeviaColourTypes FontColour
        {
            get
            {
                switch (severity)
                {
                    case EventSeverity.Emergency:
                        return CaldeviaColourTypes.EmergencyText;
                    case EventSeverity.Alarm:
                        return CaldeviaColourTypes.AlarmText;
                    case EventSeverity.Warning:
                        return CaldeviaColourTypes.ControlText;
                    case EventSeverity.Info:
                        return CaldeviaColourTypes.ControlText;
                    case EventSeverity.Unknown:
                    default:
                        return CaldeviaColourTypes.ControlText;
                }
            }
        }
        

        /// <summary>
        /// Start colour of the background gradient: black in night mode, otherwise the light
        /// background.
        /// </summary>
        Color ShadeFrom
        {
            get
            {
                ColourMode mode = CaldeviaColours.ColourMode;                
                if (mode == ColourMode.Night)
                {                    
                    return Color.Black;
                }
                return CaldeviaColours.LightBackground;
            }
        }
        Color ShadeTo
        {
            get
            {
                switch (severity)
                {
                    case EventSeverity.Emergency:
                        return CaldeviaColours.EmergencyColour;
                    case EventSeverity.Alarm:
                        return CaldeviaColours.AlarmColour;
                    case EventSeverity.Warning:
                        return CaldeviaColours.CautionBackground;
                    case EventSeverity.Info:
                        return CaldeviaColours.InfoColour;
                    case EventSeverity.Unknown:
                    default:
                        return CaldeviaColours.DarkBackground;
                }
            }
        }

        public ButtonState State
        {
            get { return state; }
            set
            {
                state = value;
                // Empty is never added to the list, so that state clears Image.
                if (image_list.Images.ContainsKey(state.ToString()))
                {
                    Image = image_list.Images[state.ToString()];
                }
                else
                {
                    Image = null;
                }
            }
        }
        public int Number
        {
            get { return nalarms; }
            set
            {
                nalarms = value;
                // Zero still shows "0" and thus keeps the text/icon split in OnPaint; only
                // negatives blank the text.
                if (nalarms < 0) 
                {
                    base.Text = "";
                    return;
                }
                // For example, 150 alarms show as "99".
                base.Text =  Math.Min(99,nalarms).ToString();
            }
        }


        #region Overrides

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            float ratio = 1.3F;
            // A quarter of the height divided by 1.3; Height 50 gives 50 / 4 / 1.3 ≈ 9.6.
            float size = ((float)Height) / 4/ ratio;            
            if (font == null || font.Size != size) {
            	if (font != null) font.Dispose();
            	Font fnt = CaldeviaFonts.SmallFont;
            	font = new Font(fnt.FontFamily, size, fnt.Style, fnt.Unit);
            }
            ;
        }
        
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        	using (SolidBrush b = new SolidBrush(BackColor)) {
        		pevent.Graphics.FillRectangle(b, pevent.ClipRectangle);
        	}
        }
        
        protected override void OnPaint(PaintEventArgs pevent)
        {         	           	
            ForeColor = CaldeviaColours.GetColour(colour);
            pevent.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            
            // One pixel smaller so that DrawRectangle's right and bottom edges land inside the
            // client area.
            Rectangle rect = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width-1, ClientRectangle.Height-1);
            DrawingUtils.FillGradient(ShadeFrom, ShadeTo, pevent.Graphics, ClientRectangle);
            pevent.Graphics.DrawRectangle(CaldeviaPens.DarkDarkLine, rect);

            if (mousehover && ShowFocus)
            {
                DrawingUtils.PaintFocusRectangle(pevent.Graphics, ClientRectangle);
            }

            Rectangle text_rect, image_rect;
            text_rect = ClientRectangle;
            image_rect = ClientRectangle;

            // With text, the top half holds the count and the bottom half the icon (0–25 and 25–50
            // at the default size); without text, the icon is centred in the whole button.
            if (Text.Length > 0)
            {
                text_rect.Height /= 2;
                image_rect.Height /= 2;
                image_rect.Y += text_rect.Height;
            }
            if (Text.Length > 0)
            {
                TextFormatFlags flaggs = GetFormatFlags();

                TextRenderer.DrawText(pevent.Graphics, Text, font, text_rect,
                                               Enabled ? CaldeviaColours.GetColour(FontColour) : CaldeviaColours.DisabledControlText, flaggs);
            }

            if (Image != null)
            {
                int x = image_rect.X + image_rect.Width / 2 - Image.Width / 2;
                int y = image_rect.Y + image_rect.Height / 2 - Image.Height / 2;                
                Image img = CaldeviaImages.GetImage(Image);
                // A pressed button shifts the icon 1 px right and down; the image from
                // CaldeviaImages is disposed here after drawing.
                pevent.Graphics.DrawImage(img, x + (mousedown?1:0), y + (mousedown?1:0));
                img.Dispose();
            }

        }

        #endregion
    }
}
