/*
 * Shows and edits a serial interface's port, baud rate, parity, data bits, stop bits and
 * electrical interface. Each value lives in a DirtyValue, and Bind connects it to its drop-down
 * list both ways. A change of the value selects the matching item through Select, and a user
 * selection writes the value back and raises ConfigurationChanged. Lists are filled through the
 * data source setters, which keep the current value selected. A port value that matches no offered
 * item reveals a link that raises InvalidPortClick.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.HmiLib.Network;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Common
{
    /// <summary>
    /// The electrical settings of a serial interface: port and baud rate, and in the advanced group
    /// parity, data bits, stop bits and electrical interface. Each value is a DirtyValue: setting its
    /// InitialValue shows it, an edit makes it dirty and raises ConfigurationChanged. A port that is
    /// not in the offered list shows a link; clicking it raises InvalidPortClick.
    /// </summary>
    public class SerialProperties : CommunicationBaseControl
    {
        /// <summary>
        /// String values start empty; enum values start at the enum's zero value.
        /// </summary>
        private readonly DirtyValue<string> _port = new DirtyValue<string>(string.Empty);
        private readonly DirtyValue<SerialPortSetup.EBaudRate> _baudRate = new DirtyValue<SerialPortSetup.EBaudRate>();
        private readonly DirtyValue<string> _parity = new DirtyValue<string>(string.Empty);
        private readonly DirtyValue<string> _dataBits = new DirtyValue<string>(string.Empty);
        private readonly DirtyValue<string> _stopBits = new DirtyValue<string>(string.Empty);
        private readonly DirtyValue<SerialPortSetup.EElectricalInterface> _electric = new DirtyValue<SerialPortSetup.EElectricalInterface>();

        private readonly CaldeviaComboBox _portBox = new CaldeviaComboBox();
        private readonly CaldeviaComboBox _baudRateBox = new CaldeviaComboBox();
        private readonly CaldeviaComboBox _parityBox = new CaldeviaComboBox();
        private readonly CaldeviaComboBox _dataBitsBox = new CaldeviaComboBox();
        private readonly CaldeviaComboBox _stopBitsBox = new CaldeviaComboBox();
        private readonly CaldeviaComboBox _electricBox = new CaldeviaComboBox();
        private readonly CaldeviaLabel _electricLabel = new CaldeviaLabel { Text = "Electrical interface", AutoSize = true };
        /// <summary>
        /// Hidden until ShowPortValidity finds a stored port that is missing from the list.
        /// </summary>
        private readonly LinkLabel _invalidPort = new LinkLabel { Text = "The port is not available - choose another", AutoSize = true, Visible = false };

        /// <summary>
        /// Public so a container can reach the collapsible advanced group.
        /// </summary>
        public CaldeviaExpandableGroupBox grpAdvanced;

        public event EventHandler<SerialPortChangedEventArgs> SerialPortChanged;
        public event EventHandler InvalidPortClick;

        public SerialProperties()
        {
            var group = new CaldeviaGroupBox { Text = "Serial port", Dock = DockStyle.Top, Height = 90 };
            var main = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            AddRow(main, "Port", _portBox);
            AddRow(main, "Baud rate", _baudRateBox);
            main.Controls.Add(_invalidPort);
            group.Controls.Add(main);

            grpAdvanced = new CaldeviaExpandableGroupBox { Text = "Advanced", Dock = DockStyle.Top, Height = 130, ExpandedHeight = 130, AnimateControl = false, Expanded = false };
            var advanced = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            AddRow(advanced, "Parity", _parityBox);
            AddRow(advanced, "Data bits", _dataBitsBox);
            AddRow(advanced, "Stop bits", _stopBitsBox);
            advanced.Controls.Add(_electricLabel);
            advanced.Controls.Add(_electricBox);
            grpAdvanced.Controls.Add(advanced);
            // Expanding or collapsing changes the advanced group's height. The control takes the
            // sum of both groups and raises OnHeightChanged so its container can lay it out again.
            grpAdvanced.ControlExpanded += (s, e) => { Height = group.Height + grpAdvanced.Height; OnHeightChanged(EventArgs.Empty); };
            grpAdvanced.ControlCollapsed += (s, e) => { Height = group.Height + grpAdvanced.Height; OnHeightChanged(EventArgs.Empty); };

            // Docking takes the Controls collection from its end, so the port group, added last,
            // sits at the top and the advanced group below it.
            Controls.Add(grpAdvanced);
            Controls.Add(group);
            Height = group.Height + grpAdvanced.Height;

            foreach (var box in new[] { _portBox, _baudRateBox, _parityBox, _dataBitsBox, _stopBitsBox, _electricBox })
                box.DropDownStyle = ComboBoxStyle.DropDownList;

            // Only the port has an edit callback, which updates the link and raises
            // SerialPortChanged.
            Bind(_port, _portBox, () => _portBox.SelectedItem as string, OnPortEdited);
            Bind(_baudRate, _baudRateBox, () => SelectedKey<SerialPortSetup.EBaudRate>(_baudRateBox), null);
            Bind(_parity, _parityBox, () => _parityBox.SelectedItem as string, null);
            Bind(_dataBits, _dataBitsBox, () => _dataBitsBox.SelectedItem as string, null);
            Bind(_stopBits, _stopBitsBox, () => _stopBitsBox.SelectedItem as string, null);
            Bind(_electric, _electricBox, () => SelectedKey<SerialPortSetup.EElectricalInterface>(_electricBox), null);
            // The electrical interface list is fixed: every enum member, named by ToString, with
            // the current value selected.
            Fill(_electricBox, Enum.GetValues(typeof(SerialPortSetup.EElectricalInterface)).Cast<SerialPortSetup.EElectricalInterface>()
                                   .Select(e => new KeyValuePair<SerialPortSetup.EElectricalInterface, string>(e, e.ToString())), _electric.Value);
            _electricBox.DisplayMember = "Value";
            _invalidPort.LinkClicked += (s, e) => { var h = InvalidPortClick; if (h != null) h(this, EventArgs.Empty); };
        }

        private static void AddRow(TableLayoutPanel table, string label, Control box)
        {
            table.Controls.Add(new CaldeviaLabel { Text = label, AutoSize = true });
            table.Controls.Add(box);
        }

        private static T SelectedKey<T>(ComboBox box)
        {
            // Combo items here are KeyValuePair<T, string>. Any other item, or no selection,
            // yields default(T).
            return box.SelectedItem is KeyValuePair<T, string> ? ((KeyValuePair<T, string>)box.SelectedItem).Key : default(T);
        }

        /// <summary>
        /// A value shown (InitialValue or Value set by code) selects its item; a selection by the user
        /// sets the value and raises ConfigurationChanged.
        /// </summary>
        private void Bind<T>(DirtyValue<T> value, ComboBox box, Func<T> selected, Action edited)
        {
            // The handler runs under SuspendEvents, so selecting the item does not count as a user
            // edit. After a port change it also updates the invalid-port link.
            EventHandler show = (s, e) =>
            {
                SuspendEvents();
                Select(box, value.Value);
                ResumeEvents();
                if (box == _portBox)
                    ShowPortValidity();
            };
            value.InitialValueChanged += show;
            value.ValueChanged += show;
            box.SelectedIndexChanged += (s, e) =>
            {
                // An index of -1 comes from clearing or from Select finding no match, not from the
                // user, so the value is left as it was.
                if (EventsSuspended || box.SelectedIndex < 0)
                    return;
                // Order: store the value, run the edit callback, then raise ConfigurationChanged.
                // Handlers of that event therefore see the new value and the updated link.
                value.Value = selected();
                if (edited != null)
                    edited();
                OnConfigurationChanged(EventArgs.Empty);
            };
        }

        private static void Select(ComboBox box, object value)
        {
            for (int i = 0; i < box.Items.Count; i++)
            {
                object item = box.Items[i];
                // A generic item is taken to be a KeyValuePair and compared by its Key; a plain
                // string item is compared as it is.
                object key = item.GetType().IsGenericType ? item.GetType().GetProperty("Key").GetValue(item, null) : item;
                // && binds tighter than ||, so the second test is the case-insensitive match only
                // when the key is a string; "com3" selects item "COM3". The key test matters: two
                // non-string objects both turn into null under "as string", and
                // string.Equals(null, null) would otherwise match them.
                if (Equals(key, value) || string.Equals(key as string, value as string, StringComparison.OrdinalIgnoreCase) && key is string)
                {
                    box.SelectedIndex = i;
                    return;
                }
            }
            // When nothing matches, the box is left empty. For the port, this reveals the
            // invalid-port link.
            box.SelectedIndex = -1;
        }

        private void OnPortEdited()
        {
            ShowPortValidity();
            var handler = SerialPortChanged;
            if (handler != null)
                handler(this, new SerialPortChangedEventArgs(_port.Value));
        }

        private void ShowPortValidity()
        {
            // Example: port "COM7" is stored and the list offers COM1 and COM3. Select leaves
            // index -1, so the link shows. An empty port never shows it.
            _invalidPort.Visible = !string.IsNullOrEmpty(_port.Value) && _portBox.SelectedIndex < 0;
        }

        private void Fill<T>(ComboBox box, IEnumerable<T> items, object current)
        {
            // Clearing and reselecting run suspended, so refilling never writes back into the
            // DirtyValue or raises ConfigurationChanged.
            SuspendEvents();
            box.Items.Clear();
            foreach (T item in items)
                box.Items.Add(item);
            Select(box, current);
            ResumeEvents();
        }

        #region Values
        public DirtyValue<string> Port { get { return _port; } }
        public DirtyValue<SerialPortSetup.EBaudRate> BaudRate { get { return _baudRate; } }
        public DirtyValue<string> Parity { get { return _parity; } }
        public DirtyValue<string> DataBits { get { return _dataBits; } }
        public DirtyValue<string> StopBits { get { return _stopBits; } }
        public DirtyValue<SerialPortSetup.EElectricalInterface> Electric { get { return _electric; } }
        #endregion

        #region Lists and states
        public ICollection<string> PortDataSource
        {
            // A new list can drop or restore the stored port, so the link is checked again after
            // the fill.
            set { Fill(_portBox, value ?? new string[0], _port.Value); ShowPortValidity(); }
        }

        public IDictionary<SerialPortSetup.EBaudRate, string> BaudRateDataSource
        {
            set
            {
                Fill(_baudRateBox, value ?? new Dictionary<SerialPortSetup.EBaudRate, string>(), _baudRate.Value);
                // Items are KeyValuePairs, and DisplayMember "Value" shows their text instead of
                // the pair.
                _baudRateBox.DisplayMember = "Value";
            }
        }

        public ICollection<string> ParityDataSource
        {
            set { Fill(_parityBox, value ?? new string[0], _parity.Value); }
        }

        public ICollection<string> DataBitsDataSource
        {
            set { Fill(_dataBitsBox, value ?? new string[0], _dataBits.Value); }
        }

        public ICollection<string> StopBitsDataSource
        {
            set { Fill(_stopBitsBox, value ?? new string[0], _stopBits.Value); }
        }

        public bool EnablePort
        {
            get { return _portBox.Enabled; }
            set { _portBox.Enabled = value; }
        }

        public bool EnableElectric
        {
            get { return _electricBox.Enabled; }
            set { _electricBox.Enabled = value; }
        }

        public bool VisibleElectric
        {
            get { return _electricBox.Visible; }
            // The label is hidden along with the box. The getter reads only the box, and Visible
            // reads false while the control or any parent is not shown.
            set { _electricBox.Visible = _electricLabel.Visible = value; }
        }
        #endregion
    }
}
