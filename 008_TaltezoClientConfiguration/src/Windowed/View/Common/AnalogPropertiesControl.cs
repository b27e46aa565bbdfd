/*
 * Edits one analog interface through eight DirtyValue objects, each bound to a text box or combo
 * box in a two-column table. Setting a value's InitialValue shows it in its box while events are
 * suspended, and a user edit writes Value and raises ConfigurationChanged. The analog type decides
 * which rows are visible: gain and offset for a function, and minimum, maximum and value type
 * otherwise. A type changed outside suspension also raises MinMaxTypeChanged. The Supported
 * setters and ChannelDataSource refill the combo boxes and keep the current value selectable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Common;
using Taltezo.HmiLib.Network;
using Taltezo.Services.i18n;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Common
{
    /// <summary>
    /// The settings of an analog interface: channel, interval, and either gain and offset (a function of
    /// the input) or the value range and type (min/max). Each value is a DirtyValue: setting its
    /// InitialValue shows it, an edit makes it dirty and raises ConfigurationChanged; choosing the other
    /// kind raises MinMaxTypeChanged as well.
    /// </summary>
    public class AnalogPropertiesControl : CommunicationBaseControl
    {
        private readonly DirtyValue<string> _channel = new DirtyValue<string>(string.Empty);
        private readonly DirtyValue<AnalogPortType> _analogType = new DirtyValue<AnalogPortType>();
        private readonly DirtyValue<int> _interval = new DirtyValue<int>();
        private readonly DirtyValue<double> _gain = new DirtyValue<double>();
        private readonly DirtyValue<double> _offset = new DirtyValue<double>();
        private readonly DirtyValue<double> _min = new DirtyValue<double>();
        private readonly DirtyValue<double> _max = new DirtyValue<double>();
        private readonly DirtyValue<AnalogValueType> _valueType = new DirtyValue<AnalogValueType>();

        private readonly CaldeviaComboBox _channelBox = new CaldeviaComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly CaldeviaComboBox _typeBox = new CaldeviaComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly CaldeviaComboBox _valueTypeBox = new CaldeviaComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly CaldeviaTextBox _intervalBox = new CaldeviaTextBox();
        private readonly CaldeviaTextBox _gainBox = new CaldeviaTextBox();
        private readonly CaldeviaTextBox _offsetBox = new CaldeviaTextBox();
        private readonly CaldeviaTextBox _minBox = new CaldeviaTextBox();
        private readonly CaldeviaTextBox _maxBox = new CaldeviaTextBox();
        private readonly TableLayoutPanel _table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
        /// <summary>
        /// Maps each editor to its caption so ShowRow can hide both together; its count also gives
        /// the next free table row in AddRow.
        /// </summary>
        private readonly Dictionary<Control, CaldeviaLabel> _labels = new Dictionary<Control, CaldeviaLabel>();
        /// <summary>
        /// Marks text boxes whose text is no number; BindText clears the mark whenever a value is
        /// shown or accepted.
        /// </summary>
        private readonly ErrorProvider _errors = new ErrorProvider();

        /// <summary>
        /// Raised from the type's ValueChanged handler, and only while events are not suspended.
        /// </summary>
        public event EventHandler MinMaxTypeChanged;

        public AnalogPropertiesControl()
        {
            var group = new CaldeviaGroupBox { Text = "Analog", Dock = DockStyle.Fill };
            AddRow("Channel", _channelBox);
            AddRow("Type", _typeBox);
            AddRow("Interval [ms]", _intervalBox);
            AddRow("Gain", _gainBox);
            AddRow("Offset", _offsetBox);
            AddRow("Minimum", _minBox);
            AddRow("Maximum", _maxBox);
            AddRow("Value type", _valueTypeBox);
            group.Controls.Add(_table);
            Controls.Add(group);
            Height = 240;

            // The interval is an integer: text that does not parse gives 0, and it is formatted
            // with the framework culture of ENFormat.
            BindText(_interval, _intervalBox, t => { int v; return int.TryParse(t, out v) ? v : 0; }, v => v.ToString(ENFormat.FrameworkCulture));
            // The format string "0.####" allows up to four decimals and drops trailing zeros.
            BindText(_gain, _gainBox, ENFormat.StringToDouble, v => ENFormat.DoubleToString(v, "0.####"));
            BindText(_offset, _offsetBox, ENFormat.StringToDouble, v => ENFormat.DoubleToString(v, "0.####"));
            BindText(_min, _minBox, ENFormat.StringToDouble, v => ENFormat.DoubleToString(v, "0.####"));
            BindText(_max, _maxBox, ENFormat.StringToDouble, v => ENFormat.DoubleToString(v, "0.####"));
            BindChoice(_channel, _channelBox);
            BindChoice(_analogType, _typeBox);
            BindChoice(_valueType, _valueTypeBox);
            // This handler is subscribed after BindChoice's, so an initial type is first selected
            // in the combo box and then the rows switch.
            _analogType.InitialValueChanged += (s, e) => ShowKind();
            _analogType.ValueChanged += (s, e) =>
            {
                ShowKind();
                // A type set while events are suspended still switches the rows, but no
                // MinMaxTypeChanged is raised.
                if (!EventsSuspended && MinMaxTypeChanged != null)
                    MinMaxTypeChanged(this, EventArgs.Empty);
            };
            // Applies the kind of the default type before any value arrives.
            ShowKind();
        }

        private void AddRow(string label, Control box)
        {
            var caption = new CaldeviaLabel { Text = label, AutoSize = true };
            // The new row is _labels.Count - 1: the first call puts Channel in row 0, and the
            // eighth puts Value type in row 7.
            _labels[box] = caption;
            // Each cell is fixed: under Mono the error provider adds its icon to the box's parent, the table.
            _table.Controls.Add(caption, 0, _labels.Count - 1);
            _table.Controls.Add(box, 1, _labels.Count - 1);
        }

        private void ShowRow(Control box, bool visible)
        {
            // Caption and editor always change visibility together; the box must have gone through
            // AddRow, or the dictionary lookup throws KeyNotFoundException.
            box.Visible = _labels[box].Visible = visible;
        }

        /// <summary>Gain and offset belong to a function, range and value type to min/max.</summary>
        private void ShowKind()
        {
            // Any type other than Function, Unknown included, shows the min/max rows.
            bool function = _analogType.Value == AnalogPortType.Function;
            ShowRow(_gainBox, function);
            ShowRow(_offsetBox, function);
            ShowRow(_minBox, !function);
            ShowRow(_maxBox, !function);
            ShowRow(_valueTypeBox, !function);
        }

        private void BindText<T>(DirtyValue<T> value, TextBox box, Func<string, T> parse, Func<T, string> format)
        {
            // Shows the current Value under suspended events, so the TextChanged handler below
            // ignores the write, and clears any error mark.
            EventHandler show = (s, e) =>
            {
                SuspendEvents();
                box.Text = format(value.Value);
                _errors.SetError(box, string.Empty);
                ResumeEvents();
            };
            value.InitialValueChanged += show;
            box.TextChanged += (s, e) =>
            {
                if (EventsSuspended)
                    return;
                // Text that is no number is marked and never reaches the value, which keeps the last
                // accepted one.
                object parsed = parse(box.Text);
                // Only a double that is NaN counts as no number; any other result, of any T, is
                // stored.
                bool number = !(parsed is double && double.IsNaN((double)parsed));
                _errors.SetError(box, number ? string.Empty : "Not a number");
                if (number)
                    value.Value = (T)parsed;
                // Raised for rejected text as well as for accepted text.
                OnConfigurationChanged(EventArgs.Empty);
            };
        }

        private void BindChoice<T>(DirtyValue<T> value, ComboBox box)
        {
            EventHandler show = (s, e) =>
            {
                SuspendEvents();
                // A value missing from the list is added first so that it can be selected; a
                // DropDownList combo box shows only its items.
                if (!box.Items.Contains(value.Value))
                    box.Items.Add(value.Value);
                box.SelectedItem = value.Value;
                ResumeEvents();
            };
            value.InitialValueChanged += show;
            box.SelectedIndexChanged += (s, e) =>
            {
                // Index -1 occurs when the selection is cleared, and it leaves the value
                // unchanged.
                if (EventsSuspended || box.SelectedIndex < 0)
                    return;
                value.Value = (T)box.SelectedItem;
                OnConfigurationChanged(EventArgs.Empty);
            };
        }

        /// <summary>
        /// Replaces the items and appends current if the list lacks it, so refreshing the choices
        /// never drops the shown value. Example: with supported types MinMax and a current value of
        /// Function, the list is MinMax, Function, with Function selected.
        /// </summary>
        private void Fill<T>(ComboBox box, IEnumerable<T> items, T current)
        {
            SuspendEvents();
            box.Items.Clear();
            foreach (T item in items)
                box.Items.Add(item);
            if (!box.Items.Contains(current))
                box.Items.Add(current);
            box.SelectedItem = current;
            ResumeEvents();
        }

        #region Values
        public DirtyValue<string> Channel { get { return _channel; } }
        public DirtyValue<AnalogPortType> AnalogType { get { return _analogType; } }
        public DirtyValue<int> Interval { get { return _interval; } }
        public DirtyValue<double> Gain { get { return _gain; } }
        public DirtyValue<double> Offset { get { return _offset; } }
        public DirtyValue<double> Min { get { return _min; } }
        public DirtyValue<double> Max { get { return _max; } }
        public DirtyValue<AnalogValueType> ValueType { get { return _valueType; } }
        #endregion

        #region Lists and states
        public ICollection<string> ChannelDataSource
        {
            // Null is treated as an empty list; the current channel is still added and selected.
            set { Fill(_channelBox, value ?? new string[0], _channel.Value); }
        }

        /// <summary>The kinds the port supports, as flags (MinMax, Function).</summary>
        public AnalogPortType SupportedTypes
        {
            set
            {
                // Keeps every member except Unknown whose bits are all set in value.
                // MinMax|Function keeps both members, and MinMax alone keeps only MinMax.
                Fill(_typeBox, Enum.GetValues(typeof(AnalogPortType)).Cast<AnalogPortType>()
                                   .Where(t => t != AnalogPortType.Unknown && (value & t) == t), _analogType.Value);
            }
        }

        /// <summary>The value types the port supports, as flags (Current, Voltage).</summary>
        public AnalogValueType SupportedValueTypes
        {
            set
            {
                // The same filter is used for value types: Current|Voltage keeps both, and Voltage
                // alone keeps only Voltage.
                Fill(_valueTypeBox, Enum.GetValues(typeof(AnalogValueType)).Cast<AnalogValueType>()
                                        .Where(t => t != AnalogValueType.Unknown && (value & t) == t), _valueType.Value);
            }
        }

        /// <summary>A channel fixed by the port cannot be changed.</summary>
        public bool ReadOnlyID
        {
            // Read-only means the channel box is disabled; the other editors stay editable.
            get { return !_channelBox.Enabled; }
            set { _channelBox.Enabled = !value; }
        }

        public bool IntervalVisible
        {
            get { return _intervalBox.Visible; }
            // Hides or shows the interval caption together with its box.
            set { ShowRow(_intervalBox, value); }
        }
        #endregion
    }
}
