/*
 * Keeps a private UTMOptions and mirrors it in two checkboxes, a zone mode list, a zone spinner
 * and a suffix list. Each user edit goes from that control's change event straight into the
 * object. ShowOptions pushes the object back into the controls under the _showing flag, so those
 * events do not write it back. The spinner is usable only in Manual mode and only when the editor
 * is not read-only.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.Services.GeoLib;

namespace Taltezo.UI.Controls
{
    /// <summary>
    /// Edits a copy of UTM options: false easting and northing, and (when ShowZoneOptions) the zone
    /// mode, the manual zone and the zone suffix. Options returns the copy with the edits.
    /// </summary>
    public class UTMOptionsEditor : UserControl
    {
        private readonly CheckBox _falseEasting = new CheckBox { Text = "False easting", Location = new Point(8, 8), AutoSize = true };
        private readonly CheckBox _falseNorthing = new CheckBox { Text = "False northing", Location = new Point(130, 8), AutoSize = true };
        private readonly Label _modeLabel = new Label { Text = "Zone mode", Location = new Point(8, 43), AutoSize = true };
        private readonly ComboBox _mode = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(110, 40), Width = 140 };
        private readonly Label _zoneLabel = new Label { Text = "Manual zone", Location = new Point(8, 75), AutoSize = true };
        private readonly NumericUpDown _zone = new NumericUpDown { Minimum = 1, Maximum = 60, Location = new Point(110, 72), Width = 60 };
        private readonly Label _suffixLabel = new Label { Text = "Zone suffix", Location = new Point(8, 107), AutoSize = true };
        private readonly ComboBox _suffix = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(110, 104), Width = 140 };
        private UTMOptions _options = new UTMOptions();
        /// <summary>
        /// True only inside ShowOptions. Every change handler tests it, because setting a control's
        /// value there raises the same events that a user edit does.
        /// </summary>
        private bool _showing;

        public UTMOptionsEditor()
        {
            _mode.Items.AddRange(new object[] { UtmZoneMode.AutoExtended, UtmZoneMode.Auto, UtmZoneMode.Manual });
            _suffix.Items.AddRange(new object[] { UTMZoneSuffix.None, UTMZoneSuffix.Hemisphere, UTMZoneSuffix.Belt });
            Controls.AddRange(new Control[] { _falseEasting, _falseNorthing, _modeLabel, _mode, _zoneLabel, _zone, _suffixLabel, _suffix });
            _falseEasting.CheckedChanged += delegate { if (!_showing) _options.FalseEasting = _falseEasting.Checked; };
            _falseNorthing.CheckedChanged += delegate { if (!_showing) _options.FalseNorthing = _falseNorthing.Checked; };
            _mode.SelectedIndexChanged += OnModeChanged;
            _zone.ValueChanged += delegate { if (!_showing) _options.ManualZone = (int)_zone.Value; };
            _suffix.SelectedIndexChanged += delegate { if (!_showing) _options.ZoneSuffix = (UTMZoneSuffix)_suffix.SelectedItem; };
            // Runs after the handlers are attached; the flag keeps them from changing the default
            // options while the controls take their first values.
            ShowOptions();
        }

        public UTMOptions Options
        {
            // Returns the live object, so later edits in the editor also change an instance that
            // was already returned.
            get { return _options; }
            set
            {
                // Builds a new UTMOptions from value, or from a default one when value is null,
                // and then shows it.
                _options = new UTMOptions(value ?? new UTMOptions());
                ShowOptions();
            }
        }

        public int ManualZone
        {
            get { return _options.ManualZone; }
            set
            {
                _options.ManualZone = value;
                ShowOptions();
            }
        }

        public bool ShowZoneOptions
        {
            get { return _mode.Visible; }
            set
            {
                foreach (Control c in new Control[] { _modeLabel, _mode, _zoneLabel, _zone, _suffixLabel, _suffix })
                    c.Visible = value;
            }
        }

        public bool ReadOnly
        {
            get { return !_falseEasting.Enabled; }
            set
            {
                foreach (Control c in Controls)
                    c.Enabled = !value;
                // Enabling every control also re-enables the spinner, so it is switched off again
                // unless the zone mode is Manual.
                if (!value)
                    _zone.Enabled = _options.ZoneMode == UtmZoneMode.Manual;
            }
        }

        private void OnModeChanged(object sender, EventArgs e)
        {
            if (_showing)
                return;
            UtmZoneMode mode = (UtmZoneMode)_mode.SelectedItem;
            _options.ZoneMode = mode;
            // A manual zone must be 1..60; any other mode takes 0 (the zone from the position).
            _options.ManualZone = mode == UtmZoneMode.Manual ? (int)_zone.Value : 0;
            _zone.Enabled = mode == UtmZoneMode.Manual && !ReadOnly;
        }

        private void ShowOptions()
        {
            _showing = true;
            _falseEasting.Checked = _options.FalseEasting;
            _falseNorthing.Checked = _options.FalseNorthing;
            _mode.SelectedItem = _options.ZoneMode;
            // The spinner cannot go below 1, so a stored 0 (any automatic mode) shows as 1. The
            // flag stops that 1 from being written back into ManualZone.
            _zone.Value = Math.Max(1, _options.ManualZone);
            _zone.Enabled = _options.ZoneMode == UtmZoneMode.Manual && !ReadOnly;
            _suffix.SelectedItem = _options.ZoneSuffix;
            _showing = false;
        }
    }
}
