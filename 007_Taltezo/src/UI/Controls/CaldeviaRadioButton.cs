/*
 * Draws a radio button in two passes. OnPaint clears the whole client area to the window
 * background and draws the text starting Spacing pixels from the left. WndProc, after the base
 * handling of message 0xf, draws over the left 15-pixel strip: a 10-pixel circle and, when
 * Checked, a 4-pixel dot, with colours chosen by Enabled. GetPreferredSize adds Spacing to the
 * measured text width so the strip always has room.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using Taltezo.UI.Drawing;

namespace Taltezo.UI.Controls
{
    /// <summary>
    /// Radio button component using Caldevia styles that is not themed.
    /// </summary>
    [ToolboxBitmap(typeof(CaldeviaRadioButton))]
    public class CaldeviaRadioButton : RadioButton
    {
        /// <summary>
        /// Pixels reserved at the left for the circle; both the text rectangle in OnPaint and the
        /// preferred width depend on it.
        /// </summary>
        private const int Spacing = 16;

        public CaldeviaRadioButton()
        {
            this.Cursor = Cursors.UpArrow;
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        private Color BackgroundColor
        {
            get
            {
                // Circle fill: the control background when enabled, the window background when
                // disabled, so a disabled circle blends into the cleared area.
                return Enabled ? CaldeviaColours.ControlBackground : CaldeviaColours.WindowBackground;
            }
        }

        private Color ForegroundColor
        {
            get
            {
                return Enabled ? CaldeviaColours.ControlText : CaldeviaColours.DisabledControlText;
            }
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            // Uses the same font and the same VerticalCenter and NoPadding flags as the DrawText
            // call in OnPaint, so the measured size matches the drawn text; proposedSize is
            // ignored and the current Size is passed as the bound.
            Size dimensions = TextRenderer.MeasureText(Text, CaldeviaFonts.SmallFont, Size, TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
            // For example, text measuring 60x13 gives a preferred size of 76x13; the height is
            // only the text height.
            return new Size(dimensions.Width + Spacing, dimensions.Height);
        }


        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            pevent.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            // The text area starts at x = Spacing; a 100-pixel-wide control gives a text rectangle
            // 84 pixels wide.
            Rectangle r = new Rectangle(Spacing, 0, ClientRectangle.Width - Spacing, ClientRectangle.Height);
            
            // Clears the glyph strip too; the circle is drawn later in WndProc, not here.
            pevent.Graphics.FillRectangle(CaldeviaBrushes.WindowBackground, ClientRectangle);

            TextRenderer.DrawText(pevent.Graphics, Text, CaldeviaFonts.SmallFont, r, ForegroundColor,
                TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            // This runs after base.WndProc, so what is drawn here lies on top of whatever the base
            // processing of this message drew.
            if (m.Msg == 0xf && m.HWnd != IntPtr.Zero)
            {
                Graphics g = Graphics.FromHwnd(m.HWnd);
                Rectangle rc = new Rectangle(0, 0, 15, this.ClientRectangle.Height - 1);
                g.FillRectangle(CaldeviaBrushes.WindowBackground, rc);
                g.SmoothingMode = SmoothingMode.AntiAlias;

                // Centres the 10x10 circle in the strip: with a client height of 20, rc is 15x19,
                // so the circle starts at (2, 4) and its centre is (7, 9).
                Rectangle ellRect = new Rectangle(rc.Width / 2 - 5, rc.Height / 2 - 5, 10, 10);
                Brush b = new SolidBrush(BackgroundColor);
                Pen p = new Pen(ForegroundColor);
                Brush pb = new SolidBrush(ForegroundColor);

                g.FillEllipse(b, ellRect);
                g.DrawEllipse(p, ellRect);

                if (Checked == true)
                {
                    // The 4x4 dot has the same centre; in the same example it starts at (5, 7).
                    Rectangle ellRect2 = new Rectangle(rc.Width / 2 - 2, rc.Height / 2 - 2, 4, 4);
                    g.FillEllipse(pb, ellRect2);
                }
                // The brushes, pen and Graphics are created on every such message, so they are
                // disposed before returning.
                b.Dispose();
                p.Dispose();
                pb.Dispose();
                g.Dispose();
            }
        }
    }
}
