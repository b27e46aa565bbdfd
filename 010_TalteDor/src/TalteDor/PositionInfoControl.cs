/*
 * Lays out the position screen: four 16×16 status images and a heading label in a top row, with a
 * property grid below. Nothing is bound here.
 */
using System.Windows.Forms;

namespace TalteDor
{
    /// <summary>
    /// The position screen: the status LEDs and the property grid of position, time and correction values.
    /// </summary>
    public class PositionInfoControl : UserControl
    {
        protected FlowLayoutPanel flowLayout;
        protected System.Windows.Forms.PictureBox pictureBoxCommsLED;
        protected System.Windows.Forms.PictureBox pictureBoxGPSLED;
        protected System.Windows.Forms.PictureBox pictureBoxDiffLED;
        protected System.Windows.Forms.PictureBox pictureBoxHeadingLED;
        protected System.Windows.Forms.Label labelHeadingStatus;
        protected CustomControls.PropertiesControlView propertiesControlView1;

        public PositionInfoControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// BringToFront puts the grid first in Controls, so it docks after the Top row and fills
        /// only the space left below it.
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayout = new FlowLayoutPanel();
            this.flowLayout.Dock = DockStyle.Top;
            this.flowLayout.AutoSize = true;
            this.flowLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.pictureBoxCommsLED = new System.Windows.Forms.PictureBox();
            this.pictureBoxCommsLED.Name = "pictureBoxCommsLED";
            this.pictureBoxCommsLED.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxGPSLED = new System.Windows.Forms.PictureBox();
            this.pictureBoxGPSLED.Name = "pictureBoxGPSLED";
            this.pictureBoxGPSLED.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxDiffLED = new System.Windows.Forms.PictureBox();
            this.pictureBoxDiffLED.Name = "pictureBoxDiffLED";
            this.pictureBoxDiffLED.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxHeadingLED = new System.Windows.Forms.PictureBox();
            this.pictureBoxHeadingLED.Name = "pictureBoxHeadingLED";
            this.pictureBoxHeadingLED.Size = new System.Drawing.Size(16, 16);
            this.labelHeadingStatus = new System.Windows.Forms.Label();
            this.labelHeadingStatus.Name = "labelHeadingStatus";
            this.labelHeadingStatus.Text = "Heading Status";
            this.labelHeadingStatus.AutoSize = true;
            this.propertiesControlView1 = new CustomControls.PropertiesControlView();
            this.propertiesControlView1.Name = "propertiesControlView1";
            this.propertiesControlView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Controls.Add(this.flowLayout);
            this.flowLayout.Controls.Add(this.pictureBoxCommsLED);
            this.flowLayout.Controls.Add(this.pictureBoxGPSLED);
            this.flowLayout.Controls.Add(this.pictureBoxDiffLED);
            this.flowLayout.Controls.Add(this.pictureBoxHeadingLED);
            this.flowLayout.Controls.Add(this.labelHeadingStatus);
            this.Controls.Add(this.propertiesControlView1);
            this.propertiesControlView1.BringToFront();
            this.Size = new System.Drawing.Size(640, 480);
        }
    }
}
