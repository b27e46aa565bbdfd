namespace Taltezo.HmiLib.Views.Controls
{
    using System.Drawing;
    using System.Windows.Forms;
    using Taltezo.UI.Drawing;

    /// <summary>
    /// Default implementation of IApplicationStatusPanelState.
    /// </summary>
    public class DefaultApplicationStatusPanelState : IApplicationStatusPanelState
    {
        private CaldeviaColourTypes _fillColour;
        private CaldeviaColourTypes _textColour;

        /// <summary>
        /// Initializes a new instance of the DefaultApplicationStatusPanelState class.
        /// </summary>
        /// <param name="fillColour">Background colour of indicator.</param>
        /// <param name="textColour">Colour of text.</param>
        public DefaultApplicationStatusPanelState(CaldeviaColourTypes fillColour, CaldeviaColourTypes textColour)
        {
            _fillColour = fillColour;
            _textColour = textColour;
        }

        /// <summary>
        /// Paints a panel indicator.
        /// </summary>
        /// <param name="g">Graphics object to be painted in.</param>
        /// <param name="rect">Area inside which the graphics object will be painted.</param>
        /// <param name="font">Font to use for text.</param>
        /// <param name="label">Label on indicator.</param>
        public void PaintIndicator(Graphics g, Rectangle rect, Font font, string label)
        {
            // The brush is created per paint and disposed. The border pen comes from a shared set
            // and is not disposed here.
            using (Brush b = new SolidBrush(CaldeviaColours.GetColour(_fillColour)))
            {
                g.FillRectangle(b, rect);
                g.DrawRectangle(CaldeviaPens.DisabledControlText, rect);

                // NoPrefix stops an ampersand in the label from being treated as a mnemonic
                // underline.
                TextRenderer.DrawText(g, label, font, rect, CaldeviaColours.GetColour(_textColour), TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
            }
        }
    }
}
