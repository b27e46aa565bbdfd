/*
 * Implements the save-settings dialog as a passive view over a serial connection: the constructor
 * stores the connection, builds a presenter bound to this view, forwards button clicks to public
 * events and raises ControlLoaded once. The presenter drives the dialog back through the enable,
 * visibility and status-text properties, and can raise ResetControls through OnResetControls. The
 * cancel and close handlers both raise the same buttonCloseClick event.
 */
using System;
using CommonCode;
using System.Windows.Forms;

namespace TalteDor
{
    public class SaveSettingsControlView : SaveSettingsControl, ISaveSettingsControlView
    {
        public event EventHandler buttonCloseClick;

        public event EventHandler buttonSaveDisconnectClick;
        public event EventHandler buttonSaveProfileClick;
        public event EventHandler buttonDisconnectClick;
        public event EventHandler buttonWriteSettingsClick;
        public event EventHandler ControlLoaded;
        public event EventHandler ResetControls;

        /// <summary>
        /// Set once in the constructor and exposed read-only so the presenter can reach the
        /// connection through the view.
        /// </summary>
        private SerialConnection _myConnection;
        public SerialConnection SerialConnection { get { return _myConnection; } }

        public SaveSettingsControlView(SerialConnection inConnection)
        {
            _myConnection = inConnection;
            this.Icon = TalteDor.Properties.Resources.PribeTro;

            this.Text = SR.SharedResources.ApplicationNameVector;

            ISaveSettingsControlView view = this;
            // Created before ControlLoaded is raised below, so a handler the presenter attaches in
            // its own constructor is already in place when it fires.
            SaveSettingsControlPresenter presenter = new SaveSettingsControlPresenter(view);

            this.buttonSaveDisconnect.Click += new EventHandler(buttonSaveDisconnect_Click);
            this.buttonSaveProfile.Click += new EventHandler(buttonSaveProfile_Click);
            this.buttonDisconnect.Click += new EventHandler(buttonDisconnect_Click);
            this.buttonCancel.Click += new EventHandler(buttonCancel_Click);
          

            // Raised once, synchronously, from the constructor; a subscriber added afterwards
            // never sees it.
            if (ControlLoaded != null)
                ControlLoaded(this, new EventArgs());
            this.Update();
        }
        private void buttonWriteSettings_Click(object sender, EventArgs e)
        {
            if (buttonWriteSettingsClick != null)
            {
                buttonWriteSettingsClick(sender, e);
            }
        }
        private void buttonSaveDisconnect_Click(object sender, EventArgs e)
        {
            if (buttonSaveDisconnectClick != null)
            {
                buttonSaveDisconnectClick(sender, e);
            }
        }

        private void buttonSaveProfile_Click(object sender, EventArgs e)
        {
            if (buttonSaveProfileClick != null)
            {
                buttonSaveProfileClick(sender, e);
            }
        }

        private void buttonDisconnect_Click(object sender, EventArgs e)
        {
            if (buttonDisconnectClick != null)
            {
                buttonDisconnectClick(sender, e);
            }
        }

        /// <summary>
        /// Cancel and Close share buttonCloseClick, so subscribers can tell the two buttons apart
        /// only by sender.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (buttonCloseClick != null)
            {
                buttonCloseClick(sender, e);
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            if (buttonCloseClick != null)
            {
                buttonCloseClick(sender, e);
            }
        }
        public Boolean buttonSaveDisconnect_Enabled { get { return this.buttonSaveDisconnect.Enabled; } set { this.buttonSaveDisconnect.Enabled = value; } }
        public Boolean buttonSaveProfile_Enabled { get { return this.buttonSaveProfile.Enabled; } set { this.buttonSaveProfile.Enabled = value; } }
        public Boolean buttonDisconnect_Enabled { get { return this.buttonDisconnect.Enabled; } set { this.buttonDisconnect.Enabled = value; } }
        public Boolean buttonCancel_Enabled { get { return this.buttonCancel.Enabled; } set { this.buttonCancel.Enabled = value; } }
        public Boolean panelStatus_Visible { get { return this.panelStatus.Visible; } set { this.panelStatus.Visible = value; } } 
        
        public String labelStatus_Text
        {
            get { return this.labelStatus.Text; }
            // The IsDisposed check and the caught ObjectDisposedException drop status updates that
            // arrive after the label is disposed instead of throwing; Update repaints the label at
            // once so the text shows during long synchronous work.
            set 
            {
                try
                {
                   if (!this.labelStatus.IsDisposed)
                   {
                     this.labelStatus.Text = value;
                     this.labelStatus.Update();
                   }
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }

        /// <summary>
        /// Public so outside code can raise ResetControls; handlers receive this view as sender.
        /// </summary>
        public void OnResetControls()
        {
            if (ResetControls != null)
                ResetControls(this, new EventArgs());
        }

        /// <summary>
        /// Plain storage with no link to the form's DialogResult.
        /// </summary>
        public FormDialogResult FormDialogResult { get; set; }

        /// <summary>
        /// Maps to the Form's DialogResult; setting a value other than None on a form shown modally
        /// closes it.
        /// </summary>
        System.Windows.Forms.DialogResult ISaveSettingsControlView.DialogResult
        {
            get { return DialogResult; }
            set { DialogResult = value; }
        }

        /// <summary>
        /// Explicit implementation routing the interface call to Control.Update, which repaints
        /// invalidated areas at once.
        /// </summary>
        void ISaveSettingsControlView.Update()
        {
            Update();
        }

    }
}
