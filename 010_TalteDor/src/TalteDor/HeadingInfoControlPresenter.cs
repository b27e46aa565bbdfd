/*
 * Drives a heading, rate-of-turn and speed instrument panel for an IHeadingStatusControlView. On
 * load it builds its drawing tools, restores the unit choices from PM3.PocketMaxRegistryHandler
 * and starts two timers. The fast timer copies values from the GPSDatabase singleton into text
 * boxes and invalidates the three dial panels. Their paint handlers then redraw each dial
 * offscreen from the same database and copy it to the screen. The slow timer sets the status LED
 * images from the age of the serial stream's last data and from bits and flags in the database.
 * Unit changes in the combo boxes are written back to the registry handler, which every repaint
 * reads again.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using SR;

using CommonCode;

namespace TalteDor
{
    /// <summary>
    /// Holds no data of its own: every tick and repaint reads fresh values from the database
    /// singleton, so this class only formats and draws them.
    /// </summary>
    public class HeadingInfoControlPresenter
    {
        /// <summary>
        /// Every read and write of the screen goes through this view interface; the presenter never
        /// touches controls directly.
        /// </summary>
        private IHeadingStatusControlView view;
        /// <summary>
        /// Shared singleton that supplies all displayed values: text fields, the float values
        /// behind the needles, the status bits and the vector flags.
        /// </summary>
        private GPSDatabase db = GPSDatabase.Instance;
        private CommonResources cr = new CommonResources();

        /// <summary>
        /// The brushes and pens stay null until view_ControlLoad creates them, so the paint
        /// handlers depend on the load event having fired before the first repaint.
        /// </summary>
        private SolidBrush whiteBrush;
        private SolidBrush yellowBrush;
        private SolidBrush grayBrush;
        private SolidBrush backgroundBrush;
        private Pen blackPen;
        private Pen whitePen;
        private Pen blackPen2;
        private Pen orangePen;
        private Pen bluePen;
        /// <summary>
        /// Ticks every 100 ms to refresh the text boxes and repaint the dials; created here but
        /// only started in view_ControlLoad.
        /// </summary>
        private Timer timer1 = new Timer();
        /// <summary>
        /// Ticks every 500 ms to update the LEDs; the Diff LED blinks at this rate.
        /// </summary>
        private Timer timer2 = new Timer();
        /// <summary>
        /// Both tick handlers check this flag, so clearing it on dispose turns any later tick into
        /// a no-op.
        /// </summary>
        private bool TimerEnabled;
        /// <summary>
        /// Kept between ticks so the Diff LED alternates between green and grey on each slow tick
        /// while it is in its blinking state.
        /// </summary>
        private bool switchGreenGrayLED;

        /// <summary>
        /// Only wires the view's events to the handlers below; nothing is drawn and no timer runs
        /// until the view raises ControlLoad.
        /// </summary>
        public HeadingInfoControlPresenter(IHeadingStatusControlView View)
        {
            view = View;
            view.ControlLoad += new EventHandler(view_ControlLoad);
            view.ControlDisposed += new EventHandler(view_ControlDisposed);
            view.comboBoxSpeedTypeSelectedIndexChanged += new EventHandler(view_comboBoxSpeedTypeSelectedIndexChanged);
            view.comboBoxROTUnitsSelectedIndexChanged += new EventHandler(view_comboBoxROTUnitsSelectedIndexChanged);
            view.panelVectorDashboardPaint += new PaintEventHandler(view_panelVectorDashboardPaint);
            view.panelVectorDashboardROTPaint += new PaintEventHandler(view_panelVectorDashboardROTPaint);
            view.panelVectorDashboardSpeedPaint += new PaintEventHandler(view_panelVectorDashboardSpeedPaint);
        }


        #region Private Methods
        /// <summary>
        /// Must run before any paint, because it creates the shared brushes and pens. The
        /// background brush captures view.BackgroundColor once here, so a later change of that
        /// colour does not reach the dials.
        /// </summary>
        private void view_ControlLoad(object sender, EventArgs e)
        {
            whiteBrush = new SolidBrush(Color.White);
            yellowBrush = new SolidBrush(Color.Yellow);
            grayBrush = new SolidBrush(Color.LightGray);
            backgroundBrush = new SolidBrush(view.BackgroundColor);
            blackPen = new Pen(Color.Black);
            whitePen = new Pen(Color.White);
            blackPen2 = new Pen(Color.Black, 2);
			orangePen = new Pen(Color.Orange, 2);
            bluePen = new Pen(Color.Blue, 2);

            // Restores the saved unit choices into the combo boxes; the paint handlers read the
            // same registry values to pick range, conversion and title.
            view.comboBoxSpeedType_SelectedIndex = PM3.PocketMaxRegistryHandler.Instance.SpeedTypeIndex;
            view.comboBoxROTUnits_SelectedIndex = PM3.PocketMaxRegistryHandler.Instance.ROTTypeIndex;

            timer1.Enabled = true;
            // The flag is set before the first manual tick below, otherwise that call would do
            // nothing.
            this.TimerEnabled = true;
            timer1.Interval = 100;
            timer1.Tick += new System.EventHandler(timer1_Tick);
            // Called once by hand so the text boxes and dials are filled at once instead of after
            // the first 100 ms interval; the handlers ignore their sender and args, so null is
            // passed.
            timer1_Tick(null, null);

            timer2.Enabled = true;
            timer2.Interval = 500;
            timer2.Tick += new System.EventHandler(timer2_Tick);
            // Same manual first call for the LEDs, so they show a state straight away rather than
            // after 500 ms.
            timer2_Tick(null, null);
        }

        private void view_ControlDisposed(object sender, EventArgs e)
        {
            // Both timers are released with the control; this flag makes both tick handlers do
            // nothing, so they never touch the disposed view.
            this.TimerEnabled = false;
            timer1.Dispose();
            timer2.Dispose();
        }

        /// <summary>
        /// Invalidating the three panels makes each paint handler run again and redraw from the
        /// current database values. With the 100 ms interval the dials refresh about ten times a
        /// second.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (TimerEnabled)
            {
                view.panelVectorDashboard_Invalidate();
                view.panelVectorDashboardROT_Invalidate();
                view.panelVectorDashboardSpeed_Invalidate();
                view.textBoxCOG_Text = db.COG;
                view.textBoxHeading_Text = db.DataVectorConfig.Heading;
                view.textBoxSpeed_Text = db.Speed;
                view.textBoxROT_Text = db.DataVectorConfig.ROT;
                view.textBoxRoll_Text = db.DataVectorConfig.Roll;
                view.textBoxHeave_Text = db.DataVectorConfig.Heave;
                view.textBoxPitch_Text = db.DataVectorConfig.Pitch;
                view.textBoxYAW_Text = db.DataVectorConfig.Yaw;
            }
        }

        /// <summary>
        /// Sets the four LED images from the serial stream and the database status. The early
        /// return on stale data leaves the heading label and LED visibility as they were and does
        /// not flip the Diff blink state.
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            if (TimerEnabled)
            {
                // if no comms for 2 secs, all LEDS off
                int sec = Convert.ToInt32(view.SerialConnection.Stream.TimeSinceDataReceived.TotalSeconds);
                if (sec > 2)
                {
                    view.pictureBoxCommsLED_Image = SharedResources.grey_indicator;
                    view.pictureBoxGPSLED_Image = SharedResources.grey_indicator;
                    view.pictureBoxHeadingLED_Image = SharedResources.grey_indicator;
                    view.pictureBoxDiffLED_Image = SharedResources.grey_indicator;
                    return;
                }

                // comms LED is green
                view.pictureBoxCommsLED_Image = SharedResources.green_indicator;

                // GPS LED is green
                if ((db.iARMStatus & 0x01) == 0x01)
                {
                    view.pictureBoxGPSLED_Image = SharedResources.green_indicator;
                }
                else
                {
                    view.pictureBoxGPSLED_Image = SharedResources.grey_indicator;
                }

                // Diff LED state is varied
                if ((db.iARMStatus & 0x10) == 0x10)
                {
                    view.pictureBoxDiffLED_Image = SharedResources.green_indicator;
                }
                else if ((db.iARMStatus & 0x08) == 0x08)
                {
                    // Shows green on one slow tick and grey on the next, so one on/off cycle takes
                    // one second at the 500 ms interval.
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

                // if heading device, then display the heading LED and set the color accordingly
                //   green = heading valid from GPS
                //   yellow = heading valid from an alternate source
                //   gray = not valid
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
                    view.labelHeadingStatus_Text = "";
                    view.pictureBoxHeadingLED_Visible = false;
                }
            }
        }

        /// <summary>
        /// Only stores the new index. The speed dial reads it on its next repaint, which the fast
        /// timer triggers within 100 ms.
        /// </summary>
        private void view_comboBoxSpeedTypeSelectedIndexChanged(object sender, EventArgs e)
        {
            PM3.PocketMaxRegistryHandler.Instance.SpeedTypeIndex = view.comboBoxSpeedType_SelectedIndex;
        }

        /// <summary>
        /// Only stores the new index; the ROT dial picks up the new range and title on its next
        /// repaint.
        /// </summary>
        private void view_comboBoxROTUnitsSelectedIndexChanged(object sender, EventArgs e)
        {
            PM3.PocketMaxRegistryHandler.Instance.ROTTypeIndex = view.comboBoxROTUnits_SelectedIndex;
        }

        /// <summary>
        /// Draws the compass dial into an offscreen bitmap the size of the panel, then copies it to
        /// the screen in one step. It draws background, scaled degree-wheel image, N/E/S/W letters,
        /// then two needles from the centre: blue for heading at full radius and orange for course
        /// over ground at two-thirds of that.
        /// </summary>
        private void view_panelVectorDashboardPaint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // This is necessary since two Graphic objects must be drawn onto the screen and the last one overlays the first
            Bitmap bmp = new Bitmap(view.panelVectorDashboard_ClientRectangle.Width, view.panelVectorDashboard_ClientRectangle.Height);

            Graphics graph = Graphics.FromImage(bmp);
            graph.InterpolationMode = InterpolationMode.HighQualityBicubic;

            // get the rectangle
            Rectangle rect = view.panelVectorDashboard_ClientRectangle;

            // fill the background
            graph.FillRectangle(backgroundBrush, 0, 0, view.panelVectorDashboard_ClientRectangle.Width, view.panelVectorDashboard_ClientRectangle.Height);

            // create and display Dashboard
            Bitmap dashBoard = new Bitmap(SharedResources.hires_degreeWheel, rect.Width, rect.Height);
            graph.DrawImage(dashBoard, 0, 0);

            Brush stringBrush = new SolidBrush(Color.Black);

                // A default StringFormat, so each letter is drawn with its top-left corner at the
                // given point.
                System.Drawing.StringFormat verticalLine = new System.Drawing.StringFormat();

                System.Drawing.Font stringFont = new Font("Tahoma",
                                   10,
                                   FontStyle.Bold);

                graph.DrawString("W",
                                   stringFont,
                                   stringBrush,
                                   0 + 0, rect.Height / 2,
                                   verticalLine);
                graph.DrawString("E",
                                   stringFont,
                                   stringBrush,
                                   (rect.Width - 16), rect.Height / 2,
                                   verticalLine);
                graph.DrawString("S",
                                   stringFont,
                                   stringBrush,
                                   (rect.Width / 2), (rect.Height -16),
                                   verticalLine);

                graph.DrawString("N",
                                   stringFont,
                                   stringBrush,
                                   (rect.Width / 2), 0,
                                   verticalLine);

                // Turns a compass bearing (clockwise from north) into a maths angle
                // (counter-clockwise from east). Bearing 0 gives π/2 and the needle points up.
                // Bearing 90 gives 0 and it points right, toward the E letter.
                double radianIndex = Math.PI / 2 - db.DataVectorConfig.fHeading * Math.PI / 180;

                // Screen y grows downward, so x adds the cosine and y subtracts the sine. Half the
                // width is used as the radius on both axes, which keeps the needle on a circle
                // even if the panel is not square.
                int x = rect.X + (rect.Width / 2) + (int)((rect.Width / 2.0) * Math.Cos(radianIndex));
                int y = rect.Y + (rect.Height / 2) - (int)((rect.Width / 2.0) * Math.Sin(radianIndex));
                // heading line
                graph.DrawLine(bluePen, rect.X + rect.Width / 2, rect.Y + rect.Height / 2, x, y);

                radianIndex = Math.PI / 2 - db.fCOG * Math.PI / 180;

                // Same conversion as the heading needle, but with a third of the width as its
                // length, so the COG needle is shorter and both stay visible when they overlap.
                x = rect.X + (rect.Width / 2) + (int)((rect.Width / 3.0) * Math.Cos(radianIndex));
                y = rect.Y + (rect.Height / 2) - (int)((rect.Width / 3.0) * Math.Sin(radianIndex));
                // COG line
                graph.DrawLine(orangePen, rect.X + rect.Width / 2, rect.Y + rect.Height / 2, x, y);

                // The finished bitmap is copied before the GDI objects are disposed. The bitmap's
                // Graphics is released before the bitmap it draws into.
                g.DrawImage(bmp, 0, 0);

                graph.Dispose();
                bmp.Dispose();
                dashBoard.Dispose();
                stringBrush.Dispose();
                verticalLine.Dispose();
                stringFont.Dispose();
        }

        /// <summary>
        /// Draws the rate-of-turn dial offscreen: a grey circle, seven scale labels and one needle
        /// whose angle comes from fROT in the chosen unit, then the bitmap is copied to the panel.
        /// </summary>
        private void view_panelVectorDashboardROTPaint(object sender, PaintEventArgs e)
        {
           Graphics g = e.Graphics;

            // This is necessary since two Graphic objects must be drawn onto the screen and the last one overlays the first
            Bitmap bmp = new Bitmap(view.panelVectorDashboardROT_ClientRectangle.Width, view.panelVectorDashboardROT_ClientRectangle.Height);

            Graphics graph = Graphics.FromImage(bmp);

            // get the rectangle
            Rectangle rect = view.panelVectorDashboardROT_ClientRectangle;

            // expand the width and height to center the dial diameter in the right direction
            rect.Width += (int)(rect.Width * 0.5);
            // rect.Width is overwritten with the height just below, so the circle's diameter ends
            // up at 1.2 times the client height. For example, a client height of 80 gives a
            // diameter of 96 centred at 48. The bottom 16 px of the circle then fall outside the
            // 80 px bitmap and are cut off.
            rect.Height += (int)(rect.Height * 0.2);

            // fill the background
            graph.FillRectangle(backgroundBrush, 0, 0, view.panelVectorDashboardROT_ClientRectangle.Width, view.panelVectorDashboardROT_ClientRectangle.Height);

            // fix the width and height to ensure a perfect circle
            rect.Width = rect.Height;
            // The client rectangle's X and Y are used as the circle's origin, so the dial starts
            // at the panel's top-left corner.
            graph.FillEllipse(grayBrush, rect);
            graph.DrawEllipse(blackPen, rect);

            SolidBrush stringBrush = new SolidBrush(Color.DarkBlue);
            System.Drawing.StringFormat stringFormat = new System.Drawing.StringFormat();
            stringFormat.Alignment = System.Drawing.StringAlignment.Center;
            System.Drawing.Font stringFont = new Font("Verdana",
                                                       8,
                                                       FontStyle.Regular);

            // set the diameter
            int diameter = rect.Width / 2;

            // display the Dashboard+
            float displayRange = 0;
            float displayValue = 0;
            // Registry index 0 shows degrees per second and index 1 degrees per minute. Any other
            // index keeps range and value at 0 and does not change the title label.
            switch (PM3.PocketMaxRegistryHandler.Instance.ROTTypeIndex)
            {
                case 0:     // per second : ack
                    displayRange = 8;
                    // fROT is treated as degrees per minute here. For example, 300 becomes 5 °/s
                    // on the 8 °/s scale.
                    displayValue = db.DataVectorConfig.fROT / 60;
                    view.labelROTTitle_Text = "ROT (°/s)";
                    break;

                case 1:     // per minute : ack
                    displayRange = 500;
                    displayValue = db.DataVectorConfig.fROT;
                    view.labelROTTitle_Text = "ROT (°/m)";
                    break;
            }

            // label positions in radians, from 225° down to -45°
            int rectDiameter = diameter - 10;
            // Each label is a 30×16 box centred on its point on the inner circle, hence the −15
            // and −8. The sine is subtracted because screen y grows downward.
            Rectangle numberRect0 = new Rectangle((int)((rect.Width / 2) +
                rectDiameter * Math.Cos(3.9269908169872414) - 15),
                (int)((rect.Height / 2) - rectDiameter * Math.Sin(3.9269908169872414) - 8), 30, 16);

            Rectangle numberRect1 = new Rectangle((int)((rect.Width / 2) +
                                rectDiameter * Math.Cos(3.1415926539872414) - 15),
                                (int)((rect.Height / 2) - rectDiameter * Math.Sin(3.1415926539872414) - 8), 30, 16);

            Rectangle numberRect2 = new Rectangle((int)((rect.Width / 2) +
                                rectDiameter * Math.Cos(2.3561944909872414) - 15),
                                (int)((rect.Height / 2) - rectDiameter * Math.Sin(2.3561944909872414) - 8), 30, 16);

            Rectangle numberRect3 = new Rectangle((int)((rect.Width / 2) +
                                rectDiameter * Math.Cos(1.5707963279872414) - 15),
                                (int)((rect.Height / 2) - rectDiameter * Math.Sin(1.5707963279872414) - 8), 30, 16);

            Rectangle numberRect4 = new Rectangle((int)((rect.Width / 2) +
                                rectDiameter * Math.Cos(0.7853981649872415) - 15),
                                (int)((rect.Height / 2) - rectDiameter * Math.Sin(0.7853981649872415) - 8), 30, 16);

            Rectangle numberRect5 = new Rectangle((int)((rect.Width / 2) +
                                rectDiameter * Math.Cos(1.9872414824817497e-09) - 15),
                                (int)((rect.Height / 2) - rectDiameter * Math.Sin(1.9872414824817497e-09) - 8), 30, 16);

            Rectangle numberRect6 = new Rectangle((int)((rect.Width / 2) +
                                rectDiameter * Math.Cos(-0.7853981610127585) - 15),
                                (int)((rect.Height / 2) - rectDiameter * Math.Sin(-0.7853981610127585) - 8), 30, 16);

            // The labels run from −range on the lower left, through 0 at the top, to +range on the
            // lower right. Range 8 gives −8, −4, −2, 0, 2, 4, 8, and range 500 gives −500, −250,
            // −125, 0, 125, 250, 500.
            graph.DrawString((displayRange / -1).ToString("0"), stringFont, stringBrush, numberRect0, stringFormat);
            graph.DrawString((displayRange / -2).ToString("0"), stringFont, stringBrush, numberRect1, stringFormat);
            graph.DrawString((displayRange / -4).ToString("0"), stringFont, stringBrush, numberRect2, stringFormat);
            graph.DrawString("0", stringFont, stringBrush, numberRect3, stringFormat);
            graph.DrawString((displayRange / 4).ToString("0"), stringFont, stringBrush, numberRect4, stringFormat);
            graph.DrawString((displayRange / 2).ToString("0"), stringFont, stringBrush, numberRect5, stringFormat);
            graph.DrawString(displayRange.ToString("0"), stringFont, stringBrush, numberRect6, stringFormat);

            // The needle follows the labels, 45° apart: up to half the range each unit is
            // 180 / range degrees (with a range of 8 °/s, 4 °/s points 90° right, at its label),
            // from there to the range half that, so the range itself points 135° right.
            float degsPerValue = 180 / displayRange;
            float displayBarAngle = degsPerValue * displayValue;
            // Worked example for 8 °/s: 6 °/s first gives 22.5 × 6 = 135°. That is above half the
            // range (4), so it becomes 45 + 67.5 = 112.5°, between the 4 and 8 labels. Both
            // formulas give 90° at exactly half the range, so the needle does not jump there.
            if (Math.Abs(displayValue) > displayRange / 2)
            {
                displayBarAngle = Math.Sign(displayValue) * 45 + displayBarAngle / 2;
            }

            // Values past the range are pinned to the end labels. For example, 12 °/s would give
            // 45 + 135 = 180°, which is clamped to 135°.
            if (displayBarAngle < -135)
            {
                displayBarAngle = -135;
            }
            else if (displayBarAngle > 135)
            {
                displayBarAngle = 135;
            }

            // convert the degrees to the appropriate radians for the display.
            double radianIndex = Math.PI / 2 - displayBarAngle * Math.PI / 180;

            // calculate the X/Y values taking into account the radius of the dial
            int x = rect.X + (rect.Width / 2) + (int)((rect.Width / 2.0) * Math.Cos(radianIndex));
            int y = rect.Y + (rect.Height / 2) - (int)((rect.Width / 2.0) * Math.Sin(radianIndex));
            // The needle is drawn from the centre to the full radius, reaching the rim rather than
            // the labels.
            graph.DrawLine(blackPen2, rect.X + rect.Width / 2, rect.Y + rect.Height / 2, x, y);

            g.DrawImage(bmp, 0, 0);

            graph.Dispose();
            bmp.Dispose();
            stringBrush.Dispose();
            stringFormat.Dispose();
            stringFont.Dispose();
        }


        /// <summary>
        /// Draws the speed dial offscreen in the same way as the ROT dial, but with eleven labels
        /// from 0 to the range and a needle that sweeps 270° from lower left to lower right.
        /// </summary>
        private void view_panelVectorDashboardSpeedPaint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // This is necessary since two Graphic objects must be drawn onto the screen and the last one overlays the first
            Bitmap bmp = new Bitmap(view.panelVectorDashboardSpeed_ClientRectangle.Width, view.panelVectorDashboardSpeed_ClientRectangle.Height);

            Graphics graph = Graphics.FromImage(bmp);

            // get the rectangle
            Rectangle rect = view.panelVectorDashboardSpeed_ClientRectangle;

            // expand the width and height to center the dial diameter in the right direction
            rect.Width += (int)(rect.Width * 0.5);
            // As on the ROT dial, only the expanded height sets the circle's size, because the
            // width is replaced by it below.
            rect.Height += (int)(rect.Height * 0.2);

            // fill the background
            graph.FillRectangle(backgroundBrush, 0, 0, view.panelVectorDashboardSpeed_ClientRectangle.Width, view.panelVectorDashboardSpeed_ClientRectangle.Height);

            // fix the width and height to ensure a perfect circle
            rect.Width = rect.Height;
            graph.FillEllipse(grayBrush, rect);
            graph.DrawEllipse(blackPen, rect);

            SolidBrush stringBrush = new SolidBrush(Color.DarkBlue);
            System.Drawing.StringFormat stringFormat = new System.Drawing.StringFormat();
            stringFormat.Alignment = System.Drawing.StringAlignment.Center;
            System.Drawing.Font stringFont = new Font("Verdana",
                                                       8,
                                                       FontStyle.Regular);

            // set the diameter
            int diameter = rect.Width / 2;

            // display the Dashboard
            float displayRange = 60;
            float displayValue = 0;

            // primary speed value is m/s
            switch (PM3.PocketMaxRegistryHandler.Instance.SpeedTypeIndex)
            {
                case 0:     // m/s
                    displayRange = 100;
                    displayValue = db.fSpeed;
                    view.labelSpeedTitle_Text = "Speed (m/s)";
                    break;

                case 1:     // km/hr
                    displayRange = 250;
                    // Converts m/s with standard factors: ×3.6 for km/h, ×2.2369363 for mph and
                    // ×1.9438444 for knots.
                    displayValue = db.fSpeed * 3.6f;
                    view.labelSpeedTitle_Text = "Speed (km/h)";
                    break;

                case 2:     // mph
                    displayRange = 200;
                    displayValue = db.fSpeed * 2.2369363f;
                    view.labelSpeedTitle_Text = "Speed (mph)";
                    break;

                case 3:     // knots
                    displayRange = 100;
                    displayValue = db.fSpeed * 1.9438444f;
                    view.labelSpeedTitle_Text = "Speed (knots)";
                    break;
            }

            // label positions in radians, from 225° down to -45° in 27° steps
            int rectDiameter = diameter - 10;
            // Unlike the ROT dial, the cast to int happens before the −15 and −8 offsets. The
            // result differs by at most a pixel.
            Rectangle numberRect0 = new Rectangle((int)((rect.Width / 2) +
                rectDiameter * Math.Cos(3.9269908169872414)) - 15,
                (int)((rect.Height / 2) - rectDiameter * Math.Sin(3.9269908169872414)) - 8, 30, 16);

            Rectangle numberRect1 = new Rectangle((int)((rect.Width / 2) +
                                rectDiameter * Math.Cos(3.455751918987241)) - 15,
                                (int)((rect.Height / 2) - rectDiameter * Math.Sin(3.455751918987241)) - 8, 30, 16);

            Rectangle numberRect2 = new Rectangle((int)((rect.Width / 2) +
                                rectDiameter * Math.Cos(2.9845130209872415)) - 15,
                                (int)((rect.Height / 2) - rectDiameter * Math.Sin(2.9845130209872415)) - 8, 30, 16);

            Rectangle numberRect3 = new Rectangle((int)((rect.Width / 2) +
                                rectDiameter * Math.Cos(2.5132741229872413)) - 15,
                                (int)((rect.Height / 2) - rectDiameter * Math.Sin(2.5132741229872413)) - 8, 30, 16);

            Rectangle numberRect4 = new Rectangle((int)((rect.Width / 2) +
                                rectDiameter * Math.Cos(2.0420352249872415)) - 15,
                                (int)((rect.Height / 2) - rectDiameter * Math.Sin(2.0420352249872415)) - 8, 30, 16);

            Rectangle numberRect5 = new Rectangle((int)((rect.Width / 2) +
                                rectDiameter * Math.Cos(1.5707963269872414)) - 15,
                                (int)((rect.Height / 2) - rectDiameter * Math.Sin(1.5707963269872414)) - 8, 30, 16);

            Rectangle numberRect6 = new Rectangle((int)((rect.Width / 2) +
                                rectDiameter * Math.Cos(1.0995574289872412)) - 15,
                                (int)((rect.Height / 2) - rectDiameter * Math.Sin(1.0995574289872412)) - 8, 30, 16);

            Rectangle numberRect7 = new Rectangle((int)((rect.Width / 2) +
                                rectDiameter * Math.Cos(0.6283185309872414)) - 15,
                                (int)((rect.Height / 2) - rectDiameter * Math.Sin(0.6283185309872414)) - 8, 30, 16);

            Rectangle numberRect8 = new Rectangle((int)((rect.Width / 2) +
                                rectDiameter * Math.Cos(0.15707963298724126)) - 15,
                                (int)((rect.Height / 2) - rectDiameter * Math.Sin(0.15707963298724126)) - 8, 30, 16);

            Rectangle numberRect9 = new Rectangle((int)((rect.Width / 2) +
                                rectDiameter * Math.Cos(-0.3141592650127585)) - 15,
                                (int)((rect.Height / 2) - rectDiameter * Math.Sin(-0.3141592650127585)) - 8, 30, 16);

            Rectangle numberRect10 = new Rectangle((int)((rect.Width / 2) +
                                rectDiameter * Math.Cos(-0.7853981630127587)) - 15,
                                (int)((rect.Height / 2) - rectDiameter * Math.Sin(-0.7853981630127587)) - 8, 30, 16);

            // The label step is a tenth of the range, rounded to an int: 100 gives 10, 250 gives
            // 25 and 200 gives 20. Label k sits 27k° clockwise from the lower left, so the value
            // 10k steps lands exactly on it.
            int subDisplayRange = Convert.ToInt32(displayRange / 10);
            graph.DrawString((0).ToString("0"), stringFont, stringBrush, numberRect0, stringFormat);
            graph.DrawString((1 * subDisplayRange).ToString("0"), stringFont, stringBrush, numberRect1, stringFormat);
            graph.DrawString((2 * subDisplayRange).ToString("0"), stringFont, stringBrush, numberRect2, stringFormat);
            graph.DrawString((3 * subDisplayRange).ToString("0"), stringFont, stringBrush, numberRect3, stringFormat);
            graph.DrawString((4 * subDisplayRange).ToString("0"), stringFont, stringBrush, numberRect4, stringFormat);
            graph.DrawString((5 * subDisplayRange).ToString("0"), stringFont, stringBrush, numberRect5, stringFormat);
            graph.DrawString((6 * subDisplayRange).ToString("0"), stringFont, stringBrush, numberRect6, stringFormat);
            graph.DrawString((7 * subDisplayRange).ToString("0"), stringFont, stringBrush, numberRect7, stringFormat);
            graph.DrawString((8 * subDisplayRange).ToString("0"), stringFont, stringBrush, numberRect8, stringFormat);
            graph.DrawString((9 * subDisplayRange).ToString("0"), stringFont, stringBrush, numberRect9, stringFormat);
            graph.DrawString((10 * subDisplayRange).ToString("0"), stringFont, stringBrush, numberRect10, stringFormat);

            try
            {
                // Worked example in knots: 20 m/s is about 38.9 kn. At 2.7°/kn that is 105°, so
                // the angle is −135 + 105 = −30°, just left of the 40 label. Negative speeds clamp
                // to −135°, the 0 label.
                float degsPerValue = 270 / displayRange;         // 270 = degree range
                float displayBarAngle = -135 + (degsPerValue * displayValue);

                if (displayBarAngle < -135)
                {
                    displayBarAngle = -135;
                }
                else if (displayBarAngle > 135)
                {
                    displayBarAngle = 135;
                }

                // convert the degrees to the appropriate radians for the display.
                double radianIndex = Math.PI / 2 - displayBarAngle * Math.PI / 180;

                // calculate the X/Y values taking into account the radius of the dial
                int x = rect.X + (rect.Width / 2) + (int)((rect.Width / 2.0) * Math.Cos(radianIndex));
                int y = rect.Y + (rect.Height / 2) - (int)((rect.Width / 2.0) * Math.Sin(radianIndex));
                // If anything in the needle calculation throws, the catch skips only the needle.
                // The dial and labels are still copied to the screen below.
                graph.DrawLine(blackPen2, rect.X + rect.Width / 2, rect.Y + rect.Height / 2, x, y);
            }
            catch (Exception)
            {
                // do nothing, cause rethrowing just messes up the application.
            }

            // The bitmap reaches the screen only after the try block, so a failed needle never
            // leaves the panel half drawn.
            g.DrawImage(bmp, 0, 0);

            // Every GDI object created in this paint is released before returning. The shared
            // brushes and pens from view_ControlLoad are kept for the next repaint.
            graph.Dispose();
            bmp.Dispose();
            stringBrush.Dispose();
            stringFormat.Dispose();
            stringFont.Dispose();
        }
        #endregion
    }
}
