/*
 * Edits two Seapath settings of an MRU interface: a minimum speed over ground typed as text and a
 * switch for the Bin22 checksum. Both getters read straight from their controls. Setters write
 * between SuspendEvents and ResumeEvents, and each text or check change calls
 * OnConfigurationChanged.
 */
using System;
using System.Windows.Forms;
using Taltezo.Services.i18n;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Common
{
    /// <summary>
    /// The Seapath input settings of an MRU interface: the minimum speed over ground and whether the
    /// Bin22 checksum is left unchecked. An edit raises ConfigurationChanged.
    /// </summary>
    public class SeapathPropertiesControl : CommunicationBaseControl
    {
        private readonly CaldeviaTextBox _minimumSog = new CaldeviaTextBox();
        private readonly CaldeviaCheckBox _disableBin22Crc = new CaldeviaCheckBox { Text = "Disable Bin22 CRC", AutoSize = true };

        public SeapathPropertiesControl()
        {
            var group = new CaldeviaGroupBox { Text = "Seapath", Dock = DockStyle.Fill };
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            table.Controls.Add(new CaldeviaLabel { Text = "Minimum SOG [m/s]", AutoSize = true });
            table.Controls.Add(_minimumSog);
            table.Controls.Add(_disableBin22Crc);
            group.Controls.Add(table);
            Controls.Add(group);
            Height = 80;
            // Each text change is reported, including every keystroke and a half-typed number.
            _minimumSog.TextChanged += (s, e) => OnConfigurationChanged(EventArgs.Empty);
            _disableBin22Crc.CheckedChanged += (s, e) => OnConfigurationChanged(EventArgs.Empty);
        }

        /// <summary>Text that does not parse reads as NaN.</summary>
        public double MinimumSOG
        {
            get { return ENFormat.StringToDouble(_minimumSog.Text); }
            set
            {
                SuspendEvents();
                // "0.00" keeps two decimals, so 1.5 shows as "1.50" and 1.234 as "1.23"; a later
                // read returns the rounded figure.
                _minimumSog.Text = ENFormat.DoubleToString(value, "0.00");
                ResumeEvents();
            }
        }

        public bool DisableBin22Crc
        {
            get { return _disableBin22Crc.Checked; }
            set
            {
                SuspendEvents();
                _disableBin22Crc.Checked = value;
                ResumeEvents();
            }
        }
    }
}
