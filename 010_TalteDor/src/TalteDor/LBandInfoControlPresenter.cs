/*
 * Keeps an L-band information view filled from the shared GPS database singleton. Loading the view
 * starts a two-second timer and fills the view at once. Each tick maps the frequency in use to a
 * spot-beam name, copies frequency, data rate, longitude, elevation, azimuth and the bit-error
 * value, and turns each status bit into OK or BAD text. Disposing the view stops the timer, and a
 * flag checked at the start of each tick keeps later ticks from writing to it.
 */
using System;
using System.IO.Ports;
using System.Globalization;
using System.Windows.Forms;
using SR;

namespace TalteDor
{
	public class LBandInfoControlPresenter
	{
		private ILBandInfoControlView view;
        private CommonCode.GPSDatabase db = CommonCode.GPSDatabase.Instance;
        /// <summary>
        /// A Windows Forms timer, so ticks run on the UI thread and may write to the view directly.
        /// </summary>
        private Timer timer1 = new Timer();
        /// <summary>
        /// Cleared on disposal; every tick checks it before touching the view.
        /// </summary>
        private bool TimerEnabled;

        /// <summary>
        /// Nothing starts until the view raises ControlLoad.
        /// </summary>
        public LBandInfoControlPresenter(ILBandInfoControlView View)
        {
            this.view = View;
            this.view.ControlLoad += new EventHandler(view_ControlLoad);
            this.view.ControlDisposed += new EventHandler(view_ControlDisposed);
        }

        void view_ControlLoad(object sender, EventArgs e)
        {
            timer1.Interval = 2000;
            timer1.Enabled = true;
            this.TimerEnabled = true;
            timer1.Tick += new EventHandler(timer1_Tick);

            // Called directly with null arguments so the view is filled immediately instead of two
            // seconds later.
            timer1_Tick(null, null);
        }

        void view_ControlDisposed(object sender, EventArgs e)
        {
            // The timer is stopped and released on disposal; this flag also stops any pending tick from
            // writing to the disposed view.
            this.TimerEnabled = false;
            timer1.Dispose();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            if (this.TimerEnabled)
            {
                // The frequency is formatted to four decimals with the invariant culture, so the
                // comparison against fixed texts does not depend on locale or on floating-point
                // differences beyond the fourth decimal.
                if (db.Omnistar_FreqUsed.ToString("0.0000", CultureInfo.InvariantCulture) == "1557.8450")
                {
                    this.view.textBoxSpotBeam_Text = "Eastern U.S. - MSV-E";
                }
                else if (db.Omnistar_FreqUsed.ToString("0.0000", CultureInfo.InvariantCulture) == "1557.8350")
                {
                    this.view.textBoxSpotBeam_Text = "Central U.S. - MSV-C";
                }
                else if (db.Omnistar_FreqUsed.ToString("0.0000", CultureInfo.InvariantCulture) == "1557.8550")
                {
                    this.view.textBoxSpotBeam_Text = "Western U.S. - MSV-W";
                }
                else if (db.Omnistar_FreqUsed.ToString("0.0000", CultureInfo.InvariantCulture) == "1539.9325" && db.DataRxConfig.fApproximateLongitude < 0.0f)
                {
                    this.view.textBoxSpotBeam_Text = "Americas,Caribbean - ASAT";
                }
                else if (db.Omnistar_FreqUsed.ToString("0.0000", CultureInfo.InvariantCulture) == "1539.9225" && db.DataRxConfig.fApproximateLongitude > 0.0f)
                {
                    this.view.textBoxSpotBeam_Text = "Asia,Pacific Islands - PASAT";
                }
                else if (db.Omnistar_FreqUsed.ToString("0.0000", CultureInfo.InvariantCulture) == "1537.4400")
                {
                    this.view.textBoxSpotBeam_Text = "Europe,Africa,Middle East - EUSAT";
                }
                else if (db.Omnistar_FreqUsed.ToString("0.0000", CultureInfo.InvariantCulture) == "1535.1850")
                {
                    this.view.textBoxSpotBeam_Text = "Australia,Far East - AUSAT";
                }
                else
                {
                    this.view.textBoxSpotBeam_Text = "Unknown";
                }


                // These two fields use the current culture's number formatting, unlike the
                // comparison above.
                this.view.textBoxOmnistarFreqUsed_Text = db.Omnistar_FreqUsed.ToString("0.0000");
                this.view.textBoxOmnistarDataRate_Text = db.Omnistar_baud.ToString();

                // Each tested bit of the status word maps to one field: a set bit means BAD and a
                // clear bit means OK. Bits 0 to 7 and bit 15 are checked, so a status of 5 marks
                // subscription and maritime as BAD and the rest as OK.
                if ((db.iDIFFStatus & 1) == 1)
                {
                    this.view.textBoxSubscriptionStatus_Text = SharedResources.StatusBAD;
                }
                else
                {
                    this.view.textBoxSubscriptionStatus_Text = SharedResources.StatusOK;
                }

                if ((db.iDIFFStatus & 2) == 2)
                {
                    this.view.textBoxRegionStatus_Text = SharedResources.StatusBAD;
                }
                else
                {
                    this.view.textBoxRegionStatus_Text = SharedResources.StatusOK;
                }

                if ((db.iDIFFStatus & 4) == 4)
                {
                    this.view.textBoxMaritimeStatus_Text = SharedResources.StatusBAD;
                }
                else
                {
                    this.view.textBoxMaritimeStatus_Text = SharedResources.StatusOK;
                }

                if ((db.iDIFFStatus & 8) == 8)
                {
                    this.view.textBoxSatLinkStatus_Text = SharedResources.StatusBAD;
                }
                else
                {
                    this.view.textBoxSatLinkStatus_Text = SharedResources.StatusOK;
                }

                if ((db.iDIFFStatus & 16) == 16)
                {
                    this.view.textBoxRemoteSiteStatus_Text = SharedResources.StatusBAD;
                }
                else
                {
                    this.view.textBoxRemoteSiteStatus_Text = SharedResources.StatusOK;
                }

                if ((db.iDIFFStatus & 32) == 32)
                {
                    this.view.textBoxAlmanacStatus_Text = SharedResources.StatusBAD;
                }
                else
                {
                    this.view.textBoxAlmanacStatus_Text = SharedResources.StatusOK;
                }

                if ((db.iDIFFStatus & 64) == 64)
                {
                    this.view.textBoxPositionStatus_Text = SharedResources.StatusBAD;
                }
                else
                {
                    this.view.textBoxPositionStatus_Text = SharedResources.StatusOK;
                }

                if ((db.iDIFFStatus & 128) == 128)
                {
                    this.view.textBoxTimeStatus_Text = SharedResources.StatusBAD;
                }
                else
                {
                    this.view.textBoxTimeStatus_Text = SharedResources.StatusOK;
                }

                if ((db.iDIFFStatus & 0x8000) == 0x8000)
                {
                    this.view.textBoxSatUpdateStatus_Text = SharedResources.StatusBAD;
                }
                else
                {
                    this.view.textBoxSatUpdateStatus_Text = SharedResources.StatusOK;
                }

                this.view.textBoxOmnistarLongitude_Text = db.Omnistar_Longitude.ToString();
                this.view.textBoxOmnistarElevation_Text = db.Omnistar_Elevation.ToString();
                this.view.textBoxOmniStarAzimuth_Text = db.Omnistar_Azimuth.ToString();
                // The bit-error value feeds the vertical progress bar directly.
                this.view.verticalProgressBar1_Value1 = db.Omnistar_BER;
            }
        }
    }
}
