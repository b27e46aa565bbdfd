/*
 * Lays out the leave dialog as a 520×160 form with a top row holding a status label, a 4×4 status
 * panel and four buttons. No button sets a DialogResult, and no handlers are attached here.
 */
using System.Windows.Forms;

namespace TalteDor
{
    /// <summary>
    /// The dialog on leaving: save and disconnect, save a profile, disconnect, or cancel.
    /// </summary>
    public class SaveSettingsControl : Form
    {
        protected FlowLayoutPanel flowLayout;
        protected System.Windows.Forms.Label labelStatus;
        protected System.Windows.Forms.Panel panelStatus;
        protected System.Windows.Forms.Button buttonSaveDisconnect;
        protected System.Windows.Forms.Button buttonSaveProfile;
        protected System.Windows.Forms.Button buttonDisconnect;
        protected System.Windows.Forms.Button buttonCancel;

        public SaveSettingsControl()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.flowLayout = new FlowLayoutPanel();
            this.flowLayout.Dock = DockStyle.Top;
            this.flowLayout.AutoSize = true;
            this.flowLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.labelStatus = new System.Windows.Forms.Label();
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Text = "Status";
            this.labelStatus.AutoSize = true;
            this.panelStatus = new System.Windows.Forms.Panel();
            this.panelStatus.Name = "panelStatus";
            this.panelStatus.Size = new System.Drawing.Size(4, 4);
            this.buttonSaveDisconnect = new System.Windows.Forms.Button();
            this.buttonSaveDisconnect.Name = "buttonSaveDisconnect";
            this.buttonSaveDisconnect.Text = "Save Disconnect";
            this.buttonSaveDisconnect.AutoSize = true;
            this.buttonSaveProfile = new System.Windows.Forms.Button();
            this.buttonSaveProfile.Name = "buttonSaveProfile";
            this.buttonSaveProfile.Text = "Save Profile";
            this.buttonSaveProfile.AutoSize = true;
            this.buttonDisconnect = new System.Windows.Forms.Button();
            this.buttonDisconnect.Name = "buttonDisconnect";
            this.buttonDisconnect.Text = "Disconnect";
            this.buttonDisconnect.AutoSize = true;
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.AutoSize = true;
            this.Controls.Add(this.flowLayout);
            this.flowLayout.Controls.Add(this.labelStatus);
            this.flowLayout.Controls.Add(this.panelStatus);
            this.flowLayout.Controls.Add(this.buttonSaveDisconnect);
            this.flowLayout.Controls.Add(this.buttonSaveProfile);
            this.flowLayout.Controls.Add(this.buttonDisconnect);
            this.flowLayout.Controls.Add(this.buttonCancel);
            this.Size = new System.Drawing.Size(520, 160);
        }
    }
}
