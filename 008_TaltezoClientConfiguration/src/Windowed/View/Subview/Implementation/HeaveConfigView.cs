/*
 * Edits the heave filter, its period and damping, and the filter mode. Each setting lives in a
 * DirtyValue: the controller sets it and the InitialValueChanged handlers copy it into the
 * control, with events suspended. User input writes Value, and any ValueChanged raises the base
 * class's data changed event. Period and damping edits are first offered to the
 * FilterValidationRequest subscriber and are only stored when it accepts them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.Services.i18n;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    /// <summary>
    /// Heave filter set-up: the filter, its period and damping, and the filter mode.
    /// </summary>
    public class HeaveConfigView : BaseView, IHeaveConfigView
    {
        /// <summary>
        /// NaN stands for no number yet. ShowNumber displays it as an empty box.
        /// </summary>
        private readonly DirtyValue<double> _heavePeriod = new DirtyValue<double>(double.NaN);
        private readonly DirtyValue<double> _heaveDamping = new DirtyValue<double>(double.NaN);
        /// <summary>
        /// The filter id starts at -1, meaning no filter is selected yet.
        /// </summary>
        private readonly DirtyValue<int> _heaveFilter = new DirtyValue<int>(-1);
        private readonly DirtyValue<bool> _filterMode = new DirtyValue<bool>();

        private CaldeviaGroupBox grpHeave;
        private CaldeviaComboBox cmbFilter;
        private CaldeviaTextBox tbPeriod;
        private CaldeviaTextBox tbDamping;
        private CaldeviaCheckBox chkFilterMode;
        private CaldeviaLabel lblWarning;
        private ErrorProvider errorProvider;

        public event EventHandler HeaveOptionChanged;
        public event EventHandler<FilterValidationEventArgs> FilterValidationRequest;

        public HeaveConfigView() : base()
        {
            errorProvider = new ErrorProvider();
            grpHeave = new CaldeviaGroupBox();
            grpHeave.Text = "Heave";
            grpHeave.Location = new Point(0, 3);
            grpHeave.Size = new Size(320, 160);
            ViewRows.AddLabel(grpHeave, "Heave filter", 22, 110);
            cmbFilter = new CaldeviaComboBox();
            cmbFilter.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbFilter.DisplayMember = "Value";
            // Each item is a key/value pair: the string Value is shown and the int Key is the
            // filter id, which is why OnFilterChanged expects an int in SelectedValue.
            cmbFilter.ValueMember = "Key";
            cmbFilter.Location = new Point(130, 19);
            cmbFilter.Size = new Size(170, 21);
            cmbFilter.SelectedIndexChanged += OnFilterChanged;
            grpHeave.Controls.Add(cmbFilter);
            // The box is added with its label at row 50, and each change runs
            // OnPeriodOrDampingChanged.
            tbPeriod = ViewRows.AddText(grpHeave, "Period [s]", 50, 130, 60, OnPeriodOrDampingChanged);
            tbPeriod.Name = "tbPeriod";
            tbDamping = ViewRows.AddText(grpHeave, "Damping", 78, 130, 60, OnPeriodOrDampingChanged);
            chkFilterMode = new CaldeviaCheckBox();
            chkFilterMode.Text = "Filter mode";
            chkFilterMode.Location = new Point(16, 104);
            chkFilterMode.Size = new Size(200, 20);
            chkFilterMode.CheckedChanged += (s, e) => _filterMode.Value = chkFilterMode.Checked;
            lblWarning = new CaldeviaLabel();
            lblWarning.Text = "The heave settings could not be read";
            lblWarning.Location = new Point(16, 130);
            lblWarning.Size = new Size(290, 20);
            lblWarning.Visible = false;
            grpHeave.Controls.AddRange(new Control[] { chkFilterMode, lblWarning });
            Controls.Add(grpHeave);
            Size = new Size(353, 170);

            _heavePeriod.InitialValueChanged += (s, e) => ShowNumber(tbPeriod, _heavePeriod.Value);
            _heaveDamping.InitialValueChanged += (s, e) => ShowNumber(tbDamping, _heaveDamping.Value);
            // Events are suspended so that OnFilterChanged ignores this programmatic selection and
            // raises no HeaveOptionChanged.
            _heaveFilter.InitialValueChanged += (s, e) => { SuspendEvents(); cmbFilter.SelectedValue = _heaveFilter.Value; ResumeEvents(); };
            _filterMode.InitialValueChanged += (s, e) => { SuspendEvents(); chkFilterMode.Checked = _filterMode.Value; ResumeEvents(); };
            _heavePeriod.ValueChanged += OnValueChanged;
            _heaveDamping.ValueChanged += OnValueChanged;
            _heaveFilter.ValueChanged += OnValueChanged;
            _filterMode.ValueChanged += OnValueChanged;
        }

        public bool ShowWarning
        {
            get { return lblWarning.Visible; }
            set { lblWarning.Visible = value; }
        }

        public DirtyValue<double> HeavePeriod { get { return _heavePeriod; } }
        public DirtyValue<double> HeaveDamping { get { return _heaveDamping; } }
        public DirtyValue<int> HeaveFilter { get { return _heaveFilter; } }
        public DirtyValue<bool> FilterMode { get { return _filterMode; } }

        public bool HeaveFilterEnabled
        {
            get { return cmbFilter.Enabled; }
            set { cmbFilter.Enabled = value; }
        }

        /// <summary>An automatic filter sets period and damping itself, so they cannot be edited.</summary>
        public bool AutomaticHeaveSelected
        {
            // Both boxes are made read-only or editable together.
            set { tbPeriod.ReadOnly = tbDamping.ReadOnly = value; }
        }

        public Dictionary<int, string> FilterDataSource
        {
            // The dictionary is copied into a list of key/value pairs for binding.
            set { cmbFilter.DataSource = value.ToList(); }
        }

        public void OverridePeriodAndDamping(double period, double damping)
        {
            // The new values are stored and then shown. ShowNumber suspends events, so the
            // validation handler does not run on them.
            _heavePeriod.Value = period;
            _heaveDamping.Value = damping;
            ShowNumber(tbPeriod, period);
            ShowNumber(tbDamping, damping);
        }

        private void ShowNumber(CaldeviaTextBox field, double value)
        {
            SuspendEvents();
            // For example, 1.25 is shown as "1.25" and 3 as "3.0".
            field.Text = double.IsNaN(value) ? String.Empty : ENFormat.DoubleToString(value, "0.0#");
            ResumeEvents();
        }

        private void OnFilterChanged(object sender, EventArgs e)
        {
            // A selected value that is not an int, such as null with no selection, is ignored.
            if (!EventsSuspended && cmbFilter.SelectedValue is int)
            {
                _heaveFilter.Value = (int)cmbFilter.SelectedValue;
                if (HeaveOptionChanged != null)
                {
                    HeaveOptionChanged(this, EventArgs.Empty);
                }
            }
        }

        private void OnPeriodOrDampingChanged(object sender, EventArgs e)
        {
            if (EventsSuspended)
            {
                return;
            }
            // Both boxes are parsed on every edit, because the validator judges period and damping
            // as a pair. The flags on the next line tell it which box changed.
            double period = ENFormat.StringToDouble(tbPeriod.Text);
            double damping = ENFormat.StringToDouble(tbDamping.Text);
            FilterValidationEventArgs args = new FilterValidationEventArgs(damping, sender == tbDamping, period, sender == tbPeriod);
            if (FilterValidationRequest != null)
            {
                FilterValidationRequest(this, args);
            }
            // The error mark is set on the edited box only, and an empty message clears it.
            errorProvider.SetError((Control)sender, args.Valid ? String.Empty : args.Message);
            // Rejected input leaves the stored values unchanged, so the box and the value differ
            // until the user enters something valid.
            if (args.Valid)
            {
                _heavePeriod.Value = period;
                _heaveDamping.Value = damping;
            }
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            RaiseDataChangedEvent();
        }
    }
}
