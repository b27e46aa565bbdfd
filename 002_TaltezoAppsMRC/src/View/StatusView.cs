/*
 * Shows the sensor's status: a two-column list of status values, a list of event lines, and a
 * read-only box with the address file. A button above them raises StatusRequested. The receiver
 * reads the data and hands it back through ShowStatus, which replaces all three areas.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Taltezo.Apps.MRC.View
{
    /// <summary>
    /// The sensor's status file (values and events) and its address file.
    /// </summary>
    public class StatusView : UserControl
    {
        private readonly ListView _values = new ListView { View = System.Windows.Forms.View.Details, Dock = DockStyle.Fill };
        private readonly ListBox _events = new ListBox { Dock = DockStyle.Bottom, Height = 120 };
        private readonly TextBox _address = new TextBox { Dock = DockStyle.Bottom, Height = 70, Multiline = true, ReadOnly = true };

        public StatusView()
        {
            _values.Columns.Add("Status", 200);
            _values.Columns.Add("Value", 400);
            var read = new Button { Text = "Read status file", AutoSize = true };
            read.Click += (s, e) => { if (StatusRequested != null) StatusRequested(this, e); };
            var top = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            top.Controls.Add(read);
            Controls.Add(_values);
            Controls.Add(_events);
            Controls.Add(_address);
            // Controls are docked from the last added: first the top strip, then _address at the
            // very bottom, then _events above it, and _values fills the rest.
            Controls.Add(top);
        }

        public event EventHandler StatusRequested;

        /// <summary>
        /// This touches the controls directly, so as with any WinForms control it has to be called
        /// on the UI thread.
        /// </summary>
        public void ShowStatus(IEnumerable<string[]> values, IEnumerable<string> events, string addressFile)
        {
            _values.Items.Clear();
            // Each string array becomes one row: its first element goes under Status and the
            // second under Value. Further elements have no column to show in.
            foreach (var value in values) _values.Items.Add(new ListViewItem(value));
            _events.Items.Clear();
            foreach (var ev in events) _events.Items.Add(ev);
            _address.Text = addressFile;
        }
    }
}
