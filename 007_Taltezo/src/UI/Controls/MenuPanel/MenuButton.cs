/*
 * Draws a checkbox as a flat menu button that either calls a supplied handler or opens and closes
 * a drop-down menu. Mouse events set the hover and mousedown flags, and OnPaint reads them to draw
 * the highlighted and pressed looks. Checking the button runs the handler, which takes precedence,
 * or shows the menu. The menu's Closed and ItemClicked events uncheck the button again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.UI.Drawing;

namespace Taltezo.UI.Controls.MenuPanel
{
    public class MenuButton : CheckBox
    {
        /// <summary>
        /// Set on enter or hover and cleared on leave; while true, a focus rectangle is drawn.
        /// </summary>
        private bool hover;
        /// <summary>
        /// Set on a press only when enabled and cleared on release or by menu events; it gives the
        /// pressed background and the text offset.
        /// </summary>
        private bool mousedown;
        /// <summary>
        /// The delegates are kept so the same instances can be unsubscribed when a different menu
        /// is assigned.
        /// </summary>
        private EventHandler menuClosedEvent;
        private EventHandler menuItemClickedEvent;
        private CaldeviaMenu menu;
        private MenuButtonEventHandler eventHandler;
        private bool inuse;
        /// <summary>
        /// Owned by this button; each resize disposes the old font before making the new one.
        /// </summary>
        private Font font;

        internal MenuButton()
        {
        }

        internal MenuButton(MenuButtonEventHandler eventHandler)
        {
            this.eventHandler = eventHandler;
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            hover = true;
        }

        protected override void OnMouseEnter(EventArgs eventargs)
        {
            base.OnMouseEnter(eventargs);
            hover = true;
        }

        protected override void OnMouseLeave(EventArgs eventargs)
        {
            base.OnMouseLeave(eventargs);
            hover = false;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (font != null)
                font.Dispose();
            // Text height follows the button, so a 30 pixel tall button gets an 18 pixel font.
            font = CaldeviaFonts.GetScaledFont(CaldeviaFonts.SmallFont, this.Height * 0.6f);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            pevent.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            // Paint background.
            if (Checked || mousedown)
                pevent.Graphics.FillRectangle(CaldeviaBrushes.MenuBackground, ClientRectangle);
            else if (CaldeviaColours.ColourMode == ColourMode.Night)
            {
                pevent.Graphics.FillRectangle(CaldeviaBrushes.WindowBackground, ClientRectangle);
                pevent.Graphics.DrawRectangle(CaldeviaPens.DarkBackground, ClientRectangle);
            }
            else
                DrawingUtils.FillGradient(pevent.Graphics, ClientRectangle);

            // Width and height are reduced by one because DrawRectangle includes the right and
            // bottom edges, which would otherwise fall outside the client area.
            pevent.Graphics.DrawRectangle(CaldeviaPens.DarkDarkLine, 0, 0, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
            if (hover) DrawingUtils.PaintFocusRectangle(pevent.Graphics, ClientRectangle);

            Rectangle r = ClientRectangle;
            // Moving the text one pixel down and right gives the pressed look.
            if (mousedown)
            {
                r.X += 1;
                r.Y += 1;
            }
            TextRenderer.DrawText(pevent.Graphics, Text, font, r, Enabled ? CaldeviaColours.ControlText : CaldeviaColours.DisabledControlText, 
                TextFormatFlags.HorizontalCenter|TextFormatFlags.VerticalCenter|TextFormatFlags.WordEllipsis);
        }

        /// <summary>
        /// Get/set the context menu for this control.
        /// </summary>
        public CaldeviaMenu Menu
        {
            get
            {
                return menu;
            }
            set
            {
                // Handlers are removed only when a different menu replaces one that was already
                // wired.
                if (menu != value && menu != null && menuClosedEvent != null)
                {
                    menu.Closed -= menuClosedEvent;
                    menu.ItemClicked -= menuItemClickedEvent;
                }
                menu = value;
                if (menu != null)
                {
                    if (menuClosedEvent == null)
                        menuClosedEvent = new EventHandler(ContextMenu_Closed);
                    if (menuItemClickedEvent == null)
                        menuItemClickedEvent = new EventHandler(ContextMenu_ItemClicked);
                    menu.Closed += menuClosedEvent;
                    menu.ItemClicked += menuItemClickedEvent;
                }
            }
        }

        private void ContextMenu_Closed(object sender, EventArgs args)
        {
            // While the button keeps focus its checked state is left as it is; otherwise the
            // pressed look is cleared.
            if (Focused == false)
            {
                Checked = false;
                mousedown = false;
                Refresh();
            }
        }

        /// <summary>
        /// Choosing an item always releases the button, whatever has focus.
        /// </summary>
        private void ContextMenu_ItemClicked(object sender, EventArgs args)
        {
            Checked = false;
            mousedown = false;
            Refresh();
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            base.OnMouseDown(mevent);
            // A disabled button still runs the base handling but never shows the pressed look.
            if (Enabled == false)
                return;
            mousedown = true;
            Refresh();
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);
            mousedown = false;
            Refresh();
        }

        /// <summary>
        /// Toggles panel status when checked changed, e.g. when mouse click.
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            // With a handler, the button acts as a push button. Setting Checked to false runs this
            // method again with Checked false, which skips the handler branch and, if a menu is
            // set and visible, closes it.
            if (eventHandler != null && Checked)
            {
                eventHandler(this, new MenuButtonEventArgs(ModifierKeys));
                Checked = false;
            }
            else if (menu != null)
            {
                // Does the user require a drop down menu?
                //
                if (Checked && menu.Visible == false)
                {
                    // Focus moves to the menu so it receives the keyboard input that follows.
                    menu.ShowMenu();
                    menu.Focus();
                }
                if (Checked == false && menu.Visible == true)
                    menu.Close();
            }
        }

        /// <summary>
        /// Only stored here; nothing in this class reads it.
        /// </summary>
        internal bool InUse
        {
            get { return inuse; }
            set { inuse = value; }
        }
    }
}
