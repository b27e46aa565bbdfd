/*
 * Edits the output settings of an MRC interface in a two-column table. The token is either a typed
 * number or the id of a monitoring point. Two radio buttons choose between them and enable the
 * matching editor. Setters and data sources run inside Quietly, between SuspendEvents and
 * ResumeEvents, while user edits of any editor raise ConfigurationChanged. Protocols and
 * monitoring points are held as KeyValuePair items, whose Value is the shown text and whose Key is
 * read back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Taltezo.Services.MRU;
using Taltezo.Services.Sensors;
using Taltezo.Services.Utils;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Common
{
    /// <summary>
    /// The output settings of an MRC interface: protocol, interval, the token sent either as a number or
    /// as the id of a monitoring point, and the variables sent. An edit raises ConfigurationChanged.
    /// </summary>
    public class IMUParameters : CommunicationBaseControl
    {
        /// <summary>
        /// DisplayMember Value shows the text of each KeyValuePair item, while Protocol reads its
        /// Key.
        /// </summary>
        private readonly CaldeviaComboBox _protocol = new CaldeviaComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Value" };
        private readonly CaldeviaTextBox _interval = new CaldeviaTextBox();
        private readonly CaldeviaRadioButton _useToken = new CaldeviaRadioButton { Text = "Token", AutoSize = true, Checked = true };
        private readonly CaldeviaRadioButton _useMp = new CaldeviaRadioButton { Text = "Monitoring point", AutoSize = true };
        private readonly CaldeviaTextBox _token = new CaldeviaTextBox();
        private readonly CaldeviaComboBox _mp = new CaldeviaComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Value" };
        /// <summary>
        /// Shows the Name property of each variable.
        /// </summary>
        private readonly CaldeviaListBox _vars = new CaldeviaListBox { Height = 60, DisplayMember = "Name" };
        /// <summary>
        /// The collection last given to Vars; the setter replaces null with an empty list.
        /// </summary>
        private ICollection<ISensorVariable> _variables = new List<ISensorVariable>();

        public IMUParameters()
        {
            var group = new CaldeviaGroupBox { Text = "Output", Dock = DockStyle.Fill };
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            // The table fills its cells in order across two columns, so each AddRow puts its label
            // in column 0 and its box in column 1 of a new row.
            AddRow(table, new CaldeviaLabel { Text = "Protocol", AutoSize = true }, _protocol);
            AddRow(table, new CaldeviaLabel { Text = "Interval [ms]", AutoSize = true }, _interval);
            AddRow(table, _useToken, _token);
            AddRow(table, _useMp, _mp);
            AddRow(table, new CaldeviaLabel { Text = "Variables", AutoSize = true }, _vars);
            group.Controls.Add(table);
            Controls.Add(group);
            Height = 200;
            _protocol.SelectedIndexChanged += (s, e) => OnConfigurationChanged(EventArgs.Empty);
            _interval.TextChanged += (s, e) => OnConfigurationChanged(EventArgs.Empty);
            _token.TextChanged += (s, e) => OnConfigurationChanged(EventArgs.Empty);
            _mp.SelectedIndexChanged += (s, e) => OnConfigurationChanged(EventArgs.Empty);
            // Only _useToken is watched: the two radio buttons share the table, so checking either
            // one clears the other and this handler runs in both cases.
            _useToken.CheckedChanged += (s, e) => { ShowTokenChoice(); OnConfigurationChanged(EventArgs.Empty); };
            ShowTokenChoice();
        }

        private static void AddRow(TableLayoutPanel table, Control label, Control box)
        {
            table.Controls.Add(label);
            table.Controls.Add(box);
        }

        private void ShowTokenChoice()
        {
            // Exactly one of the two editors is enabled, matching the checked radio button.
            _token.Enabled = _useToken.Checked;
            _mp.Enabled = !_useToken.Checked;
        }

        /// <summary>
        /// Every setter and data source goes through this, so changes made in code run while events
        /// are suspended.
        /// </summary>
        private void Quietly(Action action)
        {
            SuspendEvents();
            action();
            ResumeEvents();
        }

        /// <summary>Starts the control afresh for an interface of the product: token choice, no values.</summary>
        public void Initialize(TaltezoProduct product)
        {
            Quietly(() =>
            {
                // Resets to the token choice with empty token and interval text; monitoring points
                // and protocols are kept.
                _useToken.Checked = true;
                _token.Text = _interval.Text = string.Empty;
                _vars.Items.Clear();
                ShowTokenChoice();
            });
        }

        /// <summary>The monitoring points (id, name) whose id may stand as the token.</summary>
        public void InitializeMonitoringPoints(IDictionary<string, string> monitoringPoints)
        {
            Quietly(() =>
            {
                _mp.Items.Clear();
                foreach (var mp in monitoringPoints ?? new Dictionary<string, string>())
                    _mp.Items.Add(mp);
                // With no monitoring points the option cannot be chosen, and the MP setter then
                // falls back to the token choice.
                _useMp.Enabled = _mp.Items.Count > 0;
            });
        }

        public IDictionary<Mru5pProtocols, string> ProtocolDataSource
        {
            set
            {
                Quietly(() =>
                {
                    _protocol.Items.Clear();
                    foreach (var protocol in value ?? new Dictionary<Mru5pProtocols, string>())
                        _protocol.Items.Add(protocol);
                });
            }
        }

        public Mru5pProtocols Protocol
        {
            get { return _protocol.SelectedItem is KeyValuePair<Mru5pProtocols, string> ? ((KeyValuePair<Mru5pProtocols, string>)_protocol.SelectedItem).Key : default(Mru5pProtocols); }
            // A protocol missing from the list gives index -1, which clears the selection, so the
            // getter returns the default.
            set { Quietly(() => _protocol.SelectedIndex = _protocol.Items.Cast<KeyValuePair<Mru5pProtocols, string>>().ToList().FindIndex(p => p.Key == value)); }
        }

        /// <summary>Text that does not parse reads as 0.</summary>
        public int Interval
        {
            // Parsed with the invariant culture: "250" gives 250, and "" or "abc" gives 0.
            get { int v; return int.TryParse(_interval.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0; }
            set { Quietly(() => _interval.Text = value.ToString(CultureInfo.InvariantCulture)); }
        }

        public bool UseToken
        {
            get { return _useToken.Checked; }
        }

        public int Token
        {
            get { int v; return int.TryParse(_token.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0; }
            set { Quietly(() => _token.Text = value.ToString(CultureInfo.InvariantCulture)); }
        }

        /// <summary>The id of the chosen monitoring point; setting one that is offered chooses it and the monitoring point option.</summary>
        public int MP
        {
            get
            {
                int v;
                // Keys are strings, so the id is parsed back; no selection or a non-numeric key
                // gives 0.
                return _mp.SelectedItem is KeyValuePair<string, string> && int.TryParse(((KeyValuePair<string, string>)_mp.SelectedItem).Key, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
            }
            set
            {
                Quietly(() =>
                {
                    string id = value.ToString(CultureInfo.InvariantCulture);
                    // Ids are matched as invariant strings: 7 matches the key "7" but not "07",
                    // and no match sets index -1.
                    _mp.SelectedIndex = _mp.Items.Cast<KeyValuePair<string, string>>().ToList().FindIndex(p => p.Key == id);
                    // The monitoring point option is taken only if the id was found and points
                    // exist; otherwise the token choice is checked.
                    if (_mp.SelectedIndex >= 0 && _useMp.Enabled)
                        _useMp.Checked = true;
                    else
                        _useToken.Checked = true;
                    ShowTokenChoice();
                });
            }
        }

        public ICollection<ISensorVariable> Vars
        {
            get { return _variables; }
            set
            {
                // The given collection is kept as it is; the list box shows its items as they were
                // at this set.
                _variables = value ?? new List<ISensorVariable>();
                Quietly(() =>
                {
                    _vars.Items.Clear();
                    foreach (var variable in _variables)
                        _vars.Items.Add(variable);
                });
            }
        }
    }
}
