/*
 * Drives a GPS status panel through IPositionControlView. When the view loads, it fills a
 * three-column property grid whose rows read live values from the shared GPS database and unit
 * choices from the registry handler, then starts a 500 ms timer. Each tick refreshes the rows and
 * sets the comms, GPS, differential and heading indicator images from how long ago serial data
 * arrived and from status bits and flags in the database. The view's Disposed event ends the tick
 * work and disposes the timer, so everything here runs between the view's load and its disposal.
 */
using System;
using CustomControls;
using System.Windows.Forms;
using SR;

namespace TalteDor
{
    public class PositionInfoControlPresenter
    {
        /// <summary>
        /// Set once in the constructor; every read and write of the UI goes through this interface.
        /// </summary>
        IPositionControlView view;
        /// <summary>
        /// Both singletons are shared with the rest of the program; the rows built below refer to
        /// their members by name strings, so those strings must match members on these objects.
        /// </summary>
        CommonCode.GPSDatabase db = CommonCode.GPSDatabase.Instance;
        PM3.PocketMaxRegistryHandler pmRegistryHandler = PM3.PocketMaxRegistryHandler.Instance;
        /// <summary>
        /// Guard checked at the top of each tick, kept apart from the timer's own Enabled state so
        /// a tick after disposal does nothing.
        /// </summary>
        bool TimerEnabled = false;
        Timer timer1 = new Timer();
        /// <summary>
        /// Blink phase for the differential LED; it only flips while status bit 0x08 is the active
        /// case, so the phase holds between blinking periods.
        /// </summary>
        bool switchGreenGrayLED = false;

        /// <summary>
        /// Only hooks view events; the grid and timer are not set up until the view raises
        /// ControlLoad.
        /// </summary>
        public PositionInfoControlPresenter(IPositionControlView View)
        {
            this.view = View;
            this.view.ControlLoad += new EventHandler(view_ControlLoad);
            this.view.ControlDisposed += new EventHandler(view_ControlDisposed);
        }

        void view_ControlDisposed(object sender, EventArgs e)
        {
            // Cleared before the timer is disposed so a tick that still arrives returns without
            // touching the disposed view.
            this.TimerEnabled = false;
            timer1.Dispose();
        }

        void view_ControlLoad(object sender, EventArgs e)
        {
            // Columns come first because each row supplies one item per column; binding happens
            // only after both columns and rows exist.
            this.AddColumnsToPropertyControl();
            this.AddRowsToPropertyControl();
            this.view.propertiesControlView1_Bind();

            timer1.Enabled = true;
            TimerEnabled = true;
            timer1.Interval = 500;
            timer1.Tick += new EventHandler(timer1_Tick);
            // Direct call so the indicators and values show current state at once rather than
            // after the first 500 ms interval; the handler does not use its arguments.
            this.timer1_Tick(null, null);
        }

        private void AddColumnsToPropertyControl()
        {
            this.view.propertiesControlView1_Columns.Clear();
            // Three columns: the parameter label, the live value, and an optional unit or format
            // selector.
            this.view.propertiesControlView1_Columns.Add("ParameterColumn", "Parameter", "", -2);
            this.view.propertiesControlView1_Columns.Add("ValueColumn", "Value", -2, HorizontalAlignment.Left);
            this.view.propertiesControlView1_Columns.Add("OptionsColumn", "Option", -2, HorizontalAlignment.Left);
        }

        private void AddRowsToPropertyControl()
        {
            this.view.propertiesControlView1_Rows.Clear();
            // Every row has the same shape: a label, a read-only value from the database, and
            // either a blank " " cell or a combo box bound to a registry index.
            CustomRow ComPortRow = new CustomRow("SerialPort");
            ComPortRow.Items.Add("Serial Port");
            ComPortRow.Items.Add(db, "SerialPortName", EditMode.ReadOnly, false);
            ComPortRow.Items.Add(" ");
            
            CustomRow GPSDateRow = new CustomRow("Date");
            GPSDateRow.Items.Add("Date");
            GPSDateRow.Items.Add(db, "sDateString", EditMode.ReadOnly, false);
            GPSDateRow.Items.Add(" ");

            
            CustomRow TimeRow = new CustomRow("Time");
            TimeRow.Items.Add("Time");
            TimeRow.Items.Add(db, "sTimeString", EditMode.ReadOnly, false);
            // The combo box edits the index property on the registry handler, choosing from the
            // listed strings.
            TimeRow.Items.Add(pmRegistryHandler, "sClockTypeIndex",
                EditMode.ComboBoxEdit, new string[] { "Local", "UTC", "GPS" }, true, false);


            CustomRow LatitudeRow = new CustomRow("Latitude");
            LatitudeRow.Items.Add("Latitude");
            LatitudeRow.Items.Add(db, "sLatitude", EditMode.ReadOnly, false);
            LatitudeRow.Items.Add(pmRegistryHandler, "sDMSTypeIndex", 
                EditMode.ComboBoxEdit, new string[] { "DMS", "DMM", "DDD" }, true, false);

            CustomRow LongitudeRow = new CustomRow("Longitude");
            LongitudeRow.Items.Add("Longitude");
            LongitudeRow.Items.Add(db, "sLongitude", EditMode.ReadOnly, false);
            // Latitude and Longitude bind the same sDMSTypeIndex, so changing the format on one
            // row changes the setting both rows use.
            LongitudeRow.Items.Add(pmRegistryHandler, "sDMSTypeIndex", 
                EditMode.ComboBoxEdit, new string[] { "DMS", "DMM", "DDD" }, true, false);

            CustomRow HeightRow = new CustomRow("Elevation");
            HeightRow.Items.Add("Elevation");
            HeightRow.Items.Add(db, "sHeight", EditMode.ReadOnly, false);
            HeightRow.Items.Add(pmRegistryHandler, "sHeightTypeIndex",
                EditMode.ComboBoxEdit, new string[] { "m", "ft" }, true, false);

            CustomRow SpeedRow = new CustomRow("Speed");
            SpeedRow.Items.Add("Speed");
            SpeedRow.Items.Add(db, "Speed", EditMode.ReadOnly, false);
            SpeedRow.Items.Add(pmRegistryHandler, "sSpeedTypeIndex",
                EditMode.ComboBoxEdit, new string[] { "m/s", "km/h", "mph", "knots" }, true, false);

            CustomRow COGRow = new CustomRow("COG");
            COGRow.Items.Add("COG");
            COGRow.Items.Add(db, "COG", EditMode.ReadOnly, false);
            COGRow.Items.Add(" ");

            CustomRow PrecisionRow = new CustomRow("Precision");
            PrecisionRow.Items.Add("Precision");
            PrecisionRow.Items.Add(db, "sPrecision", EditMode.ReadOnly, false);
            PrecisionRow.Items.Add(pmRegistryHandler, "sPrecisionTypeIndex", EditMode.ComboBoxEdit,
                new string[] { "CEP (50%)", "1σ (66%)", "2σ (95%)", 
                    "3σ (99%)"}, true, false);

            CustomRow HDOPRow = new CustomRow("HDOP");
            HDOPRow.Items.Add("HDOP");
            HDOPRow.Items.Add(db, "sHDOP", EditMode.ReadOnly, false);
            HDOPRow.Items.Add(" ");

            CustomRow SatsUsedRow = new CustomRow("SatsUsed");
            SatsUsedRow.Items.Add("Satellites Used");
            SatsUsedRow.Items.Add(db, "GNSSNumOfSats", EditMode.ReadOnly, false);
            SatsUsedRow.Items.Add(" ");

            CustomRow DiffSourceRow = new CustomRow("DiffSource");
            DiffSourceRow.Items.Add("Differential Requested");
            // These two values come from db.DataRxConfig rather than from the database object
            // itself.
            DiffSourceRow.Items.Add(db.DataRxConfig, "DiffSource", EditMode.ReadOnly, false);
            DiffSourceRow.Items.Add(" ");

            CustomRow DiffTypeRow = new CustomRow("DiffType");
            DiffTypeRow.Items.Add("Differential Used");
            DiffTypeRow.Items.Add(db.DataRxConfig, "DiffType", EditMode.ReadOnly, false);
            DiffTypeRow.Items.Add(" ");

            CustomRow DiffAgeRow = new CustomRow("DiffAge");
            DiffAgeRow.Items.Add("Differential Age");
            DiffAgeRow.Items.Add(db, "sAgeOfDiff", EditMode.ReadOnly, false);
            DiffAgeRow.Items.Add(" ");

            CustomRow DiffStatusRow = new CustomRow("DiffStatus");
            DiffStatusRow.Items.Add("Differential Status");
            DiffStatusRow.Items.Add(db, "DiffStatus", EditMode.ReadOnly, false);
            DiffStatusRow.Items.Add(" ");

            CustomRow DiffRefIDRow = new CustomRow("ReferenceID");
            DiffRefIDRow.Items.Add("Reference ID");
            DiffRefIDRow.Items.Add(db, "ReferenceStationID", EditMode.ReadOnly, false);
            DiffRefIDRow.Items.Add(" ");

            // Display order is set here, not by creation order: Precision appears before COG and
            // DiffStatus before DiffAge.
            this.view.propertiesControlView1_Rows.Add(ComPortRow);
            this.view.propertiesControlView1_Rows.Add(GPSDateRow);
            this.view.propertiesControlView1_Rows.Add(TimeRow);
            this.view.propertiesControlView1_Rows.Add(LatitudeRow);
            this.view.propertiesControlView1_Rows.Add(LongitudeRow);
            this.view.propertiesControlView1_Rows.Add(HeightRow);
            this.view.propertiesControlView1_Rows.Add(SpeedRow);
            this.view.propertiesControlView1_Rows.Add(PrecisionRow);
            this.view.propertiesControlView1_Rows.Add(COGRow);
            this.view.propertiesControlView1_Rows.Add(HDOPRow);
            this.view.propertiesControlView1_Rows.Add(SatsUsedRow);
            this.view.propertiesControlView1_Rows.Add(DiffSourceRow);
            this.view.propertiesControlView1_Rows.Add(DiffTypeRow);
            this.view.propertiesControlView1_Rows.Add(DiffStatusRow);
            this.view.propertiesControlView1_Rows.Add(DiffAgeRow);
            this.view.propertiesControlView1_Rows.Add(DiffRefIDRow);
        }

        void timer1_Tick(object sender, EventArgs e)
        {
            // Disposal clears this flag and releases the timer.
            if (TimerEnabled)
            {
                // Rows refresh before the staleness check, so values are redrawn even while data
                // has stopped arriving.
                view.propertiesControlView1_UpdateRows();

                // Convert.ToInt32 rounds to the nearest whole number, with halves going to even,
                // so 2.6 s becomes 3 and counts as stale while 2.5 s becomes 2 and does not.
                int secondsSinceDataReceived = Convert.ToInt32(view.SerialConnection.Stream.TimeSinceDataReceived.TotalSeconds);                
                if (secondsSinceDataReceived > 2)
                {
                    // On stale data all four indicators turn grey and the early return skips the
                    // rest; the heading label and visibility keep their last values and the blink
                    // phase does not advance.
                    view.pictureBoxCommsLED_Image = view.pictureBoxGPSLED_Image = 
                        view.pictureBoxHeadingLED_Image = view.pictureBoxDiffLED_Image =
                        SharedResources.grey_indicator;
                    return;
                }
                else
                {
                    view.pictureBoxCommsLED_Image = SharedResources.green_indicator;
                }

                // Bit 0x01 of iARMStatus alone decides the GPS indicator.
                if((db.iARMStatus & 0x01) == 0x01)
                {
                    view.pictureBoxGPSLED_Image = SharedResources.green_indicator;
                }
                else
                {
                    view.pictureBoxGPSLED_Image = SharedResources.grey_indicator;
                }

                // Bit 0x10 is tested before 0x08 and wins, so a status of 0x18 gives a steady
                // green rather than a blink.
                if((db.iARMStatus & 0x10) == 0x10)
                {
                    view.pictureBoxDiffLED_Image = SharedResources.green_indicator;
                }
                else if((db.iARMStatus & 0x08) == 0x08)
                {
                    // Alternates on each 500 ms tick, giving green and grey for half a second each
                    // while only 0x08 is set.
                    if (switchGreenGrayLED)
                    {
                        view.pictureBoxDiffLED_Image = SharedResources.green_indicator;
                    }
                    else
                    {
                        view.pictureBoxDiffLED_Image = SharedResources.grey_indicator;
                    }
                    switchGreenGrayLED = !switchGreenGrayLED;                
                }
                else
                {
                    view.pictureBoxDiffLED_Image = SharedResources.grey_indicator;
                }

                // The heading indicator and label appear only when IsVector is true: green for a
                // valid heading from GPS, yellow for a valid heading from another source, grey
                // when the heading is invalid.
                if (db.IsVector)
                {
                    view.labelHeadingStatus_Text = "Heading";
                    view.pictureBoxHeadingLED_Visible = true;
                    if (db.DataVectorConfig.ValidHeading)
                    {
                        if (db.DataVectorConfig.HeadingFromGPS)
                        {
                            view.pictureBoxHeadingLED_Image = SharedResources.green_indicator;
                        }
                        else
                        {
                            view.pictureBoxHeadingLED_Image = SharedResources.yellow_indicator;
                        }
                    }
                    else
                    {
                        view.pictureBoxHeadingLED_Image = SharedResources.grey_indicator;
                    }
                }
                else
                {
                    // Clearing the text and hiding the LED removes the heading display completely
                    // when IsVector is false.
                    view.labelHeadingStatus_Text = "";
                    view.pictureBoxHeadingLED_Visible = false;
                }

            }
        }
    }
}
