/*
 * Drives a satellite status view from the GPSDatabase instance. The constructor subscribes to the
 * view's events; on load the presenter sends receiver configuration, removes tabs for
 * constellations that are not authorized, and starts a one-second timer. Each tick copies counts
 * into text boxes, sets the visibility of the Vector and SBAS controls, refreshes the SNR bars
 * and, if satellite data changed since the previous tick, invalidates the polar plot. Painting
 * draws the sky plot offscreen, places each satellite by azimuth and elevation, and then copies
 * the result to the panel. TimerEnabled, set on load and cleared on dispose, decides whether a
 * tick does any work.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using CommonCode;

namespace TalteDor
{
    public class SatellitesInfoControlPresenter
    {
        #region Constructor

        /// <summary>
        /// The brushes and pens are created once and reused by every paint. The background brush
        /// takes the view's background color only here, so the plot does not follow a later color
        /// change.
        /// </summary>
        public SatellitesInfoControlPresenter(ISatellitesInfoControlView View)
        {
            view = View;
            view.SatelliteDataChanged += this.view_SatelliteDataChanged;
            view.panelSatellitePolarPlotPaint += this.view_panelSatellitePolarPlotPaint;
            view.ControlDisposed += this.view_ControlDisposed;
            view.ControlLoad += this.view_ControlLoad;
            view.radioButtonMasterCheckedChanged += this.view_radioButtonMasterCheckedChanged;

            whiteBrush = new SolidBrush(Color.White);
            yellowBrush = new SolidBrush(Color.Yellow);
            grayBrush = new SolidBrush(Color.LightGray);
            greenBrush = new SolidBrush(Color.Green);
            orangeBrush = new SolidBrush(Color.Orange);
            GLONASSBrush = new SolidBrush(Color.Brown);
            backgroundBrush = new SolidBrush(view.BackgroundColor);
            blackPen = new Pen(Color.Black);
            whitePen = new Pen(Color.White);
            yellowPen = new Pen(Color.Yellow);
            altErrorPen = new Pen(Color.Black,2f);
            latErrorPen = new Pen(Color.Blue,2f);
            lonErrorPen = new Pen(Color.DarkOrange, 2f);
        }

        #endregion

        #region Private Variables

        /// <summary>
        /// Every value shown in the view is read from this instance on each tick or paint.
        /// </summary>
        private CommonCode.GPSDatabase db = CommonCode.GPSDatabase.Instance;
        private ISatellitesInfoControlView view;
        private SolidBrush whiteBrush;
        private SolidBrush yellowBrush;
        private SolidBrush grayBrush;
        private SolidBrush backgroundBrush;
        private SolidBrush greenBrush;
        private SolidBrush orangeBrush;
        private SolidBrush GLONASSBrush;
        private Pen blackPen;
        private Pen whitePen;
        private Pen yellowPen;
        private Pen altErrorPen;
        private Pen latErrorPen;
        private Pen lonErrorPen;
        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread, so the tick handler can change the
        /// view's controls directly.
        /// </summary>
        private System.Windows.Forms.Timer timer1 = new System.Windows.Forms.Timer();
        /// <summary>
        /// Set by SatelliteDataChanged and cleared by the next tick, so any number of data changes
        /// between two ticks leads to one repaint.
        /// </summary>
        private bool InvalidatePanel;
        private bool TimerEnabled;

        #endregion

        #region Private Methods

        /// <summary>
        /// Any exception from the stream propagates to the handler that called this method.
        /// </summary>
        private void OnWriteLine(string str) => view.SerialConnection.Stream.WriteLine(str);

        #endregion

        #region Event Handlers View

        private void view_ControlLoad(object sender, EventArgs e)
        {
            // On Vector products, load sends the same command that selecting Master sends.
            if (db.IsVector)
            {
                this.OnWriteLine("$JWCONFIG,12,0");
            }
            if (!db.AuthorizedGLONASS)
            {
                // The tabs are removed once, at load, and are not added back if authorization
                // changes later.
                view.tabControlSNRBars_TabPages.RemoveAt(view.tabPageSNRGLONASS_Index);
            }
            if (!db.AuthorizedGalileo)
            {
                view.tabControlSNRBars_TabPages.RemoveAt(view.tabPageSNRGalileo_Index);
            }

            timer1.Interval = 1000;
            timer1.Enabled = true;
            TimerEnabled = true;
            // Subscribing after Enabled is set still catches the first tick, because ticks are
            // delivered by the message loop only after this handler returns. The direct call fills
            // the view at once instead of one second later.
            timer1.Tick += this.timer1_Tick;
            this.timer1_Tick(null, null);
        }

        private void view_ControlDisposed(object sender, EventArgs e)
        {
            // Cleared before the timer is disposed, so any tick that still arrives skips its body.
            TimerEnabled = false;
            timer1.Dispose();
        }

        private void view_SatelliteDataChanged(object sender, EventArgs e)
        {
            // The plot is only flagged here; the next timer tick does the invalidate.
            InvalidatePanel = true;
        }

        private void view_radioButtonMasterCheckedChanged(object sender, EventArgs e)
        {
            // Master sends ",12,0" and slave sends ",12,1". After 100 ms the command is sent again
            // with no value. Thread.Sleep blocks the UI thread for that pause.
            if (view.radioButtonMaster_Checked)
            {
                OnWriteLine("$JWCONFIG,12,0");
            }
            else
            {
                OnWriteLine("$JWCONFIG,12,1");
            }
            Thread.Sleep(100);
            OnWriteLine("$JWCONFIG,12");
        }
        
        //Update the vertical SNR progress bars using the latest satellite information
        private void UpdateVerticalProgressBars()
        {
            // The user can move between GPS_GLONASS/Galileo/Eclipse/SBAS constellations on live data, so their constellation support can change.
            int continuingEmptyProgressBars = 0, emptyProgressBars = 0;
            // These two caps limit how many bars can stay visible: Eclipse allows 12 GPS and 3
            // SBAS, SBAS mode allows 10 GPS and 2 SBAS, and anything else allows 12 GPS and no
            // SBAS. For example, in SBAS mode with 12 GPS PRNs found, the hide loop starts at 10,
            // so bars 10 and 11 are filled and then hidden.
            if (db.Eclipse || db.Eclipse2) { continuingEmptyProgressBars = 12; emptyProgressBars = 3; }
            else if(db.SBAS) {continuingEmptyProgressBars = 10; emptyProgressBars = 2; }
            else { continuingEmptyProgressBars = 12; emptyProgressBars = 0; }

            // GPS / SBAS progress bars - PRNs of 64 and above go to the SBAS bars
            int progBarCounter = 0, sbasPRNCounter = 12;
            // Scans the first 16 channel entries. A PRN from 1 to 63 takes the next of GPS bars 0
            // to 11, a PRN of 64 or more takes the next of bars 12 to 15, and a PRN of 0 or below
            // is skipped. For example, PRNs 5, 0 and 131 put 5 in bar 0 and 131 in bar 12.
            for (int i = 0; i < 16; i++)
            {
                //GPS
                if (db.PRN[i] < 64 && db.PRN[i] > 0 && progBarCounter < 12)
                {
                    // GPS PRNs beyond the 12 GPS slots, and SBAS PRNs beyond the 4 SBAS slots,
                    // are not shown.
                    view.vGPSProgressBars[progBarCounter].Visible = true;
                    view.vGPSProgressBars[progBarCounter].HeaderText = db.PRN[i].ToString();
                    view.vGPSProgressBars[progBarCounter].Bars = db.iGPSBars;
                    view.vGPSProgressBars[progBarCounter].Value1 = Convert.ToInt32(db.fGPSL1SNRs[i]);
                    view.vGPSProgressBars[progBarCounter].Value2 = Convert.ToInt32(db.fGPSL2SNRs[i]);
                    view.vGPSProgressBars[progBarCounter].Value3 = Convert.ToInt32(db.fGPSL5SNRs[i]);
                    progBarCounter++;
                }
                else if(db.PRN[i] >= 64 && sbasPRNCounter < 16)
                {
                    view.vGPSProgressBars[sbasPRNCounter].Visible = true;
                    view.vGPSProgressBars[sbasPRNCounter].HeaderText = db.PRN[i].ToString();
                    // SBAS bars get Bars fixed at 1 instead of db.iGPSBars.
                    view.vGPSProgressBars[sbasPRNCounter].Bars = 1;
                    view.vGPSProgressBars[sbasPRNCounter].Value1 = Convert.ToInt32(db.fGPSL1SNRs[i]);
                    view.vGPSProgressBars[sbasPRNCounter].Value2 = Convert.ToInt32(db.fGPSL2SNRs[i]);
                    view.vGPSProgressBars[sbasPRNCounter].Value3 = Convert.ToInt32(db.fGPSL5SNRs[i]);
                    sbasPRNCounter++;
                }
            }

            //Hide remaining progress bars
            for (int i = Math.Min(progBarCounter, continuingEmptyProgressBars); i < 12; i++)
            {
                // Bars not filled on this tick are hidden, so a bar that loses its satellite
                // does not keep showing its last header and values.
                view.vGPSProgressBars[i].Visible = false;
            }
            // Worked example: in Eclipse mode the limit is 15, so with four SBAS PRNs found
            // (counter 16) hiding starts at 15 and the filled bar 15 is hidden. With neither
            // Eclipse nor SBAS, hiding starts at 12 and all four SBAS bars are hidden.
            for (int i = Math.Min(sbasPRNCounter, 12 + emptyProgressBars); i < 16; i++)
            {
                view.vGPSProgressBars[i].Visible = false;
            }

            if (db.AuthorizedGLONASS)
            {
                // GLONASS bars map directly to channel slots instead of being packed. A slot with
                // no PRN stays visible with an empty header, and a null bar entry is skipped.
                for (int i = 0; i < db.GLOPRN.Length; i++)
                {
                    //GLONASS
                    if (view.vGLONASSProgressBars[i] != null)
                    {
                        view.vGLONASSProgressBars[i].Visible = true;

                        if (db.GLOPRN[i] > 0)
                        {
                            view.vGLONASSProgressBars[i].HeaderText = db.GLOPRN[i].ToString();
                        }
                        else
                        {
                            view.vGLONASSProgressBars[i].HeaderText = "";
                        }
                        view.vGLONASSProgressBars[i].Bars = db.iGLOBars;
                        view.vGLONASSProgressBars[i].Value1 = Convert.ToInt32(db.fGLOL1SNRs[i]);
                        view.vGLONASSProgressBars[i].Value2 = Convert.ToInt32(db.fGLOL2SNRs[i]);
                        view.vGLONASSProgressBars[i].Value3 = Convert.ToInt32(db.fGLOL5SNRs[i]);
                    }
                }
            }
        }

        /// <summary>
        /// A catch discards every exception, so a failure partway through leaves the later fields,
        /// the plot and the bars unchanged until the next tick, and nothing is reported.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                if (TimerEnabled)
                {
                    //GNSS tracked
                    view.textBoxGNSSTracked_Text = db.iSatsTracked.ToString();
                    
                    //Above Mask
                    view.textBoxAboveMask_Text = db.iStasAboveMask.ToString();
                    
                    //Corrections
                    view.textBoxCorrections_Text = db.iCorrections.ToString();
                    
                    //Used L1
                    if( db.DataRxConfig.UsedL1Sats == "0")
                    {
                        // When the configuration reports "0" L1 satellites used, the GNSSNumOfSats
                        // count is shown instead.
                        view.textBoxUsedL1_Text = db.GNSSNumOfSats.ToString();
                    }
                    else
                    {
                        view.textBoxUsedL1_Text = db.DataRxConfig.UsedL1Sats;
                    }
                    //Used L2
                    view.textBoxUsedL2_Text = db.DataRxConfig.UsedL2Sats;
                    //Used G1
                    view.textBoxUsedG1_Text = db.DataRxConfig.UsedG1Sats;
                    //Used G2
                    view.textBoxUsedG2_Text = db.DataRxConfig.UsedG2Sats;
                    //SBAS Tracked
                    view.textBoxSBASTracked_Text = db.iSBASSatellitesTracked.ToString();
                    //SBAS Used
                    view.textBoxSBASUsed_Text = db.iSBASSatellitesUsed.ToString();

                    // Visibility according to products
                    view.radioButtonMaster_Visible = db.IsVector;
                    // The master and slave choice is shown only on Vector products, the same
                    // products that get the configuration command at load.
                    view.radioButtonSlave_Visible = db.IsVector;

                    if (db.SBAS)
                    {
                        view.textBoxSBASUsed_Visible = true;
                        view.textBoxSBASTracked_Visible = true;
                        view.labelSBASUsed_Visible = true;
                        view.labelSBASTracked_Visible = true;
                        view.labelSBASSatsStatic_Visible = true;
                    }
                    else
                    {
                        view.textBoxSBASUsed_Visible = false;
                        view.textBoxSBASTracked_Visible = false;
                        view.labelSBASUsed_Visible = false;
                        view.labelSBASTracked_Visible = false;
                        view.labelSBASSatsStatic_Visible = false;
                    }

                    if (InvalidatePanel)
                    {
                        // The flag is cleared right after the invalidate, so each batch of data
                        // changes causes a single repaint.
                        view.panelSatellitePolarPlot_Invalidate();
                        InvalidatePanel = false;
                    }

                    // Update progressbars with signal strengths
                    UpdateVerticalProgressBars();
                }
            }
            catch (Exception)
            {

            }
        }
        
        /// <summary>
        /// Draws the complete plot into a new bitmap and copies it to the panel in one DrawImage
        /// call, so the panel never shows a half-drawn frame. The layers are the background, the
        /// filled outer disc, five inner rings, the crosshair, and then one marker for each channel
        /// with nonzero elevation and azimuth.
        /// </summary>
        private void view_panelSatellitePolarPlotPaint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // Offscreen Render to prevent flickering
            Rectangle clientRect = view.panelSatellitePolarPlot_ClientRectangle; // This is the visible coordinates within panel
            // The bitmap is the size of the client area. A zero width or height makes the Bitmap
            // constructor throw.
            Bitmap offscreenBitmap = new Bitmap(clientRect.Width, view.panelSatellitePolarPlot_ClientRectangle.Height);
            Graphics offscreenGraphics = Graphics.FromImage(offscreenBitmap);

            // calculate size of circle   
            Rectangle circle = view.panelSatellitePolarPlot_ClientRectangle;
            // Shrinking by one pixel keeps the right and bottom edges of the outline inside the
            // bitmap, because DrawEllipse draws along the rectangle's boundary.
            circle.Width -= 1;
            circle.Height -= 1;
            int width = circle.Width;
            int height = circle.Height;

            // make background the color of the form
            offscreenGraphics.FillRectangle(backgroundBrush, 0, 0, view.panelSatellitePolarPlot_ClientRectangle.Width, view.panelSatellitePolarPlot_ClientRectangle.Height);
            // fill circle with highlight color and outline with shadow
            offscreenGraphics.FillEllipse(grayBrush, circle);
            offscreenGraphics.DrawEllipse(blackPen, circle);
            // Each step shrinks the ring by a sixth of the outer size and moves its corner by half
            // of that. For 299 pixels the step is 49 and the corner moves 24, giving widths 299,
            // 250, 201, 152, 103 and 54. Under the elevation mapping below, these rings fall near
            // 0°, 15°, 30°, 45°, 60° and 75° elevation.
            for (int i = 1; i <= 5; i++)
            {
                // resize circle
                circle.X += (int)((double)width * 0.16666666666666666) / 2;
                circle.Y += (int)((double)height * 0.16666666666666666) / 2;
                circle.Width -= (int)((double)width * 0.16666666666666666);
                circle.Height -= (int)((double)height * 0.16666666666666666);

                // draw the circle again
                offscreenGraphics.DrawEllipse(whitePen, circle);
            }

            // give circle back to its original size
            circle = view.panelSatellitePolarPlot_ClientRectangle;
            circle.Width -= 1;
            circle.Height -= 1;

            // Draw Crosshair
            offscreenGraphics.DrawLine(whitePen, circle.X + (circle.Width / 2), circle.Y, circle.X + (circle.Width / 2), circle.Y + circle.Height);
            offscreenGraphics.DrawLine(whitePen, circle.X, circle.Y + (circle.Height / 2), circle.X + circle.Width,circle.Y + (circle.Height / 2));

            // Marker diameter is a thirteenth of the plot width, for example 23 pixels for a width
            // of 299.
            int size = circle.Width / 13;

            //GPS & SBAS
            // loop through all the channels that we can have
            for (int i = 0; i < db.iMaximumChannels; i++)
            {
                // make sure that the elevation and azimuth are not zero
                if (db.Elevations[i] != 0 && db.Azimuths[i] != 0)
                {
                    // calc azimuth
                    double azimuth = (System.Math.PI/2) - ((db.Azimuths[i] * System.Math.PI) / 180);
                    // calc position of point on circle
                    int x = circle.X + (circle.Width / 2) + (int)((((double)(90 - db.Elevations[i]) / 90) * ((double)circle.Width / 2)) * System.Math.Cos(azimuth));
                    // The compass bearing (0 at north, clockwise) becomes a math angle (0 at east,
                    // counterclockwise). The radius is (90 − elevation)/90 of half the width, so
                    // the zenith is at the centre and the horizon at the rim, and y is subtracted
                    // because screen y grows downward. The width sets the radius on both axes. For
                    // example, azimuth 90 and elevation 30 on a 299-wide plot put the marker 99
                    // pixels right of the centre.
                    int y = circle.Y + (circle.Height / 2) - (int)((((double)(90 - db.Elevations[i]) / 90) * ((double)circle.Width / 2)) * System.Math.Sin(azimuth));
                    // draw a little circle around that point
                    Rectangle satRect = new Rectangle(x - size / 2, y - size / 2, size, size);

                    // Check for SBAS sats (	120 – 158)
                    if (db.PRN[i] < 120)
                    {
                        // at or below the mask angle fill it in white, otherwise orange
                        if (db.Elevations[i] <= db.DataRxConfig.iMaskAngle)
                        {
                            offscreenGraphics.FillEllipse(whiteBrush, satRect);
                        }else{
                            offscreenGraphics.FillEllipse(orangeBrush, satRect);
                        }
                    }
                    else
                    {
                        // must be a SBAS satellite, so fill it in yellow
                        offscreenGraphics.FillEllipse(yellowBrush, satRect);
                    }

                    // draw outline of circle around point
                    offscreenGraphics.DrawEllipse(blackPen, satRect);
                }
            }

            // GLONASS
            // loop through all the channels that we can have  
            // make sure that the elevation and azimuth are not zero
            for (int i = 0; i < db.iMaximumGLOChannels; i++)
            {
                // GLONASS markers use their own arrays and channel count with the same mapping,
                // and no SBAS check is made for them.
                if (db.GLOElevations[i] != 0 && db.GLOAzimuths[i] != 0)
                {
                    // calc azimuth
                    double azimuth = (System.Math.PI / 2) - ((db.GLOAzimuths[i] * System.Math.PI) / 180);
                    // calc position of point on circle
                    int x = circle.X + (circle.Width / 2) + (int)((((double)(90 - db.GLOElevations[i]) / 90) * ((double)circle.Width / 2)) * System.Math.Cos(azimuth));
                    int y = circle.Y + (circle.Height / 2) - (int)((((double)(90 - db.GLOElevations[i]) / 90) * ((double)circle.Width / 2)) * System.Math.Sin(azimuth));
                    // draw a little circle around that point
                    Rectangle satRect = new Rectangle(x - size / 2, y - size / 2, size, size);

                    if (db.GLOElevations[i] <= db.DataRxConfig.iMaskAngle)
                    {
                        // at or below the mask angle, fill it in white
                        offscreenGraphics.FillEllipse(whiteBrush, satRect);
                    }
                    else
                    {
                        // above the mask angle, fill it in brown
                        offscreenGraphics.FillEllipse(GLONASSBrush, satRect);
                    }
                    // draw outline of circle around point
                    offscreenGraphics.DrawEllipse(blackPen, satRect);
                    
                }
            }
            
            // copy the offscreen image onto the panel
            g.DrawImage(offscreenBitmap, 0, 0);
            // A new bitmap and graphics object are created on every paint, so both are released
            // here once the copy is done.
            offscreenGraphics.Dispose();
            offscreenBitmap.Dispose();
        }
        #endregion
    }
}
