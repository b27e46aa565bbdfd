/*
 * Lays out a fixed 380 by 140 form whose top-docked flow panel holds two placeholder labels, then
 * the Ignore and Re Connect buttons, in that order.
 */
using System.Windows.Forms;

namespace TalteDor
{
    /// <summary>
    /// The dialog shown when the receiver has sent nothing for a while: ignore, or reconnect.
    /// </summary>
    public class ConnectionTimeoutControl : Form
    {
        protected FlowLayoutPanel flowLayout;
        protected System.Windows.Forms.Label labelDataRx;
        protected System.Windows.Forms.Label labelReset;
        protected System.Windows.Forms.Button buttonIgnore;
        protected System.Windows.Forms.Button buttonReConnect;

        public ConnectionTimeoutControl()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.flowLayout = new FlowLayoutPanel();
            this.flowLayout.Dock = DockStyle.Top;
            this.flowLayout.AutoSize = true;
            this.flowLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.labelDataRx = new System.Windows.Forms.Label();
            this.labelDataRx.Name = "labelDataRx";
            this.labelDataRx.Text = "Data Rx";
            this.labelDataRx.AutoSize = true;
            this.labelReset = new System.Windows.Forms.Label();
            this.labelReset.Name = "labelReset";
            this.labelReset.Text = "Reset";
            this.labelReset.AutoSize = true;
            this.buttonIgnore = new System.Windows.Forms.Button();
            this.buttonIgnore.Name = "buttonIgnore";
            this.buttonIgnore.Text = "Ignore";
            this.buttonIgnore.AutoSize = true;
            this.buttonReConnect = new System.Windows.Forms.Button();
            this.buttonReConnect.Name = "buttonReConnect";
            this.buttonReConnect.Text = "Re Connect";
            this.buttonReConnect.AutoSize = true;
            this.Controls.Add(this.flowLayout);
            this.flowLayout.Controls.Add(this.labelDataRx);
            this.flowLayout.Controls.Add(this.labelReset);
            this.flowLayout.Controls.Add(this.buttonIgnore);
            this.flowLayout.Controls.Add(this.buttonReConnect);
            this.Size = new System.Drawing.Size(380, 140);
        }
    }
}
