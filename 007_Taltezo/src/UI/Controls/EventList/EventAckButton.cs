/*
 * A small label used as a button that shows a one-letter severity code for an event. Painting
 * chooses a gradient colour and a text colour from the severity, switches to dark colours when not
 * Active, and enlarges the text while the pointer hovers over an enabled button. It starts hidden
 * at 30x24. Mouse enter and leave toggle a hover flag and repaint; a click only sets Checked.
 * OnPaint sets FontColour and FillRatio first and then calls the base label's OnPaint.
 */
using System.Drawing;
using System.Windows.Forms;
using Taltezo.Services.AppFramework.Events;
using Taltezo.UI.Drawing;

namespace Taltezo.UI.Controls.EventList
{
    public class EventAckButton : CaldeviaFillLabel
    {
        /// <summary>
        /// True while the pointer is over the control; OnPaint reads it to draw the focus
        /// rectangle.
        /// </summary>
        bool mousefocus = false;

        /// <summary>
        /// Text is not set until Type is assigned; the constructor leaves it at the base default.
        /// </summary>
        EventSeverity type;
        bool active = true;

        internal EventAckButton()
        {
            Font = CaldeviaFonts.SmallAlarmFont;
            ScaleHeightOnly = true;
            Width = 30;
            Height = 24;
            Visible = false;
        }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            base.OnMouseEnter(e);
            mousefocus = true;
            Refresh();
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            mousefocus = false;
            Refresh();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // The base method is not called, so the MouseClick event is not raised from here;
            // Checked stays true until other code clears it.
            Checked = true;
        }

        public bool Checked { get; set; }

        public EventSeverity Type
        {
            get { return type; }
            set
            {
                type = value;
                // Emergency shows E, Alarm A and Warning W; every other value, Info and Unknown
                // included, shows I.
                switch (type)
                {
                    case EventSeverity.Emergency:
                        Text = "E";
                        return;
                    case EventSeverity.Alarm:
                        Text = "A";
                        return;
                    case EventSeverity.Warning:
                        Text = "W";
                        return;
                    default:
                        Text = "I";
                        return;
                }

            }
        }

        public bool Active
        {
            set
            {
                // Repaints only when the value actually changes.
                if (active != value)
                {
                    active = value;
                    Refresh();
                }
            }
            get { return active; }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            Rectangle r = ClientRectangle;
            pevent.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            // These starting values are overwritten in every branch of the switch.
            CaldeviaColourTypes textcolour = CaldeviaColourTypes.AlarmText;
            System.Drawing.Color backcolour = CaldeviaColours.WindowBackground;

            switch (type)
            {
                case EventSeverity.Emergency:
                    textcolour = CaldeviaColourTypes.EmergencyText;
                    backcolour = CaldeviaColours.EmergencyColour;
                    break;
                case EventSeverity.Alarm:
                    textcolour = CaldeviaColourTypes.AlarmText;
                    backcolour = CaldeviaColours.AlarmColour;
                    break;
                case EventSeverity.Warning:
                    // Through AdjustColour, the control text colour becomes MenuBackground in
                    // DayBlack mode.
                    textcolour = AdjustColour(CaldeviaColourTypes.ControlText);
                    backcolour = CaldeviaColours.CautionBackground;
                    break;
                case EventSeverity.Info:
                    textcolour = AdjustColour(CaldeviaColourTypes.ControlText);
                    backcolour = CaldeviaColours.InfoColour;
                    break;
                case EventSeverity.Unknown:
                default:
                    textcolour = AdjustColour(CaldeviaColourTypes.ControlText);
                    backcolour = CaldeviaColours.DarkBackground;
                    break;
            }

            if (Active)
            {
                // The severity colours apply only while Active.
                FontColour = textcolour;
            }
            else
            {
                // When inactive, the severity is ignored: the background is dark and the text uses
                // the control text colour.
                backcolour = CaldeviaColours.DarkBackground;
                FontColour = AdjustColour(CaldeviaColourTypes.ControlText);

            }

            // The gradient runs from the light background to the chosen colour, and a one-pixel
            // border is drawn over it.
            DrawingUtils.FillGradient(CaldeviaColours.LightBackground, backcolour, pevent.Graphics, r);
            pevent.Graphics.DrawRectangle(CaldeviaPens.DarkDarkLine, r.Left, r.Top, r.Right - 1, r.Bottom - 1);

            // The focus rectangle and the larger ratio both need the pointer to be over the
            // control and the control to be enabled.
            if (mousefocus && Enabled)
            {
                DrawingUtils.PaintFocusRectangle(pevent.Graphics, ClientRectangle);
                // FillRatio goes to 1.6 while hovered and back to 1.3 otherwise; it is set before
                // base.OnPaint, so it takes effect in this same paint.
                FillRatio = 1.6f;
            }
            else
            {
                FillRatio = 1.3f;
            }

            // Called last, so the base label draws with the FontColour and FillRatio set above.
            base.OnPaint(pevent);
        }

        static CaldeviaColourTypes AdjustColour(CaldeviaColourTypes original)
        {
            // Only ControlText in DayBlack mode is replaced; every other colour, or any other
            // mode, is returned unchanged.
            if(CaldeviaColours.ColourMode == ColourMode.DayBlack && original == CaldeviaColourTypes.ControlText)
            {
                return CaldeviaColourTypes.MenuBackground;
            }
            return original;
        }
    }
}
