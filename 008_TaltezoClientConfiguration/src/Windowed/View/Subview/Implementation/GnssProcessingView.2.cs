/*
 * Edits five GNSS processing settings (height aiding mode, integrity accuracy limit, elevation
 * mask, ionosphere activity level and RTK search mode), each held in a DirtyValue that callers
 * seed and read. Data moves both ways: when a DirtyValue's initial value is set, its
 * InitialValueChanged handler pushes it into the matching control, and when the user changes a
 * control, its handler writes Value back, whose ValueChanged raises the base view's data-changed
 * event. Decisions the view cannot make are delegated through events: whether a height aiding mode
 * is read-only, the text shown for a read-only mode, and whether an accuracy limit is acceptable.
 * The accuracy limit is committed only when its text box validates; typing only updates the error
 * icon.
 */
namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Taltezo.ClientConfiguration.Common;
    using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
    using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
    using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
    using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
    using Taltezo.UI.Drawing;
    using Taltezo.Services.Conversion;
    
    public partial class GnssProcessingView : BaseView, IGnssProcessingView
    {
        private DirtyValue<HeightAidingType> _heightAidingMode;
        private DirtyValue<double> _integrityAccLimit;
        private DirtyValue<double> _elevationMaskAngle;
        private DirtyValue<IonoActivityLevel> _ionoActivityLevel;
        private DirtyValue<RtkSearchMode> _rtkSearchMode;

        public event EventHandler<HeightAidingModeEventArgs> RequestHeightAidingModeTranslation;
        public event EventHandler<ReadOnlyHeightAidingModeEventArgs> ReadOnlyHeightAidingMode;
        public event EventHandler ReadOnlyAidModeClick;
        public event EventHandler<ValidationEventArgs<double>> AccuracyLimitValidationRequest;

        /// <summary>
        /// The DirtyValues are created and subscribed before InitializeComponent wires control
        /// events to handlers that write into them, so any control event raised from then on finds
        /// them non-null.
        /// </summary>
        public GnssProcessingView()
        {
            _heightAidingMode = new DirtyValue<HeightAidingType>();
            _heightAidingMode.InitialValueChanged += OnHeightAidingModeInitialValueChanged;
            _heightAidingMode.ValueChanged += OnDataFieldChanged;

            _integrityAccLimit = new DirtyValue<double>();
            _integrityAccLimit.InitialValueChanged += OnIntegrityAccLimitInitialValueChanged;
            _integrityAccLimit.ValueChanged += OnDataFieldChanged;

            _elevationMaskAngle = new DirtyValue<double>();
            _elevationMaskAngle.InitialValueChanged += OnElevationMaskAngleInitialValueChanged;
            _elevationMaskAngle.ValueChanged += OnDataFieldChanged;

            _ionoActivityLevel = new DirtyValue<IonoActivityLevel>();
            _ionoActivityLevel.InitialValueChanged += OnIonoActivityLevelInitialValueChanged;
            _ionoActivityLevel.ValueChanged += OnDataFieldChanged;

            _rtkSearchMode = new DirtyValue<RtkSearchMode>();
            _rtkSearchMode.InitialValueChanged += OnRtkSearchModeInitialValueChanged;
            _rtkSearchMode.ValueChanged += OnDataFieldChanged;

            InitializeComponent();

            // Runs after InitializeComponent because errorProvider is created there; the designer
            // icon is passed in and replaced by whatever GetIcon returns.
            errorProvider.Icon = CaldeviaIcons.GetIcon(errorProvider.Icon);

            InitializeIonoActivityLevel();
            InitializeRtkSearchMode();

            // Replaces the designer's fixed unit texts with the currently selected distance and
            // angle units.
            ChangeUnits();
        }

        public IDictionary<HeightAidingType, string> HeightAidingModeDataSet
        {
            // DisplayMember and ValueMember are set before DataSource so the binding shows each
            // pair's Value and returns its Key as SelectedValue; binding may move the selection
            // and so run OnAidModeChanged.
            set
            {
                aidedModeValue.DisplayMember = "Value";
                aidedModeValue.ValueMember = "Key";
                aidedModeValue.DataSource = DataSourceFromObject(value);
            }
        }

        public DirtyValue<HeightAidingType> HeightAidingMode
        {
            get
            {
                return _heightAidingMode;
            }
        }

        public double AidedHeight
        {
            set
            {
                // The "0.00#" pattern asks for two to three decimals, so 12.5 shows as 12.50 and
                // 12.3456 as 12.346; the unit label is refreshed because the distance unit may
                // have changed since construction.
                aidedHeightValue.Text = UnitConversion.FormatDistance(value, "0.00#");
                aidedHeightUnitLabel.Text = UnitConversion.UnitDistance + " (height of NRP above sea level)";
            }
        }

        /// <summary>
        /// With no selection, for example before a data source is bound, the mode falls back to Off
        /// rather than leaving the previous value.
        /// </summary>
        private void OnAidModeChanged(object sender, EventArgs e)
        {
            if (aidedModeValue.SelectedValue != null)
            {
                HeightAidingMode.Value = (HeightAidingType)aidedModeValue.SelectedValue;
            }
            else
            {
                HeightAidingMode.Value = HeightAidingType.Off;
            }
        }

        private void OnRequestHeightAidingModeTranslation(HeightAidingModeEventArgs e)
        {
            if (RequestHeightAidingModeTranslation != null)
            {
                RequestHeightAidingModeTranslation(this, e);
            }
        }

        private void OnReadOnlyHeightAidingMode(ReadOnlyHeightAidingModeEventArgs e)
        {
            if (ReadOnlyHeightAidingMode != null)
            {
                ReadOnlyHeightAidingMode(this, e);
            }
        }

        private void OnReadOnlyAidModeClick(object sender, EventArgs e)
        {
            if (ReadOnlyAidModeClick != null)
            {
                ReadOnlyAidModeClick(this, e);
            }
        }
        
        public DirtyValue<double> IntegrityAccLimit
        {
            get
            {
                return _integrityAccLimit;
            }
        }

        /// <summary>
        /// Runs on every keystroke with useValue false, so it only shows or clears the error and
        /// never commits the value.
        /// </summary>
        private void OnAccuracyLimitChanged(object sender, EventArgs e)
        {
            ValidateAccuracyLimit(false);
        }

        /// <summary>
        /// Runs when focus leaves the box; the event is never cancelled, so focus always moves on
        /// and an invalid entry is reverted instead.
        /// </summary>
        private void OnAccuracyLimitValidating(object sender, CancelEventArgs e)
        {
            ValidateAccuracyLimit(true);
        }

        public DirtyValue<double> ElevationMaskAngle
        {
            get
            {
                return _elevationMaskAngle;
            }
        }

        private void OnElevationMaskChanged(object sender, EventArgs e)
        {
            // The control's range of 0 to 90 with its default minimum bounds the angle written
            // here.
            ElevationMaskAngle.Value = Convert.ToDouble(elevationMaskValue.Value);
        }

        public DirtyValue<IonoActivityLevel> IonoActivityLevel
        {
            get
            {
                return _ionoActivityLevel;
            }
        }

        private void InitializeIonoActivityLevel()
        {
            ionoActivityLevelValue.Items.Clear();

            ionoActivityLevelValue.Items.Add(Model.Submodel.Implementation.IonoActivityLevel.Normal);
            ionoActivityLevelValue.Items.Add(Model.Submodel.Implementation.IonoActivityLevel.Medium);
            ionoActivityLevelValue.Items.Add(Model.Submodel.Implementation.IonoActivityLevel.High);
        }

        /// <summary>
        /// Linear search that stops at the first matching item; if no item matches, the current
        /// selection is left unchanged. Changing SelectedIndex raises SelectedIndexChanged, which
        /// writes the same level back through OnIonoActivityLevelChanged.
        /// </summary>
        private void SelectIonoActivityLevel(IonoActivityLevel level)
        {
            bool found = false;

            for (int index = 0; !found && index < ionoActivityLevelValue.Items.Count; index++)
            {
                if ((IonoActivityLevel)ionoActivityLevelValue.Items[index] == level)
                {
                    ionoActivityLevelValue.SelectedIndex = index;
                    found = true;
                }
            }
        }

        private void OnIonoActivityLevelChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected; that case stores Normal.
            if (ionoActivityLevelValue.SelectedIndex >= 0)
            {
                IonoActivityLevel.Value = (IonoActivityLevel)ionoActivityLevelValue.Items[ionoActivityLevelValue.SelectedIndex];
            }
            else
            {
                IonoActivityLevel.Value = Model.Submodel.Implementation.IonoActivityLevel.Normal;
            }
        }

        public DirtyValue<RtkSearchMode> RtkSearchMode
        {
            get
            {
                return _rtkSearchMode;
            }
        }

        public bool ShowRtkView
        {
            get
            {
                // Visible reads false while any parent is hidden, so this can return false right
                // after being set to true.
                return rtkGroupBox.Visible;
            }

            set
            {
                rtkGroupBox.Visible = value;
            }
        }

        private void InitializeRtkSearchMode()
        {
            rtkSearchModeValue.Items.Clear();

            rtkSearchModeValue.Items.Add(Model.Submodel.Implementation.RtkSearchMode.SAFE);
            rtkSearchModeValue.Items.Add(Model.Submodel.Implementation.RtkSearchMode.NORMAL);
            rtkSearchModeValue.Items.Add(Model.Submodel.Implementation.RtkSearchMode.FAST);
        }

        /// <summary>
        /// Same first-match search as SelectIonoActivityLevel; an unmatched mode leaves the
        /// selection as it is.
        /// </summary>
        private void SelectRtkSearchMode(RtkSearchMode mode)
        {
            bool found = false;

            for (int index = 0; !found && index < rtkSearchModeValue.Items.Count; index++)
            {
                if ((RtkSearchMode)rtkSearchModeValue.Items[index] == mode)
                {
                    rtkSearchModeValue.SelectedIndex = index;
                    found = true;
                }
            }
        }

        private void OnRtkSearchModeChanged(object sender, EventArgs e)
        {
            if (rtkSearchModeValue.SelectedIndex >= 0)
            {
                RtkSearchMode.Value = (RtkSearchMode)rtkSearchModeValue.Items[rtkSearchModeValue.SelectedIndex];
            }
            else
            {
                // With no selection the stored mode falls back to NORMAL.
                RtkSearchMode.Value = Model.Submodel.Implementation.RtkSearchMode.NORMAL;
            }
        }

        private void ChangeUnits()
        {
            aidedHeightUnitLabel.Text = UnitConversion.UnitDistance + " (height of NRP above sea level)";
            accLimUnit.Text = UnitConversion.UnitDistance;
            elevationMaskUnitLabel.Text = Angle.Unit(1.0);
        }

        /// <summary>
        /// Handlers decide by setting ReadOnly on the shared args object; the result is the inverse
        /// of what they leave there.
        /// </summary>
        private bool AllowUserEdit(HeightAidingType type)
        {
            ReadOnlyHeightAidingModeEventArgs args = new ReadOnlyHeightAidingModeEventArgs(type);
            OnReadOnlyHeightAidingMode(args);
            return !args.ReadOnly;
        }

        /// <summary>
        /// The read-only label and the combo box sit at the same position, so Fixed swaps the combo
        /// box for the label and shows the disabled aided height. Filter and Off hide all height
        /// controls except the combo box, and any other value leaves the controls as they are.
        /// </summary>
        private void UpdateControls(HeightAidingType type)
        {
            switch (type)
            {
                case HeightAidingType.Fixed:
                    aidedModeValue.Visible = false;
                    lblAidMode.Visible = true;
                    aidedHeightUnitLabel.Visible = true;
                    aidedHeightValue.Visible = true;
                    aidedHeightValue.Enabled = false;
                    lblAidedHeight.Visible = true;

                    toolTip1.SetToolTip(lblAidMode, "Height aiding is set to a fixed value in Advanced configuration. Click to change");

                    break;
                case HeightAidingType.Filter:
                    aidedModeValue.Visible = true;
                    lblAidMode.Visible = false;
                    aidedHeightUnitLabel.Visible = false;
                    aidedHeightValue.Visible = false;
                    lblAidedHeight.Visible = false;
                    break;
                case HeightAidingType.Off:
                    aidedModeValue.Visible = true;
                    lblAidMode.Visible = false;
                    aidedHeightUnitLabel.Visible = false;
                    aidedHeightValue.Visible = false;
                    lblAidedHeight.Visible = false;
                    break;
            }
        }

        private void OnRtkSearchModeInitialValueChanged(object sender, EventArgs e)
        {
            SelectRtkSearchMode(this.RtkSearchMode.Value);
        }

        private void OnIonoActivityLevelInitialValueChanged(object sender, EventArgs e)
        {
            SelectIonoActivityLevel(this.IonoActivityLevel.Value);
        }

        private void OnElevationMaskAngleInitialValueChanged(object sender, EventArgs e)
        {
            // Setting a NumericUpDown value outside 0 to 90 throws ArgumentOutOfRangeException, so
            // a stored angle of 95 fails here; an in-range change raises ValueChanged and writes
            // the angle back through OnElevationMaskChanged.
            elevationMaskValue.Value = Convert.ToDecimal(ElevationMaskAngle.Value);
        }

        private void OnIntegrityAccLimitInitialValueChanged(object sender, EventArgs e)
        {
            // Setting Text raises TextChanged, so the seeded value is checked at once and an error
            // icon appears if it is rejected.
            accLimValue.Text = UnitConversion.FormatDistance(IntegrityAccLimit.Value, "0.00");
        }

        /// <summary>
        /// An editable mode is shown by selecting it in the combo box; a read-only mode gets
        /// display text from RequestHeightAidingModeTranslation in the label. UpdateControls then
        /// picks which of the two is visible.
        /// </summary>
        private void OnHeightAidingModeInitialValueChanged(object sender, EventArgs e)
        {
            if (AllowUserEdit(this.HeightAidingMode.Value))
            {
                aidedModeValue.SelectedValue = this.HeightAidingMode.Value;
            }
            else
            {
                HeightAidingModeEventArgs eventarg = new HeightAidingModeEventArgs(this.HeightAidingMode.Value);
                OnRequestHeightAidingModeTranslation(eventarg);
                lblAidMode.Text = eventarg.HeightAidingText;
            }

            UpdateControls(this.HeightAidingMode.Value);
        }

        /// <summary>
        /// Shared ValueChanged handler for all five DirtyValues.
        /// </summary>
        private void OnDataFieldChanged(object sender, EventArgs e)
        {
            this.RaiseDataChangedEvent();
        }
        
        private void ValidateAccuracyLimit(bool useValue)
        {
            // The text is parsed in the current distance unit before anything is validated, so
            // handlers receive a number and not raw text.
            double value = UnitConversion.ParseDistance(accLimValue.Text, 2);

            ValidationEventArgs<double> e = new ValidationEventArgs<double>(value);
            OnAccuracyLimitValidationRequest(e);

            if (e.ValidationResult)
            {
                if (useValue)
                {
                    IntegrityAccLimit.Value = value;
                }

                SetError(accLimValue, string.Empty);
            }
            else
            {
                // On focus loss an invalid entry is replaced by the last committed value. That
                // Text change re-enters this method through TextChanged with useValue false and
                // may set an error, so the error is cleared after the reset.
                if (useValue)
                {
                    accLimValue.Text = UnitConversion.FormatDistance(IntegrityAccLimit.Value, "0.00");
                    SetError(accLimValue, string.Empty);
                }
                else
                {
                    SetError(accLimValue, e.Message);
                }
            }
        }

        private void OnAccuracyLimitValidationRequest(ValidationEventArgs<double> e)
        {
            if (AccuracyLimitValidationRequest != null)
            {
                AccuracyLimitValidationRequest(this, e);
            }
        }
        
        private void SetError(Control control, string errorMessage)
        {
            // An empty message clears the icon; alignment is reapplied on each call so the icon
            // sits to the left of the control.
            errorProvider.SetError(control, errorMessage);
            errorProvider.SetIconAlignment(control, ErrorIconAlignment.MiddleLeft);
        }
    }
}
