/*
 * Shows the sensor's info text under a row of four buttons. Each button raises its own event, and
 * the subscriber answers by calling ShowInfo with the values to display.
 */
using System;
using System.Windows.Forms;

namespace Taltezo.Apps.MRC.View
{
    /// <summary>
    /// Clock, type, version and status of the sensor, with set clock, ping and reset.
    /// </summary>
    public class InfoView : UserControl
    {
        private readonly Label _info = new Label { AutoSize = true, Font = new System.Drawing.Font("Monospace", 10f) };

        public InfoView()
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            buttons.Controls.Add(Button("Read info", () => RefreshRequested));
            buttons.Controls.Add(Button("Set clock to this PC", () => SetClockRequested));
            buttons.Controls.Add(Button("Ping", () => PingRequested));
            buttons.Controls.Add(Button("Reset MRU", () => ResetRequested));
            var body = new Panel { Dock = DockStyle.Fill, Padding = new Padding(8) };
            body.Controls.Add(_info);
            // The body is added before the buttons so that the top-docked button row is laid out
            // first and the filling body takes the remaining space.
            Controls.Add(body);
            Controls.Add(buttons);
        }

        public event EventHandler RefreshRequested;
        public event EventHandler SetClockRequested;
        public event EventHandler PingRequested;
        public event EventHandler ResetRequested;

        public void ShowInfo(string clock, string type, string version, string status, string message)
        {
            // The labels are padded so the values line up in the monospace font; the message
            // follows after a blank line.
            _info.Text = string.Format("Clock (UTC):  {0}\nType:         {1}\nSW version:   {2}\nStatus:       {3}\n\n{4}", clock, type, version, status, message);
        }

        /// <summary>
        /// The event is passed as a getter and read at click time, so handlers subscribed after the
        /// button was built are still raised; reading the event in the constructor would capture
        /// null.
        /// </summary>
        private Button Button(string text, Func<EventHandler> handler)
        {
            var button = new Button { Text = text, AutoSize = true };
            button.Click += (s, e) => { var h = handler(); if (h != null) h(this, e); };
            return button;
        }
    }
}
