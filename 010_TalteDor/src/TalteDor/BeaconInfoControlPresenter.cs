/*
 * Fills a beacon status view with read-only rows bound to the shared GPSDatabase and refreshes it
 * every two seconds. The constructor only subscribes to the view's load and dispose events. The
 * load handler builds and binds the columns and rows, then starts a Windows Forms timer whose tick
 * updates the rows and four progress bars. The dispose handler clears the flag the tick checks and
 * releases the timer.
 */
using System;
using CommonCode;
using System.Windows.Forms;

using CustomControls;

namespace TalteDor
{
    public class BeaconInfoControlPresenter
    {
        private IBeaconInfoControlView view;
        private GPSDatabase db;

        /// <summary>
        /// A Windows Forms timer, so Tick runs on the UI thread. TimerEnabled is a separate gate
        /// read in the tick handler and cleared on dispose.
        /// </summary>
        private Timer timer1;
        private bool TimerEnabled;

        public BeaconInfoControlPresenter(IBeaconInfoControlView View)
        {
            db = GPSDatabase.Instance;
            timer1 = new Timer();

            view = View;

            view.ControlLoad += new EventHandler(view_ControlLoad);
            view.ControlDisposed += new EventHandler(view_ControlDisposed);
        }

        void view_ControlLoad(object sender, EventArgs e)
        {
            AddColumnsToPropertyControl();
            AddRowsToPropertyControl();

            view.propertiesControlView1_Bind();

            // The interval is 2000 ms. The Tick handler is attached after the timer is enabled,
            // which still works: a Windows Forms timer raises Tick through the UI message loop, so
            // no tick can run before this handler returns.
            timer1.Interval = 2000;
            timer1.Enabled = true;
            TimerEnabled = true;
            timer1.Tick += new EventHandler(timer1_Tick);
        }

        /// <summary>
        /// Clears the flag and releases the timer, so nothing touches the disposed view.
        /// </summary>
        void view_ControlDisposed(object sender, EventArgs e)
        {
            
            TimerEnabled = false;
            timer1.Dispose();
        }

        void timer1_Tick(object sender, EventArgs e)
        {
            // Once view_ControlDisposed has cleared the flag, this handler touches nothing on the
            // view.
            if (TimerEnabled == true)
            {
                view.propertiesControlView1_UpdateRows();
                // Each bar is set straight from a GPSDatabase property on every tick, so it shows
                // a value at most about two seconds old.
                view.verticalProgressBar1_Value1 = db.BeaconSS;
                view.verticalProgressBar2_Value1 = db.BeaconSNR;
                view.verticalProgressBar3_Value1 = db.BeaconMTP;
                view.verticalProgressBar4_Value1 = db.BeaconWER;
            }
        }

        private void AddColumnsToPropertyControl()
        {
            view.propertiesControlView1_Columns.Clear();
            view.propertiesControlView1_Columns.Add("ParameterColumn", "Parameter", "", -2);
            view.propertiesControlView1_Columns.Add("ValueColumn", "Current", -2, HorizontalAlignment.Left);
        }

        private void AddRowsToPropertyControl()
        {
            view.propertiesControlView1_Rows.Clear();

            // Each row has three items: a label, a read-only value bound to db through the given
            // key name, and a blank cell.
            CustomRow ParameterBeaconFrequency = new CustomRow("BeaconFrequency");
            ParameterBeaconFrequency.Items.Add("Beacon Frequency");
            ParameterBeaconFrequency.Items.Add(db, "BeaconFrequency", EditMode.ReadOnly, true);
            ParameterBeaconFrequency.Items.Add(" ");

            CustomRow ParameterTuneMode = new CustomRow("TuneMode");
            ParameterTuneMode.Items.Add("Tune Mode");
            ParameterTuneMode.Items.Add(db, "sBeaconFrequencyMode", EditMode.ReadOnly, true);
            ParameterTuneMode.Items.Add(" ");

            CustomRow ParameterMSKMode = new CustomRow("MSKMode");
            ParameterMSKMode.Items.Add("MSK Mode");
            ParameterMSKMode.Items.Add(db, "sBeaconBaudMode", EditMode.ReadOnly, true);
            ParameterMSKMode.Items.Add(" ");

            CustomRow ParameterMSKRate = new CustomRow("MSKRate");
            ParameterMSKRate.Items.Add("MSK Rate");
            ParameterMSKRate.Items.Add(db, "BeaconBaudrate", EditMode.ReadOnly, true);
            ParameterMSKRate.Items.Add(" ");
                                  
            CustomRow ParameterBeaconID = new CustomRow("StationID");
            ParameterBeaconID.Items.Add("Station ID");
            ParameterBeaconID.Items.Add(db, "BeaconID", EditMode.ReadOnly, true);
            ParameterBeaconID.Items.Add(" ");

            CustomRow ParameterBeaconHealth = new CustomRow("BeaconHealth");
            ParameterBeaconHealth.Items.Add("Health");
            ParameterBeaconHealth.Items.Add(db, "BeaconHealth", EditMode.ReadOnly, true);
            ParameterBeaconHealth.Items.Add(" ");
            
            // Rows are attached only after all of them are built. The Clear above means a second
            // call replaces the rows rather than duplicating them.
            view.propertiesControlView1_Rows.Add(ParameterBeaconFrequency);
            view.propertiesControlView1_Rows.Add(ParameterTuneMode);
            view.propertiesControlView1_Rows.Add(ParameterMSKMode);
            view.propertiesControlView1_Rows.Add(ParameterMSKRate);
            view.propertiesControlView1_Rows.Add(ParameterBeaconID);
            view.propertiesControlView1_Rows.Add(ParameterBeaconHealth);
        }
   }
}
