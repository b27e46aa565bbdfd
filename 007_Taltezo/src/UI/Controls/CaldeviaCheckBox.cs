/*
 * Draws a check box in two passes. OnPaint fills the background and draws the text shifted right
 * by a fixed gap. Then WndProc, after the base control has handled a paint message, overdraws a
 * strip at the left edge with a custom square and tick. Text and box colours follow Enabled, and
 * FontType picks the font used both to measure and to draw the text.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Taltezo.UI.Drawing;

namespace Taltezo.UI.Controls
{
    [ToolboxBitmap(typeof(CaldeviaCheckBox))]
    public class CaldeviaCheckBox : CheckBox
    {
        private CaldeviaFontTypes fonttype = CaldeviaFontTypes.Small;

        /// <summary>
        /// Horizontal gap left free for the box in front of the text; GetPreferredSize adds it to
        /// the measured text width.
        /// </summary>
        private const int Spacing = 15;
        /// <summary>
        /// Side of the drawn square, and also the width of the left strip it is centred in.
        /// </summary>
        private const int CheckSize = 10;

        public CaldeviaCheckBox()
            : base()
        {
            Cursor = Cursors.UpArrow;
            SetStyle(
                ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer, true);
        }

        private Color ForegroundColor
        {
            get { return Enabled ? CaldeviaColours.ControlText : CaldeviaColours.DisabledControlText; }
        }

        public CaldeviaFontTypes FontType
        {
            get { return fonttype; }
            // Repaints only when the font type actually changes.
            set { if ( fonttype != value ) { fonttype = value; Refresh(); } }
        }

        public override Size GetPreferredSize( Size proposedSize )
        {
            // Example: text measuring 60x14 gives a preferred size of 75x14, and proposedSize
            // plays no part.
            Size size = TextRenderer.MeasureText( Text, CaldeviaFonts.GetFont( fonttype ));
            return new Size( size.Width + Spacing, size.Height );
        }

        protected override void OnPaint( PaintEventArgs pevent )
        {
            pevent.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            pevent.Graphics.FillRectangle( CaldeviaBrushes.WindowBackground, ClientRectangle );
            Rectangle textrect = new Rectangle( Spacing, 0, ClientRectangle.Width - Spacing, ClientRectangle.Height );
            TextRenderer.DrawText( pevent.Graphics, Text, CaldeviaFonts.GetFont( fonttype ), textrect, ForegroundColor, TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding );
        }

        protected override void OnEnabledChanged( EventArgs e )
        {
            base.OnEnabledChanged( e );
            // Keeps ForeColor in step with the enabled state, so it matches the colour OnPaint
            // uses for the text.
            ForeColor = ForegroundColor;
        }

        protected override void WndProc( ref Message m )
        {
            // Base handling runs first so that the box drawn below ends up on top of whatever it
            // painted.
            base.WndProc( ref m );
            const int WM_PAINT  = 0x000F;
            const int WM_NCPAINT= 0x0085;
            if ( m.Msg == WM_PAINT || m.Msg == WM_NCPAINT )
            {
                if ( m.HWnd != IntPtr.Zero )
                {
                    Graphics gfx = Graphics.FromHwnd( m.HWnd );
                    Rectangle crrect = new Rectangle( 0, 0, CheckSize, ClientRectangle.Height );
                    gfx.FillRectangle( CaldeviaBrushes.WindowBackground, crrect );
                    gfx.SmoothingMode = SmoothingMode.AntiAlias;
                    // Because the strip is CheckSize wide, the square always starts at x 0; in a
                    // 20-pixel-high control it sits at (0,5) with size 10x10.
                    Rectangle check = new Rectangle( crrect.Width / 2 - CheckSize / 2, crrect.Height / 2 - CheckSize / 2, CheckSize, CheckSize );
                    gfx.FillRectangle( Enabled ? CaldeviaBrushes.ControlBackground : CaldeviaBrushes.WindowBackground, check );
                    gfx.DrawRectangle( Enabled ? CaldeviaPens.ControlText : CaldeviaPens.DisabledControlText, check );
                    if ( Checked )
                    {
                        using ( Pen p = new Pen( Enabled ? CaldeviaColours.ControlText : CaldeviaColours.DisabledControlText, 2 ) )
                        {
                            // Two strokes form the tick; for the square at (0,5) they run from
                            // (1,10) to (3,14) and then up to (10,5).
                            gfx.DrawLine( p, check.X + 1, check.Y + check.Height / 2, check.X + check.Width / 3, check.Bottom - 1 );
                            gfx.DrawLine( p, check.X + check.Width / 3, check.Bottom - 1, check.Right, check.Y );
                        }
                    }
                    gfx.Dispose();
                }
            }
        }
    }
}
