/*
 * A wizard page with two text boxes: a calibration duration entered in minutes and a message
 * interval entered in seconds. Each TextChanged handler reparses its own box and flags bad text
 * with the error provider. It raises ValidationStatusChanged only when the combined validity of
 * both boxes flips. CalibrationPeriod converts between the minutes shown and the value times 60.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Properties;
using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;

namespace Taltezo.ClientConfiguration.Windowed.View.Wizards
{
    public class CalibrationWizard2 : CaldeviaUserControl
    {
        /// <summary>
        /// Both flags start true, so ValidationStatus reads true until a handler reparses a box,
        /// even while that box is still empty.
        /// </summary>
        bool _calibrationPeriodValid = true;
        bool _messageIntervalValid = true;

        private IContainer components;
        private CaldeviaGroupBox stxGroupBox2;
        private CaldeviaLabel stxLabel8;
        private CaldeviaLabel stxLabel9;
        private CaldeviaLabel stxLabel11;
        private CaldeviaTextBox messageInterval;
        private CaldeviaLabel stxLabel15;
        private CaldeviaLabel stxLabel14;
        private CaldeviaLabel stxLabel13;
        private CaldeviaTextBox calibrationPeriod;
        private PictureBox pictureBox1;
        private ErrorProvider errorProvider;

        public event EventHandler ValidationStatusChanged;

        public CalibrationWizard2(bool beamMountedAntenna)
        {
            InitializeComponent();
            // Runs after InitializeComponent so that it replaces the gpsant_b image the designer
            // code assigns.
            pictureBox1.Image = CaldeviaImages.GetImage(beamMountedAntenna ? Resources.gpsant_b : Resources.gpsant_2);
        }

        public bool ValidationStatus { get { return _calibrationPeriodValid && _messageIntervalValid; } }

        public int CalibrationPeriod
        {
            get
            {
                int value;
                // "120" gives 7200, while unparsable text gives 0.
                return int.TryParse(calibrationPeriod.Text, out value) ? value*60 : 0;
            }
            // Integer division truncates, so 7230 shows "120" and a round trip loses the
            // remainder.
            set { calibrationPeriod.Text = String.Format("{0}", (value/60)); }
        }

        public UInt32 MessageInterval
        {
            get
            {
                uint value;
                // Negative or unparsable text gives 0.
                return uint.TryParse(messageInterval.Text, out value) ? value : 0;
            }
            set { messageInterval.Text = String.Format("{0}", value); }
        }

        private void calibrationPeriod_TextChanged(object sender, EventArgs e)
        {
            // The combined status is captured before the flag changes, so the event fires only on
            // a true/false change and not on every keystroke.
            var oldvalidationstatus = ValidationStatus;

            int value;
            _calibrationPeriodValid = int.TryParse(calibrationPeriod.Text, out value);
            errorProvider.SetError(calibrationPeriod, !_calibrationPeriodValid ? "Invalid format" : "");

            if (ValidationStatus != oldvalidationstatus)
                if (ValidationStatusChanged != null)
                    ValidationStatusChanged(this, EventArgs.Empty);
        }

        private void messageInterval_TextChanged(object sender, EventArgs e)
        {
            var oldvalidationstatus = ValidationStatus;

            uint value;
            _messageIntervalValid = uint.TryParse(messageInterval.Text, out value);
            errorProvider.SetError(messageInterval, !_messageIntervalValid ? "Invalid format" : "");

            if (ValidationStatus != oldvalidationstatus)
                if (ValidationStatusChanged != null)
                    ValidationStatusChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Disposing components also disposes the error provider created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.stxGroupBox2 = new CaldeviaGroupBox();
            this.stxLabel15 = new CaldeviaLabel();
            this.stxLabel14 = new CaldeviaLabel();
            this.stxLabel8 = new CaldeviaLabel();
            this.stxLabel9 = new CaldeviaLabel();
            this.stxLabel13 = new CaldeviaLabel();
            this.stxLabel11 = new CaldeviaLabel();
            this.calibrationPeriod = new CaldeviaTextBox();
            this.messageInterval = new CaldeviaTextBox();
            this.pictureBox1 = new PictureBox();
            this.errorProvider = new ErrorProvider(this.components);
            this.stxGroupBox2.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // stxGroupBox2
            // 
            this.stxGroupBox2.Controls.Add(this.stxLabel15);
            this.stxGroupBox2.Controls.Add(this.stxLabel14);
            this.stxGroupBox2.Controls.Add(this.stxLabel8);
            this.stxGroupBox2.Controls.Add(this.stxLabel9);
            this.stxGroupBox2.Controls.Add(this.stxLabel13);
            this.stxGroupBox2.Controls.Add(this.stxLabel11);
            this.stxGroupBox2.Controls.Add(this.calibrationPeriod);
            this.stxGroupBox2.Controls.Add(this.messageInterval);
            this.stxGroupBox2.FontType = CaldeviaFontTypes.Normal;
            this.stxGroupBox2.Location = new Point(13, 163);
            this.stxGroupBox2.Name = "stxGroupBox2";
            this.stxGroupBox2.Size = new Size(533, 103);
            this.stxGroupBox2.TabIndex = 3;
            this.stxGroupBox2.TabStop = false;
            this.stxGroupBox2.Text = "Calibration period";
            // 
            // stxLabel15
            // 
            this.stxLabel15.BackColor = Color.FromArgb(239, 239, 239);
            this.stxLabel15.FontColour = CaldeviaColourTypes.Black;
            this.stxLabel15.FontType = CaldeviaFontTypes.Normal;
            this.stxLabel15.ForeColor = Color.Black;
            this.stxLabel15.Location = new Point(212, 20);
            this.stxLabel15.Name = "stxLabel15";
            this.stxLabel15.Size = new Size(159, 18);
            this.stxLabel15.TabIndex = 3;
            this.stxLabel15.Text = "(Recommended 120 min)";
            this.stxLabel15.TextAlign = ContentAlignment.MiddleLeft;
            this.stxLabel15.WordWrap = true;
            // 
            // stxLabel14
            // 
            this.stxLabel14.AutoSize = true;
            this.stxLabel14.BackColor = Color.FromArgb(239, 239, 239);
            this.stxLabel14.FontColour = CaldeviaColourTypes.Black;
            this.stxLabel14.FontType = CaldeviaFontTypes.Normal;
            this.stxLabel14.ForeColor = Color.Black;
            this.stxLabel14.Location = new Point(182, 22);
            this.stxLabel14.Name = "stxLabel14";
            this.stxLabel14.Size = new Size(28, 15);
            this.stxLabel14.TabIndex = 3;
            this.stxLabel14.Text = "min";
            this.stxLabel14.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // stxLabel8
            // 
            this.stxLabel8.BackColor = Color.FromArgb(239, 239, 239);
            this.stxLabel8.FontColour = CaldeviaColourTypes.Black;
            this.stxLabel8.FontType = CaldeviaFontTypes.Normal;
            this.stxLabel8.ForeColor = Color.Black;
            this.stxLabel8.Location = new Point(212, 50);
            this.stxLabel8.Name = "stxLabel8";
            this.stxLabel8.Size = new Size(130, 18);
            this.stxLabel8.TabIndex = 3;
            this.stxLabel8.Text = "(Recommended 10 s)";
            this.stxLabel8.TextAlign = ContentAlignment.MiddleLeft;
            this.stxLabel8.WordWrap = true;
            // 
            // stxLabel9
            // 
            this.stxLabel9.AutoSize = true;
            this.stxLabel9.BackColor = Color.FromArgb(239, 239, 239);
            this.stxLabel9.FontColour = CaldeviaColourTypes.Black;
            this.stxLabel9.FontType = CaldeviaFontTypes.Normal;
            this.stxLabel9.ForeColor = Color.Black;
            this.stxLabel9.Location = new Point(182, 50);
            this.stxLabel9.Name = "stxLabel9";
            this.stxLabel9.Size = new Size(14, 15);
            this.stxLabel9.TabIndex = 3;
            this.stxLabel9.Text = "s";
            this.stxLabel9.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // stxLabel13
            // 
            this.stxLabel13.AutoSize = true;
            this.stxLabel13.BackColor = Color.FromArgb(239, 239, 239);
            this.stxLabel13.FontColour = CaldeviaColourTypes.Black;
            this.stxLabel13.FontType = CaldeviaFontTypes.Normal;
            this.stxLabel13.ForeColor = Color.Black;
            this.stxLabel13.Location = new Point(11, 22);
            this.stxLabel13.Name = "stxLabel13";
            this.stxLabel13.Size = new Size(57, 15);
            this.stxLabel13.TabIndex = 2;
            this.stxLabel13.Text = "Duration:";
            this.stxLabel13.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // stxLabel11
            // 
            this.stxLabel11.AutoSize = true;
            this.stxLabel11.BackColor = Color.FromArgb(239, 239, 239);
            this.stxLabel11.FontColour = CaldeviaColourTypes.Black;
            this.stxLabel11.FontType = CaldeviaFontTypes.Normal;
            this.stxLabel11.ForeColor = Color.Black;
            this.stxLabel11.Location = new Point(11, 49);
            this.stxLabel11.Name = "stxLabel11";
            this.stxLabel11.Size = new Size(100, 15);
            this.stxLabel11.TabIndex = 2;
            this.stxLabel11.Text = "Message interval";
            this.stxLabel11.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // calibrationPeriod
            // 
            this.calibrationPeriod.BackColor = Color.White;
            this.calibrationPeriod.Font = new Font("Arial", 9F);
            this.calibrationPeriod.FontType = CaldeviaFontTypes.Normal;
            this.calibrationPeriod.ForeColor = Color.Black;
            this.calibrationPeriod.Location = new Point(123, 19);
            this.calibrationPeriod.Name = "calibrationPeriod";
            this.calibrationPeriod.Size = new Size(56, 21);
            this.calibrationPeriod.TabIndex = 0;
            this.calibrationPeriod.TextAlign = HorizontalAlignment.Right;
            this.calibrationPeriod.TextChanged += new EventHandler(this.calibrationPeriod_TextChanged);
            // 
            // messageInterval
            // 
            this.messageInterval.BackColor = Color.White;
            this.messageInterval.Font = new Font("Arial", 9F);
            this.messageInterval.FontType = CaldeviaFontTypes.Normal;
            this.messageInterval.ForeColor = Color.Black;
            this.messageInterval.Location = new Point(123, 46);
            this.messageInterval.Name = "messageInterval";
            this.messageInterval.Size = new Size(56, 21);
            this.messageInterval.TabIndex = 1;
            this.messageInterval.TextAlign = HorizontalAlignment.Right;
            this.messageInterval.TextChanged += new EventHandler(this.messageInterval_TextChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = Color.Transparent;
            this.pictureBox1.BackgroundImageLayout = ImageLayout.None;
            this.pictureBox1.Image = Resources.gpsant_b;
            this.pictureBox1.Location = new Point(44, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(476, 88);
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            // 
            // CalibrationWizard2
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.stxGroupBox2);
            this.Name = "CalibrationWizard2";
            this.Size = new Size(560, 506);
            this.stxGroupBox2.ResumeLayout(false);
            this.stxGroupBox2.PerformLayout();
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            ((ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
