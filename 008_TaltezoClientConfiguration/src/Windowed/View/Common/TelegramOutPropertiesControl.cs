/*
 * Shows and edits the output telegram of an interface. Each setting lives in a DirtyValue, which
 * BindChoice, BindText or BindCheck ties to a combo, text box or check box. The two checked lists
 * and the event-driven flag are wired by hand in the constructor. The boxes follow InitialValue
 * changes only, so a value meant to be displayed must be set through InitialValue. A user edit
 * writes Value and raises ConfigurationChanged. AllowUserEdit and ReleaseAdvancedSettings lock or
 * unlock the format, sentence and option editors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.Services.GeoLib;
using Taltezo.Services.i18n;
using Taltezo.Services.Utils;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Common
{
    /// <summary>
    /// The output telegram of an interface: format, interval or event driven, datum, monitoring point,
    /// the NMEA sentences and options, NMEA talker and time decimals, binary message token and logging
    /// to file. Each value is a DirtyValue: its InitialValue shows it, an edit makes it dirty and raises
    /// ConfigurationChanged (a new format raises FormatChanged too). A format the user may not edit
    /// keeps the advanced settings locked; clicking the lock raises ReadOnlyFormatClick.
    /// </summary>
    public class TelegramOutPropertiesControl : CommunicationBaseControl
    {
        /// <summary>How an R+ (Radius) telegram is sent.</summary>
        public enum ERadiusTelegramType { Timer, Event }

        private readonly DirtyValue<TelegramOutProperties.TelegramOutFormat> _format = new DirtyValue<TelegramOutProperties.TelegramOutFormat>();
        private readonly DirtyValue<double> _interval = new DirtyValue<double>();
        private readonly DirtyValue<bool> _isEventDriven = new DirtyValue<bool>();
        private readonly DirtyValue<DatumType> _datum = new DirtyValue<DatumType>();
        private readonly DirtyValue<string> _monitoringPoint = new DirtyValue<string>(string.Empty);
        /// <summary>
        /// Starts as an empty list, so NmeaSelectionHasInvalidValue and the data source setters can
        /// enumerate it before any InitialValue arrives.
        /// </summary>
        private readonly DirtyValue<ICollection<NmeaType>> _nmeaSelection = new DirtyValue<ICollection<NmeaType>>(new List<NmeaType>());
        private readonly DirtyValue<TelegramOutProperties.TelegramOutOptionsNavEngine> _options = new DirtyValue<TelegramOutProperties.TelegramOutOptionsNavEngine>();
        private readonly DirtyValue<string> _nmeaTalker = new DirtyValue<string>(string.Empty);
        private readonly DirtyValue<ushort> _nmeaTimeDecimals = new DirtyValue<ushort>();
        private readonly DirtyValue<byte> _binaryMessageToken = new DirtyValue<byte>();
        private readonly DirtyValue<bool> _logToFile = new DirtyValue<bool>();

        private readonly CaldeviaComboBox _formatBox = new CaldeviaComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Value" };
        private readonly CaldeviaTextBox _intervalBox = new CaldeviaTextBox();
        private readonly CaldeviaCheckBox _eventDrivenBox = new CaldeviaCheckBox { Text = "Event driven", AutoSize = true };
        private readonly CaldeviaComboBox _datumBox = new CaldeviaComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Value" };
        private readonly CaldeviaComboBox _monitoringPointBox = new CaldeviaComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Value" };
        private readonly CheckedListBox _nmeaBox = new CheckedListBox { Height = 80, CheckOnClick = true, DisplayMember = "Value" };
        private readonly CheckedListBox _optionsBox = new CheckedListBox { Height = 80, CheckOnClick = true, DisplayMember = "Value" };
        private readonly CaldeviaTextBox _talkerBox = new CaldeviaTextBox { MaxLength = 2 };
        private readonly CaldeviaTextBox _timeDecimalsBox = new CaldeviaTextBox();
        private readonly CaldeviaTextBox _tokenBox = new CaldeviaTextBox();
        private readonly CaldeviaCheckBox _logToFileBox = new CaldeviaCheckBox { Text = "Log to file", AutoSize = true };
        private readonly LinkLabel _unlock = new LinkLabel { Text = "Edit the advanced settings of this format", AutoSize = true, Visible = false };
        /// <summary>
        /// Maps each control to its caption so ShowRow can enable or disable both together.
        /// </summary>
        private readonly Dictionary<Control, CaldeviaLabel> _labels = new Dictionary<Control, CaldeviaLabel>();
        private readonly TableLayoutPanel _table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
        /// <summary>
        /// Gates the sentence and option lists. Their Enabled setters can only turn them on while
        /// this flag is true.
        /// </summary>
        private bool _allowUserEdit = true;

        public event EventHandler FormatChanged;
        public event EventHandler ReadOnlyFormatClick;

        public TelegramOutPropertiesControl()
        {
            var group = new CaldeviaGroupBox { Text = "Output telegram", Dock = DockStyle.Fill };
            // Rows appear in call order. An empty label still adds a caption so the two-column
            // table stays paired and every control has a _labels entry.
            AddRow("Format", _formatBox);
            AddRow("Interval [s]", _intervalBox);
            AddRow("", _eventDrivenBox);
            AddRow("Datum", _datumBox);
            AddRow("Monitoring point", _monitoringPointBox);
            AddRow("NMEA sentences", _nmeaBox);
            AddRow("Options", _optionsBox);
            AddRow("NMEA talker", _talkerBox);
            AddRow("Time decimals", _timeDecimalsBox);
            AddRow("Message token", _tokenBox);
            AddRow("", _logToFileBox);
            AddRow("", _unlock);
            group.Controls.Add(_table);
            Controls.Add(group);
            Height = 420;

            // The event is passed through a lambda so its subscribers are read at raise time.
            // Passing FormatChanged itself would capture the null it holds during construction.
            BindChoice(_format, _formatBox, () => FormatChanged);
            BindChoice(_datum, _datumBox, null);
            BindChoice(_monitoringPoint, _monitoringPointBox, null);
            BindText(_interval, _intervalBox, ENFormat.StringToDouble, v => ENFormat.DoubleToString(v, "0.###"));
            BindText(_nmeaTalker, _talkerBox, t => t.ToUpperInvariant(), v => v);
            // A text that does not parse, or a number out of range, becomes 0: "3" gives 3, while
            // "abc" and "-1" give 0.
            BindText(_nmeaTimeDecimals, _timeDecimalsBox, t => { ushort v; return ushort.TryParse(t, out v) ? v : (ushort)0; }, v => v.ToString(ENFormat.FrameworkCulture));
            // Byte range applies, so "300" fails TryParse and stores 0.
            BindText(_binaryMessageToken, _tokenBox, t => { byte v; return byte.TryParse(t, out v) ? v : (byte)0; }, v => v.ToString(ENFormat.FrameworkCulture));
            BindCheck(_isEventDriven, _eventDrivenBox);
            BindCheck(_logToFile, _logToFileBox);
            // Both the loaded and the edited value are followed: an event-driven telegram has no
            // interval to edit.
            _isEventDriven.InitialValueChanged += (s, e) => _intervalBox.Enabled = !_isEventDriven.Value;
            _isEventDriven.ValueChanged += (s, e) => _intervalBox.Enabled = !_isEventDriven.Value;

            _nmeaSelection.InitialValueChanged += (s, e) => ShowChecked(_nmeaBox, _nmeaSelection.Value.Cast<object>());
            // CheckedItems shows the new state only after ItemCheck returns, so the read is
            // deferred. The cast to NmeaType requires the data source keys to be boxed NmeaType.
            _nmeaBox.ItemCheck += (s, e) => BeginInvokeIfCreated(() =>
            {
                if (EventsSuspended) return;
                _nmeaSelection.Value = _nmeaBox.CheckedItems.Cast<KeyValuePair<object, string>>().Select(i => (NmeaType)i.Key).ToList();
                OnConfigurationChanged(EventArgs.Empty);
            });
            _options.InitialValueChanged += (s, e) => ShowOptions(_options.Value);
            _optionsBox.ItemCheck += (s, e) => BeginInvokeIfCreated(() =>
            {
                if (EventsSuspended) return;
                // The checked flags are combined with OR from None. Example: items keyed 0x1 and
                // 0x4 checked give 0x5.
                var flags = TelegramOutProperties.TelegramOutOptionsNavEngine.None;
                foreach (KeyValuePair<object, string> item in _optionsBox.CheckedItems)
                    flags |= (TelegramOutProperties.TelegramOutOptionsNavEngine)item.Key;
                _options.Value = flags;
                OnConfigurationChanged(EventArgs.Empty);
            });
            _unlock.LinkClicked += (s, e) => { var h = ReadOnlyFormatClick; if (h != null) h(this, EventArgs.Empty); };
        }

        #region Layout and binding
        private void AddRow(string label, Control box)
        {
            var caption = new CaldeviaLabel { Text = label, AutoSize = true };
            // The indexer overwrites, so a control added twice keeps only its last caption.
            _labels[box] = caption;
            _table.Controls.Add(caption);
            _table.Controls.Add(box);
        }

        private void ShowRow(Control box, bool enabled)
        {
            box.Enabled = enabled;
            _labels[box].Enabled = enabled;
        }

        /// <summary>A checked list reports its new check state after ItemCheck, so the value is read afterwards.</summary>
        private void BeginInvokeIfCreated(Action action)
        {
            if (IsHandleCreated)
                BeginInvoke(action);
            else
                action();
        }

        private void BindChoice<T>(DirtyValue<T> value, ComboBox box, Func<EventHandler> alsoRaise)
        {
            // Only InitialValue changes update the box; a Value set from code leaves the selection
            // as it was.
            value.InitialValueChanged += (s, e) => Quietly(() => SelectKey(box, value.Value));
            box.SelectedIndexChanged += (s, e) =>
            {
                if (EventsSuspended || box.SelectedIndex < 0)
                    return;
                // Order: store the value, raise ConfigurationChanged, then FormatChanged if this
                // binding has one.
                value.Value = (T)KeyOf(box.SelectedItem);
                OnConfigurationChanged(EventArgs.Empty);
                var extra = alsoRaise != null ? alsoRaise() : null;
                if (extra != null)
                    extra(this, EventArgs.Empty);
            };
        }

        private void BindText<T>(DirtyValue<T> value, TextBox box, Func<string, T> parse, Func<T, string> format)
        {
            // The formatted text is written quietly, so loading "0.5" into the interval does not
            // mark it dirty. The "0.###" pattern keeps up to three decimals.
            value.InitialValueChanged += (s, e) => Quietly(() => box.Text = format(value.Value));
            box.TextChanged += (s, e) =>
            {
                if (EventsSuspended)
                    return;
                value.Value = parse(box.Text);
                OnConfigurationChanged(EventArgs.Empty);
            };
        }

        private void BindCheck(DirtyValue<bool> value, CheckBox box)
        {
            value.InitialValueChanged += (s, e) => Quietly(() => box.Checked = value.Value);
            box.CheckedChanged += (s, e) =>
            {
                if (EventsSuspended)
                    return;
                value.Value = box.Checked;
                OnConfigurationChanged(EventArgs.Empty);
            };
        }

        private void Quietly(Action action)
        {
            SuspendEvents();
            action();
            ResumeEvents();
        }

        private static object KeyOf(object item)
        {
            var type = item.GetType();
            // Only KeyValuePair<,> items are unwrapped; any other item is its own key.
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(KeyValuePair<,>) ? type.GetProperty("Key").GetValue(item, null) : item;
        }

        private static void SelectKey(ComboBox box, object key)
        {
            for (int i = 0; i < box.Items.Count; i++)
            {
                // Matching uses Equals only, unlike SerialProperties.Select: a "mp1" key does not
                // match "MP1", and a boxed int does not match a DatumType.
                if (Equals(KeyOf(box.Items[i]), key))
                {
                    box.SelectedIndex = i;
                    return;
                }
            }
            box.SelectedIndex = -1;
        }

        /// <summary>
        /// The method does not suspend events itself; the data source setters wrap it in Quietly.
        /// </summary>
        private static void Fill<TKey>(ComboBox box, IEnumerable<KeyValuePair<TKey, string>> items)
        {
            box.Items.Clear();
            foreach (var item in items)
                box.Items.Add(item);
        }

        private void ShowChecked(CheckedListBox box, IEnumerable<object> keys)
        {
            Quietly(() =>
            {
                var wanted = new HashSet<object>(keys);
                for (int i = 0; i < box.Items.Count; i++)
                    box.SetItemChecked(i, wanted.Contains(((KeyValuePair<object, string>)box.Items[i]).Key));
            });
        }

        private void ShowOptions(TelegramOutProperties.TelegramOutOptionsNavEngine options)
        {
            Quietly(() =>
            {
                for (int i = 0; i < _optionsBox.Items.Count; i++)
                {
                    var flag = (TelegramOutProperties.TelegramOutOptionsNavEngine)((KeyValuePair<object, string>)_optionsBox.Items[i]).Key;
                    // Without the flag != 0 test, an item keyed 0 would always show checked, since
                    // (options & 0) == 0. An item with several bits is checked only when all of
                    // them are set: 0x6 against 0x4 stays unchecked.
                    _optionsBox.SetItemChecked(i, flag != 0 && (options & flag) == flag);
                }
            });
        }

        private static void FillChecked(CheckedListBox box, IDictionary<object, string> items)
        {
            // Clearing drops every check, so the callers apply the stored selection again right
            // after.
            box.Items.Clear();
            foreach (var item in items ?? new Dictionary<object, string>())
                box.Items.Add(item);
        }
        #endregion

        #region Values
        public DirtyValue<TelegramOutProperties.TelegramOutFormat> Format { get { return _format; } }
        public DirtyValue<double> Interval { get { return _interval; } }
        public DirtyValue<bool> IsEventDriven { get { return _isEventDriven; } }
        public DirtyValue<DatumType> Datum { get { return _datum; } }
        public DirtyValue<string> MonitoringPoint { get { return _monitoringPoint; } }
        public DirtyValue<ICollection<NmeaType>> NmeaSelection { get { return _nmeaSelection; } }
        public DirtyValue<TelegramOutProperties.TelegramOutOptionsNavEngine> Options { get { return _options; } }
        public DirtyValue<string> NMEATalker { get { return _nmeaTalker; } }
        public DirtyValue<ushort> NMEATimeDecimals { get { return _nmeaTimeDecimals; } }
        public DirtyValue<byte> BinaryMessageToken { get { return _binaryMessageToken; } }
        public DirtyValue<bool> LogToFile { get { return _logToFile; } }
        #endregion

        #region Lists and states
        public TaltezoProduct Product { get; set; }

        public IDictionary<TelegramOutProperties.TelegramOutFormat, string> FormatDataSource
        {
            set { Quietly(() => { Fill(_formatBox, value ?? new Dictionary<TelegramOutProperties.TelegramOutFormat, string>()); SelectKey(_formatBox, _format.Value); }); }
        }

        public IDictionary<object, string> DatumDataSource
        {
            set { Quietly(() => { Fill(_datumBox, value ?? new Dictionary<object, string>()); SelectKey(_datumBox, _datum.Value); }); }
        }

        public IDictionary<string, string> MonitoringPointDataSource
        {
            set { Quietly(() => { Fill(_monitoringPointBox, value ?? new Dictionary<string, string>()); SelectKey(_monitoringPointBox, _monitoringPoint.Value); }); }
        }

        public IDictionary<object, string> NmeaSelectionDataSource
        {
            // The refill and the recheck each run quietly, in that order; reversed, the new list
            // would lose the stored selection.
            set { Quietly(() => FillChecked(_nmeaBox, value)); ShowChecked(_nmeaBox, _nmeaSelection.Value.Cast<object>()); }
        }

        public IDictionary<object, string> OptionsDataSource
        {
            set { Quietly(() => FillChecked(_optionsBox, value)); ShowOptions(_options.Value); }
        }

        /// <summary>The options the format offers replace the chosen ones (the value becomes dirty).</summary>
        public void UpdateOptions(TelegramOutProperties.TelegramOutOptionsNavEngine options)
        {
            // Unlike the bindings, this sets Value, so the options count as an edit. ShowOptions
            // is then called explicitly, because only InitialValue changes refresh the list.
            _options.Value = options;
            ShowOptions(options);
        }

        public bool DatumEnabled { get { return _datumBox.Enabled; } set { ShowRow(_datumBox, value); } }
        public bool MonitoringPointEnabled { get { return _monitoringPointBox.Enabled; } set { ShowRow(_monitoringPointBox, value); } }
        /// <summary>
        /// The row cannot be enabled while the format is locked.
        /// </summary>
        public bool NmeaSelectionEnabled { get { return _nmeaBox.Enabled; } set { ShowRow(_nmeaBox, value && _allowUserEdit); } }
        public bool OptionsEnabled { get { return _optionsBox.Enabled; } set { ShowRow(_optionsBox, value && _allowUserEdit); } }

        /// <summary>A chosen NMEA sentence the current list does not offer.</summary>
        public bool NmeaSelectionHasInvalidValue
        {
            // Each stored sentence is searched for among the list keys. Example: a stored sentence
            // the current list lacks gives true; an empty selection gives false.
            get { return _nmeaSelection.Value.Any(n => !_nmeaBox.Items.Cast<KeyValuePair<object, string>>().Any(i => Equals(i.Key, n))); }
        }

        /// <summary>A chosen option the current list does not offer.</summary>
        public bool OptionsHasInvalidValue
        {
            get
            {
                var offered = TelegramOutProperties.TelegramOutOptionsNavEngine.None;
                foreach (KeyValuePair<object, string> item in _optionsBox.Items)
                    offered |= (TelegramOutProperties.TelegramOutOptionsNavEngine)item.Key;
                // Example: the offered keys OR to 0x3, and a stored 0x5 leaves 0x5 & ~0x3 = 0x4,
                // which is not 0, so the result is true.
                return (_options.Value & ~offered) != 0;
            }
        }

        /// <summary>A system defined interface keeps its format, sentences and options locked.</summary>
        public bool AllowUserEdit
        {
            get { return _allowUserEdit; }
            set
            {
                _allowUserEdit = value;
                _formatBox.Enabled = value;
                // Locking disables the lists, but unlocking cannot re-enable them here, since the
                // && keeps them off. ReleaseAdvancedSettings switches them on itself.
                _nmeaBox.Enabled = _nmeaBox.Enabled && value;
                _optionsBox.Enabled = _optionsBox.Enabled && value;
                // The unlock link shows only while editing is locked.
                _unlock.Visible = !value;
            }
        }

        /// <summary>After the user was allowed to edit a locked format, its settings are shown unlocked.</summary>
        public void ReleaseAdvancedSettings(bool allowUserEdit, TelegramOutProperties.TelegramOutFormat format, ICollection<NmeaType> nmeaMessages, TelegramOutProperties.TelegramOutOptionsNavEngine options)
        {
            AllowUserEdit = allowUserEdit;
            // Applied after AllowUserEdit, because that setter alone never turns the lists back
            // on.
            _nmeaBox.Enabled = _optionsBox.Enabled = allowUserEdit;
            // The InitialValues go through the bindings and checked-list handlers, which select
            // the format and recheck the lists quietly. A null sentence list becomes an empty one.
            _format.InitialValue = format;
            _nmeaSelection.InitialValue = nmeaMessages ?? new List<NmeaType>();
            _options.InitialValue = options;
            // The container is asked to lay the control out again after the shown settings change.
            OnHeightChanged(EventArgs.Empty);
        }
        #endregion
    }
}
