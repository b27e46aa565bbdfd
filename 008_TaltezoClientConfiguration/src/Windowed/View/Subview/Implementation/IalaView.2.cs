/*
 * A user control that edits an IALA search mode, a frequency and an MSK bit rate, feeding user
 * edits back through DataChanged and FrequencyValidating events. The designer wires combo
 * SelectionChangeCommitted to OnValueChanged and frequency TextChanged to OnFrequencyChanged.
 * Every setter wraps its control update in SuspendEvents/ResumeEvents, and every handler checks
 * EventsSuspended first, so values pushed in by code raise nothing. Frequency edits are first
 * offered to FrequencyValidating subscribers, who decide validity before any data change is
 * announced.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.Services.i18n;
using Taltezo.UI.Drawing;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    public partial class IalaView : BaseView,
        IIalaView
    {
        public event EventHandler<FrequencyValidationEventArgs> FrequencyValidating;

        public IalaView()
        {
            InitializeComponent();
            // Must follow InitializeComponent, since the error provider is created there; its
            // default icon is passed in and replaced by the CaldeviaIcons result.
            frequencyErrorProvider.Icon = CaldeviaIcons.GetIcon(frequencyErrorProvider.Icon);
        }

        public IDictionary<IalaSearchMode, string> SearchModeDataSet
        {
            set
            {
                SuspendEvents();
                cmbSearchMode.DataSource = DataSourceFromObject(value);
                // With Key as value member, SelectedValue yields the enum key while the
                // dictionary's string is what the list shows.
                cmbSearchMode.ValueMember = "Key";
                cmbSearchMode.DisplayMember = "Value";
                ResumeEvents();
            }
        }

        public IalaSearchMode SearchMode
        {
            get
            {
                // SelectedValue is null when no data set was given or nothing matches, so Off is
                // returned instead of a failed cast.
                if (cmbSearchMode.SelectedValue != null)
                {
                    return (IalaSearchMode) cmbSearchMode.SelectedValue;
                }
                return IalaSearchMode.Off;
            }
            set
            {
                SuspendEvents();
                cmbSearchMode.SelectedValue = value;
                ResumeEvents();
            }
        }

        public double Frequency
        {
            // Parsed from the current text on every read, so it reflects what was typed even if
            // validation rejected it.
            get { return ENFormat.StringToDouble(txtFrequency.Text, 2); }
            set
            {
                SuspendEvents();
                txtFrequency.Text = ENFormat.DoubleToString(value, "0.0#");
                ResumeEvents();
            }
        }

        public IDictionary<MskBitRate, string> BitRateDataSet
        {
            set
            {
                SuspendEvents();
                cmbBitRate.DataSource = DataSourceFromObject(value);
                cmbBitRate.ValueMember = "Key";
                cmbBitRate.DisplayMember = "Value";
                ResumeEvents();
            }
        }

        public MskBitRate BitRate
        {
            get
            {
                if (cmbBitRate.SelectedValue != null)
                {
                    return (MskBitRate) cmbBitRate.SelectedValue;
                }
                // Same null fallback as SearchMode, here defaulting to Bps100.
                return MskBitRate.Bps100;
            }
            set
            {
                SuspendEvents();
                cmbBitRate.SelectedValue = value;
                ResumeEvents();
            }
        }

        public bool FrequencyVisible
        {
            // Only the label is read back; the setter keeps label, box and unit label in step.
            get { return lblFrquency.Visible; }
            set
            {
                lblFrquency.Visible = value;
                txtFrequency.Visible = value;
                lblFrequencyUnit.Visible = value;
            }
        }

        public bool BitRateVisible
        {
            get { return lblBitRate.Visible; }
            set
            {
                lblBitRate.Visible = value;
                cmbBitRate.Visible = value;
                lblBitRateUnit.Visible = value;
            }
        }

        private void OnFrequencyValidating(FrequencyValidationEventArgs e)
        {
            if (!EventsSuspended)
            {
                if (FrequencyValidating != null)
                {
                    // Subscribers report their verdict by filling in Valid and ValidationMessage
                    // on the shared args.
                    FrequencyValidating.Invoke(this, e);
                }
            }
        }

        private void OnValueChanged(object sender, System.EventArgs e)
        {
            if (!EventsSuspended)
            {
                RaiseDataChangedEvent();
            }
        }

        private void OnFrequencyChanged(object sender, System.EventArgs e)
        {
            if (!EventsSuspended)
            {
                var args = new FrequencyValidationEventArgs(Frequency);
                OnFrequencyValidating(args);

                // An invalid frequency only shows the message beside the box and raises no data
                // change, so listeners never see it.
                if (args.Valid)
                {
                    // An empty string removes any earlier error icon.
                    frequencyErrorProvider.SetError(txtFrequency, String.Empty);
                    RaiseDataChangedEvent();
                }
                else
                {
                    frequencyErrorProvider.SetError(txtFrequency, args.ValidationMessage);
                }
            }
        }
    }
}
