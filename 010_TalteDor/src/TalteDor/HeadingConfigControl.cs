/*
 * Builds the heading configuration screen. Command buttons, the running time, the heading, COG and
 * HBIAS boxes and two status rows sit in a top-docked flow panel, and the property grid fills the
 * rest.
 */
using System.Windows.Forms;

namespace TalteDor
{
    /// <summary>
    /// The heading configuration screen: the property grid of heading settings, heading search, tilt calibration and the HBIAS-from-COG averaging.
    /// </summary>
    public class HeadingConfigControl : UserControl
    {
        protected FlowLayoutPanel flowLayout;
        protected System.Windows.Forms.Button buttonSearch;
        protected System.Windows.Forms.Button buttonCalibrateTilt;
        protected System.Windows.Forms.Button buttonStartStop;
        protected System.Windows.Forms.Label labelTimeRunning;
        protected System.Windows.Forms.TextBox textBoxTimeRunning;
        protected System.Windows.Forms.TextBox textBoxHeading;
        protected System.Windows.Forms.TextBox textBoxCOG;
        protected System.Windows.Forms.TextBox textBoxHBIAS;
        protected System.Windows.Forms.Panel panelSaveStatus;
        protected System.Windows.Forms.Label labelSaveStatus;
        protected System.Windows.Forms.Panel panelStatus;
        protected System.Windows.Forms.Label labelStatus;
        protected CustomControls.PropertiesControlView propertiesControlView1;

        public HeadingConfigControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The four text boxes are fixed at 140 pixels wide. The grid is brought to front so it
        /// docks after the flow panel and fills only the area below it.
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayout = new FlowLayoutPanel();
            this.flowLayout.Dock = DockStyle.Top;
            this.flowLayout.AutoSize = true;
            this.flowLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.buttonSearch = new System.Windows.Forms.Button();
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Text = "Search";
            this.buttonSearch.AutoSize = true;
            this.buttonCalibrateTilt = new System.Windows.Forms.Button();
            this.buttonCalibrateTilt.Name = "buttonCalibrateTilt";
            this.buttonCalibrateTilt.Text = "Calibrate Tilt";
            this.buttonCalibrateTilt.AutoSize = true;
            this.buttonStartStop = new System.Windows.Forms.Button();
            this.buttonStartStop.Name = "buttonStartStop";
            this.buttonStartStop.Text = "Start Stop";
            this.buttonStartStop.AutoSize = true;
            this.labelTimeRunning = new System.Windows.Forms.Label();
            this.labelTimeRunning.Name = "labelTimeRunning";
            this.labelTimeRunning.Text = "Time Running";
            this.labelTimeRunning.AutoSize = true;
            this.textBoxTimeRunning = new System.Windows.Forms.TextBox();
            this.textBoxTimeRunning.Name = "textBoxTimeRunning";
            this.textBoxTimeRunning.Width = 140;
            this.textBoxHeading = new System.Windows.Forms.TextBox();
            this.textBoxHeading.Name = "textBoxHeading";
            this.textBoxHeading.Width = 140;
            this.textBoxCOG = new System.Windows.Forms.TextBox();
            this.textBoxCOG.Name = "textBoxCOG";
            this.textBoxCOG.Width = 140;
            this.textBoxHBIAS = new System.Windows.Forms.TextBox();
            this.textBoxHBIAS.Name = "textBoxHBIAS";
            this.textBoxHBIAS.Width = 140;
            this.panelSaveStatus = new System.Windows.Forms.Panel();
            this.panelSaveStatus.Name = "panelSaveStatus";
            this.panelSaveStatus.Size = new System.Drawing.Size(4, 4);
            this.labelSaveStatus = new System.Windows.Forms.Label();
            this.labelSaveStatus.Name = "labelSaveStatus";
            this.labelSaveStatus.Text = "Save Status";
            this.labelSaveStatus.AutoSize = true;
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
            this.flowLayout.Controls.Add(this.buttonSearch);
            this.flowLayout.Controls.Add(this.buttonCalibrateTilt);
            this.flowLayout.Controls.Add(this.buttonStartStop);
            this.flowLayout.Controls.Add(this.labelTimeRunning);
            this.flowLayout.Controls.Add(this.textBoxTimeRunning);
            this.flowLayout.Controls.Add(new Label { Text = "Heading", AutoSize = true });
            this.flowLayout.Controls.Add(this.textBoxHeading);
            this.flowLayout.Controls.Add(new Label { Text = "COG", AutoSize = true });
            this.flowLayout.Controls.Add(this.textBoxCOG);
            this.flowLayout.Controls.Add(new Label { Text = "HBIAS", AutoSize = true });
            this.flowLayout.Controls.Add(this.textBoxHBIAS);
            this.flowLayout.Controls.Add(this.panelSaveStatus);
            this.flowLayout.Controls.Add(this.labelSaveStatus);
            this.flowLayout.Controls.Add(this.panelStatus);
            this.flowLayout.Controls.Add(this.labelStatus);
            this.Controls.Add(this.propertiesControlView1);
            this.propertiesControlView1.BringToFront();
            this.Size = new System.Drawing.Size(640, 480);
        }
    }
}
