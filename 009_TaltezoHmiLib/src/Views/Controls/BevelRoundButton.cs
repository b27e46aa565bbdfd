/*
 * Paints a round, bevelled button centred in its client area and raises ButtonClicked on clicks
 * while enabled. Every property setter invalidates, and ResizeRedraw repaints on resize, so the
 * drawing follows the current size and settings. Painting lays rim, face, optional shine and text
 * in that order, each over the last.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Taltezo.UI.Drawing;

namespace Taltezo.HmiLib.Views.Controls
{
    /// <summary>
    /// A round button with a bevelled rim, filled with ButtonColour and optionally a shine on
    /// its upper half; the text is FontSizeRelation of the button's width high.
    /// </summary>
    public class BevelRoundButton : Control
    {
        private CaldeviaColourTypes _buttonColour = CaldeviaColourTypes.ButtonFace;
        private CaldeviaColourTypes _fontColour = CaldeviaColourTypes.ControlText;
        private CaldeviaFontTypes _fontType;
        /// <summary>
        /// The default 0.05 makes the text a fifth of the control's width high, since OnPaint
        /// multiplies it by 4.
        /// </summary>
        private float _fontSizeRelation = 0.05f;
        private bool _showButtonShine;

        public event EventHandler<EventArgs> ButtonClicked;

        public BevelRoundButton()
        {
            // UserPaint with double buffering lets OnPaint draw everything without flicker.
            // SupportsTransparentBackColor must be on before BackColor can be set to Transparent,
            // which WinForms otherwise rejects.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint |
                     ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
        }

        public CaldeviaColourTypes ButtonColour
        {
            get { return _buttonColour; }
            set { _buttonColour = value; Invalidate(); }
        }

        public CaldeviaColourTypes FontColour
        {
            get { return _fontColour; }
            set { _fontColour = value; Invalidate(); }
        }

        public CaldeviaFontTypes FontType
        {
            get { return _fontType; }
            set { _fontType = value; Invalidate(); }
        }

        public float FontSizeRelation
        {
            get { return _fontSizeRelation; }
            set { _fontSizeRelation = value; Invalidate(); }
        }

        public bool ShowButtonShine
        {
            get { return _showButtonShine; }
            set { _showButtonShine = value; Invalidate(); }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // ButtonClicked fires only while the button is enabled, after the ordinary Click
            // event.
            if (Enabled && ButtonClicked != null)
                ButtonClicked(this, e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // The diameter fits the smaller side, less one so the circle's right and bottom edge
            // stay inside; 80×60 gives 59.
            int diameter = Math.Min(ClientSize.Width, ClientSize.Height) - 1;
            // Too small for a rim and a face, so nothing is painted.
            if (diameter <= 2)
                return;
            // Centres the circle along the longer side: for 80×60 and a diameter of 59, x =
            // (80−59)/2 = 10 and y = 0.
            Rectangle outer = new Rectangle((ClientSize.Width - diameter) / 2, (ClientSize.Height - diameter) / 2, diameter, diameter);
            // The rim is a tenth of the diameter, at least 1 pixel. A diameter of 59 gives a
            // 5-pixel rim and a 49-pixel face.
            Rectangle inner = Rectangle.Inflate(outer, -Math.Max(1, diameter / 10), -Math.Max(1, diameter / 10));
            // A disabled button uses the plain button-face colour whatever ButtonColour is.
            Color face = CaldeviaColours.GetColour(Enabled ? _buttonColour : CaldeviaColourTypes.ButtonFace);

            // The light-to-dark diagonal gradient gives the bevel; the face fill then covers its
            // middle so only the ring shows.
            using (LinearGradientBrush rim = new LinearGradientBrush(outer, ControlPaint.Light(face), ControlPaint.Dark(face), LinearGradientMode.ForwardDiagonal))
                g.FillEllipse(rim, outer);
            using (SolidBrush fill = new SolidBrush(face))
                g.FillEllipse(fill, inner);
            if (_showButtonShine)
            {
                // The shine spans the middle two thirds of the face's width and half its height,
                // starting a twelfth down. A 49-pixel face gives an offset of 8 and 4 and a size
                // of 32×24.
                Rectangle shine = new Rectangle(inner.X + inner.Width / 6, inner.Y + inner.Height / 12, inner.Width * 2 / 3, inner.Height / 2);
                // Fades from half-opaque white at the top to fully transparent at the bottom.
                using (LinearGradientBrush gloss = new LinearGradientBrush(shine, Color.FromArgb(140, Color.White), Color.FromArgb(0, Color.White), LinearGradientMode.Vertical))
                    g.FillEllipse(gloss, shine);
            }
            if (!string.IsNullOrEmpty(Text))
            {
                // The height follows the width, not the diameter, and is at least 1: an 80-wide
                // button at 0.05 gives 80 × 0.05 × 4 = 16.
                float height = Math.Max(1f, ClientSize.Width * _fontSizeRelation * 4);
                // The text is centred in the outer circle's bounding square.
                using (Font font = CaldeviaFonts.GetScaledFont(CaldeviaFonts.GetFont(_fontType), height))
                    TextRenderer.DrawText(g, Text, font, outer, CaldeviaColours.GetColour(_fontColour),
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }
    }
}
