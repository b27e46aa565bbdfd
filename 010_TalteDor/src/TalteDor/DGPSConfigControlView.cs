/*
 * A Windows Forms control built on DGPSConfigControl that works as a view behind the
 * IDGPSConfigControlView interface. The constructor creates a DGPSConfigControlPresenter over this
 * view. It then hooks Load, Disposed, the four tune buttons and the region, country and station
 * combo boxes, and re-raises each one as a public event with the original sender and arguments.
 * The rest of the class exposes the inner combo boxes, status panel, status label and properties
 * view as plain properties and methods. Closing goes through CloseControl, which first asks about
 * unsaved property changes and raises SettingsChanged when the user chooses to save.
 */
using System;
using System.Windows.Forms;

using CommonCode;

namespace TalteDor
{
    public class DGPSConfigControlView:DGPSConfigControl, IDGPSConfigControlView, ICustomControl
    {
        /// <summary>
        /// Each handler attached in the constructor re-raises the control's own Load or Disposed
        /// event here, passing on the sender that event supplied.
        /// </summary>
        public event EventHandler ControlLoaded;        //Added for View Pattern
        public event EventHandler ControlDisposed;      //Added for View Pattern

        /// <summary>
        /// Each of these mirrors one button Click or combo-box SelectedIndexChanged and is raised
        /// with the underlying control event's sender and arguments. The call is skipped when
        /// nothing has subscribed.
        /// </summary>
        public event EventHandler buttonCloseClick;         //Added for View Pattern
        public event EventHandler buttonManualTuneClick;    //Added for View Pattern
        public event EventHandler buttonAutomaticTuneClick; //Added for View Pattern
        public event EventHandler buttonTuneDatabaseClick;  //Added for View Pattern
        public event EventHandler buttonTuneNameClick;  //Added for View Pattern
        public event EventHandler comboBoxRegionSelectedIndexChanged;   //Added for View Pattern
        public event EventHandler comboBoxCountrySelectedIndexChanged;  //Added for View Pattern
        public event EventHandler comboBoxStationSelectedIndexChanged;  //Added for View Pattern
        /// <summary>
        /// Raised only from OnSaveSettings, when the user answers Yes to the save prompt, with this
        /// view as sender and empty arguments.
        /// </summary>
        public event EventHandler SettingsChanged;  //Added for view pattern

        /// <summary>
        /// Set once in the constructor and exposed read-only; this class never uses the connection
        /// itself.
        /// </summary>
        private SerialConnection _myConnection;
        public SerialConnection SerialConnection
        {
            get
            {
                return _myConnection;
            }

        }
        public DGPSConfigControlView(SerialConnection inConnection)
        {
            _myConnection = inConnection;

            // The presenter receives the view typed as IDGPSConfigControlView, so it sees only
            // that surface, and no reference to the presenter is stored in this class.
            IDGPSConfigControlView theView = this;
            DGPSConfigControlPresenter thePresenter = new DGPSConfigControlPresenter(theView);

            this.Load += new EventHandler(DGPSConfigControlView_Load);
            this.Disposed += new EventHandler(DGPSConfigControlView_Disposed);
            this.buttonAutomaticTune.Click += new EventHandler(buttonAutomaticTune_Click);
            this.buttonManualTune.Click += new EventHandler(buttonManualTune_Click);
            this.buttonTuneDatabase.Click += new EventHandler(buttonTuneDatabase_Click);
            this.buttonTuneName.Click += new EventHandler(buttonTuneName_Click);
            this.comboBoxRegion.SelectedIndexChanged+=new EventHandler(comboBoxRegion_SelectedIndexChanged);
            this.comboBoxCountry.SelectedIndexChanged+=new EventHandler(comboBoxCountry_SelectedIndexChanged);
            this.comboBoxStation.SelectedIndexChanged+=new EventHandler(comboBoxStation_SelectedIndexChanged);

            // The beacon panel is shown unless the shared GPSDatabase instance has miniV set. The
            // check runs once at construction, so a later change to miniV does not update the
            // panel.
            if (GPSDatabase.Instance.miniV == true)
            {
                panelBeacon.Visible = false;
            }
            else
            {
                panelBeacon.Visible = true;
            }
        }

        /// <summary>
        /// Raises ControlLoaded with the sender the Load event supplied; the null check skips the
        /// call when nobody has subscribed.
        /// </summary>
        private void DGPSConfigControlView_Load(Object sender, EventArgs e)
        {
            if (ControlLoaded != null)
                ControlLoaded(sender, e);
        }

        /// <summary>
        /// Runs whenever the control is disposed, including by CloseControl, so subscribers to
        /// ControlDisposed learn of every disposal path.
        /// </summary>
        private void DGPSConfigControlView_Disposed(object sender, EventArgs e)
        {
            if (ControlDisposed != null)
                ControlDisposed(sender, e);
        }

        #region IDGPSConfigControlView Members

        /// <summary>
        /// Declared with new, which hides any inherited member of the same signature, so a call
        /// made through a DGPSConfigControl reference would not reach this wrapper.
        /// </summary>
        public new void propertiesControlView1_UpdateRows()
        {
            propertiesControlView1.UpdateRows();
        }

        public new void propertiesControlView1_Bind()
        {
            propertiesControlView1.Bind();
        }

        public CustomControls.CustomRowCollection propertiesControlView1_Rows
        {
            get { return propertiesControlView1.Rows; }
        }

        public CustomControls.CustomColumnCollection propertiesControlView1_Columns
        {
            get { return propertiesControlView1.Columns; }
        }
        #endregion

        #region DGPSConfigControlView event handlers

        /// <summary>
        /// Each handler in this region forwards one control event unchanged to its public
        /// counterpart when that event has subscribers.
        /// </summary>
        private void comboBoxStation_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboBoxStationSelectedIndexChanged != null)
                this.comboBoxStationSelectedIndexChanged(sender, e);
        }

        private void comboBoxRegion_SelectedIndexChanged(Object sender, EventArgs e)
        {
            if (this.comboBoxRegionSelectedIndexChanged != null)
                this.comboBoxRegionSelectedIndexChanged(sender, e);
        }

        private void comboBoxCountry_SelectedIndexChanged(Object sender, EventArgs e)
        {
            if (this.comboBoxCountrySelectedIndexChanged != null)
                this.comboBoxCountrySelectedIndexChanged(sender, e);
        }


        private void buttonAutomaticTune_Click(object sender, EventArgs e)
        {
            if (this.buttonAutomaticTuneClick != null)
                this.buttonAutomaticTuneClick(sender, e);
        }

        private void buttonManualTune_Click(object sender, EventArgs e)
        {
            if (this.buttonManualTuneClick != null)
                this.buttonManualTuneClick(sender, e);
        }

        private void buttonTuneDatabase_Click(object sender, EventArgs e)
        {
            if (this.buttonTuneDatabaseClick != null)
                this.buttonTuneDatabaseClick(sender, e);
        }

        private void buttonTuneName_Click(object sender, EventArgs e)
        {
            if (this.buttonTuneNameClick != null)
                this.buttonTuneNameClick(sender, e);
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            if (this.buttonCloseClick != null)
                this.buttonCloseClick(sender, e);
        }

        #endregion

        #region IDGPSConfigControlView Members

        #region ComboBoxManualFreq
        /// <summary>
        /// Setting -1 clears the selection, and an index outside the item list throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public int comboBoxManualFreq_SelectedIndex
        {
            get
            {
                return this.comboBoxManualFreq.SelectedIndex;
            }
            set
            {
                this.comboBoxManualFreq.SelectedIndex = value;
            }

        }
        public int comboBoxManualMSK_SelectedIndex
        {
            get
            {
                return this.comboBoxManualMSK.SelectedIndex;
            }
            set
            {
                this.comboBoxManualMSK.SelectedIndex = value;
            }

        }

        /// <summary>
        /// These return the combo boxes' own item collections, so adding or clearing items through
        /// them changes the lists shown on screen.
        /// </summary>
        public ComboBox.ObjectCollection comboBoxManualFreq_Items
        {
            get
            {
                return comboBoxManualFreq.Items;
            }
        }
        public ComboBox.ObjectCollection comboBoxManualMSK_Items
        {
            get
            {
                return comboBoxManualMSK.Items;
            }
        }

        public string comboBoxManualFreq_Text
        {

            get { return comboBoxManualFreq.Text; }
            // Assigns only when the text differs, so setting the current value leaves the combo
            // box untouched; the other combo-box text setters use the same guard.
            set { if (comboBoxManualFreq.Text != value) comboBoxManualFreq.Text = value; }
        }

        public string comboBoxManualMSK_Text
        {

            get { return comboBoxManualMSK.Text; }
            set { if (comboBoxManualMSK.Text != value) comboBoxManualMSK.Text = value; }
        }

        #endregion

        public ComboBox.ObjectCollection comboBoxCountry_Items
        {
            get
            {
                return comboBoxCountry.Items;
            }
        }

        public bool comboBoxCountry_Enabled
        {
            get
            {
                return comboBoxCountry.Enabled;
            }
            set
            {
                comboBoxCountry.Enabled = value;
            }
        }

        public string comboBoxCountry_Text
        {

            get { return comboBoxCountry.Text; }
            set { if (comboBoxCountry.Text != value) comboBoxCountry.Text = value; }
        }

        public string comboBoxRegion_Text
        {

            get { return comboBoxRegion.Text; }
            set { if (comboBoxRegion.Text != value) comboBoxRegion.Text = value; }
        }

        public string comboBoxStation_Text
        {

            get { return comboBoxStation.Text; }
            set { if (comboBoxStation.Text != value) comboBoxStation.Text = value; }
        }

        public bool comboBoxRegion_Enabled
        {
            get
            {
                return comboBoxRegion.Enabled;
            }
            set
            {
                comboBoxRegion.Enabled = value;
            }
        }

        public bool comboBoxStation_Enabled
        {
            get
            {
                return comboBoxStation.Enabled;
            }
            set
            {
                comboBoxStation.Enabled = value;
            }
        }

        public ComboBox.ObjectCollection comboBoxStation_Items
        {
            get
            {
                return comboBoxStation.Items;
            }
        }

        public ComboBox.ObjectCollection comboBoxRegion_Items
        {
            get
            {
                return comboBoxRegion.Items;
            }
        }

        /// <summary>
        /// Setting SelectedIndex from code raises the combo box's SelectedIndexChanged when the
        /// index changes, and the hooks in the constructor turn that into the public region,
        /// country or station event, just as a user's choice would.
        /// </summary>
        public int comboBoxRegion_SelectedIndex
        {
            get
            {
                return comboBoxRegion.SelectedIndex;
            }
            set
            {
                comboBoxRegion.SelectedIndex = value;
            }
        }

        public int comboBoxStation_SelectedIndex
        {
            get
            {
                return comboBoxStation.SelectedIndex;
            }
            set
            {
                comboBoxStation.SelectedIndex = value;
            }
        }

        public int comboBoxCountry_SelectedIndex
        {
            get
            {
                return comboBoxCountry.SelectedIndex;
            }
            set
            {
                comboBoxCountry.SelectedIndex = value;
            }

        }

        public bool buttonTuneName_Enabled
        {
            get
            {
                return buttonTuneName.Enabled;
            }
            set
            {
                buttonTuneName.Enabled = value;
            }

        }
        #endregion

        /// <summary>
        /// Only notifies: nothing is written here, so whether settings are saved depends on whoever
        /// handles SettingsChanged.
        /// </summary>
        private void OnSaveSettings()
        {
            if (SettingsChanged != null)
                SettingsChanged(this, new System.EventArgs());
        }
        /// <summary>
        /// Returns None without showing a box when the properties view reports no changes to save.
        /// Otherwise it asks Yes/No/Cancel with Cancel as the default button. No discards the
        /// pending changes, Yes raises SettingsChanged, and Cancel leaves everything as it is. The
        /// answer goes back to CloseControl.
        /// </summary>
        private DialogResult PromptUserAboutChanges()
        {
            if (propertiesControlView1.ChangesToSave)
            {
                // The PropertiesControl has changes that
                // meet our criteria for alerting the user,
                DialogResult theResult = MessageBox.Show("Do you want to save the changes you have made?", "Save Changes",
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3);

                if (theResult == DialogResult.No)
                {
                    propertiesControlView1.DiscardChanges();
                    return DialogResult.No;
                }
                else if (theResult == DialogResult.Yes)
                {
                    OnSaveSettings();

                    return DialogResult.Yes;
                }
                else if (theResult == DialogResult.Cancel)
                {
                    return DialogResult.Cancel;
                    // Cancel the close event.
                }

            }
            return DialogResult.None;
        }

        /// <summary>
        /// Update repaints the panel at once, so a status shown just before long work on the UI
        /// thread appears without waiting for the message loop.
        /// </summary>
        public bool panelStatus_Visible
        {
            get
            {
                return panelStatus.Visible;
            }
            set
            {
                this.panelStatus.Visible = value;
                this.panelStatus.Update();
            }
        }

        /// <summary>
        /// Same immediate repaint as panelStatus_Visible, here for the label text.
        /// </summary>
        public string labelStatus_Text
        {
            get
            {
                return labelStatus.Text;
            }
            set
            {
                this.labelStatus.Text = value;
                this.labelStatus.Update();
            }
        }





        /// <summary>
        /// Disposes unless the answer was Cancel. For example, with no pending changes the prompt
        /// returns None and the control is disposed, while pending changes answered with Cancel
        /// leave it alive. Disposal raises ControlDisposed through the Disposed hook, and the
        /// caller gets the same result to decide on its own close.
        /// </summary>
        public DialogResult CloseControl()
        {
            DialogResult theResult = PromptUserAboutChanges();
            if (theResult != DialogResult.Cancel)
            {
                    this.Dispose();
            }
            return theResult;
        }
    }
}
