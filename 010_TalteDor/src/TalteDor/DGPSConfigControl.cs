/*
 * Builds the differential configuration screen: tuning controls in a top-docked flow panel and a
 * property grid filling the rest.
 */
using System.Windows.Forms;

namespace TalteDor
{
    /// <summary>
    /// The differential configuration screen: the property grid of correction settings and the beacon tuning by automatic search, station, database or manual frequency.
    /// </summary>
    public class DGPSConfigControl : UserControl
    {
        protected FlowLayoutPanel flowLayout;
        protected System.Windows.Forms.Panel panelBeacon;
        protected System.Windows.Forms.Button buttonAutomaticTune;
        protected System.Windows.Forms.ComboBox comboBoxRegion;
        protected System.Windows.Forms.ComboBox comboBoxCountry;
        protected System.Windows.Forms.ComboBox comboBoxStation;
        protected System.Windows.Forms.Button buttonTuneName;
        protected System.Windows.Forms.Button buttonTuneDatabase;
        protected System.Windows.Forms.ComboBox comboBoxManualFreq;
        protected System.Windows.Forms.ComboBox comboBoxManualMSK;
        protected System.Windows.Forms.Button buttonManualTune;
        protected System.Windows.Forms.Panel panelStatus;
        protected System.Windows.Forms.Label labelStatus;
        protected CustomControls.PropertiesControlView propertiesControlView1;

        public DGPSConfigControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The manual frequency list steps i from 0 to 830 by 5, so 283.5 + i/10 gives 167
        /// invariant-culture entries from "283.5" to "366.5", with "Auto" last at index 167. The
        /// grid is brought to front so it docks after the flow panel and fills only the space below
        /// it.
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayout = new FlowLayoutPanel();
            this.flowLayout.Dock = DockStyle.Top;
            this.flowLayout.AutoSize = true;
            this.flowLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.panelBeacon = new System.Windows.Forms.Panel();
            this.panelBeacon.Name = "panelBeacon";
            this.panelBeacon.Size = new System.Drawing.Size(4, 4);
            this.buttonAutomaticTune = new System.Windows.Forms.Button();
            this.buttonAutomaticTune.Name = "buttonAutomaticTune";
            this.buttonAutomaticTune.Text = "Automatic Tune";
            this.buttonAutomaticTune.AutoSize = true;
            this.comboBoxRegion = new System.Windows.Forms.ComboBox();
            this.comboBoxRegion.Name = "comboBoxRegion";
            this.comboBoxCountry = new System.Windows.Forms.ComboBox();
            this.comboBoxCountry.Name = "comboBoxCountry";
            this.comboBoxStation = new System.Windows.Forms.ComboBox();
            this.comboBoxStation.Name = "comboBoxStation";
            this.buttonTuneName = new System.Windows.Forms.Button();
            this.buttonTuneName.Name = "buttonTuneName";
            this.buttonTuneName.Text = "Tune Name";
            this.buttonTuneName.AutoSize = true;
            this.buttonTuneDatabase = new System.Windows.Forms.Button();
            this.buttonTuneDatabase.Name = "buttonTuneDatabase";
            this.buttonTuneDatabase.Text = "Tune Database";
            this.buttonTuneDatabase.AutoSize = true;
            this.comboBoxManualFreq = new System.Windows.Forms.ComboBox();
            this.comboBoxManualFreq.Name = "comboBoxManualFreq";
            for (int i = 0; i <= 830; i += 5)
                this.comboBoxManualFreq.Items.Add((283.5 + i / 10.0).ToString("0.0", System.Globalization.CultureInfo.InvariantCulture));
            this.comboBoxManualFreq.Items.Add("Auto");
            this.comboBoxManualMSK = new System.Windows.Forms.ComboBox();
            this.comboBoxManualMSK.Name = "comboBoxManualMSK";
            this.comboBoxManualMSK.Items.AddRange(new object[] { "50", "100", "200", "Auto" });
            this.buttonManualTune = new System.Windows.Forms.Button();
            this.buttonManualTune.Name = "buttonManualTune";
            this.buttonManualTune.Text = "Manual Tune";
            this.buttonManualTune.AutoSize = true;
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
            this.flowLayout.Controls.Add(this.panelBeacon);
            this.flowLayout.Controls.Add(this.buttonAutomaticTune);
            this.flowLayout.Controls.Add(new Label { Text = "Region", AutoSize = true });
            this.flowLayout.Controls.Add(this.comboBoxRegion);
            this.flowLayout.Controls.Add(new Label { Text = "Country", AutoSize = true });
            this.flowLayout.Controls.Add(this.comboBoxCountry);
            this.flowLayout.Controls.Add(new Label { Text = "Station", AutoSize = true });
            this.flowLayout.Controls.Add(this.comboBoxStation);
            this.flowLayout.Controls.Add(this.buttonTuneName);
            this.flowLayout.Controls.Add(this.buttonTuneDatabase);
            this.flowLayout.Controls.Add(new Label { Text = "Manual Freq", AutoSize = true });
            this.flowLayout.Controls.Add(this.comboBoxManualFreq);
            this.flowLayout.Controls.Add(new Label { Text = "Manual MSK", AutoSize = true });
            this.flowLayout.Controls.Add(this.comboBoxManualMSK);
            this.flowLayout.Controls.Add(this.buttonManualTune);
            this.flowLayout.Controls.Add(this.panelStatus);
            this.flowLayout.Controls.Add(this.labelStatus);
            this.Controls.Add(this.propertiesControlView1);
            this.propertiesControlView1.BringToFront();
            this.Size = new System.Drawing.Size(640, 480);
        }
    }
}
