/*
 * Keeps the SBAS view in step with the shared GPSDatabase and sends SBAS PRN commands to the
 * receiver. The constructor subscribes to the view's events, creates the GDI+ brushes and pens,
 * starts a 1-second timer and runs one tick straight away. Each tick copies the auto-mode flag and
 * each channel's PRN, azimuth, elevation, longitude and BER from the database into the view, then
 * invalidates the plot. The paint handler draws the two BER histories held in the database lists.
 * Radio and combo changes write $JWAASPRN commands, and disposal stops the timer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Resources;
using CustomControls;
using SR;
using CommonCode;

namespace TalteDor
{
    /// <summary>
    /// Presenter for the SBAS information view.
    /// </summary>
    public class SBASInfoControlPresenter
    {
        private ISBASInfoControlView view;

        private GPSDatabase db = GPSDatabase.Instance;

        /// <summary>
        /// The number of samples per grid column. The plot has five columns, so it spans 5 ×
        /// lPlotXScale samples, and every handler that changes the value keeps it at least 10.
        /// </summary>
        private long lPlotXScale = 100;
        /// <summary>
        /// Where the last mouse press on the plot happened; on mouse-up, the horizontal drag
        /// distance is added to the scale.
        /// </summary>
        private int iMouseDownX = 0;
        private int iMouseDownY = 0;
        /// <summary>
        /// Cleared on dispose, when the timer is released, so no tick touches the view after it is gone.
        /// </summary>
        private bool TimerEnabled = false;

        /// <summary>
        /// The brushes and pens are created once in the constructor and reused on every paint.
        /// </summary>
        private SolidBrush whiteBrush;
        private SolidBrush yellowBrush;
        private SolidBrush grayBrush;
        private SolidBrush backgroundBrush;
        private Pen blackPen;
        private Pen bluePen;
        private Pen greenPen;
        private Pen maroonPen;
        private Pen whitePen;
        private Pen yellowPen;

        /// <summary>
        /// A Windows Forms timer, so each tick and each paint run on the UI thread and never
        /// overlap.
        /// </summary>
        private System.Windows.Forms.Timer timer1 = new System.Windows.Forms.Timer();


        /// <summary>
        /// Constructor for the presenter.
        /// </summary>
        public SBASInfoControlPresenter(ISBASInfoControlView View)
        {
            view = View;

            // Events
            view.panelBERErrorPlotPaint += new PaintEventHandler(view_panelBERErrorPlotPaint);
            view.panelBERErrorPlotMouseDown += new MouseEventHandler(view_panelBERErrorPlotMouseDown);
            view.panelBERErrorPlotMouseUp += new MouseEventHandler(view_panelBERErrorPlotMouseUp);
            view.ControlLoad += new EventHandler(view_ControlLoad);
            view.ControlDisposed += new EventHandler(view_ControlDisposed);
            view.buttonXLeftClick += new EventHandler(view_buttonXLeftClick);
            view.buttonXRightClick += new EventHandler(view_buttonXRightClick);
            view.comboBoxSBASPRN1SelectedIndexChanged += new EventHandler(view_comboBoxSBASPRN1SelectedIndexChanged);
            view.comboBoxSBASPRN2SelectedIndexChanged += new EventHandler(view_comboBoxSBASPRN2SelectedIndexChanged);
            view.comboBoxSBASPRN3SelectedIndexChanged += new EventHandler(view_comboBoxSBASPRN3SelectedIndexChanged);
            view.radioButtonSBASAutoModeCheckedChanged += new EventHandler(view_radioButtonSBASAutoModeCheckedChanged);
            view.radioButtonSBASPRNManualCheckedChanged += new EventHandler(view_radioButtonSBASPRNManualCheckedChanged);

            // Initialize GDIPLUS Paint objects
            whiteBrush = new SolidBrush(Color.White);
            yellowBrush = new SolidBrush(Color.Yellow);
            grayBrush = new SolidBrush(Color.LightGray);
            // Captures the view's background colour as it is at construction; later colour changes
            // do not reach this brush.
            backgroundBrush = new SolidBrush(view.BackColor);
            blackPen = new Pen(Color.Black);
            whitePen = new Pen(Color.White);
            yellowPen = new Pen(Color.Yellow);
            bluePen = new Pen(Color.Blue, 2);
            greenPen = new Pen(Color.Green, 2);
            maroonPen = new Pen(Color.Maroon, 2);

            timer1.Interval = 1000; // 1 second
            timer1.Enabled = true;
            TimerEnabled = true;
            timer1.Tick += new EventHandler(timer1_Tick);
            // The first tick is run by hand so the view is filled before the first one-second
            // interval passes; TimerEnabled is already true at this point.
            timer1_Tick(null, null);
        }

        private void OnWriteLine(string str)
        {
            view.SerialConnection.Stream.WriteLine(str);
        }

        //---------------------------------------
        // PRESENTER METHODS

        private void view_ControlLoad(object sender, EventArgs e)
        {
            // show correct number of sbase errror channel fields
            if (db.Eclipse || db.Eclipse2)
            {
                // Channel 3 is shown only for Eclipse or Eclipse2. Later handlers test
                // labelChannel3PRN_Visible to decide whether to send two PRNs or three.
                view.labelChannel3PRN_Visible = true;
                view.comboBoxSBASPRN3_Visible = true;
                view.textBoxPRN3_Az_Visible = true;
                view.textBoxPRN3_Ele_Visible = true;
                view.textBoxPRN3_Lon_Visible = true;
                view.textBoxPRN3_Visible = true;
            }
            else
            {
                view.labelChannel3PRN_Visible = false;
                view.comboBoxSBASPRN3_Visible = false;
                view.textBoxPRN3_Az_Visible = false;
                view.textBoxPRN3_Ele_Visible = false;
                view.textBoxPRN3_Lon_Visible = false;
                view.labelPRN3_BER_Visible = false;
                view.verticalProgressBar3_Visible = false;
                view.textBoxPRN3_Visible = false;
            }

            // ask receiver for its geometry data
            OnWriteLine("$JGEO,ALL"); // Request GPS/WAAS Satellite Geomtery data output

            // request current WAAS PRN
            OnWriteLine("$JWAASPRN"); // Request current WAAS PRN output
        }

        private void view_ControlDisposed(object sender, EventArgs e)
        {
            // The flag is cleared before the timer is disposed, so a tick that is already queued
            // finds it false and leaves the view alone.
            TimerEnabled = false;
            timer1.Dispose();
        }


        /// <summary>
        /// This fires on both check and uncheck, and a command is sent only when Manual became
        /// checked while the database was still in auto mode. When a tick sets the radios to match
        /// the database, nothing is sent.
        /// </summary>
        private void view_radioButtonSBASPRNManualCheckedChanged(object sender, EventArgs e)
        {
            // if switched from auto to manual mode
            // issue a manual PRN command
            if (view.radioButtonSBASPRNManual_Checked)
            {
                // The PRNs sent are the current text box values, which are the numbers the last
                // tick copied from the database.
                if (db.bSBAS_AutoMode)
                {
                    db.bSBAS_AutoMode = false;

                    if (view.labelChannel3PRN_Visible)
                    {
                        OnWriteLine("$JWAASPRN," + view.textBoxPRN1_Text + "," + 
                                                   view.textBoxPRN2_Text + "," + 
                                                   view.textBoxPRN3_Text);
                    }
                    else
                    {
                        OnWriteLine("$JWAASPRN," + view.textBoxPRN1_Text + "," + 
                                                   view.textBoxPRN2_Text);
                    }
                }
            }
        }

        /// <summary>
        /// This mirrors the manual handler: AUTO is sent only when Auto became checked while the
        /// database said manual, and the database flag is flipped first.
        /// </summary>
        private void view_radioButtonSBASAutoModeCheckedChanged(object sender, EventArgs e)
        {
            // if switched from manual to auto mode
            // issue an auto PRN command
            if (view.radioButtonSBASAutoMode_Checked)
            {
                if (!db.bSBAS_AutoMode)
                {
                    db.bSBAS_AutoMode = true;
                    {
                        OnWriteLine("$JWAASPRN,AUTO");
                    }
                }
            }
        }

        /// <summary>
        /// The command is built from the combo's text plus the other channels' text boxes, for
        /// example "$JWAASPRN,135,138" when channel 3 is hidden. It is followed by a query for the
        /// current PRN.
        /// </summary>
        private void view_comboBoxSBASPRN1SelectedIndexChanged(object sender, EventArgs e)
        {
            if (view.labelChannel3PRN_Visible)
            {
                OnWriteLine("$JWAASPRN," + view.comboBoxSBASPRN1_Text + "," + 
                                           view.textBoxPRN2_Text + "," + 
                                           view.textBoxPRN3_Text);
            }
            else
            {
                OnWriteLine("$JWAASPRN," + view.comboBoxSBASPRN1_Text + "," + view.textBoxPRN2_Text);
            }
            OnWriteLine("$JWAASPRN"); // Request current WAAS PRN output
        }

        private void view_comboBoxSBASPRN2SelectedIndexChanged(object sender, EventArgs e)
        {
            if (view.labelChannel3PRN_Visible)
            {
                OnWriteLine("$JWAASPRN," + view.textBoxPRN1_Text + "," + 
                                           view.comboBoxSBASPRN2_Text + "," + 
                                           view.textBoxPRN3_Text);
            }
            else
            {
                OnWriteLine("$JWAASPRN," + view.textBoxPRN1_Text + "," + view.comboBoxSBASPRN2_Text);
            }
            OnWriteLine("$JWAASPRN"); // Request current WAAS PRN output
        }

        /// <summary>
        /// This always sends three PRNs, taking channels 1 and 2 from their text boxes.
        /// </summary>
        private void view_comboBoxSBASPRN3SelectedIndexChanged(object sender, EventArgs e)
        {
            OnWriteLine("$JWAASPRN," + view.textBoxPRN1_Text + "," + 
                                       view.textBoxPRN2_Text + "," + 
                                       view.comboBoxSBASPRN3_Text);

            OnWriteLine("$JWAASPRN"); // Request current WAAS PRN output
       }

        private void view_panelBERErrorPlotMouseDown(object sender, MouseEventArgs e)
        {
            iMouseDownX = e.X;
            iMouseDownY = e.Y;
        }

        /// <summary>
        /// Dragging changes the scale by the horizontal distance moved. From 100, a 30 px drag to
        /// the right gives 130, while a 150 px drag to the left gives -50, which is clamped to 10.
        /// </summary>
        private void view_panelBERErrorPlotMouseUp(object sender, MouseEventArgs e)
        {
            lPlotXScale += e.X - iMouseDownX;
            if (lPlotXScale < 10)
                lPlotXScale = 10;
            view.panelBERErrorPlot_Invalidate();
        }

        /// <summary>
        /// The left button doubles the window width in samples and the right button halves it.
        /// Halving 15 gives 7, which is raised to the minimum of 10.
        /// </summary>
        private void view_buttonXLeftClick(object sender, EventArgs e)
        {
            lPlotXScale = lPlotXScale * 2;
            if (lPlotXScale < 10)
                lPlotXScale = 10;
            view.panelBERErrorPlot_Invalidate();
        }

        private void view_buttonXRightClick(object sender, EventArgs e)
        {
            lPlotXScale = lPlotXScale / 2;
            if (lPlotXScale < 10)
                lPlotXScale = 10;
            view.panelBERErrorPlot_Invalidate();
        }

        private void view_panelBERErrorPlotPaint(object sender, PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;

            // Create offscreen bitmap
            Rectangle rect = view.panelBERErrorPlot_ClientRectangle;
            // Everything is drawn to an offscreen bitmap and copied to the panel with one
            // DrawImage, and a new bitmap is created on every paint.
            Bitmap offscreenBitmap = new Bitmap(rect.Width, view.panelBERErrorPlot_ClientRectangle.Height);
            Graphics offscreenGraphics = Graphics.FromImage(offscreenBitmap);

            Rectangle Bounds = view.panelBERErrorPlot_ClientRectangle;
            // Bounds is shrunk by one pixel so that the last grid lines fall on the last visible
            // row and column.
            Bounds.Width -= 1;
            Bounds.Height -= 1;

            // Gray background with white grid lines
            offscreenGraphics.FillRectangle(grayBrush, 0, 0, view.panelBERErrorPlot_ClientRectangle.Width, view.panelBERErrorPlot_ClientRectangle.Height);
            // Five horizontal lines are drawn at quarters of the height; with a Bounds.Height of
            // 200 they sit at 0, 50, 100, 150 and 200. Six vertical lines follow at fifths of the
            // width.
            for (int iLine = 0; iLine < 5; iLine++)
            {
                float fPos = (float)iLine / 4;
                offscreenGraphics.DrawLine(whitePen, 0, (int)(fPos * Bounds.Height), Bounds.Width, (int)(fPos * Bounds.Height));
            }
            for (int iLine = 0; iLine < 6; iLine++)
            {
                float fPos = (float)iLine / 5;
                offscreenGraphics.DrawLine(whitePen, (int)(fPos * Bounds.Width), 0, (int)(fPos * Bounds.Width), Bounds.Height);
            }

            // The axis labels are multiples of the scale, so the fifth label is the number of
            // samples that fit across the plot.
            view.labelPlotScaleX1_Text = lPlotXScale.ToString();
            view.labelPlotScaleX2_Text = (2 * lPlotXScale).ToString();
            view.labelPlotScaleX3_Text = (3 * lPlotXScale).ToString();
            view.labelPlotScaleX4_Text = (4 * lPlotXScale).ToString();
            view.labelPlotScaleX5_Text = (5 * lPlotXScale).ToString();

            // The BER range from 0 to 500 maps from bottom to top. With a Bounds.Height of 200,
            // fScaleY is 0.4, so a BER of 250 lands at y 100 and a BER of 500 at y 0.
            float fScaleY = (float)Bounds.Height / 500;
            // This is pixels per sample, and the newest sample sits just inside the right edge.
            // With a width of 500 and a scale of 100, fScaleX is 1, so three samples land at x
            // 497, 498 and 499; older samples can fall below 0 and are clipped.
            float fScaleX = (float)Bounds.Width / (float)(5 * lPlotXScale);

            try
            {
                // Any exception while building or drawing a line is swallowed, so the other line
                // and the final copy still happen.
                Point[] pPoints1 = new Point[db.lSBASBER1.Count];
                for (int i = 0; i < pPoints1.Length; i++)
                {
                    pPoints1[i].X = Bounds.Width - (int)(fScaleX * (pPoints1.Length - i));
                    pPoints1[i].Y = (int)((500 - db.lSBASBER1[i]) * fScaleY);
                }
                if (pPoints1.Length > 0)
                {
                    offscreenGraphics.DrawLines(bluePen, pPoints1);
                }
            }
            catch (Exception)
            {
            }


            try
            {
                Point[] pPoints2 = new Point[db.lSBASBER2.Count];
                for (int i = 0; i < pPoints2.Length; i++)
                {
                    pPoints2[i].X = Bounds.Width - (int)(fScaleX * (pPoints2.Length - i));
                    pPoints2[i].Y = (int)((500 - db.lSBASBER2[i]) * fScaleY);
                }

                if (pPoints2.Length > 0)
                {
                    offscreenGraphics.DrawLines(greenPen, pPoints2);
                }
            }
            catch (Exception)
            {
            }

            try
            {
                graphics.DrawImage(offscreenBitmap, 0, 0);
            }
            catch (Exception)
            {
            }
            // The offscreen graphics and bitmap are released on every paint, since a new pair is
            // created each time.
            offscreenGraphics.Dispose();
            offscreenBitmap.Dispose();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            if (TimerEnabled)
            {

                // Setting the radios from the database triggers their handlers, but because the
                // database already matches, those handlers send nothing.
                view.radioButtonSBASAutoMode_Checked = db.bSBAS_AutoMode;

                // auto/manual PRN selection
                if (db.bSBAS_AutoMode == true)
                {
                    // In auto mode the PRN combos are disabled and the text boxes are read-only;
                    // manual mode reverses both.
                    view.radioButtonSBASAutoMode_Checked = true;
                    view.radioButtonSBASPRNManual_Checked = false;

                    view.comboBoxSBASPRN1_Enabled = false;
                    view.comboBoxSBASPRN2_Enabled = false;
                    view.comboBoxSBASPRN3_Enabled = false;

                    view.textBoxPRN1_ReadOnly = true;
                    view.textBoxPRN2_ReadOnly = true;
                    view.textBoxPRN3_ReadOnly = true;
                }
                else
                {
                    view.radioButtonSBASAutoMode_Checked = false;
                    view.radioButtonSBASPRNManual_Checked = true;

                    view.comboBoxSBASPRN1_Enabled = true;
                    view.comboBoxSBASPRN2_Enabled = true;
                    view.comboBoxSBASPRN3_Enabled = true;

                    view.textBoxPRN1_ReadOnly = false;
                    view.textBoxPRN2_ReadOnly = false;
                    view.textBoxPRN3_ReadOnly = false;
                }

                // All three channels are updated every tick, whether or not channel 3 is visible.
                view.textBoxPRN1_Az_Text = db.iSBAS_PRN1_Az.ToString();
                view.textBoxPRN2_Az_Text = db.iSBAS_PRN2_Az.ToString();
                view.textBoxPRN3_Az_Text = db.iSBAS_PRN3_Az.ToString();

                view.labelPRN1_BER_Text = db.iSBAS_PRN1_BER.ToString();
                view.labelPRN2_BER_Text = db.iSBAS_PRN2_BER.ToString();
                view.labelPRN3_BER_Text = db.iSBAS_PRN3_BER.ToString();


                view.textBoxPRN1_Ele_Text = db.iSBAS_PRN1_Ele.ToString();
                view.textBoxPRN2_Ele_Text = db.iSBAS_PRN2_Ele.ToString();
                view.textBoxPRN3_Ele_Text = db.iSBAS_PRN3_Ele.ToString();

                view.textBoxPRN1_Lon_Text = db.iSBAS_PRN1_Lon.ToString();
                view.textBoxPRN2_Lon_Text = db.iSBAS_PRN2_Lon.ToString();
                view.textBoxPRN3_Lon_Text = db.iSBAS_PRN3_Lon.ToString();

                view.textBoxPRN1_Text = db.iSBAS_PRN1.ToString();
                view.textBoxPRN2_Text = db.iSBAS_PRN2.ToString();
                view.textBoxPRN3_Text = db.iSBAS_PRN3.ToString();

                view.verticalProgressBar1_Value1 = db.iSBAS_PRN1_BER;
                view.verticalProgressBar2_Value1 = db.iSBAS_PRN2_BER;
                view.verticalProgressBar3_Value1 = db.iSBAS_PRN3_BER;


                // The plot is redrawn once a second even when no new BER samples have arrived.
                view.panelBERErrorPlot_Invalidate();
            }
        }
    }
}
