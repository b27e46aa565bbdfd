/*
 * Presents a DGPS settings control. It fills a property grid that shows each receiver parameter's
 * original value beside its current, editable value, and refreshes that grid every two seconds. It
 * writes edited settings back to the receiver through the serial configurator. It also turns the
 * tune buttons into $GPMSK lines written to the serial stream. The constructor subscribes every
 * handler to the view's events, so all later work is driven by the view. Data moves between the
 * view, the shared GPSDatabase instance and the Regions station list.
 */
using System;
using System.ComponentModel;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Drawing;
using CommonCode;
using CustomControls;
using System.Threading;

namespace TalteDor
{
    public partial class DGPSConfigControlPresenter
    {
        /// <summary>
        /// Only source of UI state and of the serial connection; every handler reads or writes
        /// through it.
        /// </summary>
        private IDGPSConfigControlView view;

        /// <summary>
        /// Shared singleton, so the grid rows bind to the same OriginalRxConfig and DataRxConfig
        /// objects that the rest of the program uses.
        /// </summary>
        private CommonCode.GPSDatabase db = CommonCode.GPSDatabase.Instance;

        /// <summary>
        /// A Forms timer ticks on the UI thread, so the grid refresh in timer1_Tick needs no
        /// locking.
        /// </summary>
        readonly System.Windows.Forms.Timer timer1 = new System.Windows.Forms.Timer();

        /// <summary>
        /// Gates the tick work, and is set true only once the grid exists in view_ControlLoaded.
        /// </summary>
        private bool TimerEnabled;

        /// <summary>
        /// Indexed in region, country, station order by the three combo box selections in
        /// TuneStationByName.
        /// </summary>
        private RegionsCollection Regions = new RegionsCollection();


        /// <summary>
        /// Wires the view's events here, but builds the grid later, in view_ControlLoaded, once the
        /// control exists.
        /// </summary>
        public DGPSConfigControlPresenter(IDGPSConfigControlView View)
        {
            view = View;
            view.ControlLoaded += new EventHandler(view_ControlLoaded);
            view.ControlDisposed += new EventHandler(view_ControlDisposed);
            view.comboBoxRegionSelectedIndexChanged += new EventHandler(view_comboBoxRegionSelectedIndexChanged);
            view.comboBoxCountrySelectedIndexChanged += new EventHandler(view_comboBoxCountrySelectedIndexChanged);
            view.comboBoxStationSelectedIndexChanged += new EventHandler(view_comboBoxStationSelectedIndexChanged);

            view.buttonAutomaticTuneClick += new EventHandler(view_buttonAutomaticTuneClick);
            view.buttonManualTuneClick += new EventHandler(view_buttonManualTuneClick);
            view.buttonTuneDatabaseClick += new EventHandler(view_buttonTuneDatabaseClick);
            view.buttonTuneNameClick += new EventHandler(view_buttonTuneNameClick);

            view.SettingsChanged += new EventHandler(view_SettingsChanged);

            AddStationData();
        }

        /// <summary>
        /// Mirrors the database's save progress into the status label.
        /// </summary>
        void db_SaveStatusStringChanged(object sender, EventArgs e)
        {
            view.labelStatus_Text = db.SaveStatusString;
        }

        void view_SettingsChanged(object sender, EventArgs e)
        {
            // Subscribed only for the duration of the receiver writes below, so status text
            // appears only while settings are being sent.
            db.SaveStatusStringChanged += new EventHandler(db_SaveStatusStringChanged);
            view.panelStatus_Visible = true;

            //No need to turn on only off.
            view.SerialConnection.Configurator.TurnOffRequiredMessages();
            view.SerialConnection.Configurator.WriteOutReceiverConfig();
            view.SerialConnection.Configurator.ReQueryReceiverSettings();

            // Removing a fresh delegate works because delegates with the same target and method
            // compare equal.
            db.SaveStatusStringChanged -= new EventHandler(db_SaveStatusStringChanged);
        }


        /// <summary>
        /// Column order must match the order in which each row adds its items: parameter, original,
        /// current, valid values.
        /// </summary>
        private void AddColumnsToPropertyControl()
        {
            view.propertiesControlView1_Columns.Clear();
            view.propertiesControlView1_Columns.Add("ParameterColumn", @"Configuration Parameter", "", -2);//Set width to -2 to allow HDR width
            view.propertiesControlView1_Columns.Add("OriginalColumn", @"Original Value", -2, HorizontalAlignment.Left);
            view.propertiesControlView1_Columns.Add("CurrentColumn", @"Current Value", -2, HorizontalAlignment.Left);
            view.propertiesControlView1_Columns.Add("ValidValuesColumn", @"Valid Values", -2, HorizontalAlignment.Left);
        }

        /// <summary>
        /// Each data row holds four items: a label, a read-only value from OriginalRxConfig, an
        /// editable value from DataRxConfig, and a hint text, matching the four columns.
        /// </summary>
        private void AddRowsToPropertyControl()
        {
            view.propertiesControlView1_Rows.Clear();

            //Section 'General'
            CustomRow row1 = new CustomRow("General", new Font("Tahoma", 9, FontStyle.Bold));
            row1.Items.Add("General"); //ParameterColumn  

            //Section 'SBAS'
            CustomRow row2 = new CustomRow("SBAS", new Font("Tahoma", 9, FontStyle.Bold));
            row2.Items.Add("SBAS"); //ParameterColumn  

            CustomRow row3 = new CustomRow("DiffSource");//PARDIFFSOURCE 
            row3.Items.Add("Differential Mode");
            row3.Items.Add(db.OriginalRxConfig, "DiffSource", EditMode.ReadOnly, true);
            row3.Items.Add(db.DataRxConfig, "DiffSource", EditMode.ComboBox, new String[] { "SBAS", "PORTA", "PORTB", "PORTC", "NONE", "BEACON", "LBAND" }, true, true);
            row3.Items.Add("");
            row3.ToolTipText = @"Set the differential source of the receiver";

            CustomRow row4 = new CustomRow("MaxDiffAge");//PARMAXDIFFAGE
            row4.Items.Add("Max DGPS Age");
            row4.Items.Add(db.OriginalRxConfig, "MaxDiffAge", EditMode.ReadOnly, true);
            row4.Items.Add(db.DataRxConfig, "MaxDiffAge", EditMode.TextBox, true);
            row4.Items.Add("0 to 8100 seconds");
            row4.ToolTipText = @"Set the maximum DGPS/COAST correction age";

            CustomRow row5 = new CustomRow("Limit");//ECUTOFF
            row5.Items.Add("DGPS Distance Limit");
            row5.Items.Add(db.OriginalRxConfig, "Limit", EditMode.ReadOnly, true);
            row5.Items.Add(db.DataRxConfig, "Limit", EditMode.ComboBox, new String[] { "", "NOFilter" }, false, true);
            row5.Items.Add("meters");
            row5.ToolTipText = @"Set the threshold of estimated horizontal performance for which the DGPS position LED is illuminated";
            

            CustomRow row6 = new CustomRow("rowJWAASPRN");//JWAASPRN
            row6.Items.Add("Select SBAS Satellites");
            row6.Items.Add(db.OriginalRxConfig, "SBASSelectedPRN", EditMode.ReadOnly, true);
            row6.Items.Add(db.DataRxConfig, "SBASSelectedPRN", EditMode.ComboBox, new String[] { "EGNOS: 120, 124, 126", "GAGAN: 127", "MSAS: 129, 137", "WAAS: 133, 135, 138", "AUTO" }, true, true);
            row6.Items.Add("");
            row6.ToolTipText = @"Change the SBAS PRNs in memory";

            // The insertion order sets the display order: the General header, DiffSource,
            // MaxDiffAge, Limit, then the SBAS header with the PRN row. row2 is built early but
            // added here so it heads the second section.
            view.propertiesControlView1_Rows.Add(row1);
            view.propertiesControlView1_Rows.Add(row3);
            view.propertiesControlView1_Rows.Add(row4);

            view.propertiesControlView1_Rows.Add(row5);

            view.propertiesControlView1_Rows.Add(row2);
            view.propertiesControlView1_Rows.Add(row6);
        }


        private void OnWriteLine(string str)
        {
            view.SerialConnection.Stream.WriteLine(str);
        }

        /// <summary>
        /// All three combo boxes need a selection whose indices fit the Regions layout, or the
        /// indexers cannot resolve a station.
        /// </summary>
        private void TuneStationByName()
        {
            int BitRate = Regions[view.comboBoxRegion_SelectedIndex].Countries[view.comboBoxCountry_SelectedIndex].Stations[view.comboBoxStation_SelectedIndex].BitRate;
            float Freq = Regions[view.comboBoxRegion_SelectedIndex].Countries[view.comboBoxCountry_SelectedIndex].Stations[view.comboBoxStation_SelectedIndex].Frequency;

            // A BitRate of 0 sends the rate field as automatic. For example, BitRate 0 with Freq
            // 300.5 gives "$GPMSK,300.5,M,,A,0".
            if (BitRate == 0)
            {
                if (Freq < 283)
                    OnWriteLine("$GPMSK,,A,,A,0"); // Select MSK automatically
                else
                    OnWriteLine("$GPMSK," + Freq.ToString("0.0") + ",M,,A,0"); // Manual tune
            }
            else
            {
                // For example, BitRate 100 with Freq 200 gives "$GPMSK,,A,100,M,0": the frequency
                // is automatic and the rate is manual.
                if (Freq < 283)
                    OnWriteLine("$GPMSK,,A," + BitRate.ToString() + ",M,0"); //Manual tune
                else
                    OnWriteLine("$GPMSK," + Freq.ToString("0.0") + ",M," + BitRate.ToString() + ",M,0"); //Manual tune
            }

        }

        #region Properties

        private void view_buttonTuneDatabaseClick(object sender, EventArgs e)
        {
            OnWriteLine("$GPMSK,,D,,D");
        }

        private void view_buttonAutomaticTuneClick(object sender, EventArgs e)
        {
            OnWriteLine("$GPMSK,,A,,A");
        }

        private void view_buttonTuneNameClick(object sender, EventArgs e)
        {
            TuneStationByName();
        }

        /// <summary>
        /// Builds a two-field $GPMSK line. For example, frequency text "310" with the last MSK item
        /// selected gives "$GPMSK,310,M,,A".
        /// </summary>
        private void view_buttonManualTuneClick(object sender, EventArgs e)
        {
            string str = "$GPMSK,";

            // The last item in the frequency list means automatic, so its text is never sent.
            if (view.comboBoxManualFreq_SelectedIndex == view.comboBoxManualFreq_Items.Count - 1)
            {
                str += ",A,";
            }
            else
            {
                str += view.comboBoxManualFreq_Text + ",M,";
            }

            // The last item in the MSK list also means automatic.
            if (view.comboBoxManualMSK_SelectedIndex == view.comboBoxManualMSK_Items.Count - 1)
            {
                str += ",A";
            }
            else
            {
                str += view.comboBoxManualMSK_Text + ",M";
            }

            OnWriteLine(str);
        }

        #endregion //Properties

        private void view_ControlLoaded(object sender, EventArgs e)
        {
            // Columns must exist before rows are added, and both must exist before binding.
            this.AddColumnsToPropertyControl();
            this.AddRowsToPropertyControl();
            view.propertiesControlView1_Bind();

            timer1.Interval = 2000;
            timer1.Enabled = true;
            TimerEnabled = true;
            // No tick can run before this subscription, because Forms timer ticks arrive only
            // through the message loop after this handler returns.
            timer1.Tick += new EventHandler(timer1_Tick);
            // Calls the handler directly so the grid shows values at once instead of after the
            // first two-second interval.
            timer1_Tick(null, null);
        }

        void timer1_Tick(object sender, EventArgs e)
        {
            if (TimerEnabled)
            {
                view.propertiesControlView1_UpdateRows();
            }
        }
    }
}
