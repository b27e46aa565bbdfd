using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Taltezo.Apps.MRC.View
{
    /// <summary>
    /// The configuration merged over the defaults, the parser's messages, and an editor for one
    /// port line (COMn, UDPn, ANAn) with write-back.
    /// </summary>
    public class ConfigurationView : UserControl
    {
        private readonly ListView _lines = new ListView { View = System.Windows.Forms.View.Details, FullRowSelect = true, Dock = DockStyle.Fill, HideSelection = false };
        private readonly ListBox _messages = new ListBox { Dock = DockStyle.Bottom, Height = 90 };
        private readonly TextBox _key = new TextBox { Width = 60, ReadOnly = true };
        private readonly TextBox _value = new TextBox { Width = 380 };

        public ConfigurationView()
        {
            _lines.Columns.Add("Key", 70);
            _lines.Columns.Add("Value", 330);
            _lines.Columns.Add("Comment", 300);
            _lines.SelectedIndexChanged += (s, e) =>
            {
                if (_lines.SelectedItems.Count == 1)
                {
                    _key.Text = _lines.SelectedItems[0].Text;
                    _value.Text = _lines.SelectedItems[0].SubItems[1].Text;
                }
            };
            var apply = new Button { Text = "Apply line", AutoSize = true };
            apply.Click += (s, e) => { if (LineEdited != null) LineEdited(this, new KeyValuePair<string, string>(_key.Text, _value.Text)); };
            var write = new Button { Text = "Write to MRU", AutoSize = true };
            write.Click += (s, e) => { if (WriteRequested != null) WriteRequested(this, e); };
            var reload = new Button { Text = "Read from MRU", AutoSize = true };
            reload.Click += (s, e) => { if (ReadRequested != null) ReadRequested(this, e); };
            var editor = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34 };
            editor.Controls.AddRange(new Control[] { _key, _value, apply, write, reload });
            Controls.Add(_lines);
            Controls.Add(editor);
            Controls.Add(_messages);
        }

        public event EventHandler<KeyValuePair<string, string>> LineEdited;
        public event EventHandler WriteRequested;
        public event EventHandler ReadRequested;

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
