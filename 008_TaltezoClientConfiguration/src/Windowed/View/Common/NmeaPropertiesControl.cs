/*
 * Presents and edits the filters of an NMEA input. Three checked lists hold KeyValuePair<object,
 * string> items whose keys are the filter values. A combo holds every MWV.Reference and a text box
 * holds the heading talker id. Code writes values between SuspendEvents and ResumeEvents, and
 * Changed returns while EventsSuspended, so only user edits raise ConfigurationChanged. A data
 * source setter must run before its filter setter, because refilling a list drops every check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.Services.MRU;
using Taltezo.Services.Nmea;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Common
{
    /// <summary>
    /// The filters of an NMEA input: the sentences taken, the transducer (XDR) names, the wind
    /// reference of MWV and the other protocols, and the talker id of heading sentences. A change raises
    /// ConfigurationChanged.
    /// </summary>
    public class NmeaPropertiesControl : CommunicationBaseControl
    {
        /// <summary>
        /// Each item's Key is the filter value that Checked reads back and Check matches; its Value
        /// is the text shown through DisplayMember.
        /// </summary>
        private readonly CheckedListBox _nmeaBox = new CheckedListBox { Height = 80, CheckOnClick = true, DisplayMember = "Value" };
        private readonly CheckedListBox _xdrBox = new CheckedListBox { Height = 60, CheckOnClick = true, DisplayMember = "Value" };
        private readonly CheckedListBox _miscBox = new CheckedListBox { Height = 60, CheckOnClick = true, DisplayMember = "Value" };
        private readonly CaldeviaComboBox _mwvBox = new CaldeviaComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        /// <summary>
        /// MaxLength limits only typing, so a longer id can still arrive through the
        /// HeadingTalkerID setter.
        /// </summary>
        private readonly CaldeviaTextBox _talkerBox = new CaldeviaTextBox { MaxLength = 2 };

        public NmeaPropertiesControl()
        {
            var group = new CaldeviaGroupBox { Text = "NMEA input", Dock = DockStyle.Fill };
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            // The table has two columns, so each AddRow call must add the label and then the
            // control to keep them on one line; the rows appear in call order.
            AddRow(table, "Sentences", _nmeaBox);
            AddRow(table, "Transducers (XDR)", _xdrBox);
            AddRow(table, "Wind reference (MWV)", _mwvBox);
            AddRow(table, "Other protocols", _miscBox);
            AddRow(table, "Heading talker id", _talkerBox);
            group.Controls.Add(table);
            Controls.Add(group);
            Height = 300;
            // The items are the boxed enum values in ascending numeric order, so MwvFilter can
            // select and read them directly. Filling happens before the handlers are attached.
            foreach (MWV.Reference reference in Enum.GetValues(typeof(MWV.Reference)))
                _mwvBox.Items.Add(reference);
            // The three lists share the same deferred change path through Changed.
            foreach (var box in new[] { _nmeaBox, _xdrBox, _miscBox })
                box.ItemCheck += (s, e) => Changed();
            _mwvBox.SelectedIndexChanged += (s, e) => Changed();
            _talkerBox.TextChanged += (s, e) => Changed();
        }

        private static void AddRow(TableLayoutPanel table, string label, Control box)
        {
            table.Controls.Add(new CaldeviaLabel { Text = label, AutoSize = true });
            table.Controls.Add(box);
        }

        /// <summary>A checked list reports its new check state after ItemCheck, so the change is reported afterwards.</summary>
        private void Changed()
        {
            // Code writes from Check, Fill and the setters come through here while suspended and
            // are dropped. The test runs at ItemCheck time, before any deferral.
            if (EventsSuspended)
                return;
            // BeginInvoke needs a window handle and throws without one. Before the control is
            // created, the event is raised at once instead.
            if (IsHandleCreated)
                BeginInvoke((Action)(() => OnConfigurationChanged(EventArgs.Empty)));
            else
                OnConfigurationChanged(EventArgs.Empty);
        }

        /// <summary>
        /// A null source gives an empty list. Clearing removes all checks, so the matching filter
        /// must be set again afterwards.
        /// </summary>
        private void Fill(CheckedListBox box, IDictionary<object, string> items)
        {
            SuspendEvents();
            box.Items.Clear();
            foreach (var item in items ?? new Dictionary<object, string>())
                box.Items.Add(item);
            ResumeEvents();
        }

        private static ICollection<T> Checked<T>(CheckedListBox box)
        {
            // Each key is cast to T. A key boxed as another type throws InvalidCastException, so
            // each data source's keys must match the type its filter property reads.
            return box.CheckedItems.Cast<KeyValuePair<object, string>>().Select(i => (T)i.Key).ToList();
        }

        private void Check<T>(CheckedListBox box, ICollection<T> values)
        {
            SuspendEvents();
            // The HashSet compares boxed values with Equals, so a boxed NmeaType key matches the
            // same NmeaType, but never an int with the same number. A null collection unchecks
            // every item, and values the list lacks are ignored.
            var wanted = new HashSet<object>((values ?? new T[0]).Cast<object>());
            for (int i = 0; i < box.Items.Count; i++)
                box.SetItemChecked(i, wanted.Contains(((KeyValuePair<object, string>)box.Items[i]).Key));
            ResumeEvents();
        }

        public IDictionary<object, string> NmeaFilterDataSource { set { Fill(_nmeaBox, value); } }
        public IDictionary<object, string> XdrFilterDataSource { set { Fill(_xdrBox, value); } }
        public IDictionary<object, string> MiscFilterDataSource { set { Fill(_miscBox, value); } }

        public ICollection<NmeaType> NmeaFilter
        {
            get { return Checked<NmeaType>(_nmeaBox); }
            set { Check(_nmeaBox, value); }
        }

        public ICollection<XdrName> XdrFilter
        {
            get { return Checked<XdrName>(_xdrBox); }
            set { Check(_xdrBox, value); }
        }

        public ICollection<MRU5DataFormat> MiscFilter
        {
            get { return Checked<MRU5DataFormat>(_miscBox); }
            set { Check(_miscBox, value); }
        }

        public MWV.Reference MwvFilter
        {
            // When nothing is selected, the getter returns the enum's zero value.
            get { return _mwvBox.SelectedItem is MWV.Reference ? (MWV.Reference)_mwvBox.SelectedItem : default(MWV.Reference); }
            set
            {
                SuspendEvents();
                _mwvBox.SelectedItem = value;
                ResumeEvents();
            }
        }

        public string HeadingTalkerID
        {
            // The id is uppercased on each read: typed "gp" reads "GP". A null from the setter
            // becomes an empty box.
            get { return _talkerBox.Text.ToUpperInvariant(); }
            set
            {
                SuspendEvents();
                _talkerBox.Text = value ?? string.Empty;
                ResumeEvents();
            }
        }

        public bool NmeaFilterEnabled { get { return _nmeaBox.Enabled; } set { _nmeaBox.Enabled = value; } }
        public bool XdrFilterEnabled { get { return _xdrBox.Enabled; } set { _xdrBox.Enabled = value; } }
        public bool MiscFilterEnabled { get { return _miscBox.Enabled; } set { _miscBox.Enabled = value; } }
        public bool MwvFilterEnabled { get { return _mwvBox.Enabled; } set { _mwvBox.Enabled = value; } }

        /// <summary>The heading talker id is asked only of an input.</summary>
        public NetworkDirection Direction
        {
            // Only Out disables the talker box; every other direction enables it.
            set { _talkerBox.Enabled = value != NetworkDirection.Out; }
        }
    }
}
