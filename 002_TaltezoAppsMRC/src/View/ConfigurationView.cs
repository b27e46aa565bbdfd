using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Taltezo.Apps.MRC.View
{
    /// <summary>
    /// The I/O interfaces page (serial, UDP and analog ports) beside the configuration merged over
    /// the defaults, the parser's messages, and write-back.
    /// </summary>
    public class ConfigurationView : UserControl
    {
        private readonly Panel _page = new Panel { Dock = DockStyle.Left, Width = 720, AutoScroll = true };
        private readonly ListView _lines = new ListView { View = System.Windows.Forms.View.Details, FullRowSelect = true, Dock = DockStyle.Fill, HideSelection = false };
        private readonly ListBox _messages = new ListBox { Dock = DockStyle.Bottom, Height = 90 };
        private readonly Label _pageStatus = new Label { AutoSize = true, Padding = new Padding(0, 6, 0, 0) };

        public ConfigurationView()
        {
            _lines.Columns.Add("Key", 60);
            _lines.Columns.Add("Value", 260);
            _lines.Columns.Add("Comment", 200);
            var write = new Button { Text = "Write to MRU", AutoSize = true };
            write.Click += (s, e) => { if (WriteRequested != null) WriteRequested(this, e); };
            var reload = new Button { Text = "Read from MRU", AutoSize = true };
            reload.Click += (s, e) => { if (ReadRequested != null) ReadRequested(this, e); };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            buttons.Controls.AddRange(new Control[] { write, reload, _pageStatus });
            Controls.Add(_lines);
            Controls.Add(_page);
            Controls.Add(buttons);
            Controls.Add(_messages);
        }

        public event EventHandler WriteRequested;
        public event EventHandler ReadRequested;

        /// <summary>
        /// Shows the interfaces page, or none; it fills the panel, as 004 shows a screen (the
        /// screen anchors itself left and right, so it lost a scroll bar's width at each connect).
        /// </summary>
        public void ShowPage(Control page)
        {
            _page.Controls.Clear();
            if (page != null)
            {
                page.Dock = DockStyle.Fill;
                _page.Controls.Add(page);
            }
        }

        public void ShowPageStatus(string text)
        {
            _pageStatus.Text = text;
        }

        public void ShowConfiguration(IEnumerable<string[]> lines, IEnumerable<string> messages)
        {
            _lines.Items.Clear();
            foreach (var line in lines) _lines.Items.Add(new ListViewItem(line));
            _messages.Items.Clear();
            foreach (var message in messages) _messages.Items.Add(message);
        }

        public void ShowMessage(string message)
        {
            _messages.Items.Add(message);
        }
    }
}
