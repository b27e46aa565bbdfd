/*
 * A Windows Forms user control for editing the GNSS attitude settings: a maximum and an average
 * pitch/roll angle, plus a GLONASS option for RTK. Each setting is held in a DirtyValue. When a
 * DirtyValue's initial value changes, its Value is written into the matching control. When the
 * user types into an angle box, the view raises a validation request event that a subscriber fills
 * in. A failing value shows an error while typing. On leaving the box, a passing value is
 * committed to the DirtyValue and a failing one is replaced with the last committed value. Any
 * change to a DirtyValue's Value raises the base data-changed event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Common;
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.ClientConfiguration.Windowed.View.Subview.Interface;
using Taltezo.Services;
using Taltezo.Services.Conversion;
using Taltezo.Services.i18n;
using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    public class GnssAttitudeProcessingView : BaseView, IGnssAttitudeProcessingView
    {
        /// <summary>
        /// Format string for ENFormat.DoubleToString. The custom format "0" writes no decimal
        /// places, so 15.4 is shown as "15".
        /// </summary>
        private const string FORMAT = "0";
        /// <summary>
        /// Precision passed to ENFormat.StringToDouble when the text boxes are parsed; it pairs
        /// with FORMAT so that angles are handled as whole numbers.
        /// </summary>
        private const int PRECISION = 0;

        /// <summary>
        /// These are created once in the constructor and exposed through read-only properties, so
        /// callers set their values but cannot replace the instances.
        /// </summary>
        private readonly DirtyValue<double> _maxPitchRollAngles;
        private readonly DirtyValue<double> _averagePitchRollAngles;
        private readonly DirtyValue<RtkGlonassOption> _rtkGlonassOption;

        /// <summary>
        /// Occurs when the max pitch and roll angle value should be validated.
        /// </summary>
        public event EventHandler<ValidationEventArgs<double>> MaxRollPitchAngleValidationRequest;

        /// <summary>
        /// Raised with the parsed average angle. A subscriber sets ValidationResult and Message. If
        /// nothing subscribes, the outcome is whatever ValidationEventArgs holds by default.
        /// </summary>
        public event EventHandler<ValidationEventArgs<double>> AverageRollPitchAngleValidationRequest;

        public DirtyValue<double> MaxPitchRollAngles
        {
            get { return _maxPitchRollAngles; }
        }

        public DirtyValue<RtkGlonassOption> GlonassOption
        {
            get { return _rtkGlonassOption; }
        }

        public DirtyValue<double> AveragePitchRollAngles
        {
            get { return _averagePitchRollAngles; }
        }

        /// <summary>
        /// Handlers are attached before InitializeComponent creates the controls they write to.
        /// This works because no outside code can reach the DirtyValues until the constructor
        /// returns.
        /// </summary>
        public GnssAttitudeProcessingView()
        {
            _maxPitchRollAngles = new DirtyValue<double>();
            _maxPitchRollAngles.InitialValueChanged += OnMaxPitchRollAnglesInitialValueChanged;
            _maxPitchRollAngles.ValueChanged += OnValueChanged;
            _averagePitchRollAngles = new DirtyValue<double>();
            _averagePitchRollAngles.InitialValueChanged += OnAveragePitchRollAnglesInitialValueChanged;
            _averagePitchRollAngles.ValueChanged += OnValueChanged;
            _rtkGlonassOption = new DirtyValue<RtkGlonassOption>();
            _rtkGlonassOption.InitialValueChanged += OnUseGlonassForRtkInitialValueChanged;
            _rtkGlonassOption.ValueChanged += OnValueChanged;
            InitializeComponent();
            errorProvider.Icon = CaldeviaIcons.GetIcon(errorProvider.Icon);
            // Runs after InitializeComponent so that it overwrites the designer's "°" unit text.
            ChangeUnits();
        }

        /// <summary>
        /// Sets both unit labels from Angle.Unit, which replaces the designer text.
        /// </summary>
        private void ChangeUnits()
        {
            maxPitchRollUnit.Text = Angle.Unit(1d);
            averagePitchRollUnit.Text = Angle.Unit(1d);
        }

        /// <summary>
        /// Validating fires when focus leaves the box, so this is the path that commits or reverts
        /// the value.
        /// </summary>
        private void OnAveragePitchRollAnglesValidating(object sender, CancelEventArgs e)
        {
            ValidateAverageRollPitchAngle(true);
        }

        private void OnMaxPitchRollAnglesValidating(object sender, CancelEventArgs e)
        {
            ValidateMaxRollPitchAngle(true);
        }

        /// <summary>
        /// TextChanged fires on every edit. It only shows or clears the error icon and never
        /// commits the value.
        /// </summary>
        private void OnAveragePitchRollAnglesValueChanged(object sender, EventArgs e)
        {
            ValidateAverageRollPitchAngle(false);
        }

        private void OnMaxPitchRollAnglesValueChanged(object sender, EventArgs e)
        {
            ValidateMaxRollPitchAngle(false);
        }

        /// <summary>
        /// Shared by all three DirtyValues, so any committed change raises the same data-changed
        /// event.
        /// </summary>
        private void OnValueChanged(object sender, EventArgs e)
        {
            RaiseDataChangedEvent();
        }

        private void OnUseGlonassForRtkInitialValueChanged(object sender, EventArgs e)
        {
            glonassOption.SelectedOption = GlonassOption.Value;
        }

        private void OnAveragePitchRollAnglesInitialValueChanged(object sender, EventArgs e)
        {
            averagePitchRollValue.Text = ENFormat.DoubleToString(AveragePitchRollAngles.Value, FORMAT);
        }

        private void OnMaxPitchRollAnglesInitialValueChanged(object sender, EventArgs e)
        {
            maxPitchRollValue.Text = ENFormat.DoubleToString(MaxPitchRollAngles.Value, FORMAT);
        }

        /// <summary>
        /// Worked example: the committed value is 15 and the user types "20", which the subscriber
        /// rejects. Each keystroke shows args.Message beside the box. On leaving the box, the text
        /// is reset to "15". That reset raises TextChanged, which validates again with useValue
        /// false, and the error is cleared.
        /// </summary>
        private void ValidateMaxRollPitchAngle(bool useValue)
        {
            var value = ENFormat.StringToDouble(maxPitchRollValue.Text, PRECISION);
            var args = new ValidationEventArgs<double>(value);
            OnMaxRollPitchAngleValidationRequest(args);
            if (args.ValidationResult)
            {
                if (useValue)
                    MaxPitchRollAngles.Value = value;
                SetError(maxPitchRollValue, string.Empty);
            }
            else
            {
                if (useValue)
                {
                    maxPitchRollValue.Text = ENFormat.DoubleToString(MaxPitchRollAngles.Value, FORMAT);
                    SetError(maxPitchRollValue, string.Empty);
                }
                else
                    SetError(maxPitchRollValue, args.Message);
            }
        }

        /// <summary>
        /// Same flow as ValidateMaxRollPitchAngle, but for the average angle box, its event and its
        /// DirtyValue.
        /// </summary>
        private void ValidateAverageRollPitchAngle(bool useValue)
        {
            var value = ENFormat.StringToDouble(averagePitchRollValue.Text, PRECISION);
            var args = new ValidationEventArgs<double>(value);
            OnAverageRollPitchAngleValidationRequest(args);
            if (args.ValidationResult)
            {
                if (useValue)
                    AveragePitchRollAngles.Value = value;
                SetError(averagePitchRollValue, string.Empty);
            }
            else
            {
                if (useValue)
                {
                    averagePitchRollValue.Text = ENFormat.DoubleToString(AveragePitchRollAngles.Value, FORMAT);
                    SetError(averagePitchRollValue, string.Empty);
                }
                else
                    SetError(averagePitchRollValue, args.Message);
            }
        }

        /// <summary>
        /// An empty message removes the error icon. Each call also places the icon to the left of
        /// the control.
        /// </summary>
        private void SetError(Control control, string errorMessage)
        {
            errorProvider.SetError(control, errorMessage);
            errorProvider.SetIconAlignment(control, ErrorIconAlignment.MiddleLeft);
        }

        /// <summary>
        /// Raises MaxRollPitchAngleValidationRequest
        /// </summary>
        private void OnMaxRollPitchAngleValidationRequest(ValidationEventArgs<double> args)
        {
            // The null check skips the call when there are no subscribers. In that case args keeps
            // its defaults.
            if (MaxRollPitchAngleValidationRequest != null)
                MaxRollPitchAngleValidationRequest(this, args);
        }

        /// <summary>
        /// Raises AverageRollPitchAngleValidationRequest
        /// </summary>
        private void OnAverageRollPitchAngleValidationRequest(ValidationEventArgs<double> args)
        {
            if (AverageRollPitchAngleValidationRequest != null)
                AverageRollPitchAngleValidationRequest(this, args);
        }

        /// <summary>
        /// The selector's choice goes straight into the DirtyValue with no validation request. The
        /// DirtyValue's ValueChanged then raises the data-changed event.
        /// </summary>
        private void OnUseGlonassForRtkChanged(object sender, EventArgs e)
        {
            GlonassOption.Value = glonassOption.SelectedOption;
        }

        protected override void Dispose(bool disposing)
        {
            // components is the container that the ErrorProvider is created in, so disposing it
            // also disposes the error provider.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        private CaldeviaLabel stxLabel1;
        private CaldeviaLabel stxLabel2;
        private CaldeviaLabel maxPitchRollUnit;
        private CaldeviaLabel averagePitchRollUnit;
        /// <summary>
        /// MaxLength is set to 10 and a RegexPattern is applied in InitializeComponent. Their
        /// TextChanged and Validating events feed the two validation methods.
        /// </summary>
        private Windowed.View.Common.CaldeviaLimitedTextBox maxPitchRollValue;
        private Windowed.View.Common.CaldeviaLimitedTextBox averagePitchRollValue;
        private CaldeviaLabel stxLabel3;
        private CaldeviaLabel stxLabel4;
        private CaldeviaGroupBox stxGroupBox1;
        private ErrorProvider errorProvider;
        /// <summary>
        /// The designer starts this at RtkGlonassOption.Off until the initial-value handler writes
        /// the DirtyValue's Value into it.
        /// </summary>
        private Windowed.View.Common.Controls.GlonassOption glonassOption;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.stxLabel1 = new CaldeviaLabel();
            this.stxLabel2 = new CaldeviaLabel();
            this.maxPitchRollUnit = new CaldeviaLabel();
            this.averagePitchRollUnit = new CaldeviaLabel();
            this.maxPitchRollValue = new Windowed.View.Common.CaldeviaLimitedTextBox();
            this.averagePitchRollValue = new Windowed.View.Common.CaldeviaLimitedTextBox();
            this.stxLabel3 = new CaldeviaLabel();
            this.stxLabel4 = new CaldeviaLabel();
            this.stxGroupBox1 = new CaldeviaGroupBox();
            this.glonassOption = new Windowed.View.Common.Controls.GlonassOption();
            this.errorProvider = new ErrorProvider(this.components);
            this.stxGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // stxLabel1
            // 
            this.stxLabel1.AutoSize = true;
            this.stxLabel1.BackColor = Color.FromArgb(239, 239, 239);
            this.stxLabel1.FontColour = CaldeviaColourTypes.DarkLabel;
            this.stxLabel1.FontType = CaldeviaFontTypes.BoldDefault;
            this.stxLabel1.ForeColor = Color.Black;
            this.stxLabel1.Location = new Point(6, 18);
            this.stxLabel1.Name = "stxLabel1";
            this.stxLabel1.Size = new Size(142, 15);
            this.stxLabel1.TabIndex = 0;
            this.stxLabel1.Text = "Max pitch and roll angles";
            this.stxLabel1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // stxLabel2
            // 
            this.stxLabel2.AutoSize = true;
            this.stxLabel2.BackColor = Color.FromArgb(239, 239, 239);
            this.stxLabel2.FontColour = CaldeviaColourTypes.DarkLabel;
            this.stxLabel2.FontType = CaldeviaFontTypes.BoldDefault;
            this.stxLabel2.ForeColor = Color.Black;
            this.stxLabel2.Location = new Point(6, 45);
            this.stxLabel2.Name = "stxLabel2";
            this.stxLabel2.Size = new Size(165, 15);
            this.stxLabel2.TabIndex = 1;
            this.stxLabel2.Text = "Average pitch and roll angles";
            this.stxLabel2.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // maxPitchRollUnit
            // 
            this.maxPitchRollUnit.AutoSize = true;
            this.maxPitchRollUnit.BackColor = Color.FromArgb(239, 239, 239);
            this.maxPitchRollUnit.FontColour = CaldeviaColourTypes.DarkLabel;
            this.maxPitchRollUnit.FontType = CaldeviaFontTypes.BoldDefault;
            this.maxPitchRollUnit.ForeColor = Color.Black;
            this.maxPitchRollUnit.Location = new Point(241, 18);
            this.maxPitchRollUnit.Name = "maxPitchRollUnit";
            this.maxPitchRollUnit.Size = new Size(12, 15);
            this.maxPitchRollUnit.TabIndex = 2;
            this.maxPitchRollUnit.Text = "°";
            this.maxPitchRollUnit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // averagePitchRollUnit
            // 
            this.averagePitchRollUnit.AutoSize = true;
            this.averagePitchRollUnit.BackColor = Color.FromArgb(239, 239, 239);
            this.averagePitchRollUnit.FontColour = CaldeviaColourTypes.DarkLabel;
            this.averagePitchRollUnit.FontType = CaldeviaFontTypes.BoldDefault;
            this.averagePitchRollUnit.ForeColor = Color.Black;
            this.averagePitchRollUnit.Location = new Point(241, 45);
            this.averagePitchRollUnit.Name = "averagePitchRollUnit";
            this.averagePitchRollUnit.Size = new Size(12, 15);
            this.averagePitchRollUnit.TabIndex = 3;
            this.averagePitchRollUnit.Text = "°";
            this.averagePitchRollUnit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // maxPitchRollValue
            // 
            this.maxPitchRollValue.BackColor = Color.White;
            this.maxPitchRollValue.Font = new Font("Arial", 9F);
            this.maxPitchRollValue.FontType = CaldeviaFontTypes.BoldDefault;
            this.maxPitchRollValue.ForeColor = Color.Black;
            this.maxPitchRollValue.Location = new Point(176, 15);
            this.maxPitchRollValue.MaxLength = 10;
            this.maxPitchRollValue.Name = "maxPitchRollValue";
            this.maxPitchRollValue.RegexPattern = "^[\\.\\d]$";
            this.maxPitchRollValue.Size = new Size(59, 21);
            this.maxPitchRollValue.TabIndex = 0;
            this.maxPitchRollValue.TextAlign = HorizontalAlignment.Right;
            this.maxPitchRollValue.TextChanged += OnMaxPitchRollAnglesValueChanged;
            this.maxPitchRollValue.Validating += OnMaxPitchRollAnglesValidating;
            // 
            // averagePitchRollValue
            // 
            this.averagePitchRollValue.BackColor = Color.White;
            this.averagePitchRollValue.Font = new Font("Arial", 9F);
            this.averagePitchRollValue.FontType = CaldeviaFontTypes.BoldDefault;
            this.averagePitchRollValue.ForeColor = Color.Black;
            this.averagePitchRollValue.Location = new Point(176, 42);
            this.averagePitchRollValue.MaxLength = 10;
            this.averagePitchRollValue.Name = "averagePitchRollValue";
            this.averagePitchRollValue.RegexPattern = "^[\\.\\d]$";
            this.averagePitchRollValue.Size = new Size(59, 21);
            this.averagePitchRollValue.TabIndex = 1;
            this.averagePitchRollValue.TextAlign = HorizontalAlignment.Right;
            this.averagePitchRollValue.TextChanged += OnAveragePitchRollAnglesValueChanged;
            this.averagePitchRollValue.Validating += OnAveragePitchRollAnglesValidating;
            // 
            // stxLabel3
            // 
            this.stxLabel3.AutoSize = true;
            this.stxLabel3.BackColor = Color.FromArgb(239, 239, 239);
            this.stxLabel3.FontColour = CaldeviaColourTypes.DarkLabel;
            this.stxLabel3.FontType = CaldeviaFontTypes.BoldDefault;
            this.stxLabel3.ForeColor = Color.Black;
            this.stxLabel3.Location = new Point(259, 18);
            this.stxLabel3.Name = "stxLabel3";
            this.stxLabel3.Size = new Size(69, 15);
            this.stxLabel3.TabIndex = 6;
            this.stxLabel3.Text = "(default 15)";
            this.stxLabel3.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // stxLabel4
            // 
            this.stxLabel4.AutoSize = true;
            this.stxLabel4.BackColor = Color.FromArgb(239, 239, 239);
            this.stxLabel4.FontColour = CaldeviaColourTypes.DarkLabel;
            this.stxLabel4.FontType = CaldeviaFontTypes.BoldDefault;
            this.stxLabel4.ForeColor = Color.Black;
            this.stxLabel4.Location = new Point(259, 45);
            this.stxLabel4.Name = "stxLabel4";
            this.stxLabel4.Size = new Size(62, 15);
            this.stxLabel4.TabIndex = 7;
            this.stxLabel4.Text = "(default 7)";
            this.stxLabel4.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // stxGroupBox1
            // 
            this.stxGroupBox1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.stxGroupBox1.Controls.Add(this.glonassOption);
            this.stxGroupBox1.Controls.Add(this.stxLabel2);
            this.stxGroupBox1.Controls.Add(this.stxLabel4);
            this.stxGroupBox1.Controls.Add(this.stxLabel1);
            this.stxGroupBox1.Controls.Add(this.stxLabel3);
            this.stxGroupBox1.Controls.Add(this.maxPitchRollUnit);
            this.stxGroupBox1.Controls.Add(this.averagePitchRollValue);
            this.stxGroupBox1.Controls.Add(this.averagePitchRollUnit);
            this.stxGroupBox1.Controls.Add(this.maxPitchRollValue);
            this.stxGroupBox1.FontType = CaldeviaFontTypes.BoldDefault;
            this.stxGroupBox1.Location = new Point(4, 3);
            this.stxGroupBox1.Name = "stxGroupBox1";
            this.stxGroupBox1.Size = new Size(373, 104);
            this.stxGroupBox1.TabIndex = 8;
            this.stxGroupBox1.TabStop = false;
            this.stxGroupBox1.Text = "GNSS attitude processing settings";
            // 
            // glonassOption
            // 
            this.glonassOption.BackColor = Color.FromArgb(239, 239, 239);
            this.glonassOption.Location = new Point(2, 69);
            this.glonassOption.Name = "glonassOption";
            this.glonassOption.SelectedOption = RtkGlonassOption.Off;
            this.glonassOption.Size = new Size(282, 23);
            this.glonassOption.TabIndex = 9;
            this.glonassOption.SelectedOptionChanged += OnUseGlonassForRtkChanged;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // GnssAttitudeProcessingView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.stxGroupBox1);
            this.Name = "GnssAttitudeProcessingView";
            this.Size = new Size(380, 110);
            this.stxGroupBox1.ResumeLayout(false);
            this.stxGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
