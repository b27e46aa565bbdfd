/*
 * A minutes:seconds input control built from two text boxes around a colon label. Key presses are
 * filtered to digits and control keys, and each text change is checked against a 0 to 60 pattern.
 * Accepted text is stored and raises TimeChanged; rejected text is replaced by the last accepted
 * value as two digits. Time reads and writes the stored values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;
using Taltezo.Services.i18n;

namespace Taltezo.HmiLib.Utils.ScreenGrabber
{
    public class TimeEditor : CaldeviaUserControl
    {
        /// <summary>
        /// Accepts one or two digits from 0 to 59, or exactly 60: 7 and 07 pass, while 61 and empty
        /// text fail and are reverted.
        /// </summary>
        private const string PATTERN = @"^(60|[0-5]?[0-9])$"; //Possibly blank or between 0 and 60
        private const string NUMBER_PATTERN = @"\d+";


        #region Public Declarations
                
        public event EventHandler TimeChanged;
        public TimeSpan Time
        {
            // TimeSpan normalizes overflow, so 60 in either box rolls over: 0 minutes and 60
            // seconds reads back as 1:00.
            get { return new TimeSpan(0, _currentMinutes, _currentSeconds); }
            set
            {
                // Only the Minutes and Seconds components are kept, so 1:05:30 shows as 05:30.
                // Rewriting the boxes runs the change handlers, which can raise TimeChanged while
                // enabled.
                _currentMinutes = value.Minutes;
                _currentSeconds = value.Seconds;
                txtMinutes.Text = _currentMinutes.ToString("00", ENFormat.FrameworkCulture);
                txtSeconds.Text = _currentSeconds.ToString("00", ENFormat.FrameworkCulture);
            }
        }
        [Description("Indicates if enter should work as tab.")]
        [DefaultValue(false)]
        public bool EnterAsTab { get; set; }
        #endregion

        #region Private Declarations and initialization

        private IContainer components;
        private CaldeviaTextBox txtMinutes;
        private CaldeviaLabel lbDivider;
        private CaldeviaTextBox txtSeconds;

        private int _currentMinutes;
        private int _currentSeconds;

        public TimeEditor()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            txtMinutes = new CaldeviaTextBox();
            lbDivider = new CaldeviaLabel();
            txtSeconds = new CaldeviaTextBox();
            SuspendLayout();
            // 
            // txtMinutes
            // 
            txtMinutes.BackColor = Color.White;
            txtMinutes.Font = new Font("Arial", 9F);
            txtMinutes.ForeColor = Color.Black;
            txtMinutes.Location = new Point(0, 0);
            txtMinutes.Name = "txtMinutes";
            txtMinutes.Size = new Size(21, 21);
            txtMinutes.TabIndex = 0;
            txtMinutes.Text = "00";
            txtMinutes.TextChanged += new EventHandler(OnMinutesChanged);
            txtMinutes.KeyPress += new KeyPressEventHandler(OnKeyPress);
            // 
            // lbDivider
            // 
            lbDivider.AutoSize = true;
            lbDivider.BackColor = Color.FromArgb(239, 239, 239);
            lbDivider.FontColour = CaldeviaColourTypes.Black;
            lbDivider.FontType = CaldeviaFontTypes.Normal;
            lbDivider.ForeColor = Color.Black;
            lbDivider.Location = new Point(20, 3);
            lbDivider.Name = "lbDivider";
            lbDivider.Size = new Size(10, 15);
            lbDivider.TabIndex = 1;
            lbDivider.Text = ":";
            lbDivider.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // txtSeconds
            // 
            txtSeconds.BackColor = Color.White;
            txtSeconds.Font = new Font("Arial", 9F);
            txtSeconds.ForeColor = Color.Black;
            txtSeconds.Location = new Point(27, 0);
            txtSeconds.Name = "txtSeconds";
            txtSeconds.Size = new Size(21, 21);
            txtSeconds.TabIndex = 2;
            txtSeconds.Text = "00";
            txtSeconds.TextChanged += new EventHandler(OnSecondsChanged);
            txtSeconds.KeyPress += new KeyPressEventHandler(OnKeyPress);
            // 
            // TimeEditor
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(txtSeconds);
            Controls.Add(txtMinutes);
            Controls.Add(lbDivider);
            Name = "TimeEditor";
            Size = new Size(50, 22);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        #region Event Handlers

        private void OnKeyPress(object sender, KeyPressEventArgs e)
        {
            // should the enter key be interpret as if the user has pressed the tab key?
            if (EnterAsTab && e.KeyChar == '\r')
            {
                e.Handled = true; // Don't forward to control
                SendKeys.Send("{TAB}");
            }
            // Enter is below !, so even after a tab is sent it falls through to base.OnKeyPress.
            // Characters from ! to 255 other than digits are swallowed, while space and control
            // keys such as backspace pass.
            if (e.KeyChar >= '!' && e.KeyChar <= (char)255)
            {
                e.Handled = !Regex.IsMatch(new string(e.KeyChar, 1), NUMBER_PATTERN);
            }
            else // Forward to inherited class
            {
                base.OnKeyPress(e);

            }
        }

        private void OnMinutesChanged(object sender, EventArgs e)

        {
            // While disabled, typed or assigned text is neither validated nor stored, though the
            // Time setter still stores its values directly.
            if (Enabled)
            {
                if (!Regex.IsMatch(txtMinutes.Text, PATTERN))
                {
                    txtMinutes.Text = _currentMinutes.ToString("00", ENFormat.FrameworkCulture);
                    // Selecting the restored text lets the next keystroke replace it.
                    txtMinutes.SelectAll();
                }
                else
                {
                    _currentMinutes = int.Parse(txtMinutes.Text, System.Globalization.NumberStyles.Integer, ENFormat.FrameworkCulture);
                    OnTimeChanged(EventArgs.Empty);
                }
            }
        }

        private void OnSecondsChanged(object sender, EventArgs e)
        {
            if (Enabled)
            {
                if (!Regex.IsMatch(txtSeconds.Text, PATTERN))
                {
                    txtSeconds.Text = _currentSeconds.ToString("00", ENFormat.FrameworkCulture);
                    txtSeconds.SelectAll();
                }
                else
                {
                    _currentSeconds = int.Parse(txtSeconds.Text, System.Globalization.NumberStyles.Integer, ENFormat.FrameworkCulture);
                    OnTimeChanged(EventArgs.Empty);
                }
            }
        }

        #endregion


        #region Event Invokers
        
        private void OnTimeChanged(EventArgs e)
        {
            if (TimeChanged != null)
                TimeChanged(this, e);
        }
        #endregion

    }
}
