using System;
using System.Linq;
using System.Windows.Forms;

using CustomControls;
using CommonCode;


namespace TalteDor
{
    public class HeadingConfigControlView : HeadingConfigControl, IHeadingConfigControlView, ICustomControl
    {
        private readonly SerialConnection _myConnection;

        /// <summary>
        /// The event raised when the user wants to close the control
        /// </summary>
        public event EventHandler buttonCloseClick;
        
        /// <summary>
        /// The event raised when the user wants to search for a VectorNAV unit
        /// </summary>
        public event EventHandler buttonSearchClick;
        
        /// <summary>
        /// The event raised when the user wants to start/stop esitmating heading bias
        /// </summary>
        public event EventHandler buttonStartStopClick;
        
        /// <summary>
        /// The event raised when the user wants to calibrate tilt bias
        /// </summary>
        public event EventHandler buttonCalibrateTiltClick;
        
        /// <summary>
        /// The event raised when the control is fully loaded onto the UI
        /// </summary>
        public event EventHandler ControlLoad;
        
        /// <summary>
        /// The event raised when the control is unloaded from the UI
        /// </summary>
        public event EventHandler ControlDisposed;
        
        /// <summary>
        /// The event raised when the user wants to save setting changes
        /// </summary>
        public event EventHandler SettingsChanged;
        
        /// <summary>
        /// The serial connection used by this instance of the control
        /// </summary>
        public SerialConnection SerialConnection { get { return _myConnection; } }

        /// <summary>
        /// Creates a new instance of the control and hooks up its events.  Creates the instance of its presenter.
        /// </summary>
        /// <param name="inConnection"></param>
        public HeadingConfigControlView(SerialConnection inConnection)
        {
            _myConnection = inConnection;

            // The presenter only receives the view through its interface. No reference to it is
            // kept here, so it lives only as long as something else keeps hold of it.
            IHeadingConfigControlView me = this;
            // The presenter is created before the Load and Click handlers below are attached. If
            // it subscribes to this view's events inside its constructor, those subscriptions are
            // in place before any of them can fire.
            HeadingConfigControlPresenter thePresenter = new HeadingConfigControlPresenter(me);

            // The handler name here differs from the class name, but this is the handler that
            // turns disposal into ControlDisposed.
            this.Disposed += new EventHandler(HeadingSetupControlView_Disposed);
            Load += new EventHandler(HeadingConfigControlView_Load);
            buttonSearch.Click += new EventHandler(buttonSearch_Click);
            buttonCalibrateTilt.Click += new EventHandler(buttonCalibrateTilt_Click);
            buttonStartStop.Click += new EventHandler(buttonStartStop_Click);
        }

        /// <summary>
        /// Handles the Load event of the control.  Should be called once the control has been loaded onto the UI.
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">EventArgs, not used</param>
        private void HeadingConfigControlView_Load(object sender, EventArgs e)
        {
            // The event is raised on Load rather than in the constructor, so subscribers only act
            // once the control is on the UI.
            if (ControlLoad != null)
                ControlLoad(this, new EventArgs());
        }

        /// <summary>
        /// Rasies the ControlDisposed event.
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">EventArgs, not used</param>
        private void HeadingSetupControlView_Disposed(object sender, EventArgs e)
        {
            // The original sender and args are passed on unchanged, so subscribers receive the
            // disposed control as sender.
            if (ControlDisposed != null)
                ControlDisposed(sender, e);
        }

        /// <summary>
        /// Invokes the buttonStartStop event.  This is a pass through event.
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">EventArgs, not used</param>
        private void buttonStartStop_Click(object sender, EventArgs e)
        {
            if (buttonStartStopClick != null)
                buttonStartStopClick(sender, e);
        }

        /// <summary>
        /// Invokes the buttonSearch event.  This is a pass through event.
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">EventArgs, not used</param>
        private void buttonSearch_Click(object sender, EventArgs e)
        {
            if (buttonSearchClick != null)
                buttonSearchClick(sender, e);
        }

        /// <summary>
        /// Invokes the buttonCalibrateTilt event.  This is a pass through event.
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">EventArgs, not used</param>
        private void buttonCalibrateTilt_Click(object sender, EventArgs e)
        {
            if (buttonCalibrateTiltClick != null)
                buttonCalibrateTiltClick(sender, e);
        }
                
        /// <summary>
        /// Invokes the buttonCloseClick event.  This is a pass through event.
        /// Sender and args are actually useless here, but required to fit the event standard.  
        /// </summary>
        /// <param name="sender">The control raising the event</param>
        /// <param name="e">Generic EventArgs - not used here</param>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            // No subscription to buttonClose.Click appears in the constructor, so this handler
            // only runs if it is wired up somewhere else.
            if (buttonCloseClick != null)
                buttonCloseClick(sender, e);
        }

        #region IHeadingConfigControlView Implementation
                /// <summary>
        /// Sets the active row to 0 and updates the rows on the PropertiesControlView
        /// </summary>
        public void propertiesControlView1_UpdateRows()
        {
            this.propertiesControlView1.UpdateRows();
        }

        /// <summary>
        /// Makes the PropertiesControlView bind its data
        /// </summary>
        public void propertiesControlView1_Bind()
        {
            this.propertiesControlView1.Bind();
        }

        /// <summary>
        /// Acesses the PropertiesControlView's rows
        /// </summary>
        public CustomRowCollection propertiesControlView1_Rows
        {
            get { return this.propertiesControlView1.Rows; }
        }

        /// <summary>
        /// Acesses the PropertiesControlView's columns
        /// </summary>
        public CustomColumnCollection propertiesControlView1_Columns
        {
            get { return this.propertiesControlView1.Columns; }
        }

        /// Sets/gets the Label.Test property of the status label/Panel
        public string labelStatus_Text
        {
            get
            {
                return this.labelStatus.Text;
            }
            set
            {
                this.labelStatus.Text = value;
                // Update forces a repaint straight away, so the new status text shows even while
                // the UI thread stays busy before it returns to the message loop.
                this.labelStatus.Update();
            }
        }

        /// <summary>
        /// Shows the statusPanel and disables the CustomControlView
        /// </summary>
        public void ShowPanelStatus()
        {
            // BringToFront places the status panel over the properties grid. Disabling the grid as
            // well stops edits while an operation is in progress.
            this.panelStatus.Visible = true;
            this.panelStatus.BringToFront();
            this.panelStatus.Update();
            this.propertiesControlView1.Enabled = false;
        }

        /// <summary>
        /// Hides the statusPanel and enables the CustomControlView
        /// </summary>
        public void HidePanelStatus()
        {
            // This undoes ShowPanelStatus step by step: the panel is sent behind the grid and the
            // grid is enabled again.
            this.panelStatus.Visible = false;
            this.panelStatus.SendToBack();
            this.panelStatus.Update();
            this.propertiesControlView1.Enabled = true;
        }

        /// <summary>
        /// Discards any changes the user made in the CustomControlView
        /// </summary>
        private void propertiesControlView1_DiscardChanges()
        {
            // This method and PromptUserAboutChanges both call DiscardChanges on the grid
            // directly.
            this.propertiesControlView1.DiscardChanges();
        }

        /// <summary>
        /// Raises the SettingsChanged event
        /// </summary>
        private void OnSaveSettings()
        {
            if (this.SettingsChanged != null)
                this.SettingsChanged(this, new EventArgs());
        }

        /// <summary>
        /// Displays a MessageBox asking the user about making changes if changes have been made
        /// </summary>
        /// <returns></returns>
        private DialogResult PromptUserAboutChanges()
        {
            // The prompt is shown only when there are unsaved edits. With no changes, None is
            // returned without asking, and CloseControl treats that as permission to close.
            if (propertiesControlView1.ChangesToSave)
            {
                // Button3 is Cancel, so pressing Enter or dismissing the box keeps the control
                // open and leaves the edits as they are.
                DialogResult result = MessageBox.Show("Do you want to save the changes you have made?",
                                            "Save Changes",
                                            MessageBoxButtons.YesNoCancel,
                                            MessageBoxIcon.Question,
                                            MessageBoxDefaultButton.Button3);

                if (result == DialogResult.No)
                {
                    propertiesControlView1.DiscardChanges();
                    return DialogResult.No;
                }
                else if (result == DialogResult.Yes)
                {
                    // Saving is only requested through the SettingsChanged event. Any handler runs
                    // synchronously before this returns, so it finishes before CloseControl
                    // disposes the control.
                    this.OnSaveSettings();
                    return DialogResult.Yes;
                }
                else if (result == DialogResult.Cancel)
                    return DialogResult.Cancel;
            }
            // This is reached when nothing has changed, and also for any result other than Yes, No
            // or Cancel.
            return DialogResult.None;
        }

        public bool panelStatus_Visible
        {
            get
            {
                return this.panelStatus.Visible;
            }
            set
            {
                // Unlike ShowPanelStatus, this setter does not change the z-order or the grid's
                // enabled state. It only toggles visibility and repaints.
                this.panelStatus.Visible = value;
                this.panelStatus.Update();
            }
        }

        public string labelSaveStatus_Text
        {
            get
            {
                return this.labelSaveStatus.Text;
            }
            set
            {
                this.labelSaveStatus.Text = value;
                this.labelSaveStatus.Update();
            }
        }

        public string textBoxCOG_Text
        {
            get
            {
                return this.textBoxCOG.Text;
            }
            set
            {
                // The heading, course and bias text setters do not call Update, so their new
                // values are painted only when the message loop next runs.
                this.textBoxCOG.Text = value;
            }
        }

        public string textBoxHBIAS_Text
        {
            get
            {
                return this.textBoxHBIAS.Text;
            }
            set
            {
                this.textBoxHBIAS.Text = value;
            }
        }

        public string textBoxHeading_Text
        {
            get
            {
                return this.textBoxHeading.Text;
            }
            set
            {
                this.textBoxHeading.Text = value;
            }
        }

        public string buttonStartStop_Text
        {
            get
            {
                return this.buttonStartStop.Text;
            }
            set
            {
                this.buttonStartStop.Text = value;
            }
        }

        public bool panelSaveStatus_Visible
        {
            get
            {
                return this.panelSaveStatus.Visible;
            }
            set
            {
                this.panelSaveStatus.Visible = value;
                this.panelSaveStatus.Update();
            }
        }

        public bool labelTimeRunning_Visible
        {
            get
            {
                return this.labelTimeRunning.Visible;
            }
            set
            {
                this.labelTimeRunning.Visible = value;
                this.labelTimeRunning.Update();
            }
        }

        public string labelTimeRunning_Text
        {
            get
            {
                return this.labelTimeRunning.Text;
            }
            set
            {
                this.labelTimeRunning.Text = value;
                this.labelTimeRunning.Update();
            }
        }

        public bool textBoxTimeRunning_Visible
        {
            get
            {
                return this.textBoxTimeRunning.Visible;
            }
            set
            {
                this.textBoxTimeRunning.Visible = value;
                this.textBoxTimeRunning.Update();
            }
        }

        public string textBoxTimeRunning_Text
        {
            get
            {
                return this.textBoxTimeRunning.Text;
            }
            set
            {
                this.textBoxTimeRunning.Text = value;
                this.textBoxTimeRunning.Update();
            }
        }
        #endregion

        #region ICustomControl implementation
        /// <summary>
        /// Determines if the control should be allowed to close.
        /// </summary>
        /// <returns>A DialogResult Enum to indicate close permission</returns>
        public DialogResult CloseControl()
        {
            // Closing is refused only on Cancel. Yes raises SettingsChanged, No discards the
            // edits, and None means nothing was changed; in each of those three cases the control
            // disposes itself, and that raises ControlDisposed.
            DialogResult userResponse = PromptUserAboutChanges();
            if (userResponse != DialogResult.Cancel)
                this.Dispose();

            // The same result goes back to the caller, so a Cancel tells the host to keep this
            // control open. Any other value means it has already been disposed.
            return userResponse;
        }
        #endregion
    }
}
