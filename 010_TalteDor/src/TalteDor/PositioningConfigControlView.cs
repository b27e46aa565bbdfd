/*
 * Puts the positioning settings screen behind the IPositioningConfigControlView and ICustomControl
 * interfaces. The constructor hands the view to a new presenter and turns Load and Disposed into
 * ControlLoad and ControlDisposed. The other members expose the protected grid and status widgets.
 * CloseControl settles unsaved grid changes before disposing.
 */
using System;
using System.Windows.Forms;
using CommonCode;

namespace TalteDor
{
    /// <summary>
    /// The positioning configuration screen as its presenter drives it. Changed settings are
    /// offered for saving when the screen is left, as on the other configuration screens.
    /// </summary>
    public class PositioningConfigControlView : PositioningConfigControl, IPositioningConfigControlView, ICustomControl
    {
        public event EventHandler ControlLoad;
        public event EventHandler ControlDisposed;
        public event EventHandler SettingsChanged;

        public SerialConnection SerialConnection { get; private set; }

        public PositioningConfigControlView(SerialConnection inConnection)
        {
            SerialConnection = inConnection;
            // The view keeps no reference to the presenter it creates.
            new PositioningConfigControlPresenter(this);
            // Disposed keeps its original sender, while Load below is raised with this view as
            // sender.
            Disposed += (s, e) => { if (ControlDisposed != null) ControlDisposed(s, e); };
            Load += (s, e) => { if (ControlLoad != null) ControlLoad(this, EventArgs.Empty); };
            panelStatus.Visible = false;
        }

        private void OnSaveSettings()
        {
            if (SettingsChanged != null)
                SettingsChanged(this, EventArgs.Empty);
        }

        public DialogResult CloseControl()
        {
            DialogResult result = DialogResult.None;
            // With no unsaved grid changes no question is asked, result stays None, and the
            // control is disposed.
            if (propertiesControlView1.ChangesToSave)
            {
                result = MessageBox.Show("Do you want to save the changes you have made?", "Save Changes",
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3);
                // Cancel is the default button. Yes raises SettingsChanged before Dispose, so
                // handlers still see a live control.
                if (result == DialogResult.Yes)
                    OnSaveSettings();
                else if (result == DialogResult.No)
                    propertiesControlView1.DiscardChanges();
            }
            // Only Cancel leaves the control undisposed.
            if (result != DialogResult.Cancel)
                Dispose();
            return result;
        }

        public bool panelStatus_Visible
        {
            get { return panelStatus.Visible; }
            // Update repaints at once, so the change shows even if the UI thread stays busy right
            // after the set.
            set { panelStatus.Visible = value; panelStatus.Update(); }
        }

        public string labelStatus_Text
        {
            get { return labelStatus.Text; }
            set { labelStatus.Text = value; labelStatus.Update(); }
        }

        public void propertiesControlView1_UpdateRows() { propertiesControlView1.UpdateRows(); }
        public void propertiesControlView1_Bind() { propertiesControlView1.Bind(); }
        public CustomControls.CustomRowCollection propertiesControlView1_Rows { get { return propertiesControlView1.Rows; } }
        public CustomControls.CustomColumnCollection propertiesControlView1_Columns { get { return propertiesControlView1.Columns; } }
    }
}
