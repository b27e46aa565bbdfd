/*
 * Lays out the positioning settings screen: a 4×4 status panel and a status label in a top row
 * over a property grid. The grid is brought to front so it docks last and fills the space below
 * the row.
 */
using System.Windows.Forms;

namespace TalteDor
{
    /// <summary>
    /// The positioning configuration screen: the property grid of positioning settings and the save status.
    /// </summary>
    public class PositioningConfigControl : UserControl
    {
        protected FlowLayoutPanel flowLayout;
        protected System.Windows.Forms.Panel panelStatus;
        protected System.Windows.Forms.Label labelStatus;
        protected CustomControls.PropertiesControlView propertiesControlView1;

        public PositioningConfigControl()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.flowLayout = new FlowLayoutPanel();
            this.flowLayout.Dock = DockStyle.Top;
            this.flowLayout.AutoSize = true;
            this.flowLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.panelStatus = new System.Windows.Forms.Panel();
            this.panelStatus.Name = "panelStatus";
            this.panelStatus.Size = new System.Drawing.Size(4, 4);
            this.labelStatus = new System.Windows.Forms.Label();
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Text = "Status";
            this.labelStatus.AutoSize = true;
            this.propertiesControlView1 = new CustomControls.PropertiesControlView();
            this.propertiesControlView1.Name = "propertiesControlView1";
            this.propertiesControlView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Controls.Add(this.flowLayout);
            this.flowLayout.Controls.Add(this.panelStatus);
            this.flowLayout.Controls.Add(this.labelStatus);
            this.Controls.Add(this.propertiesControlView1);
            this.propertiesControlView1.BringToFront();
            this.Size = new System.Drawing.Size(640, 480);
        }
    }
}
