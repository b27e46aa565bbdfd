using System;
using System.Net;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Common
{
    /// <summary>
    /// An IPv4 address field: Value holds the last text that is a valid dotted address and raises
    /// ValueChanged when it changes; text that is no address leaves Value as it was.
    /// </summary>
    public class IPAddressEditor : CaldeviaIpAddressTextBox
    {
        private string _value = string.Empty;

        public event EventHandler ValueChanged;

        public string Value
        {
            get { return _value; }
            set { Text = value; }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            IPAddress address;
            string text = Text.Trim();
            if (text.Split('.').Length == 4 && IPAddress.TryParse(text, out address) && text != _value)
            {
                _value = text;
                var handler = ValueChanged;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
        }
    }
}
