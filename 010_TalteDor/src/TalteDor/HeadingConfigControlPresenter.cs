/*
 * Presenter for the receiver's heading configuration screen. On load it builds a four-column
 * property grid from the OriginalVectorConfig and DataVectorConfig objects held in the GPS
 * database, then starts a 500 ms timer that refreshes the grid and the COG, HBIAS and heading
 * boxes. Buttons write $JATT command lines to the serial stream to reset the heading search or
 * calibrate the tilt sensors. A start/stop pair sets HTAU to 0 and records COG and heading on each
 * tick; on stop it restores HTAU and offers a new HBIAS from the circular means of the samples.
 * Saving settings writes the configuration through the Configurator while forwarding its save
 * status text to the view.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO.Ports;
using CustomControls;
using CommonCode;
using System.Management;
using System.IO;
using System.Drawing;

namespace TalteDor
{
  public class HeadingConfigControlPresenter
  {
    /// <summary>
    /// Conversion factors used when averaging angles as unit vectors.
    /// </summary>
    public const double DegreesToRadians = Math.PI / 180.0;
    public const double RadiansToDegrees = 180.0 / Math.PI;

    IHeadingConfigControlView view;
    /// <summary>
    /// Taken from GPSDatabase.Instance; the presenter reads live values and reads and writes
    /// settings through this object.
    /// </summary>
    CommonCode.GPSDatabase db = CommonCode.GPSDatabase.Instance;

    /// <summary>
    /// A Windows Forms timer, so Tick runs on the UI thread. TimerEnabled lets a tick do nothing
    /// once the control is disposed.
    /// </summary>
    Timer timer1 = new Timer();
    bool TimerEnabled;

    /// <summary>
    /// Holds the HTAU value in force when recording starts, so stop can send it back to the
    /// receiver.
    /// </summary>
    private string saveHTAU = "";
    /// <summary>
    /// One entry per timer tick while recording; the two lists grow in step.
    /// </summary>
    private List<double> listCOGS = new List<double>();
    private List<double> listHeadings = new List<double>();
    /// <summary>
    /// True between Start and Stop; the tick handler records samples only while it is set.
    /// </summary>
    private bool IsButtonStarted;
    private DateTime timeStarted = new DateTime();

    //------------------------------------------------------------------------------
    #region Constructor
    //------------------------------------------------------------------------------

    public HeadingConfigControlPresenter(IHeadingConfigControlView View)
    {
      this.view = View;
      this.view.ControlLoad += new EventHandler(view_ControlLoad);
      this.view.ControlDisposed +=new EventHandler(view_ControlDisposed);
      this.view.buttonSearchClick += new EventHandler(view_buttonSearchClick);
      this.view.buttonCalibrateTiltClick += new EventHandler(view_buttonCalibrateTiltClick);
      this.view.buttonStartStopClick += new EventHandler(view_buttonStartStopClick);
      this.view.SettingsChanged += new EventHandler(view_SettingsChanged);
      // The status panel stays hidden until a reset or calibration command runs.
      this.view.HidePanelStatus();
    }

    //------------------------------------------------------------------------------
    #region Database Event Handlers
    //------------------------------------------------------------------------------

    private void db_SaveStatusStringChanged(object sender, EventArgs e)
    {
      //---update the main form's save status label---
      view.labelSaveStatus_Text = db.SaveStatusString;
    }

    #endregion

    //------------------------------------------------------------------------------

    void view_SettingsChanged(object sender, EventArgs e)
    {
      // The save status handler is attached only for the duration of this save, so status text
      // reaches the label only while settings are being written. The -= below removes it because
      // delegates with the same target and method compare equal.
      db.SaveStatusStringChanged += new EventHandler(db_SaveStatusStringChanged);

      //---make the save status panel visible---
      view.panelSaveStatus_Visible = true;

      // Order used for every write: turn off the required messages, write the configuration, then
      // query the receiver so it reports the stored values.
      view.SerialConnection.Configurator.TurnOffRequiredMessages();
      view.SerialConnection.Configurator.WriteOutReceiverConfig();
      view.SerialConnection.Configurator.ReQueryReceiverSettings();

      db.SaveStatusStringChanged -= new EventHandler(db_SaveStatusStringChanged);
    }
    //------------------------------------------------------------------------------

    #endregion

    //------------------------------------------------------------------------------
    #region Custom Event Handlers
    //------------------------------------------------------------------------------

    private void OnWriteLine(string str)
    {
      // Sends one raw command line on the serial stream.
      view.SerialConnection.Stream.WriteLine(str);
    }
    //------------------------------------------------------------------------------

    void view_buttonSearchClick(object sender, EventArgs e)
    {
      // When the stored configuration has gyro aiding on, no reset command is sent; the user is
      // told to power-cycle instead.
      if (( db.OriginalVectorConfig.GyroAid == "Yes" ))
      {
        MessageBox.Show("Gyro Aiding is enabled. Power cycle receiver to clear heading solution.");
        return;
      }

      if (MessageBox.Show("Do you want to reset the current heading solution?", "Reset Heading", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
      {
        view.labelStatus_Text = "Resetting the heading solution...";
        view.ShowPanelStatus();
        OnWriteLine("$JATT,SEARCH");
        // Give the configurator a little time to respond (if it does)
        for (int i = 0; i < 12; i++)
        {
          // 12 × 250 ms, about 3 seconds, on the UI thread, so the form handles no input during
          // the wait.
          System.Threading.Thread.Sleep(250);
        }
        view.HidePanelStatus();
      }
    }
    //------------------------------------------------------------------------------

    void view_buttonCalibrateTiltClick(object sender, EventArgs e)
    {
      if (MessageBox.Show("Do you want to recalibrate the internal tilt sensors?\r\nThe receiver enclosure must be horizontal.", 
        "Tilt Sensor Calibration", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
      {
        view.labelStatus_Text = "Recalibrating the internal tilt sensors...";
        view.ShowPanelStatus();
        OnWriteLine("$JATT,TILTCAL");
        // Give the configurator a little time to respond (if it does)
        for (int i = 0; i < 12; i++)
        {
          // The same 3-second wait as the heading reset.
          System.Threading.Thread.Sleep(250);
        }
        view.HidePanelStatus();
      }
    }
    //------------------------------------------------------------------------------

    void view_buttonStartStopClick(object sender, EventArgs e)
    { 
      // Start: remember the current HTAU, send HTAU 0, clear old samples and show the running
      // time.
      if (IsButtonStarted == false)
      {
        saveHTAU = db.DataVectorConfig.HTAU;
        view.SerialConnection.Stream.WriteLine("$JATT,HTAU,0");

        //---pause while the receiver-library processes the change
        System.Threading.Thread.Sleep(200);

        // Samples from an earlier run are dropped so that each average covers one run only.
        listCOGS.Clear();
        listHeadings.Clear();

        view.labelTimeRunning_Visible = true;
        view.textBoxTimeRunning_Visible = true;

        // Start time for the mm:ss display updated by the tick handler.
        this.timeStarted = DateTime.Now;
        view.buttonStartStop_Text = "Stop";
        IsButtonStarted = !IsButtonStarted;
      }
      else
      {
        view.buttonStartStop_Text = "Start";
        IsButtonStarted = !IsButtonStarted;

        // Stop: the saved HTAU string is sent back before the averages are computed.
        view.SerialConnection.Stream.WriteLine("$JATT,HTAU," + saveHTAU);

        //---pause while the receiver-library processes the change
        System.Threading.Thread.Sleep(200);

        //---determine the HBIAS offset and show it to the user---
        if (listHeadings.Count == 0 || listCOGS.Count == 0)
        {
          // Without samples there is nothing to average, so the method returns before any
          // calculation.
          MessageBox.Show("No points were recorded");
          return;
        }

        //---Calculate the heading average---
        try
        {
          // Headings are averaged as unit vectors so that angles across north average correctly.
          // For example, 350° and 10° give a cosine sum of about 1.97 and a sine sum of 0, so
          // atan2 gives 0°, where a plain mean would give 180°.
          double headingCosSum = 0;
          for (int p = 0; p < listHeadings.Count; p++)
          {
            headingCosSum += Math.Cos(listHeadings[p] * DegreesToRadians);
          }

          double headingSinSum = 0;
          for (int p = 0; p < listHeadings.Count; p++)
          {
            headingSinSum += Math.Sin(listHeadings[p] * DegreesToRadians);
          }

          // Dividing both sums by the count does not change the angle atan2 returns, which lies in
          // -180..180.
          double HeadingAverage = Math.Atan2(headingSinSum / listHeadings.Count, headingCosSum / listHeadings.Count) * RadiansToDegrees;

          //---Calculate the COG average---
          double cogCosSum = 0;
          for (int p = 0; p < listCOGS.Count; p++)
          {
            cogCosSum += Math.Cos(listCOGS[p] * DegreesToRadians);
          }

          double cogSinSum = 0;
          for (int p = 0; p < listCOGS.Count; p++)
          {
            cogSinSum += Math.Sin(listCOGS[p] * DegreesToRadians);
          }

          double cogAverage = Math.Atan2(cogSinSum / listCOGS.Count, cogCosSum / listCOGS.Count) * RadiansToDegrees;
          // Both averages are moved from -180..180 into 0..360 before they are subtracted.
          if (cogAverage < 0.0)
          {
            cogAverage += 360.0;
          }

          if (HeadingAverage < 0.0)
          {
            HeadingAverage += 360.0;
          }

          // The bias step is COG minus heading. For example, COG 10° and heading 355° give -345.
          double hbiasCalc = cogAverage - HeadingAverage;

          //---show the HBIAS offset to the user and allow them to change it
          double currentHBIAS = Convert.ToDouble(db.DataVectorConfig.HBias);
          // The current HBIAS lies in -180..180 and the step in -360..360, so the sum lies in
          // -540..540, and one wrap of ±360 brings it back into -180..180. With a current HBIAS of
          // 0 and a step of -345, the sum is -345, which wraps to 15.
          double newHBIAS = currentHBIAS + hbiasCalc;
          if (newHBIAS > 180.0)
          {
            newHBIAS = newHBIAS - 360.0;
          }
          if (newHBIAS < -180.0)
          {
            newHBIAS = newHBIAS + 360.0;
          }

          // The user sees both averages and the proposed HBIAS; only Yes changes anything.
          if (MessageBox.Show("Do you want to adjust the HBAIS?\r\nAverage Heading: " + HeadingAverage.ToString("0.000") + "\r\nAverage COG: " + cogAverage.ToString("0.000") + "\r\nNew HBIAS: " + newHBIAS.ToString("0.000"), 
            "Set HBIAS to COG", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
          {
                //---write out the value, as the screen's save does, so Original shows what the receiver holds
            db.DataVectorConfig.HBias = newHBIAS.ToString("0.000");
            // The new HBIAS goes out in the same order the settings save uses.
            view.SerialConnection.Configurator.TurnOffRequiredMessages();
            view.SerialConnection.Configurator.WriteOutReceiverConfig();
                //---and query the receiver to refresh
                view.SerialConnection.Configurator.ReQueryReceiverSettings();
                this.AddRowsToPropertyControl();        // bound again to the settings now held (a new Original)
                // The grid is rebound so both the Original and Current columns show the settings
                // after the write.
                this.view.propertiesControlView1_Bind();
            }
          // The running-time display is hidden whether the user answered Yes or No.
          view.labelTimeRunning_Visible = false;
          view.textBoxTimeRunning_Visible = false;
          view.textBoxTimeRunning_Text = "";
        }
        catch (Exception)
        {
          // A failure in the conversion, the averaging or the write ends here, and the
          // running-time display stays visible.
          MessageBox.Show("There was an error calculating the HBIAS");
          return;
        }
      }
    }
    //------------------------------------------------------------------------------

    #endregion

    //------------------------------------------------------------------------------
    #region Control Event Handlers
    //------------------------------------------------------------------------------

    private void view_ControlLoad(object sender, EventArgs e)
    {
      //---add the columns to the properties control---
      this.AddColumnsToPropertyControl();

      //---add the rows to the properties control---
      this.AddRowsToPropertyControl();

      //---bind the properties control---
      this.view.propertiesControlView1_Bind();

      //---enable the timer---
      timer1.Enabled = true;
      // The handler is attached after the timer is enabled, and is then called once directly so
      // the boxes fill at once instead of 500 ms later.
      TimerEnabled = true;
      timer1.Interval = 500;
      this.timer1.Tick += new EventHandler(timer1_Tick);
      timer1_Tick(null, null);
    }
    //------------------------------------------------------------------------------

    private void view_ControlDisposed(object sender, EventArgs e)
    {
      // The flag is cleared before disposing, so any later call to timer1_Tick does nothing.
      TimerEnabled = false;
      timer1.Dispose();
    }
    //------------------------------------------------------------------------------

    private void timer1_Tick(object sender, EventArgs e)
    {
      if (TimerEnabled == true)
      {
        //---update the properties control---
        this.view.propertiesControlView1_UpdateRows();

        // The displayed values are the strings held in the database; the recorded samples below
        // come from other members.
        view.textBoxCOG_Text = db.COG;
        view.textBoxHBIAS_Text = db.DataVectorConfig.HBias;
        view.textBoxHeading_Text = db.DataVectorConfig.Heading;

        //---record the COG & Heading data if the user has started it---
        if (IsButtonStarted)
        {
          // COG and heading are taken from fCOG and fHeading here while the display uses COG and
          // Heading.
          double dCOG = System.Convert.ToDouble(db.fCOG);
          double dHeading = Convert.ToDouble(db.DataVectorConfig.fHeading);
          listCOGS.Add(dCOG);
          listHeadings.Add(dHeading);

          // TimeSpan.Minutes is only the minutes component (0–59), so 65 minutes shows as "5:00".
          TimeSpan diff = (DateTime.Now - timeStarted);
          view.textBoxTimeRunning_Text = diff.Minutes.ToString("0") + ":" + diff.Seconds.ToString("00");
        }
      }
    }
 
    #endregion

    //------------------------------------------------------------------------------
    #region Private Methods
    //------------------------------------------------------------------------------

    private void AddColumnsToPropertyControl()
    {
      // The column order matches the item order of each setting row: name, original value, current
      // value, valid values.
      view.propertiesControlView1_Columns.Clear();
      view.propertiesControlView1_Columns.Add("ParameterColumn", "Configuration Parameter", "", -2);
      view.propertiesControlView1_Columns.Add("OriginalColumn", "Original Value", -2, HorizontalAlignment.Left);
      view.propertiesControlView1_Columns.Add("CurrentColumn", "Current Value", -2, HorizontalAlignment.Left);
      view.propertiesControlView1_Columns.Add("ValidValues", "Valid Values", -2, HorizontalAlignment.Left);
    }
    //------------------------------------------------------------------------------

    private void AddRowsToPropertyControl()
    {
      // The rows are cleared first, so rebuilding them after an HBIAS write does not duplicate
      // them.
      view.propertiesControlView1_Rows.Clear();

      // Rows in bold Tahoma with a single title item act as group headings; their place in the
      // list below puts each one above its group.
      CustomRow oAntennaSeparation = new CustomRow("AntennaSeparation", new Font("Tahoma", 9, FontStyle.Bold));
      oAntennaSeparation.Items.Add("Antenna Separation");

      CustomRow oHeadingCorrections = new CustomRow("AidingSensors", new Font("Tahoma", 9, FontStyle.Bold));
      oHeadingCorrections.Items.Add("Aiding Sensors");

      CustomRow oSmoothing = new CustomRow("Smoothing", new Font("Tahoma", 9, FontStyle.Bold));
      oSmoothing.Items.Add("Smoothing");

      CustomRow oOffset = new CustomRow("Offsets", new Font("Tahoma", 9, FontStyle.Bold));
      oOffset.Items.Add("Offsets");

      CustomRow oOther = new CustomRow("General", new Font("Tahoma", 9, FontStyle.Bold));
      oOther.Items.Add("General");

      CustomRow oExact = new CustomRow("Exact");
      oExact.Items.Add("Use Manual Value");
      // A setting row holds a label, the OriginalVectorConfig property shown read-only, the same
      // DataVectorConfig property editable through a Yes/No combo, and the valid-values text. The
      // string names the property that the item is bound to.
      oExact.Items.Add(db.OriginalVectorConfig, "Exact", EditMode.ReadOnly, true);
      oExact.Items.Add(db.DataVectorConfig, "Exact", EditMode.ComboBox, new string[2] { "Yes", "No" }, true, true);
      oExact.Items.Add("Yes / No");
      oExact.ToolTipText = "Enable/disable internal filter reliance on the entered antenna separation";

      // Set the High Multipath flag for this unit
      CustomRow oHighMP = new CustomRow("HIGHMP");
      oHighMP.Items.Add("High Multipath Mode");
      oHighMP.Items.Add(db.OriginalVectorConfig, "HIGHMP", EditMode.ReadOnly, true);
      oHighMP.Items.Add(db.DataVectorConfig, "HIGHMP", EditMode.ComboBox, new string[2] { "Yes", "No" }, true, true);
      oHighMP.Items.Add("Yes / No");
      oHighMP.ToolTipText = "Set the high multipath setting for use in poor GPS environments";

      CustomRow oGyroAid = new CustomRow("GyroAiding");
      oGyroAid.Items.Add("Use Gyro");
      oGyroAid.Items.Add(db.OriginalVectorConfig, "GyroAid", EditMode.ReadOnly, true);
      oGyroAid.Items.Add(db.DataVectorConfig, "GyroAid", EditMode.ComboBox, new string[2] { "Yes", "No" }, true, true);
      oGyroAid.Items.Add("Yes / No");
      oGyroAid.ToolTipText = "Turn gyro aiding on or off";

      CustomRow oNegTilt = new CustomRow("NegativeTilt");
      oNegTilt.Items.Add("Negative Tilt");
      oNegTilt.Items.Add(db.OriginalVectorConfig, "NegativeTilt", EditMode.ReadOnly, true);
      oNegTilt.Items.Add(db.DataVectorConfig, "NegativeTilt", EditMode.ComboBox, new string[2] { "Yes", "No" }, true, true);
      oNegTilt.Items.Add("Yes / No");
      oNegTilt.ToolTipText = "Turn the negative tilt feature on or off";

      CustomRow oTiltAid = new CustomRow("TiltAiding");
      oTiltAid.Items.Add("Use Tilt Sensors");
      oTiltAid.Items.Add(db.OriginalVectorConfig, "TiltAid", EditMode.ReadOnly, true);
      oTiltAid.Items.Add(db.DataVectorConfig, "TiltAid", EditMode.ComboBox, new string[2] { "Yes", "No" }, true, true);
      oTiltAid.Items.Add("Yes / No");
      oTiltAid.ToolTipText = "Turn tilt aiding on or off";

      CustomRow oFlipBoard = new CustomRow("FlipBoard");
      oFlipBoard.Items.Add("Flip Board");
      oFlipBoard.Items.Add(db.OriginalVectorConfig, "FlipBoard", EditMode.ReadOnly, true);
      oFlipBoard.Items.Add(db.DataVectorConfig, "FlipBoard", EditMode.ComboBox, new string[2] { "Yes", "No" }, true, true);
      oFlipBoard.Items.Add("Yes / No");
      oFlipBoard.ToolTipText = "Turn the flip feature on/off. All marine smart antennas should have this value set to \"YES\"";

      CustomRow oLevelOp = new CustomRow("LevelOperation");
      oLevelOp.Items.Add("Level Operation");
      oLevelOp.Items.Add(db.OriginalVectorConfig, "Level", EditMode.ReadOnly, true);
      oLevelOp.Items.Add(db.DataVectorConfig, "Level", EditMode.ComboBox, new string[2] { "Yes", "No" }, true, true);
      oLevelOp.Items.Add("Yes / No");
      oLevelOp.ToolTipText = "Turn level operation on/off. This setting should only be used if the application will not involve the system tilting more than ±10°";

      CustomRow orollpitch = new CustomRow("PitchRoll");
      orollpitch.Items.Add("Pitch/Roll Mode");
      orollpitch.Items.Add(db.OriginalVectorConfig, "BindRollConfig", EditMode.ReadOnly, true);
      orollpitch.Items.Add(db.DataVectorConfig, "BindRollConfig", EditMode.ComboBox, new string[2] { "Pitch", "Roll" }, true, true);
      orollpitch.Items.Add("Pitch / Roll");
      orollpitch.ToolTipText = "Configure the unit for roll or pitch GNSS antenna orientation. Configure for roll orientation if the unit is installed perpendicular to the vessel’s axis. $JATT,ROLL,<YES/NO>";

      CustomRow oNMEAHE = new CustomRow("NMEAHE");
      oNMEAHE.Items.Add("GP or HE Talker ID");
      oNMEAHE.Items.Add(db.OriginalVectorConfig, "NMEAHE", EditMode.ReadOnly, true);
      oNMEAHE.Items.Add(db.DataVectorConfig, "NMEAHE", EditMode.ComboBox, new string[2] { "GP", "HE" }, true, true);
      oNMEAHE.Items.Add("GP / HE");
      oNMEAHE.ToolTipText = "Instruct the unit to preface the HDG, HDT and ROT messages with either GP or HE and the HDM message with either GP or HC";

      CustomRow oHTAU = new CustomRow("HeadingTau");
      oHTAU.Items.Add("Heading");
      oHTAU.Items.Add(db.OriginalVectorConfig, "HTAU", EditMode.ReadOnly, true);
      // The time constants are edited as free text. The "0.0 to 3600.0 seconds" range is only
      // shown to the user, not checked here.
      oHTAU.Items.Add(db.DataVectorConfig, "HTAU", EditMode.TextBox, true);
      oHTAU.Items.Add("0.0 to 3600.0 seconds");
      oHTAU.ToolTipText = "Set the heading time constant (HTAU)";

      CustomRow oHRTAU = new CustomRow("HeadingRateTau");
      oHRTAU.Items.Add("ROT");
      oHRTAU.Items.Add(db.OriginalVectorConfig, "HRTAU", EditMode.ReadOnly, true);
      oHRTAU.Items.Add(db.DataVectorConfig, "HRTAU", EditMode.TextBox, true);
      oHRTAU.Items.Add("0.0 to 3600.0 seconds");
      oHRTAU.ToolTipText = "Set the ROT time constant (HRTAU)";

      CustomRow oPTAU = new CustomRow("PTau");
      oPTAU.Items.Add("Pitch/Roll");
      oPTAU.Items.Add(db.OriginalVectorConfig, "PTAU", EditMode.ReadOnly, true);
      oPTAU.Items.Add(db.DataVectorConfig, "PTAU", EditMode.TextBox, true);
      oPTAU.Items.Add("0.0 to 3600.0 seconds");
      oPTAU.ToolTipText = "Set the Pitch/Roll time constant (PTAU)";

      CustomRow oHBIAS = new CustomRow("HeadingBias");
      oHBIAS.Items.Add("Heading Bias");
      oHBIAS.Items.Add(db.OriginalVectorConfig, "HBias", EditMode.ReadOnly, true);
      oHBIAS.Items.Add(db.DataVectorConfig, "HBias", EditMode.TextBox, true);
      oHBIAS.Items.Add("-180.0 to 180.0 degrees");
      oHBIAS.ToolTipText = "Set the heading bias/offset";

      CustomRow oPBIAS = new CustomRow("PitchBias");
      oPBIAS.Items.Add("Pitch Bias");
      oPBIAS.Items.Add(db.OriginalVectorConfig, "PBias", EditMode.ReadOnly, true);
      oPBIAS.Items.Add(db.DataVectorConfig, "PBias", EditMode.TextBox, true);
      oPBIAS.Items.Add("-180.0 to 180.0 degrees");
      oPBIAS.ToolTipText = "Set the pitch/roll bias/offset";

      CustomRow oMSEP = new CustomRow("MSEP");
      oMSEP.Items.Add("Manual Value");
      oMSEP.Items.Add(db.OriginalVectorConfig, "MSEP", EditMode.ReadOnly, true);
      oMSEP.Items.Add(db.DataVectorConfig, "MSEP", EditMode.TextBox, true);
      oMSEP.Items.Add("meters");
      oMSEP.ToolTipText = "Manually set the GNSS antenna separation (MSEP)";

      CustomRow oCSEP = new CustomRow("CSEP");
      oCSEP.Items.Add("Calculated Value");
      // The calculated separation is bound in the Original column position and the Current column
      // holds a blank, so this row has no editable value.
      oCSEP.Items.Add(db.DataVectorConfig, "CSEP", EditMode.ReadOnly, true);
      oCSEP.Items.Add(" ");
      oCSEP.Items.Add("meters");
      oCSEP.ToolTipText = "Current separation between GNSS antennas (CSEP)";

      //---add the rows to the control---
      view.propertiesControlView1_Rows.Add(oAntennaSeparation);
      // The order of these Add calls is the order of the rows on screen.
      view.propertiesControlView1_Rows.Add(oMSEP);
      view.propertiesControlView1_Rows.Add(oCSEP);
      view.propertiesControlView1_Rows.Add(oExact);
      view.propertiesControlView1_Rows.Add(oHeadingCorrections);
      view.propertiesControlView1_Rows.Add(oGyroAid);
      view.propertiesControlView1_Rows.Add(oTiltAid);
      view.propertiesControlView1_Rows.Add(oSmoothing);
      view.propertiesControlView1_Rows.Add(oHTAU);
      view.propertiesControlView1_Rows.Add(oHRTAU);
      view.propertiesControlView1_Rows.Add(oPTAU);
      view.propertiesControlView1_Rows.Add(oOffset);
      view.propertiesControlView1_Rows.Add(oHBIAS);
      view.propertiesControlView1_Rows.Add(oPBIAS);
      // When miniV is true the Pitch/Roll row is left out, and below it so is the talker ID row.
      if (db.miniV == false)
      {
        view.propertiesControlView1_Rows.Add(orollpitch);
      }
      view.propertiesControlView1_Rows.Add(oOther);
      view.propertiesControlView1_Rows.Add(oFlipBoard);
      view.propertiesControlView1_Rows.Add(oLevelOp);
      view.propertiesControlView1_Rows.Add(oNegTilt);
      view.propertiesControlView1_Rows.Add(oHighMP);
      if (db.miniV == false)
      {
        view.propertiesControlView1_Rows.Add(oNMEAHE);
      }
    }
    //------------------------------------------------------------------------------
 
    #endregion
  }
}
