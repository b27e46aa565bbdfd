/*
 * Holds the auxiliary age and angle limits and two filter groups, surge and sway, stacked one
 * above the other. Each edit is checked through an event the controller answers, and the answer
 * marks the box through one shared ErrorProvider. DataChanged is raised whether or not the value
 * was accepted. Age and angle keep either the accepted typed value or the last value given by the
 * controller. The filter period and damping are read straight from their boxes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.Services.i18n;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    /// <summary>
    /// MRU auxiliary outputs: the age and angle limits, and the surge and sway filters (filter, period, damping).
    /// </summary>
    public class AuxiliaryView : BaseView, IAuxiliaryView
    {
        private CaldeviaGroupBox grpGeneral;
        private CaldeviaTextBox tbAge;
        private CaldeviaTextBox tbAngle;
        private readonly FilterRows surge;
        private readonly FilterRows sway;
        private readonly ErrorProvider errorProvider = new ErrorProvider();
        // The age and angle to apply: as typed while the controller accepts it, else as the view was
        // given them, so a refused entry is marked and not applied.
        private int age, givenAge;
        private double angle, givenAngle;

        public event EventHandler<ValidationEventArgs<double>> ValidateAge;
        public event EventHandler<ValidationEventArgs<double>> ValidateAngle;
        public event EventHandler SwayOptionChanged;
        public event EventHandler SurgeOptionChanged;
        public event EventHandler<FilterValidationEventArgs> FilterValidationRequest;

        public AuxiliaryView() : base()
        {
            grpGeneral = new CaldeviaGroupBox();
            grpGeneral.Text = "Auxiliary";
            grpGeneral.Location = new Point(0, 3);
            grpGeneral.Size = new Size(320, 80);
            // If the check passes, the typed age is truncated to an int, e.g. "12.7" gives 12. If
            // it is refused, the age falls back to the value last set through Age. With no
            // ValidateAge subscriber, Check returns true, so the typed value is always taken.
            tbAge = ViewRows.AddText(grpGeneral, "Age", 22, 130, 60, (s, e) => age = Check(tbAge, ValidateAge) ? (int)ENFormat.StringToDouble(tbAge.Text) : givenAge);
            tbAngle = ViewRows.AddText(grpGeneral, "Angle [deg]", 50, 130, 60, (s, e) => angle = Check(tbAngle, ValidateAngle) ? ENFormat.StringToDouble(tbAngle.Text) : givenAngle);
            // The event is read through a function only when the selection changes, because at
            // construction nobody has subscribed yet and the event would still be null. The groups
            // start at 88 and 196 and are 100 high, so they stack under the 80-high general box
            // without overlapping.
            surge = new FilterRows(this, "Surge filter", 88, () => SurgeOptionChanged);
            sway = new FilterRows(this, "Sway filter", 196, () => SwayOptionChanged);
            Controls.Add(grpGeneral);
            Size = new Size(353, 310);
        }

        public bool ShowSurgeConfig { get { return surge.Shown; } set { surge.Shown = value; } }
        public bool ShowSwayConfig { get { return sway.Shown; } set { sway.Shown = value; } }

        public int Age
        {
            get { return age; }
            // Sets the fallback too, so a value pushed by the controller is the one restored after
            // a refused entry.
            set { age = givenAge = value; tbAge.Text = value.ToString(ENFormat.FrameworkCulture); }
        }

        public double Angle
        {
            get { return angle; }
            set { angle = givenAngle = value; tbAngle.Text = ENFormat.DoubleToString(value, "0.0"); }
        }

        public double SwayPeriod { get { return sway.Period; } set { sway.Period = value; } }
        public double SwayDamping { get { return sway.Damping; } set { sway.Damping = value; } }
        public int SwayFilter { get { return sway.Filter; } set { sway.Filter = value; } }
        public bool SwayFilterEnabled { get { return sway.FilterEnabled; } set { sway.FilterEnabled = value; } }
        public double SurgePeriod { get { return surge.Period; } set { surge.Period = value; } }
        public double SurgeDamping { get { return surge.Damping; } set { surge.Damping = value; } }
        public int SurgeFilter { get { return surge.Filter; } set { surge.Filter = value; } }
        public bool SurgeFilterEnabled { get { return surge.FilterEnabled; } set { surge.FilterEnabled = value; } }
        public bool AutomaticSwaySelected { set { sway.Automatic = value; } }
        public bool AutomaticSurgeSelected { set { surge.Automatic = value; } }

        public Dictionary<int, string> FilterDataSource
        {
            set
            {
                // Each filter row turns the dictionary into its own list, so the two combo boxes
                // do not share one list and their selections stay independent.
                surge.DataSource = value;
                sway.DataSource = value;
            }
        }

        private bool Check(CaldeviaTextBox field, EventHandler<ValidationEventArgs<double>> validating)
        {
            // DataChanged is raised on every call, even for a refused value.
            ValidationEventArgs<double> args = new ValidationEventArgs<double>(ENFormat.StringToDouble(field.Text));
            if (validating != null)
            {
                validating(this, args);
                errorProvider.SetError(field, args.ValidationResult ? String.Empty : args.Message);
            }
            RaiseDataChangedEvent();
            // With no subscriber the value counts as accepted and no error mark is changed.
            return validating == null || args.ValidationResult;
        }

        /// <summary>The filter, period and damping rows of one motion (surge or sway).</summary>
        private class FilterRows
        {
            private readonly AuxiliaryView view;
            private readonly CaldeviaGroupBox group;
            private readonly CaldeviaComboBox cmbFilter;
            private readonly CaldeviaTextBox tbPeriod;
            private readonly CaldeviaTextBox tbDamping;
            /// <summary>
            /// Kept apart from group.Visible, which reads false while any parent is hidden, so
            /// Shown reports what was asked for.
            /// </summary>
            private bool shown = true;

            public FilterRows(AuxiliaryView view, string title, int top, Func<EventHandler> optionChanged)
            {
                this.view = view;
                group = new CaldeviaGroupBox();
                group.Text = title;
                group.Location = new Point(0, top);
                group.Size = new Size(320, 100);
                ViewRows.AddLabel(group, "Filter", 22, 110);
                cmbFilter = new CaldeviaComboBox();
                cmbFilter.DropDownStyle = ComboBoxStyle.DropDownList;
                cmbFilter.DisplayMember = "Value";
                cmbFilter.ValueMember = "Key";
                cmbFilter.Location = new Point(130, 19);
                cmbFilter.Size = new Size(170, 21);
                // SelectionChangeCommitted fires only for choices the user makes, so setting
                // Filter in code raises neither the option event nor DataChanged.
                cmbFilter.SelectionChangeCommitted += (s, e) =>
                {
                    EventHandler changed = optionChanged();
                    if (changed != null) changed(view, EventArgs.Empty);
                    view.RaiseDataChangedEvent();
                };
                group.Controls.Add(cmbFilter);
                tbPeriod = ViewRows.AddText(group, "Period [s]", 50, 130, 60, (s, e) => CheckFilter(false));
                tbDamping = ViewRows.AddText(group, "Damping", 78, 130, 60, (s, e) => CheckFilter(true));
                view.Controls.Add(group);
            }

            public bool Shown { get { return shown; } set { group.Visible = shown = value; } }
            public bool FilterEnabled { get { return cmbFilter.Enabled; } set { cmbFilter.Enabled = value; } }
            /// <summary>
            /// In automatic mode, period and damping stay shown but become read-only.
            /// </summary>
            public bool Automatic { set { tbPeriod.ReadOnly = tbDamping.ReadOnly = value; } }
            public Dictionary<int, string> DataSource { set { cmbFilter.DataSource = value.ToList(); } }
            /// <summary>
            /// Gives -1 when nothing is selected or the selected value is not an int key.
            /// </summary>
            public int Filter { get { return cmbFilter.SelectedValue is int ? (int)cmbFilter.SelectedValue : -1; } set { cmbFilter.SelectedValue = value; } }
            /// <summary>
            /// Read straight from the box, so a refused entry is still returned. Written with
            /// "0.0#", e.g. 2 shows as "2.0" and 1.234 as "1.23".
            /// </summary>
            public double Period { get { return ENFormat.StringToDouble(tbPeriod.Text); } set { tbPeriod.Text = ENFormat.DoubleToString(value, "0.0#"); } }
            public double Damping { get { return ENFormat.StringToDouble(tbDamping.Text); } set { tbDamping.Text = ENFormat.DoubleToString(value, "0.0#"); } }

            private void CheckFilter(bool damping)
            {
                // Sends both current values. The first flag is true when the damping box changed
                // and the second when the period box changed. Only the box that changed has its
                // error mark set or cleared.
                FilterValidationEventArgs args = new FilterValidationEventArgs(Damping, damping, Period, !damping);
                if (view.FilterValidationRequest != null)
                {
                    view.FilterValidationRequest(view, args);
                    view.errorProvider.SetError(damping ? tbDamping : tbPeriod, args.Valid ? String.Empty : args.Message);
                }
                // As in Check, DataChanged follows every edit, accepted or not.
                view.RaiseDataChangedEvent();
            }
        }
    }
}
