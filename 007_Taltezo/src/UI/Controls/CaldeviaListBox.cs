/*
 * List box set up for extended multi-select, an always-visible scroll bar and the small font. Its
 * colours come from the enabled state, and DrawingUtils draws its border after each paint message.
 */
using System.Windows.Forms;
using System.Drawing;
using Taltezo.UI.Drawing;

namespace Taltezo.UI.Controls
{
    [ToolboxBitmap(typeof(CaldeviaListBox))]
    public class CaldeviaListBox : ListBox
    {
        public CaldeviaListBox()
            : base()
        {
            SetStyle( ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            SelectionMode       = SelectionMode.MultiExtended;
            ScrollAlwaysVisible = true;
            Font                = CaldeviaFonts.SmallFont;
        }

        public override Color BackColor
        {
            get { return Enabled ? CaldeviaColours.ControlBackground : CaldeviaColours.WindowBackground; }
            // Assignments are ignored, so the colour always follows Enabled instead of any value
            // set by a designer or caller.
            set {}
        }

        public override Color ForeColor
        {
            get { return Enabled ? CaldeviaColours.ControlText : CaldeviaColours.DisabledControlText; }
            set {}
        }

        protected override void WndProc( ref Message m )
        {
            base.WndProc( ref m );
            const int WM_PAINT          = 0x000F;
            const int WM_NCPAINT        = 0x0085;
            if ( m.Msg == WM_PAINT || m.Msg == WM_NCPAINT )
            {
                // Runs after base painting so the border is drawn over what the native list box
                // painted.
                DrawingUtils.DrawControlBorder( ref m, Width, Height, false );
            }
        }
    }
}
