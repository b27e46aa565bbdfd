/*
 * Edits statistics logging through five DirtyValues that serve as the view's public state. Each
 * control writes its DirtyValue's Value when it changes, and each InitialValueChanged pushes Value
 * back into its control. Every ValueChanged becomes the base view's data changed event. The three
 * length rows share one builder. The logged interface list is filled from a dictionary of motion
 * interfaces, shown by name and selected by key.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    /// <summary>
    /// Statistics logging: on or off, the file, history and period lengths, and the motion interface logged.
    /// </summary>
    public class StatisticsView : BaseView, IStatisticsView
    {
        /// <summary>
        /// Exposed unchanged through the matching properties below, so the caller works on the very
        /// instances that the controls are wired to.
        /// </summary>
        private readonly DirtyValue<bool> _statisticsEnabled = new DirtyValue<bool>();
        private readonly DirtyValue<int> _maxFileLength = new DirtyValue<int>();
        private readonly DirtyValue<int> _maxHistoryLength = new DirtyValue<int>();
        private readonly DirtyValue<int> _maxPeriodLength = new DirtyValue<int>();
        private readonly DirtyValue<string> _loggedInterface = new DirtyValue<string>();

        private CaldeviaGroupBox grpStatistics;
        private CaldeviaCheckBox chkEnabled;
        private NumericUpDown numFileLength;
        private NumericUpDown numHistoryLength;
        private NumericUpDown numPeriodLength;
        private CaldeviaComboBox cmbLoggedInterface;

        public StatisticsView() : base()
        {
            grpStatistics = new CaldeviaGroupBox();
            grpStatistics.Text = "Statistics";
            grpStatistics.Location = new Point(0, 3);
            grpStatistics.Size = new Size(300, 160);
            chkEnabled = new CaldeviaCheckBox();
            chkEnabled.Text = "Statistics enabled";
            chkEnabled.Location = new Point(16, 20);
            chkEnabled.Size = new Size(200, 20);
            chkEnabled.CheckedChanged += (s, e) => _statisticsEnabled.Value = chkEnabled.Checked;
            grpStatistics.Controls.Add(chkEnabled);
            // The tops 46, 72 and 98 step the rows 26 pixels apart below the check box at 20; the
            // logged interface row at 124 continues the same step.
            numFileLength = AddNumber("Max file length", 46, _maxFileLength);
            numHistoryLength = AddNumber("Max history length", 72, _maxHistoryLength);
            numPeriodLength = AddNumber("Max period length", 98, _maxPeriodLength);
            ViewRows.AddLabel(grpStatistics, "Logged interface", 124, 130);
            cmbLoggedInterface = new CaldeviaComboBox();
            cmbLoggedInterface.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbLoggedInterface.DisplayMember = "Value";
            cmbLoggedInterface.ValueMember = "Key";
            cmbLoggedInterface.Location = new Point(150, 121);
            cmbLoggedInterface.Size = new Size(130, 21);
            // ValueMember "Key" makes SelectedValue the dictionary key; with nothing selected, the
            // as cast gives null.
            cmbLoggedInterface.SelectedIndexChanged += (s, e) => _loggedInterface.Value = cmbLoggedInterface.SelectedValue as string;
            grpStatistics.Controls.Add(cmbLoggedInterface);
            Controls.Add(grpStatistics);
            Size = new Size(353, 170);

            _statisticsEnabled.InitialValueChanged += (s, e) => chkEnabled.Checked = _statisticsEnabled.Value;
            // A number box accepts only 0 to int.MaxValue, and NumericUpDown throws when Value is
            // set outside its range, so a negative initial length cannot be shown.
            _maxFileLength.InitialValueChanged += (s, e) => numFileLength.Value = _maxFileLength.Value;
            _maxHistoryLength.InitialValueChanged += (s, e) => numHistoryLength.Value = _maxHistoryLength.Value;
            _maxPeriodLength.InitialValueChanged += (s, e) => numPeriodLength.Value = _maxPeriodLength.Value;
            // SelectedValue can only find a key in a bound list, so MotionInterfaces has to be set
            // before the logged interface's initial value arrives.
            _loggedInterface.InitialValueChanged += (s, e) => cmbLoggedInterface.SelectedValue = _loggedInterface.Value;
            _statisticsEnabled.ValueChanged += OnValueChanged;
            _maxFileLength.ValueChanged += OnValueChanged;
            _maxHistoryLength.ValueChanged += OnValueChanged;
            _maxPeriodLength.ValueChanged += OnValueChanged;
            _loggedInterface.ValueChanged += OnValueChanged;
        }

        public DirtyValue<bool> StatisticsEnabled { get { return _statisticsEnabled; } }
        public DirtyValue<int> MaxFileLength { get { return _maxFileLength; } }
        public DirtyValue<int> MaxHistoryLength { get { return _maxHistoryLength; } }
        public DirtyValue<int> MaxPeriodLength { get { return _maxPeriodLength; } }
        public DirtyValue<string> LoggedInterface { get { return _loggedInterface; } }

        public IDictionary<string, string> MotionInterfaces
        {
            // Each KeyValuePair becomes one item, with its Value as the shown name and its Key as
            // the selected value; ToList copies the pairs in the dictionary's enumeration order.
            set { cmbLoggedInterface.DataSource = value.ToList(); }
        }

        /// <summary>
        /// Builds one labelled number row at the given top. The label goes in through ViewRows at x
        /// 16, the box sits at x 150 three pixels higher, and a handler copies each new value into
        /// target.
        /// </summary>
        private NumericUpDown AddNumber(string text, int top, DirtyValue<int> target)
        {
            ViewRows.AddLabel(grpStatistics, text, top, 130);
            NumericUpDown number = new NumericUpDown();
            // Minimum stays at NumericUpDown's default of 0, and since the maximum is int.MaxValue
            // the int cast in the handler always fits.
            number.Maximum = int.MaxValue;
            number.Location = new Point(150, top - 3);
            number.Size = new Size(80, 21);
            number.ValueChanged += (s, e) => target.Value = (int)number.Value;
            grpStatistics.Controls.Add(number);
            return number;
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            RaiseDataChangedEvent();
        }
    }
}
