using System.Windows.Forms;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View
{
    /// <summary>
    /// Shown instead of a configuration panel whose feature the product does not support; it only shows
    /// <see cref="Message"/>, centred.
    /// </summary>
    public class NotAvailableView : CaldeviaUserControl
    {
        private readonly CaldeviaLabel _messageLabel;

        public NotAvailableView()
        {
            _messageLabel = new CaldeviaLabel();
            _messageLabel.Dock = DockStyle.Fill;
            Controls.Add(_messageLabel);
        }

        /// <summary>
        /// The text shown, e.g. "XP/G2 corrections are not supported for &lt;product&gt;".
        /// </summary>
        public string Message
        {
            get { return _messageLabel.Text; }
            set { _messageLabel.Text = value; }
        }
    }
}
