/*
 * Lays out a 640 by 480 control with three auto-sized buttons for beacon, SBAS and L-band in a
 * top-docked flow panel; it handles no clicks itself.
 */
using System.Windows.Forms;

namespace TalteDor
{
    /// <summary>
    /// The correction-services hub: buttons to the beacon, SBAS and L-band screens.
    /// </summary>
    public class DGPSInfoControl : UserControl
    {
        protected FlowLayoutPanel flowLayout;
        protected System.Windows.Forms.Button buttonBeaconInfo;
        protected System.Windows.Forms.Button buttonSBASInfo;
        protected System.Windows.Forms.Button buttonLBandInfo;

        public DGPSInfoControl()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.flowLayout = new FlowLayoutPanel();
            this.flowLayout.Dock = DockStyle.Top;
            this.flowLayout.AutoSize = true;
            this.flowLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.buttonBeaconInfo = new System.Windows.Forms.Button();
            this.buttonBeaconInfo.Name = "buttonBeaconInfo";
            this.buttonBeaconInfo.Text = "Beacon Info";
            this.buttonBeaconInfo.AutoSize = true;
            this.buttonSBASInfo = new System.Windows.Forms.Button();
            this.buttonSBASInfo.Name = "buttonSBASInfo";
            this.buttonSBASInfo.Text = "SBAS Info";
            this.buttonSBASInfo.AutoSize = true;
            this.buttonLBandInfo = new System.Windows.Forms.Button();
            this.buttonLBandInfo.Name = "buttonLBandInfo";
            this.buttonLBandInfo.Text = "L Band Info";
            this.buttonLBandInfo.AutoSize = true;
            this.Controls.Add(this.flowLayout);
            this.flowLayout.Controls.Add(this.buttonBeaconInfo);
            this.flowLayout.Controls.Add(this.buttonSBASInfo);
            this.flowLayout.Controls.Add(this.buttonLBandInfo);
            this.Size = new System.Drawing.Size(640, 480);
        }
    }
}
