using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.HmiLib.Utils.UsbSourceSelector;
using Timer = System.Windows.Forms.Timer;

namespace Taltezo.HmiLib.Utils.ScreenGrabber
{
    /// <summary>
    /// The dialog only raises events and shows state; subscribers do the actual screen capture,
    /// timing and USB transfer.
    /// </summary>
    public class ScreenGrabberDialog : Taltezo.UI.Forms.DialogBox
    {

        #region Events

        /// <summary>
        /// This even occurs when the user changes the checked state of the "Timed screen dump" checkbox.
        /// </summary>
        public event EventHandler TimedEnableChanged;

        /// <summary>
        /// This event occurs when the value of the time editor has changed.
        /// </summary>
        public event EventHandler IntervalChanged;

        /// <summary>
        /// This event occurs when the user click on the "Make screen dump" button.
        /// </summary>
        public event EventHandler MakeScreenDumpClick;

        /// <summary>
        /// This event occurs when the user click on the "Export to USB stick" button.
        /// </summary>
        public event EventHandler TransferToUsbStickClick;

        private bool _useUsbStickOnly;
        /// <summary>
        /// The interval captured when timing was switched on. CountDown counts down from it, and it
        /// is put back into the editor when timing is switched off.
        /// </summary>
        private TimeSpan _baseTime;

        #endregion

        /// <summary>
        /// Used to marshal calls from other threads onto the UI thread.
        /// </summary>
        private delegate void CountDownDelegate(int elapsedSeconds);
        private delegate void ToggleUsbStickStatusDelegate(bool usbReady);

        private IContainer components;
        private Taltezo.UI.Controls.CaldeviaCheckBox chkTimedScreenDump;
        private Taltezo.UI.Controls.CaldeviaButton btMakeScreenDump;
        private Taltezo.UI.Controls.CaldeviaButton btTransfer;
        private Taltezo.UI.Controls.CaldeviaGroupBox grpTimerControl;
        private Taltezo.UI.Controls.CaldeviaGroupBox grpActions;
        private Taltezo.UI.Controls.CaldeviaLabel caldeviaLabel1;
        private TimeEditor timeEditor;
        private UsbSourceSelectorView usbSourceSelectorView;
        private Taltezo.UI.Controls.CaldeviaGroupBox grpSource;
        private Taltezo.UI.Controls.CaldeviaRadioButton rbAllScreens;
        private Taltezo.UI.Controls.CaldeviaRadioButton rbPrimaryScreen;

        /// <summary>
        /// Class constructor.
        /// </summary>
        public ScreenGrabberDialog()
        {
            InitializeComponent();
            // Set after InitializeComponent because the designer code turns the status bar on.
            this.ShowStatusBar = false;
        }

        /// <summary>
        /// Gets or sets the value to identify if the "Enabled" check box is enabled.
        /// </summary>
        public bool TimerOnOffEnabled
        {
            get { return this.chkTimedScreenDump.Enabled; }

            set { this.chkTimedScreenDump.Enabled = value; }
        }

        /// <summary>
        /// Gets or sets the value to identify if screen dumps are written to the USB stick only.
        /// </summary>
        public bool UseUsbStickOnly
        {
            get { return _useUsbStickOnly; }
            set
            {
                // Early return, so setting the same value again keeps the button states that
                // ToggleUsbStickStatus last applied.
                if (_useUsbStickOnly == value)
                {
                    return;
                }
                _useUsbStickOnly = value;
                // In USB-only mode both buttons stay disabled until ToggleUsbStickStatus reports a
                // ready stick.
                btMakeScreenDump.Enabled = !_useUsbStickOnly;
                btTransfer.Enabled = !_useUsbStickOnly;
            }
        }

        /// <summary>
        /// Gets or sets the value to identify if the "Enabled" checkbox is checked.
        /// </summary>
        public bool TimedScreenDumpEnabled
        {
            get { return this.chkTimedScreenDump.Checked; }

            set { this.chkTimedScreenDump.Checked = value; }
        }

        /// <summary>
        /// Gets or sets the value to be represented in the time editor.
        /// </summary>
        public TimeSpan Interval
        {
            get
            {
                return this.timeEditor.Time;
            }

            set
            {
                this.timeEditor.Time = value;
            }
        }

        public UsbSourceSelectorView UsbSelectorView
        {
            get
            {
                return usbSourceSelectorView;
            }
        }

        public bool PrimaryScreenOnly
        {
            get { return rbPrimaryScreen.Checked; }
        }

        /// <summary>
        /// Showing the dialog does not take focus away from the active window.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Stacks the visible groups top to bottom, each starting below the previous group plus
        /// both margins. With the designer sizes and 3-pixel margins: source bottom 82 → timer 88 →
        /// selector 88+41+6 = 135 → actions 135+48+6 = 189 → height 189+55+15 = 259.
        /// </summary>
        public void DisplayMode(bool instantScreenDumpOnly, bool showSourceSelector)
        {
            // Re-arrange controls when in non USB stick mode
            // Check if the Timer Control group is visible or not, if not, only show the Actions group
            // Set the height of the form accordingly

            int ttop = grpTimerControl.Top;
            int utop = usbSourceSelectorView.Top;

            if (showSourceSelector)
            {
                //Need to display "Source" group and selector
                grpSource.Visible = true;
                ttop = grpSource.Bottom + grpSource.Margin.Bottom + grpTimerControl.Margin.Top;
                if (instantScreenDumpOnly)
                {
                    //Timer is not in use
                    //Retract empty space down to UsbSelector
                    utop = grpSource.Bottom + grpSource.Margin.Bottom + usbSourceSelectorView.Margin.Top;
                    //Hide Timer
                    grpTimerControl.Visible = false;
                }
                else
                {
                    //Timer is in use
                    grpTimerControl.Visible = true;
                    utop = ttop + grpTimerControl.Height + grpTimerControl.Margin.Bottom + usbSourceSelectorView.Margin.Top;
                }
            }
            else
            {
                //"Source" group and selector should be hidden
                ttop = grpSource.Top;
                grpSource.Visible = false;
                if (instantScreenDumpOnly)
                {
                    //Timer is not in use
                    //Retract empty space down to UsbSelector
                    utop = grpSource.Top;
                    //Hide Timer
                    grpTimerControl.Visible = false;
                }
                else
                {
                    //Timer is in use
                    grpTimerControl.Visible = true;
                    utop = ttop + grpTimerControl.Height + grpTimerControl.Margin.Bottom + usbSourceSelectorView.Margin.Top;
                }
            }

            var atop = utop + usbSourceSelectorView.Height + usbSourceSelectorView.Margin.Bottom + grpActions.Margin.Top;
            //Stack them accordingly
            grpTimerControl.Top = ttop;
            usbSourceSelectorView.Top = utop;
            grpActions.Top = atop;
            //Calculate the new height
            Height = atop + grpActions.Height + 15;
        }

        /// <summary>
        /// Updates the title and the action buttons according to the USB stick state.
        /// </summary>
        /// <param name="usbReady"> Usb Ready </param>
        public void ToggleUsbStickStatus(bool usbReady)
        {
            // Invoke blocks the calling thread until the UI thread has applied the change.
            if (this.InvokeRequired)
            {
                this.Invoke(new ToggleUsbStickStatusDelegate(this.ToggleUsbStickStatus), usbReady);
            }
            else
            {
                if(UseUsbStickOnly)
                {
                    Title = usbReady?"Screen dump control":"Insert USB stick";
                }
                else
                {
                    this.Title = "Screen dump control";
                }
                // A screen dump is allowed whenever the stick is not required. Export needs a
                // ready stick and is never allowed in USB-only mode.
                btMakeScreenDump.Enabled = (usbReady || !UseUsbStickOnly);
                btTransfer.Enabled = (usbReady && !UseUsbStickOnly);
            }
        }

        /// <summary>
        /// Shows the remaining time until the next timed screen dump.
        /// </summary>
        /// <param name="elapsedSeconds">Number of seconds</param>
        public void CountDown(int elapsedSeconds)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new CountDownDelegate(this.CountDown), elapsedSeconds);
            }
            else
            {
                // elapsedSeconds counts from the start of the interval, and the editor shows the
                // time left. With a 10:00 interval, 90 seconds shows 08:30. At or past the
                // interval the full interval is shown again.
                TimeSpan elapsedTime = TimeSpan.FromSeconds(elapsedSeconds);

                if (elapsedTime < _baseTime)
                {
                    this.timeEditor.Time = _baseTime.Subtract(elapsedTime);
                }
                else
                {
                    this.timeEditor.Time = _baseTime;
                }
            }
        }

        #region Events

        /// <summary>
        /// Traps this event if the user check/uncheck the "Enabled" check box.  Informs the event subscriber by firing the 
        /// <see cref="Taltezo.HmiLib.Utils.ScreenGrabber.ScreenGrabberDialog.TimedEnableChanged" /> event.
        /// </summary>
        /// <param name="sender">Object that raise the event</param>
        /// <param name="e">Event arguments for the event occured</param>
        private void OnEnabledCheckedChanged(object sender, EventArgs e)
        {
            if (this.chkTimedScreenDump.Checked)
            {
                // The interval is captured before the editor is locked, because CountDown
                // overwrites the displayed time while timing runs.
                this._baseTime = this.timeEditor.Time;
                this.timeEditor.Enabled = false;
            }
            else
            {
                // Puts the captured interval back, dropping the countdown value left in the
                // editor.
                this.timeEditor.Time = this._baseTime;
                this.timeEditor.Enabled = true;
            }

            // Raised after the editor state is updated, so a subscriber reading Interval gets the
            // captured interval.
            if (TimedEnableChanged != null)
            {
                TimedEnableChanged(this, e);
            }
        }

        /// <summary>
        /// Traps this event if the user clicks the "Make screen dump" button.  Informs the event subscriber by firing the 
        /// <see cref="Taltezo.HmiLib.Utils.ScreenGrabber.ScreenGrabberDialog.MakeScreenDumpClick" /> event.
        /// </summary>
        /// <param name="sender">Object that raise the event</param>
        /// <param name="e">Event arguments for the event occured</param>
        private void OnMakeScreenDumpClick(object sender, EventArgs e)
        {
            if (MakeScreenDumpClick != null)
            {
                MakeScreenDumpClick(this, e);
            }
        }

        /// <summary>
        /// Traps this event if the user clicks the "Export to USB stick" button.  Informs the event subscriber by firing the 
        /// <see cref="Taltezo.HmiLib.Utils.ScreenGrabber.ScreenGrabberDialog.TransferToUsbStickClick" /> event.
        /// </summary>
        /// <param name="sender">Object that raise the event</param>
        /// <param name="e">Event arguments for the event occured</param>
        private void OnTransferClick(object sender, EventArgs e)
        {
            if (TransferToUsbStickClick != null)
            {
                TransferToUsbStickClick(this, e);
            }
        }

        private void OnIntervalChanged(object sender, EventArgs e)
        {
            if (this.IntervalChanged != null)
            {
                this.IntervalChanged(this, e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Traps this event if the user click on the "Close" button.
        /// </summary>
        /// <param name="sender">Object that raise the event</param>
        /// <param name="e">Event arguments for the event occured</param>
        private void OnCloseClick(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion

        private void InitializeComponent()
        {
            this.chkTimedScreenDump = new Taltezo.UI.Controls.CaldeviaCheckBox();
            this.btMakeScreenDump = new Taltezo.UI.Controls.CaldeviaButton();
            this.btTransfer = new Taltezo.UI.Controls.CaldeviaButton();
            this.grpTimerControl = new Taltezo.UI.Controls.CaldeviaGroupBox();
            this.timeEditor = new TimeEditor();
            this.caldeviaLabel1 = new Taltezo.UI.Controls.CaldeviaLabel();
            this.grpActions = new Taltezo.UI.Controls.CaldeviaGroupBox();
            this.usbSourceSelectorView = new UsbSourceSelectorView();
            this.grpSource = new Taltezo.UI.Controls.CaldeviaGroupBox();
            this.rbAllScreens = new Taltezo.UI.Controls.CaldeviaRadioButton();
            this.rbPrimaryScreen = new Taltezo.UI.Controls.CaldeviaRadioButton();
            this.grpTimerControl.SuspendLayout();
            this.grpActions.SuspendLayout();
            this.grpSource.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbClose
            // 
            this.cbClose.Location = new Point(420, 5);
            this.cbClose.Click += new EventHandler(this.OnCloseClick);
            // 
            // chkTimedScreenDump
            // 
            this.chkTimedScreenDump.AutoSize = true;
            this.chkTimedScreenDump.Cursor = Cursors.UpArrow;
            this.chkTimedScreenDump.Location = new Point(6, 19);
            this.chkTimedScreenDump.Name = "chkTimedScreenDump";
            this.chkTimedScreenDump.Size = new Size(68, 15);
            this.chkTimedScreenDump.TabIndex = 0;
            this.chkTimedScreenDump.Text = "Enabled";
            this.chkTimedScreenDump.UseVisualStyleBackColor = true;
            this.chkTimedScreenDump.CheckedChanged += new EventHandler(this.OnEnabledCheckedChanged);
            // 
            // btMakeScreenDump
            // 
            this.btMakeScreenDump.BackColor = Color.FromArgb(239, 239, 239);
            this.btMakeScreenDump.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Black;
            this.btMakeScreenDump.ForeColor = Color.Black;
            this.btMakeScreenDump.Location = new Point(6, 19);
            this.btMakeScreenDump.Name = "btMakeScreenDump";
            this.btMakeScreenDump.Pushed = false;
            this.btMakeScreenDump.Size = new Size(129, 23);
            this.btMakeScreenDump.TabIndex = 1;
            this.btMakeScreenDump.Text = "Make screen dump";
            this.btMakeScreenDump.ToggleButton = false;
            this.btMakeScreenDump.UseVisualStyleBackColor = true;
            this.btMakeScreenDump.Click += new EventHandler(this.OnMakeScreenDumpClick);
            // 
            // btTransfer
            // 
            this.btTransfer.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btTransfer.BackColor = Color.FromArgb(239, 239, 239);
            this.btTransfer.Enabled = false;
            this.btTransfer.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Black;
            this.btTransfer.ForeColor = Color.Black;
            this.btTransfer.Location = new Point(288, 19);
            this.btTransfer.Name = "btTransfer";
            this.btTransfer.Pushed = false;
            this.btTransfer.Size = new Size(129, 23);
            this.btTransfer.TabIndex = 2;
            this.btTransfer.Text = "Export to USB stick";
            this.btTransfer.ToggleButton = false;
            this.btTransfer.UseVisualStyleBackColor = true;
            this.btTransfer.Click += new EventHandler(this.OnTransferClick);
            // 
            // grpTimerControl
            // 
            this.grpTimerControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.grpTimerControl.Controls.Add(this.timeEditor);
            this.grpTimerControl.Controls.Add(this.caldeviaLabel1);
            this.grpTimerControl.Controls.Add(this.chkTimedScreenDump);
            this.grpTimerControl.Location = new Point(12, 88);
            this.grpTimerControl.Name = "grpTimerControl";
            this.grpTimerControl.Size = new Size(423, 41);
            this.grpTimerControl.TabIndex = 3;
            this.grpTimerControl.TabStop = false;
            this.grpTimerControl.Text = "Timer control";
            // 
            // timeEditor
            // 
            this.timeEditor.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.timeEditor.BackColor = Color.FromArgb(239, 239, 239);
            this.timeEditor.Location = new Point(367, 15);
            this.timeEditor.Name = "timeEditor";
            this.timeEditor.Size = new Size(50, 22);
            this.timeEditor.TabIndex = 4;
            this.timeEditor.Time = TimeSpan.Parse("00:10:00");
            this.timeEditor.TimeChanged += new EventHandler(this.OnIntervalChanged);
            // 
            // caldeviaLabel1
            // 
            this.caldeviaLabel1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.caldeviaLabel1.AutoSize = true;
            this.caldeviaLabel1.BackColor = Color.FromArgb(239, 239, 239);
            this.caldeviaLabel1.FontColour = Taltezo.UI.Drawing.CaldeviaColourTypes.Black;
            this.caldeviaLabel1.FontType = Taltezo.UI.Drawing.CaldeviaFontTypes.Normal;
            this.caldeviaLabel1.ForeColor = Color.Black;
            this.caldeviaLabel1.Location = new Point(315, 19);
            this.caldeviaLabel1.Name = "caldeviaLabel1";
            this.caldeviaLabel1.Size = new Size(46, 15);
            this.caldeviaLabel1.TabIndex = 3;
            this.caldeviaLabel1.Text = "Interval";
            this.caldeviaLabel1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // grpActions
            // 
            this.grpActions.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.grpActions.Controls.Add(this.btMakeScreenDump);
            this.grpActions.Controls.Add(this.btTransfer);
            this.grpActions.Location = new Point(12, 189);
            this.grpActions.Name = "grpActions";
            this.grpActions.Size = new Size(423, 55);
            this.grpActions.TabIndex = 4;
            this.grpActions.TabStop = false;
            this.grpActions.Text = "Actions";
            // 
            // usbSourceSelectorView
            // 
            this.usbSourceSelectorView.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.usbSourceSelectorView.BackColor = Color.FromArgb(239, 239, 239);
            this.usbSourceSelectorView.Location = new Point(12, 135);
            this.usbSourceSelectorView.Name = "usbSourceSelectorView";
            this.usbSourceSelectorView.Size = new Size(423, 48);
            this.usbSourceSelectorView.TabIndex = 5;
            // 
            // grpSource
            // 
            this.grpSource.Controls.Add(this.rbAllScreens);
            this.grpSource.Controls.Add(this.rbPrimaryScreen);
            this.grpSource.Location = new Point(12, 37);
            this.grpSource.Name = "grpSource";
            this.grpSource.Size = new Size(423, 45);
            this.grpSource.TabIndex = 6;
            this.grpSource.TabStop = false;
            this.grpSource.Text = "Source";
            // 
            // rbAllScreens
            // 
            this.rbAllScreens.AutoSize = true;
            this.rbAllScreens.Cursor = Cursors.UpArrow;
            this.rbAllScreens.Location = new Point(118, 19);
            this.rbAllScreens.Name = "rbAllScreens";
            this.rbAllScreens.Size = new Size(84, 15);
            this.rbAllScreens.TabIndex = 1;
            this.rbAllScreens.TabStop = true;
            this.rbAllScreens.Text = "All screens";
            this.rbAllScreens.UseVisualStyleBackColor = true;
            // 
            // rbPrimaryScreen
            // 
            this.rbPrimaryScreen.AutoSize = true;
            this.rbPrimaryScreen.Checked = true;
            this.rbPrimaryScreen.Cursor = Cursors.UpArrow;
            this.rbPrimaryScreen.Location = new Point(6, 19);
            this.rbPrimaryScreen.Name = "rbPrimaryScreen";
            this.rbPrimaryScreen.Size = new Size(106, 15);
            this.rbPrimaryScreen.TabIndex = 0;
            this.rbPrimaryScreen.TabStop = true;
            this.rbPrimaryScreen.Text = "Primary screen";
            this.rbPrimaryScreen.UseVisualStyleBackColor = true;
            // 
            // ScreenGrabberDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(447, 256);
            this.Controls.Add(this.grpSource);
            this.Controls.Add(this.usbSourceSelectorView);
            this.Controls.Add(this.grpTimerControl);
            this.Controls.Add(this.grpActions);
            this.Name = "ScreenGrabberDialog";
            this.ShowCloseButton = true;
            this.ShowStatusBar = true;
            this.Title = "Screen dump control";
            this.Controls.SetChildIndex(this.grpActions, 0);
            this.Controls.SetChildIndex(this.grpTimerControl, 0);
            this.Controls.SetChildIndex(this.usbSourceSelectorView, 0);
            this.Controls.SetChildIndex(this.grpSource, 0);
            this.grpTimerControl.ResumeLayout(false);
            this.grpTimerControl.PerformLayout();
            this.grpActions.ResumeLayout(false);
            this.grpSource.ResumeLayout(false);
            this.grpSource.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
