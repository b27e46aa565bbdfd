/*
 * Top-bar panel that shows a system name and the current system mode. The name sits in a large
 * logo-font label filling the upper half, and the mode is shown in a bar starting two thirds of
 * the way down. OnResize re-lays the label, and OnPaint draws the mode bar: Configuration and
 * Engineering get a dark fill with light text, while Operation gets plain text.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Taltezo.UI.Drawing;
using Taltezo.Services.AppFramework;

namespace Taltezo.UI.Controls
{
    public class SystemNamePanel : CaldeviaTopBarPanel
    {
        private readonly CaldeviaFillLabel sysname;
        private SystemMode _mode;

        public SystemNamePanel()
        {
            SetStyle(
                ControlStyles.UserPaint | 
                ControlStyles.ResizeRedraw | 
                ControlStyles.OptimizedDoubleBuffer,
                true);

            sysname = new CaldeviaFillLabel();
            sysname.Text = "GUI FW";
            sysname.TextAlign = ContentAlignment.TopLeft;
            sysname.FontType = CaldeviaFontTypes.LogoLarge;
            sysname.Transparent = true;
            sysname.ScaleHeightOnly = false;
            Controls.Add(sysname);
        }

        protected override void OnResize(EventArgs eventargs)
        {
            sysname.Location = new Point( 0, 0 );
            // The label takes the upper half; the mode bar is painted separately in the lower
            // third, leaving a gap between the two.
            sysname.Size = new Size( ClientRectangle.Width, ClientRectangle.Height / 2 );
            sysname.TextAlign = ContentAlignment.MiddleCenter;
            base.OnResize(eventargs);
        }

#region Properties

        public string SystemName
        {
            get { return sysname.Text; }
            // A leading space is added to both Text and MaxText, so the getter returns the padded
            // string; null becomes " <no name>".
            set { sysname.Text = sysname.MaxText = (value == null) ? " <no name>" : " " + value; }
        }

        public SystemMode SystemMode
        {
            get { return _mode; }
            // Refreshes only on a real change of mode, since the mode bar is painted in OnPaint.
            set { if (_mode != value) { _mode = value; Refresh(); } }
        }

        private String ModeString
        {
            get
            {
                switch (_mode)
                {
                    case SystemMode.Configuration: return "Configuration";
                    case SystemMode.Engineering:   return "Engineering";
                    // Any value other than the two named modes is shown as Operation.
                    default: /*(.Operation)*/      return "Operation";
                }
            }
        }

#endregion

        protected override void OnPaint( PaintEventArgs e )
        {
            // Example: a height of 60 gives barTop 40 and a text rectangle at (1,40) that is 17
            // high, one pixel in from each side and 3 above the bottom. The font is then scaled to
            // 17*0.85, about 14.5.
            int barTop = 2 * ClientRectangle.Height / 3;
            Rectangle textRect = new Rectangle(1, barTop, ClientRectangle.Width - 2, ClientRectangle.Bottom - barTop - 3);
            // A scaled font is created on every paint and disposed by the using block.
            using ( Font f = CaldeviaFonts.GetScaledFont( CaldeviaFonts.TinyFont, textRect.Height * 0.85f ))
            {
                if ( _mode != SystemMode.Operation )
                {
                    e.Graphics.FillRectangle( CaldeviaBrushes.DarkDarkLine, textRect );
                    TextRenderer.DrawText( e.Graphics, ModeString, f, textRect, CaldeviaColours.LightBackground, TextFormatFlags.HorizontalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding );
                }
                else
                {
                    TextRenderer.DrawText( e.Graphics, ModeString, f, textRect, CaldeviaColours.Value, TextFormatFlags.HorizontalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding );
                }
                e.Graphics.DrawRectangle( CaldeviaPens.DarkDarkLine, textRect );
            }
        }
    }
}
