/*
 * Shows a logging on/off check box and a NumericUpDown for the hours of history. The properties
 * read and write the controls directly, with no separate copy of the values. Every change to
 * either control, including one made through a property setter, raises the base view's
 * data-changed event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    /// <summary>
    /// Logging on or off, and the hours of log history kept.
    /// </summary>
    public class LoggingView : BaseView, ILoggingView
    {
        private CaldeviaGroupBox grpLogging;
        private CaldeviaCheckBox chkLoggingEnabled;
        private NumericUpDown numHistoryHours;

        public LoggingView() : base()
        {
            grpLogging = new CaldeviaGroupBox();
            grpLogging.Text = "Logging";
            grpLogging.Location = new Point(0, 3);
            grpLogging.Size = new Size(260, 80);
            chkLoggingEnabled = new CaldeviaCheckBox();
            chkLoggingEnabled.Text = "Logging enabled";
            chkLoggingEnabled.Location = new Point(16, 20);
            chkLoggingEnabled.Size = new Size(200, 20);
            chkLoggingEnabled.CheckedChanged += OnDataFieldChanged;
            ViewRows.AddLabel(grpLogging, "Log history [h]", 50, 110);
            numHistoryHours = new NumericUpDown();
            // Minimum stays at NumericUpDown's default of 0. Setting LogHistoryHours outside 0 to
            // 100000 makes NumericUpDown.Value throw ArgumentOutOfRangeException.
            numHistoryHours.Maximum = 100000;
            numHistoryHours.Location = new Point(130, 47);
            numHistoryHours.Size = new Size(80, 21);
            numHistoryHours.ValueChanged += OnDataFieldChanged;
            grpLogging.Controls.Add(chkLoggingEnabled);
            grpLogging.Controls.Add(numHistoryHours);
            Controls.Add(grpLogging);
            Size = new Size(353, 135);
        }

        public bool LoggingEnabled
        {
            get { return chkLoggingEnabled.Checked; }
            set { chkLoggingEnabled.Checked = value; }
        }

        /// <summary>Whether the logging options (the history length) can be changed.</summary>
        public bool LoggingOptionEnabled
        {
            // Affects only the hours box; the logging check box stays usable.
            get { return numHistoryHours.Enabled; }
            set { numHistoryHours.Enabled = value; }
        }

        public int LogHistoryHours
        {
            get { return (int)numHistoryHours.Value; }
            set { numHistoryHours.Value = value; }
        }

        private void OnDataFieldChanged(object sender, EventArgs e)
        {
            RaiseDataChangedEvent();
        }
    }
}
