/*
 * Drives the positioning settings grid of a view that exposes its property control through
 * IPositioningConfigControlView. The constructor only subscribes to the view's load, disposal and
 * settings-changed events, and the work happens in those handlers. On load, the presenter builds
 * the columns and rows, binding each setting's original and current value to the shared
 * GPSDatabase singleton, and then starts a two-second timer that refreshes the rows. A settings
 * change sends the edited configuration to the receiver through the view's serial connection,
 * showing the database's save-status text on the view while that runs. Disposal stops the refresh.
 */
using System;

namespace TalteDor
{
    /// <summary>
    /// Represents the Presenter of the positioning config control in MVP
    /// </summary>
    public class PositioningConfigControlPresenter
    {
        /// <summary>
        /// Set once in the constructor; every handler reads and writes the UI only through this
        /// interface.
        /// </summary>
        IPositioningConfigControlView view;
        /// <summary>
        /// Shared singleton that holds both the original and the edited receiver and vector
        /// configurations the rows bind to, as well as the save-status text.
        /// </summary>
        CommonCode.GPSDatabase db = CommonCode.GPSDatabase.Instance;
        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread, so the row refresh runs on the
        /// thread that owns the control.
        /// </summary>
        System.Windows.Forms.Timer timer1 = new System.Windows.Forms.Timer();
        /// <summary>
        /// Every tick checks this flag. It is cleared on disposal, so no refresh runs once disposal
        /// has begun.
        /// </summary>
        bool TimerEnabled;
        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="View">View</param>
        public PositioningConfigControlPresenter(IPositioningConfigControlView View)
        {
            this.view = View;

            // No timer or rows exist until the view raises ControlLoad, so nothing is refreshed
            // before that event.
            this.view.ControlLoad += new EventHandler(view_ControlLoad);

            this.view.ControlDisposed +=new EventHandler(view_ControlDisposed);
            this.view.SettingsChanged += new EventHandler(view_SettingsChanged);
        }

        /// <summary>
        /// Copies the database's current status text to the view's label. It is attached only while
        /// view_SettingsChanged runs.
        /// </summary>
        void db_SaveStatusStringChanged(object sender, EventArgs e)
        {
            this.view.labelStatus_Text = db.SaveStatusString;
        }

        /// <summary>
        /// Write the changed settings out to the receiver and query them again
        /// </summary>
        /// <param name="sender">skip</param>
        /// <param name="e">skip</param>
        void view_SettingsChanged(object sender, EventArgs e)
        {
            // Subscribed only for the duration of the three configurator calls, so status changes
            // raised while writing reach the label and later ones don't.
            db.SaveStatusStringChanged += new EventHandler(db_SaveStatusStringChanged);
            
            view.panelStatus_Visible = true; //trigger view event to show panel

            // The calls run synchronously in the order shown: required messages are turned off,
            // the edited configuration is written, and the re-query comes last so it reads back
            // the values just written.
            view.SerialConnection.Configurator.TurnOffRequiredMessages();
            view.SerialConnection.Configurator.WriteOutReceiverConfig();
            view.SerialConnection.Configurator.ReQueryReceiverSettings();

            // Removing a new delegate instance works because delegates compare equal by target and
            // method, so this line detaches the handler added above.
            db.SaveStatusStringChanged -= new EventHandler(db_SaveStatusStringChanged);
        }
        /// <summary>
        /// Columns and rows are rebuilt before the view binds, and the refresh timer starts only
        /// after binding is done.
        /// </summary>
        void view_ControlLoad(object sender, EventArgs e)
        {
            // Populate the columns in the property control
            AddColumnsToPropertyControl();

            // Populate the rows in the property control
            AddRowsToPropertyControl();

            // Bind the data to the detail view
            view.propertiesControlView1_Bind();

            // Start the timer to update the configs every 2 seconds
            this.timer1.Enabled = true;
            // Setting the flag and Interval after Enabled doesn't matter here. A Windows Forms
            // timer raises Tick only through the message loop, and this handler holds the UI
            // thread until it returns, so the Tick handler attached below is in place before the
            // first tick.
            this.TimerEnabled = true;
            this.timer1.Interval = 2000;

            // Attach the tick handler
            this.timer1.Tick += new EventHandler(timer1_Tick);

            //Force an update of the timer
            timer1_Tick(null, null);
        }

        /// <summary>
        /// Called once with null arguments from view_ControlLoad, then every 2000 ms by the timer;
        /// the arguments are not used.
        /// </summary>
        void timer1_Tick(object sender, EventArgs e)
        {
            if (this.TimerEnabled)
            {
                // Update the underlying loaded dataset
                view.propertiesControlView1_UpdateRows();
            }
        }

        // Stop updating once the control is disposed
        void view_ControlDisposed(object sender, EventArgs e)
        {
            // The flag is cleared before the timer is disposed, so a tick arriving in between
            // skips the refresh.
            this.TimerEnabled = false;
            timer1.Dispose();
        }

        /// <summary>
        /// Four columns, in the same order in which each data row adds its cells: label, original
        /// value, current value and valid-value text. The first column uses a different Add
        /// overload from the other three.
        /// </summary>
        private void AddColumnsToPropertyControl()
        {
            this.view.propertiesControlView1_Columns.Clear();
            this.view.propertiesControlView1_Columns.Add("ParameterColumn", "Configuration Parameter", "", -2);
            this.view.propertiesControlView1_Columns.Add("OriginalColumn", "Original Value", -2, System.Windows.Forms.HorizontalAlignment.Left);
            this.view.propertiesControlView1_Columns.Add("CurrentColumn", "Current Value", -2, System.Windows.Forms.HorizontalAlignment.Left);
            this.view.propertiesControlView1_Columns.Add("ValidValuesColumn", "Valid Values", -2, System.Windows.Forms.HorizontalAlignment.Left);
        }

        /// <summary>
        /// Each row is first created with its cells, and all rows are then added at the end in
        /// display order. Clearing first means a repeated load replaces the rows instead of
        /// duplicating them.
        /// </summary>
        private void AddRowsToPropertyControl()
        {
            this.view.propertiesControlView1_Rows.Clear();

            // GPS
            CustomControls.CustomRow rowGPS = new CustomControls.CustomRow("GPS", new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold));
            // This header row, like the Smoothing and RAIM rows below, carries only its label cell
            // and no bound values; the bold font is set where each one is created.
            rowGPS.Items.Add("GPS");

            // SMOOTHING
            CustomControls.CustomRow rowSmoothing = new CustomControls.CustomRow("Smoothing", new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold));
            rowSmoothing.Items.Add("Smoothing");

            // RAIM
            CustomControls.CustomRow rowRAIMEnable = new CustomControls.CustomRow("RAIM", new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold));
            rowRAIMEnable.Items.Add("RAIM");

            // Approximate Lat
            CustomControls.CustomRow rowApproximateLat = new CustomControls.CustomRow("ApproximateLatitude");
            // Data rows follow one pattern: a label, the value from OriginalRxConfig shown
            // read-only, the same property from DataRxConfig shown editable, and then the valid
            // range as text. The second argument names the bound property.
            rowApproximateLat.Items.Add("Initial Latitude");
            rowApproximateLat.Items.Add(this.db.OriginalRxConfig, "ApproximateLatitude", CustomControls.EditMode.ReadOnly, true);
            rowApproximateLat.Items.Add(this.db.DataRxConfig, "ApproximateLatitude", CustomControls.EditMode.TextBox, true);
            rowApproximateLat.Items.Add("0.0 to ±90.0 degrees. Prefix with \"-\" for South.");
            rowApproximateLat.ToolTipText = "Speed up the initial acquisition by pre-entering the current latitude";

            // Approximate Lon
            CustomControls.CustomRow rowApproximateLon = new CustomControls.CustomRow("ApproximateLongitude");
            rowApproximateLon.Items.Add("Initial Longitude");
            rowApproximateLon.Items.Add(this.db.OriginalRxConfig, "ApproximateLongitude", CustomControls.EditMode.ReadOnly, true);
            rowApproximateLon.Items.Add(this.db.DataRxConfig, "ApproximateLongitude", CustomControls.EditMode.TextBox, true);
            rowApproximateLon.Items.Add("0.0 to ±180.0 degrees. Prefix with “-“ for West.");
            rowApproximateLon.ToolTipText = "Speed up the initial acquisition by pre-entering the current longitude";

            // Elevation Mask
            CustomControls.CustomRow rowApproxHeight = new CustomControls.CustomRow("ElevationMask");
            // The row key is "ElevationMask", but both value cells bind the MaskAngle property.
            rowApproxHeight.Items.Add("Elevation Mask");
            rowApproxHeight.Items.Add(this.db.OriginalRxConfig, "MaskAngle", CustomControls.EditMode.ReadOnly, true);
            rowApproxHeight.Items.Add(this.db.DataRxConfig, "MaskAngle", CustomControls.EditMode.TextBox, true);
            rowApproxHeight.Items.Add("0 to 60 degrees");
            rowApproxHeight.ToolTipText = "Set the elevation cutoff mask angle for the GPS engine";

            // Decimals
            CustomControls.CustomRow rowDecimals = new CustomControls.CustomRow("Decimals");
            rowDecimals.Items.Add("Decimal Precision");
            rowDecimals.Items.Add(this.db.OriginalRxConfig, "Decimals", CustomControls.EditMode.ReadOnly, true);
            // Instead of free text, this editor offers a fixed list of choices that begins with an
            // empty entry; the Airborn Dynamics, altitude-aiding and position rows below use the
            // same form.
            rowDecimals.Items.Add(this.db.DataRxConfig, "Decimals", CustomControls.EditMode.SelectableTextBox, new string[] { 
                "", "1", "2", "3", "4", "5", "6", "7", "8" }, true, true);
            rowDecimals.Items.Add("1 to 8");
            rowDecimals.ToolTipText = "Set the number of decimal places to output in the GPGGA and GPGLL messages";

            // Airborn Dynamics
            CustomControls.CustomRow rowAirMode = new CustomControls.CustomRow("AirMode");
            rowAirMode.Items.Add("Airborn Dynamics");
            rowAirMode.Items.Add(this.db.OriginalRxConfig, "AirMode", CustomControls.EditMode.ReadOnly, true);
            rowAirMode.Items.Add(this.db.DataRxConfig, "AirMode", CustomControls.EditMode.SelectableTextBox, new string[] {
                "", "AUTO", "NORM", "LOW", "HIGH" }, false, true);
            rowAirMode.Items.Add("AUTO, NORM, LOW, HIGH");
            rowAirMode.ToolTipText = "Set how the receiver will respond to the dynamics associated with airborne applications. Adjusts track and nav filter bandwidth.";

            // Bind altitude aiding
            CustomControls.CustomRow rowBindAltitude = new CustomControls.CustomRow("AltitudeAiding");
            rowBindAltitude.Items.Add("Altitude Aiding Mode");
            rowBindAltitude.Items.Add(this.db.OriginalRxConfig, "BindAltitudeAiding", CustomControls.EditMode.ReadOnly, true);
            rowBindAltitude.Items.Add(this.db.DataRxConfig, "BindAltitudeAiding", CustomControls.EditMode.SelectableTextBox, new string[] {
                "", "NEVER (3D ONLY)", "SOMETIMES (PDOP)", "AUTO 2D/3D", "SATS", "ALWAYS (ELL HGT)" }, true, true);
            rowBindAltitude.Items.Add("NEVER, SOMETIMES, AUTO, SATS, ALWAYS");
            rowBindAltitude.ToolTipText = "When set to something other than NEVER, altitude aiding used a fixed altitude instead of using one satellite’s observations to calculate the altitude.";

            // Bind altitude aiding numerical value
            CustomControls.CustomRow rowBindAltitudeNum = new CustomControls.CustomRow("AidingNumericalValue");
            rowBindAltitudeNum.Items.Add("Altitude Aiding Value");
            rowBindAltitudeNum.Items.Add(this.db.OriginalRxConfig, "AidingNumericalValue", CustomControls.EditMode.ReadOnly, true);
            rowBindAltitudeNum.Items.Add(this.db.DataRxConfig, "AidingNumericalValue", CustomControls.EditMode.TextBox, true);
            // The valid-values cell names the modes of the row above that use this value; per the
            // tooltip, the value is a PDOP, a satellite count or an ellipsoidal height.
            rowBindAltitudeNum.Items.Add("SOMETIMES, SATS, ALWAYS");
            rowBindAltitudeNum.ToolTipText = "Aiding Value: SOMETIMES->PDOP, SATS->NUMSATS, ALWAYS->ELL HGT";

            // Speed Tau
            CustomControls.CustomRow rowSpeed = new CustomControls.CustomRow("SpeedTau");
            rowSpeed.Items.Add("Speed");
            // Speed and COG bind to OriginalVectorConfig and DataVectorConfig rather than the
            // receiver configuration, and so do the three RAIM rows below.
            rowSpeed.Items.Add(this.db.OriginalVectorConfig, "SPDTAU", CustomControls.EditMode.ReadOnly, true);
            rowSpeed.Items.Add(this.db.DataVectorConfig, "SPDTAU", CustomControls.EditMode.TextBox, true);
            rowSpeed.Items.Add("0.0 to 3600.0 seconds");
            rowSpeed.ToolTipText = "Set the speed time constant (GPVTG)";

            // Course Over Ground TAU
            CustomControls.CustomRow rowCOG = new CustomControls.CustomRow("COGTau");
            rowCOG.Items.Add("COG");
            rowCOG.Items.Add(this.db.OriginalVectorConfig, "COGTAU", CustomControls.EditMode.ReadOnly, true);
            rowCOG.Items.Add(this.db.DataVectorConfig, "COGTAU", CustomControls.EditMode.TextBox, true);
            rowCOG.Items.Add("0.0 to 3600.0 seconds");
            rowCOG.ToolTipText = "Set the COG time constant (GPVTG)";

            // Position Time Constant
            CustomControls.CustomRow rowSmoothPos = new CustomControls.CustomRow("SmoothingTime");
            rowSmoothPos.Items.Add("Position");
            rowSmoothPos.Items.Add(this.db.OriginalRxConfig, "SmoothingTime", CustomControls.EditMode.ReadOnly, true);
            rowSmoothPos.Items.Add(this.db.DataRxConfig, "SmoothingTime", CustomControls.EditMode.SelectableTextBox, new string[] {
                "", "LONG900", "SHORT300" }, false, true);
            rowSmoothPos.Items.Add("15 to 6000 seconds or LONG/SHORT");
            rowSmoothPos.ToolTipText = "Set the carrier phase time constant";

            //RAIM Protection Radius
            CustomControls.CustomRow rowRAIMHPR = new CustomControls.CustomRow("RAIMHPR");
            rowRAIMHPR.Items.Add("Protection Radius");
            rowRAIMHPR.Items.Add(this.db.OriginalVectorConfig, "RAIMHPR", CustomControls.EditMode.ReadOnly, true);
            rowRAIMHPR.Items.Add(this.db.DataVectorConfig, "RAIMHPR", CustomControls.EditMode.TextBox, true);
            rowRAIMHPR.Items.Add("0 to 10000 meters");
            rowRAIMHPR.ToolTipText = "Set the Horizontal Protection Radius (HPR) value";

            // RAIM Max Incorrect Value
            CustomControls.CustomRow rowRAIMProbHPR = new CustomControls.CustomRow("RAIMProbHPR");
            rowRAIMProbHPR.Items.Add("Max Incorrect Value");
            rowRAIMProbHPR.Items.Add(this.db.OriginalVectorConfig, "RAIMProbHPR", CustomControls.EditMode.ReadOnly, true);
            rowRAIMProbHPR.Items.Add(this.db.DataVectorConfig, "RAIMProbHPR", CustomControls.EditMode.TextBox, true);
            rowRAIMProbHPR.Items.Add("0.001 to 50 percent");
            rowRAIMProbHPR.ToolTipText = "Set the maximum allowed probability that the position computed lies outside the HPR";

            // RAIM Max False Alarm
            CustomControls.CustomRow rowRAIMProbFalse = new CustomControls.CustomRow("RAIMProbFalse");
            rowRAIMProbFalse.Items.Add("Max False Alarm");
            rowRAIMProbFalse.Items.Add(this.db.OriginalVectorConfig, "RAIMProbFalse", CustomControls.EditMode.ReadOnly, true);
            rowRAIMProbFalse.Items.Add(this.db.DataVectorConfig, "RAIMProbFalse", CustomControls.EditMode.TextBox, true);
            rowRAIMProbFalse.Items.Add("0.001 to 50 percent");
            rowRAIMProbFalse.ToolTipText = "Set the maximum allowed probability that there is a false alarm";

            // Display order is set here, not by creation order. GPS is followed by latitude
            // through aiding value, Smoothing by speed, COG and position, and RAIM by the three
            // RAIM rows. rowSmoothing and rowRAIMEnable are created early but placed mid-list.
            this.view.propertiesControlView1_Rows.Add(rowGPS);
            this.view.propertiesControlView1_Rows.Add(rowApproximateLat);
            this.view.propertiesControlView1_Rows.Add(rowApproximateLon);
            this.view.propertiesControlView1_Rows.Add(rowApproxHeight);
            this.view.propertiesControlView1_Rows.Add(rowDecimals);
            this.view.propertiesControlView1_Rows.Add(rowAirMode);
            this.view.propertiesControlView1_Rows.Add(rowBindAltitude);
            this.view.propertiesControlView1_Rows.Add(rowBindAltitudeNum);
            this.view.propertiesControlView1_Rows.Add(rowSmoothing);
            this.view.propertiesControlView1_Rows.Add(rowSpeed);
            this.view.propertiesControlView1_Rows.Add(rowCOG);
            this.view.propertiesControlView1_Rows.Add(rowSmoothPos);
            this.view.propertiesControlView1_Rows.Add(rowRAIMEnable);
            this.view.propertiesControlView1_Rows.Add(rowRAIMHPR);
            this.view.propertiesControlView1_Rows.Add(rowRAIMProbHPR);
            this.view.propertiesControlView1_Rows.Add(rowRAIMProbFalse);
        }
    }
}
