using System;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.UI.Forms;

namespace Taltezo.ClientConfiguration.Windowed.View
{
    /// <summary>
    /// Shows the web pages a device serves for its own configuration (the serial port extender's),
    /// at <see cref="Url"/>, in a browser filling the dialog below its title.
    /// </summary>
    public class WebBasedConfigurationDialog : DialogBox
    {
        private readonly WebBrowser _browser = new WebBrowser();

        public WebBasedConfigurationDialog()
        {
            Size = new Size(800, 600);
            _browser.Location = new Point(0, TitleBarHeight);
            _browser.Size = new Size(ClientSize.Width, ClientSize.Height - TitleBarHeight - 16);
            _browser.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(_browser);
        }

        /// <summary>
        /// The address of the device's configuration pages.
        /// </summary>
        public Uri Url
        {
            get { return _browser.Url; }
            set { _browser.Url = value; }
        }
    }
}
