/*
 * Edits the MRU input settings in a two-column table: data format, data set and two check boxes.
 * Formats come as KeyValuePair items with display text, and data sets are every MRUDataSet member.
 * Setters change the controls while events are suspended, and user edits raise
 * ConfigurationChanged. Seapath mode only hides the data set row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Taltezo.Services.MRU;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Common
{
    /// <summary>
    /// The settings of an MRU input: data format, data set, automatic configuration of the MRU and
    /// listen-only. In Seapath mode the Seapath decides the data set, which is then not offered. An
    /// edit raises ConfigurationChanged.
    /// </summary>
    public class MruPropertiesControl : CommunicationBaseControl
    {
        private readonly CaldeviaComboBox _format = new CaldeviaComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Value" };
        private readonly CaldeviaComboBox _dataSet = new CaldeviaComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly CaldeviaLabel _dataSetLabel = new CaldeviaLabel { Text = "Data set", AutoSize = true };
        private readonly CaldeviaCheckBox _autoConfigurate = new CaldeviaCheckBox { Text = "Configure the MRU automatically", AutoSize = true };
        private readonly CaldeviaCheckBox _listenOnly = new CaldeviaCheckBox { Text = "Listen only", AutoSize = true };

        public MruPropertiesControl()
        {
            var group = new CaldeviaGroupBox { Text = "MRU", Dock = DockStyle.Fill };
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            table.Controls.Add(new CaldeviaLabel { Text = "Format", AutoSize = true });
            table.Controls.Add(_format);
            // The label is kept in a field so EnableSeapathMode can hide it together with its
            // combo box.
            table.Controls.Add(_dataSetLabel);
            table.Controls.Add(_dataSet);
            // The two check boxes share one table row, one in each column.
            table.Controls.Add(_autoConfigurate);
            table.Controls.Add(_listenOnly);
            group.Controls.Add(table);
            Controls.Add(group);
            Height = 130;
            // Every member of MRUDataSet is offered, NONE included, so this list is fixed and
            // needs no data source.
            foreach (MRUDataSet dataSet in Enum.GetValues(typeof(MRUDataSet)))
                _dataSet.Items.Add(dataSet);
            _format.SelectedIndexChanged += (s, e) => OnConfigurationChanged(EventArgs.Empty);
            _dataSet.SelectedIndexChanged += (s, e) => OnConfigurationChanged(EventArgs.Empty);
            _autoConfigurate.CheckedChanged += (s, e) => OnConfigurationChanged(EventArgs.Empty);
            _listenOnly.CheckedChanged += (s, e) => OnConfigurationChanged(EventArgs.Empty);
        }

        /// <summary>The formats offered, with their display text.</summary>
        public IDictionary<MRU5DataFormat, string> FormatDataSource
        {
            set
            {
                SuspendEvents();
                // The selection is read before clearing and restored afterwards. If the new list
                // still holds that format it stays chosen; otherwise the selection is cleared and
                // Format reads NONE.
                MRU5DataFormat current = Format;
                _format.Items.Clear();
                foreach (var item in value ?? new Dictionary<MRU5DataFormat, string>())
                    _format.Items.Add(item);
                Format = current;
                ResumeEvents();
            }
        }

        public MRU5DataFormat Format
        {
            // No selection gives NONE.
            get { return _format.SelectedItem is KeyValuePair<MRU5DataFormat, string> ? ((KeyValuePair<MRU5DataFormat, string>)_format.SelectedItem).Key : MRU5DataFormat.NONE; }
            set
            {
                SuspendEvents();
                // A format missing from the list gives index -1, which clears the selection.
                _format.SelectedIndex = _format.Items.Cast<KeyValuePair<MRU5DataFormat, string>>().ToList().FindIndex(i => i.Key == value);
                ResumeEvents();
            }
        }

        public MRUDataSet DataSet
        {
            get { return _dataSet.SelectedItem is MRUDataSet ? (MRUDataSet)_dataSet.SelectedItem : MRUDataSet.NONE; }
            set
            {
                SuspendEvents();
                _dataSet.SelectedItem = value;
                ResumeEvents();
            }
        }

        public bool AutoConfigurate
        {
            get { return _autoConfigurate.Checked; }
            set
            {
                SuspendEvents();
                _autoConfigurate.Checked = value;
                ResumeEvents();
            }
        }

        public bool ListenOnly
        {
            get { return _listenOnly.Checked; }
            set
            {
                SuspendEvents();
                _listenOnly.Checked = value;
                ResumeEvents();
            }
        }

        public bool EnableSeapathMode
        {
            get { return !_dataSet.Visible; }
            // Hides the label and the combo box together; DataSet still returns the selection
            // while they are hidden.
            set { _dataSet.Visible = _dataSetLabel.Visible = !value; }
        }
    }
}
