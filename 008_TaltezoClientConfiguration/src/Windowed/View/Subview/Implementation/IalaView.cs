/*
 * Presents a user-editable set of options: a search mode and a bit rate picked from combo boxes,
 * and a frequency typed into a text box. Each option is exposed as a typed property. Setters wrap
 * control updates in SuspendEvents and ResumeEvents, and the handlers check EventsSuspended, so
 * filling lists or values from code does not raise data-changed or validation events through them.
 * Frequency edits are checked by raising FrequencyValidating: the subscriber's verdict on the
 * event args decides whether the view raises the data-changed event, shows an error or restores
 * the last valid value.
 */
namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Model.Submodel.Interface;
    using Interface;
    using Taltezo.Services.i18n;
    using Taltezo.UI.Drawing;

    /// <summary>
    /// Class <see cref="IalaView"/> is used to configure IALA.
    /// </summary>
    public partial class IalaView : BaseView, IIalaView
    {
        public IalaView()
            : base()
        {
            InitializeComponent();

            // Swaps the error provider's icon for whatever CaldeviaIcons.GetIcon returns for the
            // current one.
            frequencyErrorProvider.Icon = CaldeviaIcons.GetIcon(frequencyErrorProvider.Icon);           
        }
        /// <inheritdoc /> 
        public event EventHandler<FrequencyValidationEventArgs> FrequencyValidating;
        /// <inheritdoc />
        public IDictionary<IalaSearchMode, string> SearchModeDataSet
        {
            set
            {
                SuspendEvents();
                // Binding by Key and Value lets SelectedValue yield the enum key that SearchMode
                // casts, while the list shows the text.
                cmbSearchMode.DataSource = DataSourceFromObject(value);
                cmbSearchMode.ValueMember = "Key";
                cmbSearchMode.DisplayMember = "Value";
                ResumeEvents();
            }
        }
        /// <inheritdoc />
        public IalaSearchMode SearchMode
        {
            get
            {
                // SelectedValue is null when nothing is selected, such as before a data set is
                // assigned, so the getter returns Off instead of failing the cast.
                if (this.cmbSearchMode.SelectedValue != null)
                {
                    return (IalaSearchMode)this.cmbSearchMode.SelectedValue;
                }

                return IalaSearchMode.Off;
            }

            set
            {
                SuspendEvents();
                this.cmbSearchMode.SelectedValue = value;
                ResumeEvents();
            }
        }
        /// <inheritdoc />
        public double Frequency
        {
            get
            {
                // The text is parsed on every read, so this reflects whatever is typed, even text
                // that has not passed validation.
                return ENFormat.StringToDouble(this.txtFrequency.Text, 2);
            }

            set
            {
                SuspendEvents();
                // Read as a .NET custom format, 0.0# keeps one or two decimals: 7 shows as 7.0 and
                // 12.5 as 12.5.
                this.txtFrequency.Text = ENFormat.DoubleToString(value, "0.0#");
                // A value set from code clears any error left from earlier typing.
                this.frequencyErrorProvider.SetError(this.txtFrequency, string.Empty);
                ResumeEvents();
            }
        }
        /// <inheritdoc />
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
        /// <inheritdoc />
        public MskBitRate BitRate
        {
            get
            {
                if (this.cmbBitRate.SelectedValue != null)
                {
                    return (MskBitRate)this.cmbBitRate.SelectedValue;
                }

                // With no selection the getter falls back to Bps100.
                return MskBitRate.Bps100;
            }

            set
            {
                SuspendEvents();
                this.cmbBitRate.SelectedValue = value;
                ResumeEvents();
            }
        }
        /// <summary>
        /// Label, box and unit label are shown or hidden together; the getter reports only the
        /// label's state.
        /// </summary>
        public Boolean FrequencyVisible
        {
            get { return this.lblFrquency.Visible; }
            set
            {
                this.lblFrquency.Visible = value;
                this.txtFrequency.Visible = value;
                this.lblFrequencyUnit.Visible = value;
            }
        }
        public Boolean BitRateVisible
        {
            get { return this.lblBitRate.Visible; }
            set
            {
                this.lblBitRate.Visible = value;
                this.cmbBitRate.Visible = value;
                this.lblBitRateUnit.Visible = value;
            }
        }

        private void OnFrequencyValidating(FrequencyValidationEventArgs e)
        {
            if (!EventsSuspended && this.FrequencyValidating != null)
            {
                this.FrequencyValidating(this, e);
            }
        }
        private void OnValueChanged(object sender, EventArgs e)
        {
            if (!EventsSuspended)
            {
                RaiseDataChangedEvent();
            }
        }
        /// <summary>
        /// Runs validation on each text change: valid text clears the error and raises the
        /// data-changed event, while invalid text shows the subscriber's message but is left in the
        /// box.
        /// </summary>
        private void OnFrequencyChanged(object sender, EventArgs e)
        {
            if (!EventsSuspended)
            {
                var ea = new FrequencyValidationEventArgs(this.Frequency);
                this.OnFrequencyValidating(ea);
                if (ea.Valid)
                {
                    this.frequencyErrorProvider.SetError(this.txtFrequency, string.Empty);
                    RaiseDataChangedEvent();
                }
                else
                {
                    this.frequencyErrorProvider.SetError(this.txtFrequency, ea.ValidationMessage);
                }
            }
        }
        /// <summary>
        /// Runs when the box validates: invalid text is replaced by the subscriber's
        /// LastValidFrequency, formatted as in the Frequency setter.
        /// </summary>
        private void OnFrequencyValidating(object sender, CancelEventArgs e)
        {
            if (!EventsSuspended)
            {
                var ea = new FrequencyValidationEventArgs(this.Frequency);
                this.OnFrequencyValidating(ea);
                if (ea.Valid)
                {
                    RaiseDataChangedEvent();
                }
                else
                {
                    this.txtFrequency.Text = ENFormat.DoubleToString(ea.LastValidFrequency, "0.0#");
                }

                // The error is cleared in both branches, since the box now holds either accepted
                // or restored text.
                this.frequencyErrorProvider.SetError(this.txtFrequency, string.Empty);
            }
        }
    }
}
