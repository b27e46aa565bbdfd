/*
 * Paints the label itself only when FontSize is positive. It then scales the theme font to that
 * size, takes the colour from the theme, and maps TextAlign onto TextFormatFlags. Otherwise
 * painting is left to the base label.
 */
using System.Drawing;
using System.Windows.Forms;
using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;

namespace Taltezo.HmiLib.Views.Controls
{
    /// <summary>
    /// A themed label of the status bars whose text is drawn FontSize pixels high (the theme
    /// font's own height while FontSize is not set).
    /// </summary>
    public class BarItemLabel : CaldeviaLabel
    {
        private float _fontSize;

        public float FontSize
        {
            get { return _fontSize; }
            set
            {
                // Invalidates only on a real change, so setting the same size causes no repaint.
                if (_fontSize != value)
                {
                    _fontSize = value;
                    Invalidate();
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Zero or negative means not set, so the base draws the text with the theme font as it
            // is.
            if (_fontSize <= 0)
            {
                base.OnPaint(e);
                return;
            }
            // A new scaled font is made on every paint and disposed right after drawing.
            using (Font font = CaldeviaFonts.GetScaledFont(CaldeviaFonts.GetFont(FontType), _fontSize))
            {
                TextRenderer.DrawText(e.Graphics, Text, font, ClientRectangle, CaldeviaColours.GetColour(FontColour), AlignmentFlags(TextAlign));
            }
        }

        private static TextFormatFlags AlignmentFlags(ContentAlignment align)
        {
            // NoPadding lets the text reach the client edges. Left and Top are zero flags in
            // TextFormatFlags, so left and top alignments add nothing.
            TextFormatFlags flags = TextFormatFlags.NoPadding;
            // Each ContentAlignment value is a single bit, so masking with the three centre values
            // tests the column; MiddleCenter, for example, yields HorizontalCenter and
            // VerticalCenter.
            if ((align & (ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter)) != 0)
                flags |= TextFormatFlags.HorizontalCenter;
            else if ((align & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0)
                flags |= TextFormatFlags.Right;
            if ((align & (ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight)) != 0)
                flags |= TextFormatFlags.VerticalCenter;
            else if ((align & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0)
                flags |= TextFormatFlags.Bottom;
            return flags;
        }
    }
}
