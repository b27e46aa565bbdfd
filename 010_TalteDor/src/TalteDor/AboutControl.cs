/*
 * Shows one auto-sized placeholder version label in a top-docked flow panel on a 640 by 480
 * control.
 */
using System.Windows.Forms;

namespace TalteDor
{
    /// <summary>
    /// The About screen: the program version.
    /// </summary>
    public class AboutControl : UserControl
    {
        protected FlowLayoutPanel flowLayout;
        protected System.Windows.Forms.Label labelPMVersion;

        public AboutControl()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.flowLayout = new FlowLayoutPanel();
            this.flowLayout.Dock = DockStyle.Top;
            this.flowLayout.AutoSize = true;
            this.flowLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.labelPMVersion = new System.Windows.Forms.Label();
            this.labelPMVersion.Name = "labelPMVersion";
            this.labelPMVersion.Text = "PM Version";
            this.labelPMVersion.AutoSize = true;
            this.Controls.Add(this.flowLayout);
            this.flowLayout.Controls.Add(this.labelPMVersion);
            this.Size = new System.Drawing.Size(640, 480);
        }
    }
}
