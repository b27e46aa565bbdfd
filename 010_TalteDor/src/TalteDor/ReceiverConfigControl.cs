/*
 * Lays out the receiver configuration screen as one top row of four auto-sized buttons, a status
 * label and a 4×4 status panel. No click handlers are attached here.
 */
using System.Windows.Forms;

namespace TalteDor
{
    /// <summary>
    /// The receiver configuration screen: load a .par file, factory reset, save the configuration, show it.
    /// </summary>
    public class ReceiverConfigControl : UserControl
    {
        protected FlowLayoutPanel flowLayout;
        protected System.Windows.Forms.Button buttonLoadConfig;
        protected System.Windows.Forms.Button buttonResetConfig;
        protected System.Windows.Forms.Button buttonSaveConfig;
        protected System.Windows.Forms.Button buttonShowConfig;
        protected System.Windows.Forms.Label labelStatus;
        protected System.Windows.Forms.Panel panelStatus;

        public ReceiverConfigControl()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.flowLayout = new FlowLayoutPanel();
            this.flowLayout.Dock = DockStyle.Top;
            this.flowLayout.AutoSize = true;
            this.flowLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.buttonLoadConfig = new System.Windows.Forms.Button();
            this.buttonLoadConfig.Name = "buttonLoadConfig";
            this.buttonLoadConfig.Text = "Load Config";
            this.buttonLoadConfig.AutoSize = true;
            this.buttonResetConfig = new System.Windows.Forms.Button();
            this.buttonResetConfig.Name = "buttonResetConfig";
            this.buttonResetConfig.Text = "Reset Config";
            this.buttonResetConfig.AutoSize = true;
            this.buttonSaveConfig = new System.Windows.Forms.Button();
            this.buttonSaveConfig.Name = "buttonSaveConfig";
            this.buttonSaveConfig.Text = "Save Config";
            this.buttonSaveConfig.AutoSize = true;
            this.buttonShowConfig = new System.Windows.Forms.Button();
            this.buttonShowConfig.Name = "buttonShowConfig";
            this.buttonShowConfig.Text = "Show Config";
            this.buttonShowConfig.AutoSize = true;
            this.labelStatus = new System.Windows.Forms.Label();
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Text = "Status";
            this.labelStatus.AutoSize = true;
            this.panelStatus = new System.Windows.Forms.Panel();
            this.panelStatus.Name = "panelStatus";
            this.panelStatus.Size = new System.Drawing.Size(4, 4);
            this.Controls.Add(this.flowLayout);
            this.flowLayout.Controls.Add(this.buttonLoadConfig);
            this.flowLayout.Controls.Add(this.buttonResetConfig);
            this.flowLayout.Controls.Add(this.buttonSaveConfig);
            this.flowLayout.Controls.Add(this.buttonShowConfig);
            this.flowLayout.Controls.Add(this.labelStatus);
            this.flowLayout.Controls.Add(this.panelStatus);
            this.Size = new System.Drawing.Size(640, 480);
        }
    }
}
