/*
 * A Windows Forms user control that acts as the view for configuring messages on three ports, A, B
 * and C. The constructor stores a serial connection and creates a MessagesConfigControlPresenter
 * with this view. Form and button events are re-raised as the view's own events. Each port's grid
 * is reached through pass-through members for binding, refreshing and reading rows and columns.
 * CloseControl checks all three grids for unsaved changes and asks the user before disposing the
 * control.
 */
using System;
using System.Windows.Forms;





using CommonCode;
using CustomControls;

namespace TalteDor
{
    /// <summary>
    /// The grids, the all-off buttons, the status panel and its label are used here but not
    /// declared in this class, so they come from MessagesConfigControl.
    /// </summary>
    public class MessagesConfigControlView : MessagesConfigControl, IMessagesConfigControlView, ICustomControl
    {
        #region ICustomControl Members
        public CommonCode.SerialConnection SerialConnection
        {
            get { return _myConnection; }
        }
        #endregion
        #region IMessagesConfigControlView Members

        public event EventHandler buttonAllOffPortAClick;

        public event EventHandler buttonAllOffPortBClick;

        public event EventHandler buttonAllOffPortCClick;

        public event EventHandler ControlLoad;

        public event EventHandler ControlDisposed;

        public event EventHandler SettingsChanged;


        /// <summary>
        /// Set once in the constructor and exposed read-only through the SerialConnection property.
        /// </summary>
        private CommonCode.SerialConnection _myConnection;

        /// <summary>
        /// These members only forward to the port A grid. The port B and port C groups below do the
        /// same for their own grids.
        /// </summary>
        public void propertiesControlViewPortA_UpdateRows()
        {
            propertiesControlViewPortA.UpdateRows();
        }

        public void propertiesControlViewPortA_Bind()
        {
            propertiesControlViewPortA.Bind();
        }

        public CustomControls.CustomRowCollection propertiesControlViewPortA_Rows
        {
            get { return propertiesControlViewPortA.Rows; }
        }

        public CustomControls.CustomColumnCollection propertiesControlViewPortA_Columns
        {
            get { return propertiesControlViewPortA.Columns; }
        }


        public void propertiesControlViewPortB_UpdateRows()
        {
            propertiesControlViewPortB.UpdateRows();
        }

        public void propertiesControlViewPortB_Bind()
        {
            propertiesControlViewPortB.Bind();
        }

        public CustomControls.CustomRowCollection propertiesControlViewPortB_Rows
        {
            get { return propertiesControlViewPortB.Rows; }
        }

        public CustomControls.CustomColumnCollection propertiesControlViewPortB_Columns
        {
            get { return propertiesControlViewPortB.Columns; }
        }


        public void propertiesControlViewPortC_UpdateRows()
        {
            propertiesControlViewPortC.UpdateRows();
        }

        public void propertiesControlViewPortC_Bind()
        {
            propertiesControlViewPortC.Bind();
        }

        public CustomControls.CustomRowCollection propertiesControlViewPortC_Rows
        {
            get { return propertiesControlViewPortC.Rows; }
        }

        public CustomControls.CustomColumnCollection propertiesControlViewPortC_Columns
        {
            get { return propertiesControlViewPortC.Columns; }
        }

        /// <summary>
        /// Nothing is saved here. The only caller is the Yes branch of PromptUserAboutChanges,
        /// which leaves the saving to SettingsChanged subscribers.
        /// </summary>
        private void OnSaveSettings()
        {
            if (this.SettingsChanged != null)
                SettingsChanged(this, new EventArgs());
        }

        /// <summary>
        /// If no grid reports ChangesToSave, no dialog is shown and None is returned. The default
        /// button is Button3, which is Cancel, so pressing Enter keeps the control open. Choosing
        /// No discards changes in all three grids, even those with nothing to save. For example, if
        /// only port B has edits, DiscardChanges is still called on A and C.
        /// </summary>
        private DialogResult PromptUserAboutChanges()
        {
            if (propertiesControlViewPortA.ChangesToSave || propertiesControlViewPortB.ChangesToSave || propertiesControlViewPortC.ChangesToSave)
            {
                DialogResult retVal = MessageBox.Show("Do you want to save the changes you have made?", "Save Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3);

                if (retVal == DialogResult.No)
                {
                    propertiesControlViewPortA.DiscardChanges();
                    propertiesControlViewPortB.DiscardChanges();
                    propertiesControlViewPortC.DiscardChanges();
                    return DialogResult.No;
                }
                else if (retVal == DialogResult.Yes)
                {
                    this.OnSaveSettings();
                    return DialogResult.Yes;
                }
                else if (retVal == DialogResult.Cancel)
                    return DialogResult.Cancel;
                else
                    return DialogResult.None;
            }
            return DialogResult.None;
        }

        public bool panelStatus_Visible
        {
            set
            {
                panelStatus.Visible = value;
                // Update forces the panel to repaint at once, so a visibility change shows even if
                // the UI thread stays busy before returning to the message loop.
                panelStatus.Update();
            }
            get
            {
                return panelStatus.Visible;
            }
        }

        public string labelStatus_Text
        {
            set
            {
                labelStatus.Text = value;
                // Update repaints the label straight away, for the same reason as the status
                // panel.
                labelStatus.Update();
            }
            get
            {
                return labelStatus.Text;
            }
        }

        /// <summary>
        /// Every result except Cancel disposes the control, including None when there was nothing
        /// to save. Disposing raises ControlDisposed through the Disposed handler. The result is
        /// returned so the caller can tell whether the control was closed.
        /// </summary>
        public DialogResult CloseControl()
        {
            DialogResult retVal = PromptUserAboutChanges();
            if (retVal != DialogResult.Cancel)
                this.Dispose();
            return retVal;
        }
        #endregion


        public MessagesConfigControlView(CommonCode.SerialConnection inConnection)
        {
            _myConnection = inConnection;

            //Create presenter
            IMessagesConfigControlView view = this;
            // The presenter goes into a local variable and is not stored in a field. It receives
            // the view before any of the handlers below are attached.
            MessagesConfigControlPresenter presenter = new MessagesConfigControlPresenter(view);

            this.Load += new EventHandler(MessagesConfigControlView_Load);
            this.Disposed += new EventHandler(MessagesConfigControlView_Disposed);
            buttonAllOffPortA.Click += new EventHandler(buttonAllOffPortA_Click);
            buttonAllOffPortB.Click += new EventHandler(buttonAllOffPortB_Click);
            buttonAllOffPortC.Click += new EventHandler(buttonAllOffPortC_Click);
        }

        void MessagesConfigControlView_Load(object sender, EventArgs e)
        {
            if (this.ControlLoad != null)
                this.ControlLoad(this, new EventArgs());
        }

        void MessagesConfigControlView_Disposed(object sender, EventArgs e)
        {
            // Unlike ControlLoad, this passes on the original sender and arguments rather than
            // this and a new EventArgs.
            if (this.ControlDisposed != null)
                this.ControlDisposed(sender, e);
        }

        /// <summary>
        /// The click handlers pass on the clicked button as the sender, not the view.
        /// </summary>
        private void buttonAllOffPortA_Click(object sender, EventArgs e)
        {
            if (this.buttonAllOffPortAClick != null)
                this.buttonAllOffPortAClick(sender, e);
        }

        private void buttonAllOffPortB_Click(object sender, EventArgs e)
        {
            if (this.buttonAllOffPortBClick != null)
                this.buttonAllOffPortBClick(sender, e);
        }

        private void buttonAllOffPortC_Click(object sender, EventArgs e)
        {
            if (this.buttonAllOffPortCClick != null)
                this.buttonAllOffPortCClick(sender, e);
        }
    }
}
