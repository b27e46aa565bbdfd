/*
 * Windows Forms subview that edits four GNSS processing settings: height aiding mode, integrity
 * accuracy limit, elevation mask angle and ionosphere activity level. Each setting lives in a
 * DirtyValue. Setting its initial value fires InitialValueChanged, and the matching handler copies
 * it into the control. A user edit writes Value, whose ValueChanged calls RaiseDataChangedEvent.
 * The view asks event subscribers to decide three things: whether a height aiding mode is
 * read-only, what text shows for it, and whether an accuracy limit is valid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation;
using Taltezo.ClientConfiguration.Windowed.View.Common;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.Services.Conversion;
using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    public class GnssProcessingView : BaseView, IGnssProcessingView
    {
        public event EventHandler<HeightAidingModeEventArgs> RequestHeightAidingModeTranslation;
        public event EventHandler<ReadOnlyHeightAidingModeEventArgs> ReadOnlyHeightAidingMode;
        public event EventHandler ReadOnlyAidModeClick;
        public event EventHandler<ValidationEventArgs<double>> AccuracyLimitValidationRequest;

        /// <summary>
        /// The DirtyValue handlers are attached before InitializeComponent wires the control events
        /// whose handlers write into these DirtyValues. The iono list and unit labels can only be
        /// filled afterwards, once the controls exist.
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

            _heightAidingModes = new Dictionary<HeightAidingType, string>();
            InitializeComponent();
            errorProvider.Icon = CaldeviaIcons.GetIcon(errorProvider.Icon);

            InitializeIonoActivityLevel();
            // Overwrites the designer's fixed "m" and "°" label texts with the current unit
            // strings.
            ChangeUnits();
        }

        /// <summary>
        /// Binds the combo to the dictionary, showing each entry's string and using its
        /// HeightAidingType key as SelectedValue. Selecting a mode by value can only match entries
        /// bound here.
        /// </summary>
        public IDictionary<HeightAidingType, String> HeightAidingModeDataSet
        {
            set
            {
                _heightAidingModes = value;
                aidedModeValue.DisplayMember = "Value";
                aidedModeValue.ValueMember = "Key";
                aidedModeValue.DataSource = DataSourceFromObject(value);
            }
        }

        private readonly DirtyValue<HeightAidingType> _heightAidingMode;
        public DirtyValue<HeightAidingType> HeightAidingMode
        {
            get { return _heightAidingMode; }
        }

        private IDictionary<HeightAidingType,string> _heightAidingModes; 

        /// <summary>
        /// The "0.00#" format gives two or three decimals, so 12.3456 shows as 12.346. The unit
        /// label is refreshed alongside.
        /// </summary>
        public double AidedHeight
        {
            set
            {
                aidedHeightValue.Text = UnitConversion.FormatDistance(value, "0.00#");
                aidedHeightUnitLabel.Text = UnitConversion.UnitDistance + " (height of NRP above sea level)";
            }
        }

        /// <summary>
        /// Changes the mode only when subscribers do not mark validMode read-only. Otherwise value,
        /// combo and layout stay as they were.
        /// </summary>
        public void ReleaseAdvancedSettings(HeightAidingType validMode)
        {
            if (AllowUserEdit(validMode))
            {
                HeightAidingMode.Value = validMode;
                aidedModeValue.SelectedValue = HeightAidingMode.Value;
                UpdateControls(HeightAidingMode.Value);
            }
        }

        /// <summary>
        /// A null SelectedValue, as when the combo has no selection, is stored as Off rather than
        /// left stale.
        /// </summary>
        private void OnAidModeChanged(object sender, EventArgs e)
        {
            if (aidedModeValue.SelectedValue != null)
            { 
                HeightAidingMode.Value = (HeightAidingType) aidedModeValue.SelectedValue;
            }
            else
            {
                HeightAidingMode.Value = HeightAidingType.Off;
            }
        }

        private void OnRequestHeightAidingModeTranslation(HeightAidingModeEventArgs e)
        {
            // With no subscribers the raise helpers do nothing, so the event args keep whatever
            // defaults their constructors gave them.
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
            if(ReadOnlyAidModeClick != null)
            {
                ReadOnlyAidModeClick(this, e);
            }
        }

        private readonly DirtyValue<double> _integrityAccLimit;
        public DirtyValue<double> IntegrityAccLimit
        {
            get { return _integrityAccLimit; }
        }

        /// <summary>
        /// Runs on every keystroke and only shows or clears the error mark, without committing the
        /// value.
        /// </summary>
        private void OnAccuracyLimitChanged(object sender, EventArgs e)
        {
            ValidateAccuracyLimit(false);
        }

        /// <summary>
        /// Runs when focus leaves the box and commits or reverts the value. It never sets e.Cancel,
        /// so focus is never held in the box.
        /// </summary>
        private void OnAccuracyLimitValidating(object sender, CancelEventArgs e)
        {
            ValidateAccuracyLimit(true);
        }

        private readonly DirtyValue<double> _elevationMaskAngle;
        public DirtyValue<double> ElevationMaskAngle
        {
            get { return _elevationMaskAngle; }
        }

        private readonly DirtyValue<IonoActivityLevel> _ionoActivityLevel;
        public DirtyValue<IonoActivityLevel> IonoActivityLevel
        {
            get { return _ionoActivityLevel; }
        }

        private void InitializeIonoActivityLevel()
        {
            ionoActivityLevelValue.Items.Clear();
            ionoActivityLevelValue.Items.Add(Windowed.Model.Submodel.Implementation.IonoActivityLevel.Normal);
            ionoActivityLevelValue.Items.Add(Windowed.Model.Submodel.Implementation.IonoActivityLevel.Medium);
            ionoActivityLevelValue.Items.Add(Windowed.Model.Submodel.Implementation.IonoActivityLevel.High);
        }

        /// <summary>
        /// Linear scan that stops at the first item equal to level. If none matches, the current
        /// selection is left unchanged.
        /// </summary>
        private void SelectIonoActivityLevel(Windowed.Model.Submodel.Implementation.IonoActivityLevel level)
        {
            bool found = false;
            
            for (int i = 0; !found && i < ionoActivityLevelValue.Items.Count; i++)
            {
                if ((Windowed.Model.Submodel.Implementation.IonoActivityLevel)ionoActivityLevelValue.Items[i] == level)
                {
                    ionoActivityLevelValue.SelectedIndex = i;
                    found = true;
                }
            }
        }

        /// <summary>
        /// The up-down works in decimal, from its minimum up to the designer Maximum of 90, and the
        /// model keeps a double.
        /// </summary>
        private void OnElevationMaskChanged(object sender, EventArgs e)
        {
            ElevationMaskAngle.Value = Convert.ToDouble(elevationMaskValue.Value);
        }

        /// <summary>
        /// SelectedIndex is -1 when nothing is selected, which is stored as Normal.
        /// </summary>
        private void OnIonoActivityLevelChanged(object sender, EventArgs e)
        {
            if (ionoActivityLevelValue.SelectedIndex >= 0)
            {
                IonoActivityLevel.Value = (Windowed.Model.Submodel.Implementation.IonoActivityLevel)ionoActivityLevelValue.Items[ionoActivityLevelValue.SelectedIndex];
            }
            else
            {
                IonoActivityLevel.Value = Windowed.Model.Submodel.Implementation.IonoActivityLevel.Normal;
            }
        }

        private void ChangeUnits()
        {
            aidedHeightUnitLabel.Text = UnitConversion.UnitDistance + " (height of NRP above sea level)";
            accLimUnit.Text = UnitConversion.UnitDistance;
            elevationMaskUnitLabel.Text = Angle.Unit(1.0);
        }

        /// <summary>
        /// Lets subscribers flag the mode read-only through the event args. The result is the
        /// inverse of that flag.
        /// </summary>
        private bool AllowUserEdit(HeightAidingType type)
        {
            var e = new ReadOnlyHeightAidingModeEventArgs(type);
            OnReadOnlyHeightAidingMode(e);
            return !e.ReadOnly;
        }

        /// <summary>
        /// lblAidMode and aidedModeValue sit at the same position, so Fixed swaps the combo for the
        /// clickable label and shows the aided height disabled. Filter and Off show the combo and
        /// hide the height fields. Any other value leaves visibility untouched.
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

        private void OnIonoActivityLevelInitialValueChanged(object sender, EventArgs e)
        {
            SelectIonoActivityLevel(IonoActivityLevel.Value);
        }

        private void OnElevationMaskAngleInitialValueChanged(object sender, EventArgs e)
        {
            // Writing the up-down fires OnElevationMaskChanged, which writes the same value back
            // into ElevationMaskAngle.Value.
            elevationMaskValue.Value = Convert.ToDecimal(ElevationMaskAngle.Value);
        }

        private void OnIntegrityAccLimitInitialValueChanged(object sender, EventArgs e)
        {
            // Setting Text fires TextChanged, so the newly loaded limit immediately runs a
            // non-committing validation pass.
            accLimValue.Text = UnitConversion.FormatDistance(IntegrityAccLimit.Value, "0.00");
        }

        /// <summary>
        /// For an editable mode the combo selection shows it. For a read-only mode, subscribers
        /// supply the text for the label that replaces the combo. The layout is updated in both
        /// cases.
        /// </summary>
        private void OnHeightAidingModeInitialValueChanged(object sender, EventArgs e)
        {
            if (AllowUserEdit(HeightAidingMode.Value))
            {
                aidedModeValue.SelectedValue = HeightAidingMode.Value;
            }
            else
            {
                var eArg = new HeightAidingModeEventArgs(HeightAidingMode.Value);
                OnRequestHeightAidingModeTranslation(eArg);
                lblAidMode.Text = eArg.HeightAidingText;
            }
            UpdateControls(HeightAidingMode.Value);
        }

        private void OnDataFieldChanged(object sender, EventArgs e)
        {
            RaiseDataChangedEvent();
        }

        /// <summary>
        /// Parses the text into the current distance unit and asks subscribers to validate it. When
        /// typing (useValue false), a valid value clears the error and an invalid one shows the
        /// subscriber's message. When leaving the box (useValue true), a valid value is committed.
        /// An invalid one is replaced by the last committed value, formatted "0.00".
        /// </summary>
        private void ValidateAccuracyLimit(bool useValue)
        {
            var value = UnitConversion.ParseDistance(accLimValue.Text);
            var validateEvent = new ValidationEventArgs<double>(value);
            OnAccuracyLimitValidationRequest(validateEvent);

            if(validateEvent.ValidationResult)
            {
                if(useValue)
                {
                    IntegrityAccLimit.Value = value;
                }
                SetError(accLimValue, string.Empty);
            }
            else
            {
                if (useValue)
                {
                    // Rewriting Text triggers another TextChanged validation of the restored
                    // value. The SetError that follows clears any mark that pass left.
                    accLimValue.Text = UnitConversion.FormatDistance(IntegrityAccLimit.Value, "0.00");
                    SetError(accLimValue, String.Empty);
                }
                else
                {
                    SetError(accLimValue, validateEvent.Message);
                }
            }
        }

        private void OnAccuracyLimitValidationRequest(ValidationEventArgs<double> e)
        {
            if(AccuracyLimitValidationRequest != null)
            {
                AccuracyLimitValidationRequest(this, e);
            }
        }

        /// <summary>
        /// An empty message clears the error mark. The icon is put left of the control.
        /// </summary>
        private void SetError(Control control, string errorMessage)
        {
            errorProvider.SetError(control, errorMessage);
            errorProvider.SetIconAlignment(control, ErrorIconAlignment.MiddleLeft);
        }

        /// <summary>
        /// components owns toolTip1 and errorProvider, so disposing it releases both.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout for the four group boxes. accLimValue's TextChanged and Validating
        /// handlers drive accuracy validation, and lblAidMode's Click forwards to
        /// ReadOnlyAidModeClick. Layout is suspended while the controls are added and resumed at
        /// the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.heightAidingGroupBox = new CaldeviaGroupBox();
            this.lblAidMode = new CaldeviaLabel();
            this.aidedHeightValue = new CaldeviaLimitedTextBox();
            this.lblAidedHeight = new CaldeviaLabel();
            this.aidedModeValue = new CaldeviaComboBox();
            this.stxLabel1 = new CaldeviaLabel();
            this.aidedHeightUnitLabel = new CaldeviaLabel();
            this.svMaskingGroupBox = new CaldeviaGroupBox();
            this.elevationMaskUnitLabel = new CaldeviaLabel();
            this.elevationMaskValue = new CaldeviaNumericUpDown();
            this.stxLabel3 = new CaldeviaLabel();
            this.ionoGroupBox = new CaldeviaGroupBox();
            this.ionoActivityLevelValue = new CaldeviaComboBox();
            this.stxLabel4 = new CaldeviaLabel();
            this.integrityGroupBox = new CaldeviaGroupBox();
            this.accLimValue = new CaldeviaLimitedTextBox();
            this.stxLabel6 = new CaldeviaLabel();
            this.accLimUnit = new CaldeviaLabel();
            this.toolTip1 = new ToolTip(this.components);
            this.errorProvider = new ErrorProvider(this.components);
            this.heightAidingGroupBox.SuspendLayout();
            this.svMaskingGroupBox.SuspendLayout();
            ((ISupportInitialize)(this.elevationMaskValue)).BeginInit();
            this.ionoGroupBox.SuspendLayout();
            this.integrityGroupBox.SuspendLayout();
            ((ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // heightAidingGroupBox
            // 
            this.heightAidingGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.heightAidingGroupBox.Controls.Add(this.lblAidMode);
            this.heightAidingGroupBox.Controls.Add(this.aidedHeightValue);
            this.heightAidingGroupBox.Controls.Add(this.lblAidedHeight);
            this.heightAidingGroupBox.Controls.Add(this.aidedModeValue);
            this.heightAidingGroupBox.Controls.Add(this.stxLabel1);
            this.heightAidingGroupBox.Controls.Add(this.aidedHeightUnitLabel);
            this.heightAidingGroupBox.FontType = CaldeviaFontTypes.Normal;
            this.heightAidingGroupBox.Location = new Point(3, 3);
            this.heightAidingGroupBox.Name = "heightAidingGroupBox";
            this.heightAidingGroupBox.Size = new Size(568, 52);
            this.heightAidingGroupBox.TabIndex = 0;
            this.heightAidingGroupBox.TabStop = false;
            this.heightAidingGroupBox.Text = "Height aiding";
            // 
            // lblAidMode
            // 
            this.lblAidMode.BackColor = Color.FromArgb(239, 239, 239);
            this.lblAidMode.BorderStyle = BorderStyle.Fixed3D;
            this.lblAidMode.FontColour = CaldeviaColourTypes.Value;
            this.lblAidMode.FontType = CaldeviaFontTypes.Normal;
            this.lblAidMode.ForeColor = Color.Black;
            this.lblAidMode.Location = new Point(124, 18);
            this.lblAidMode.Name = "lblAidMode";
            this.lblAidMode.Size = new Size(92, 23);
            this.lblAidMode.TabIndex = 4;
            this.lblAidMode.Text = "Fixed";
            this.lblAidMode.TextAlign = ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip(this.lblAidMode, "Fixed height aiding (advanced). Click to change.");
            this.lblAidMode.Click += new EventHandler(this.OnReadOnlyAidModeClick);
            // 
            // aidedHeightValue
            // 
            this.aidedHeightValue.BackColor = Color.White;
            this.aidedHeightValue.Enabled = false;
            this.aidedHeightValue.Font = new Font("Arial", 9F);
            this.aidedHeightValue.FontType = CaldeviaFontTypes.Normal;
            this.aidedHeightValue.ForeColor = Color.Black;
            this.aidedHeightValue.Location = new Point(342, 19);
            this.aidedHeightValue.MaxLength = 10;
            this.aidedHeightValue.Name = "aidedHeightValue";
            this.aidedHeightValue.RegexPattern = "^[\\.\\d]$";
            this.aidedHeightValue.Size = new Size(100, 21);
            this.aidedHeightValue.TabIndex = 1;
            this.aidedHeightValue.TextAlign = HorizontalAlignment.Right;
            // 
            // lblAidedHeight
            // 
            this.lblAidedHeight.AutoSize = true;
            this.lblAidedHeight.BackColor = Color.FromArgb(239, 239, 239);
            this.lblAidedHeight.FontColour = CaldeviaColourTypes.Label;
            this.lblAidedHeight.FontType = CaldeviaFontTypes.Normal;
            this.lblAidedHeight.ForeColor = Color.Black;
            this.lblAidedHeight.Location = new Point(261, 22);
            this.lblAidedHeight.Name = "lblAidedHeight";
            this.lblAidedHeight.Size = new Size(75, 15);
            this.lblAidedHeight.TabIndex = 1;
            this.lblAidedHeight.Text = "Aided height";
            this.lblAidedHeight.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // aidedModeValue
            // 
            this.aidedModeValue.BackColor = Color.White;
            this.aidedModeValue.DropDownStyle = ComboBoxStyle.DropDownList;
            this.aidedModeValue.Font = new Font("Arial", 9F);
            this.aidedModeValue.ForeColor = Color.Black;
            this.aidedModeValue.FormattingEnabled = true;
            this.aidedModeValue.Location = new Point(124, 18);
            this.aidedModeValue.Name = "aidedModeValue";
            this.aidedModeValue.Size = new Size(92, 23);
            this.aidedModeValue.TabIndex = 0;
            this.toolTip1.SetToolTip(this.aidedModeValue, "Select height aiding mode. See Installation manual for more information.");
            this.aidedModeValue.SelectedIndexChanged += new EventHandler(this.OnAidModeChanged);
            // 
            // stxLabel1
            // 
            this.stxLabel1.AutoSize = true;
            this.stxLabel1.BackColor = Color.FromArgb(239, 239, 239);
            this.stxLabel1.FontColour = CaldeviaColourTypes.Label;
            this.stxLabel1.FontType = CaldeviaFontTypes.Normal;
            this.stxLabel1.ForeColor = Color.Black;
            this.stxLabel1.Location = new Point(6, 22);
            this.stxLabel1.Name = "stxLabel1";
            this.stxLabel1.Size = new Size(59, 15);
            this.stxLabel1.TabIndex = 0;
            this.stxLabel1.Text = "Aid mode";
            this.stxLabel1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // aidedHeightUnitLabel
            // 
            this.aidedHeightUnitLabel.AutoSize = true;
            this.aidedHeightUnitLabel.BackColor = Color.FromArgb(239, 239, 239);
            this.aidedHeightUnitLabel.FontColour = CaldeviaColourTypes.Label;
            this.aidedHeightUnitLabel.FontType = CaldeviaFontTypes.Normal;
            this.aidedHeightUnitLabel.ForeColor = Color.Black;
            this.aidedHeightUnitLabel.Location = new Point(444, 22);
            this.aidedHeightUnitLabel.Name = "aidedHeightUnitLabel";
            this.aidedHeightUnitLabel.Size = new Size(114, 15);
            this.aidedHeightUnitLabel.TabIndex = 3;
            this.aidedHeightUnitLabel.Text = "m (above sea level)";
            this.aidedHeightUnitLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // svMaskingGroupBox
            // 
            this.svMaskingGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.svMaskingGroupBox.Controls.Add(this.elevationMaskUnitLabel);
            this.svMaskingGroupBox.Controls.Add(this.elevationMaskValue);
            this.svMaskingGroupBox.Controls.Add(this.stxLabel3);
            this.svMaskingGroupBox.FontType = CaldeviaFontTypes.Normal;
            this.svMaskingGroupBox.Location = new Point(3, 61);
            this.svMaskingGroupBox.Name = "svMaskingGroupBox";
            this.svMaskingGroupBox.Size = new Size(568, 56);
            this.svMaskingGroupBox.TabIndex = 1;
            this.svMaskingGroupBox.TabStop = false;
            this.svMaskingGroupBox.Text = "SV masking";
            // 
            // elevationMaskUnitLabel
            // 
            this.elevationMaskUnitLabel.AutoSize = true;
            this.elevationMaskUnitLabel.BackColor = Color.FromArgb(239, 239, 239);
            this.elevationMaskUnitLabel.FontColour = CaldeviaColourTypes.Label;
            this.elevationMaskUnitLabel.FontType = CaldeviaFontTypes.Normal;
            this.elevationMaskUnitLabel.ForeColor = Color.Black;
            this.elevationMaskUnitLabel.Location = new Point(222, 20);
            this.elevationMaskUnitLabel.Name = "elevationMaskUnitLabel";
            this.elevationMaskUnitLabel.Size = new Size(12, 15);
            this.elevationMaskUnitLabel.TabIndex = 2;
            this.elevationMaskUnitLabel.Text = "°";
            this.elevationMaskUnitLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // elevationMaskValue
            // 
            this.elevationMaskValue.BackColor = Color.White;
            this.elevationMaskValue.ForeColor = Color.Black;
            this.elevationMaskValue.Location = new Point(124, 17);
            this.elevationMaskValue.Maximum = new decimal(new int[] { 90, 0, 0, 0 });
            this.elevationMaskValue.Name = "elevationMaskValue";
            this.elevationMaskValue.Size = new Size(92, 20);
            this.elevationMaskValue.TabIndex = 0;
            this.elevationMaskValue.TextAlign = HorizontalAlignment.Right;
            this.elevationMaskValue.Value = new decimal(new int[] { 5, 0, 0, 0 });
            this.elevationMaskValue.ValueChanged += new EventHandler(this.OnElevationMaskChanged);
            // 
            // stxLabel3
            // 
            this.stxLabel3.AutoSize = true;
            this.stxLabel3.BackColor = Color.FromArgb(239, 239, 239);
            this.stxLabel3.FontColour = CaldeviaColourTypes.Label;
            this.stxLabel3.FontType = CaldeviaFontTypes.Normal;
            this.stxLabel3.ForeColor = Color.Black;
            this.stxLabel3.Location = new Point(6, 20);
            this.stxLabel3.Name = "stxLabel3";
            this.stxLabel3.Size = new Size(91, 15);
            this.stxLabel3.TabIndex = 0;
            this.stxLabel3.Text = "Elevation mask";
            this.stxLabel3.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // ionoGroupBox
            // 
            this.ionoGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ionoGroupBox.Controls.Add(this.ionoActivityLevelValue);
            this.ionoGroupBox.Controls.Add(this.stxLabel4);
            this.ionoGroupBox.FontType = CaldeviaFontTypes.Normal;
            this.ionoGroupBox.Location = new Point(0, 183);
            this.ionoGroupBox.Name = "ionoGroupBox";
            this.ionoGroupBox.Size = new Size(568, 54);
            this.ionoGroupBox.TabIndex = 3;
            this.ionoGroupBox.TabStop = false;
            this.ionoGroupBox.Text = "Ionosphere";
            // 
            // ionoActivityLevelValue
            // 
            this.ionoActivityLevelValue.BackColor = Color.White;
            this.ionoActivityLevelValue.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ionoActivityLevelValue.Font = new Font("Arial", 9F);
            this.ionoActivityLevelValue.ForeColor = Color.Black;
            this.ionoActivityLevelValue.FormattingEnabled = true;
            this.ionoActivityLevelValue.Location = new Point(124, 18);
            this.ionoActivityLevelValue.Name = "ionoActivityLevelValue";
            this.ionoActivityLevelValue.Size = new Size(92, 23);
            this.ionoActivityLevelValue.TabIndex = 0;
            this.ionoActivityLevelValue.SelectedIndexChanged += new EventHandler(this.OnIonoActivityLevelChanged);
            // 
            // stxLabel4
            // 
            this.stxLabel4.AutoSize = true;
            this.stxLabel4.BackColor = Color.FromArgb(239, 239, 239);
            this.stxLabel4.FontColour = CaldeviaColourTypes.Label;
            this.stxLabel4.FontType = CaldeviaFontTypes.Normal;
            this.stxLabel4.ForeColor = Color.Black;
            this.stxLabel4.Location = new Point(6, 22);
            this.stxLabel4.Name = "stxLabel4";
            this.stxLabel4.Size = new Size(108, 15);
            this.stxLabel4.TabIndex = 1;
            this.stxLabel4.Text = "Ionosphere activity";
            this.stxLabel4.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // integrityGroupBox
            // 
            this.integrityGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.integrityGroupBox.Controls.Add(this.accLimValue);
            this.integrityGroupBox.Controls.Add(this.stxLabel6);
            this.integrityGroupBox.Controls.Add(this.accLimUnit);
            this.integrityGroupBox.FontType = CaldeviaFontTypes.Normal;
            this.integrityGroupBox.Location = new Point(3, 123);
            this.integrityGroupBox.Name = "integrityGroupBox";
            this.integrityGroupBox.Size = new Size(568, 54);
            this.integrityGroupBox.TabIndex = 2;
            this.integrityGroupBox.TabStop = false;
            this.integrityGroupBox.Text = "Integrity";
            // 
            // accLimValue
            // 
            this.accLimValue.BackColor = Color.White;
            this.accLimValue.Font = new Font("Arial", 9F);
            this.accLimValue.FontType = CaldeviaFontTypes.Normal;
            this.accLimValue.ForeColor = Color.Black;
            this.accLimValue.Location = new Point(124, 19);
            this.accLimValue.MaxLength = 10;
            this.accLimValue.Name = "accLimValue";
            this.accLimValue.RegexPattern = "^[\\.\\d]$";
            this.accLimValue.Size = new Size(92, 21);
            this.accLimValue.TabIndex = 0;
            this.accLimValue.TextAlign = HorizontalAlignment.Right;
            this.accLimValue.TextChanged += new EventHandler(this.OnAccuracyLimitChanged);
            this.accLimValue.Validating += new CancelEventHandler(this.OnAccuracyLimitValidating);
            // 
            // stxLabel6
            // 
            this.stxLabel6.AutoSize = true;
            this.stxLabel6.BackColor = Color.FromArgb(239, 239, 239);
            this.stxLabel6.FontColour = CaldeviaColourTypes.Label;
            this.stxLabel6.FontType = CaldeviaFontTypes.Normal;
            this.stxLabel6.ForeColor = Color.Black;
            this.stxLabel6.Location = new Point(6, 22);
            this.stxLabel6.Name = "stxLabel6";
            this.stxLabel6.Size = new Size(83, 15);
            this.stxLabel6.TabIndex = 1;
            this.stxLabel6.Text = "Accuracy level";
            this.stxLabel6.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // accLimUnit
            // 
            this.accLimUnit.AutoSize = true;
            this.accLimUnit.BackColor = Color.FromArgb(239, 239, 239);
            this.accLimUnit.FontColour = CaldeviaColourTypes.Label;
            this.accLimUnit.FontType = CaldeviaFontTypes.Normal;
            this.accLimUnit.ForeColor = Color.Black;
            this.accLimUnit.Location = new Point(222, 22);
            this.accLimUnit.Name = "accLimUnit";
            this.accLimUnit.Size = new Size(18, 15);
            this.accLimUnit.TabIndex = 5;
            this.accLimUnit.Text = "m";
            this.accLimUnit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // GnssProcessingView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.integrityGroupBox);
            this.Controls.Add(this.ionoGroupBox);
            this.Controls.Add(this.heightAidingGroupBox);
            this.Controls.Add(this.svMaskingGroupBox);
            this.Name = "GnssProcessingView";
            this.Size = new Size(574, 242);
            this.heightAidingGroupBox.ResumeLayout(false);
            this.heightAidingGroupBox.PerformLayout();
            this.svMaskingGroupBox.ResumeLayout(false);
            this.svMaskingGroupBox.PerformLayout();
            ((ISupportInitialize)(this.elevationMaskValue)).EndInit();
            this.ionoGroupBox.ResumeLayout(false);
            this.ionoGroupBox.PerformLayout();
            this.integrityGroupBox.ResumeLayout(false);
            this.integrityGroupBox.PerformLayout();
            ((ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Container for the non-visual components created in InitializeComponent, disposed in
        /// Dispose.
        /// </summary>
        private IContainer components;
        private CaldeviaGroupBox heightAidingGroupBox;
        private CaldeviaGroupBox svMaskingGroupBox;
        private CaldeviaLabel lblAidedHeight;
        private CaldeviaComboBox aidedModeValue;
        private CaldeviaLabel stxLabel1;
        private CaldeviaLimitedTextBox aidedHeightValue;
        private CaldeviaLabel aidedHeightUnitLabel;
        private CaldeviaLabel elevationMaskUnitLabel;
        private CaldeviaNumericUpDown elevationMaskValue;
        private CaldeviaLabel stxLabel3;
        private CaldeviaGroupBox ionoGroupBox;
        private CaldeviaComboBox ionoActivityLevelValue;
        private CaldeviaLabel stxLabel4;
        private CaldeviaGroupBox integrityGroupBox;
        private CaldeviaLabel accLimUnit;
        private CaldeviaLimitedTextBox accLimValue;
        private CaldeviaLabel stxLabel6;
        private CaldeviaLabel lblAidMode;
        private ToolTip toolTip1;
        private ErrorProvider errorProvider;
    }
}
