/*
 * Wraps the L-band information control behind the view interface its presenter uses. The
 * constructor creates the presenter with this view and forwards disposal as ControlDisposed. A
 * click on the close button is forwarded as buttonCloseClick. Each text property reads or writes
 * one text box, and the progress bar value is passed straight through.
 */
namespace TalteDor
{
    using System;

    public class LBandInfoControlView : LBandInfoControl, ILBandInfoControlView, ICustomControl
    {
        /// <summary>
        /// Raised from the constructor only; no other code here raises it.
        /// </summary>
        public event System.EventHandler ControlLoad;

        public event System.EventHandler ControlDisposed;

        public event System.EventHandler buttonCloseClick;

        public LBandInfoControlView()
        {
            // No field keeps the presenter. Whatever handlers it attaches to this view's events
            // are the only reference to it shown here.
            new LBandInfoControlPresenter(this);
            this.Disposed += new System.EventHandler(this.LBandInfoControlView_Disposed);
            // At this point only the presenter created just above can have subscribed, since no
            // other code holds this view yet. If it attached nothing, no load event is raised at
            // all.
            if (this.ControlLoad != null)
            {
                this.ControlLoad(this, new System.EventArgs());
            }
        }

        /// <summary>
        /// Forwards the original sender, the close button, rather than this view.
        /// </summary>
        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            if (this.buttonCloseClick != null)
            {
                this.buttonCloseClick(sender, e);
            }
        }

        /// <summary>
        /// Disposing raises the Disposed event wired in the constructor, so ControlDisposed
        /// listeners run before this returns. The result is None in every case.
        /// </summary>
        public System.Windows.Forms.DialogResult CloseControl()
        {
            this.Dispose();
            return System.Windows.Forms.DialogResult.None;
        }

        /// <summary>
        /// Passes on the sender of Disposed unchanged.
        /// </summary>
        private void LBandInfoControlView_Disposed(object sender, System.EventArgs e)
        {
            if (this.ControlDisposed != null)
            {
                this.ControlDisposed(sender, e);
            }
        }

        public string textBoxSpotBeam_Text
        {
            get
            {
                return this.textBoxSpotBeam.Text;
            }
            set
            {
                // The text is written only when it differs from the current value, so repeated
                // pushes of the same value leave the box alone. Every text property below follows
                // the same pattern.
                if (this.textBoxSpotBeam.Text != value)
                {
                    this.textBoxSpotBeam.Text = value;
                }
            }
        }

        public string textBoxOmnistarFreqUsed_Text
        {
            get
            {
                return this.textBoxOmnistarFreqUsed.Text;
            }
            set
            {
                if (this.textBoxOmnistarFreqUsed.Text != value)
                {
                    this.textBoxOmnistarFreqUsed.Text = value;
                }
            }
        }

        public string textBoxOmnistarDataRate_Text
        {
            get
            {
                return this.textBoxOmnistarDataRate.Text;
            }
            set
            {
                if (this.textBoxOmnistarDataRate.Text != value)
                {
                    this.textBoxOmnistarDataRate.Text = value;
                }
            }
        }

        public string textBoxSubscriptionStatus_Text
        {
            get
            {
                return this.textBoxSubscriptionStatus.Text;
            }
            set
            {
                if (this.textBoxSubscriptionStatus.Text != value)
                {
                    this.textBoxSubscriptionStatus.Text = value;
                }
            }
        }

        public string textBoxRegionStatus_Text
        {
            get
            {
                return this.textBoxRegionStatus.Text;
            }
            set
            {
                if (this.textBoxRegionStatus.Text != value)
                {
                    this.textBoxRegionStatus.Text = value;
                }
            }
        }

        public string textBoxSatLinkStatus_Text
        {
            get
            {
                return this.textBoxSatLinkStatus.Text;
            }
            set
            {
                if (this.textBoxSatLinkStatus.Text != value)
                {
                    this.textBoxSatLinkStatus.Text = value;
                }
            }
        }

        public string textBoxMaritimeStatus_Text
        {
            get
            {
                return this.textBoxMaritimeStatus.Text;
            }
            set
            {
                if (this.textBoxMaritimeStatus.Text != value)
                {
                    this.textBoxMaritimeStatus.Text = value;
                }
            }
        }

        public string textBoxRemoteSiteStatus_Text
        {
            get
            {
                return this.textBoxRemoteSiteStatus.Text;
            }
            set
            {
                if (this.textBoxRemoteSiteStatus.Text != value)
                {
                    this.textBoxRemoteSiteStatus.Text = value;
                }
            }
        }

        public string textBoxAlmanacStatus_Text
        {
            get
            {
                return this.textBoxAlmanacStatus.Text;
            }
            set
            {
                if (this.textBoxAlmanacStatus.Text != value)
                {
                    this.textBoxAlmanacStatus.Text = value;
                }
            }
        }

        public string textBoxPositionStatus_Text
        {
            get
            {
                return this.textBoxPositionStatus.Text;
            }
            set
            {
                if (this.textBoxPositionStatus.Text != value)
                {
                    this.textBoxPositionStatus.Text = value;
                }
            }
        }

        public string textBoxTimeStatus_Text
        {
            get
            {
                return this.textBoxTimeStatus.Text;
            }
            set
            {
                if (this.textBoxTimeStatus.Text != value)
                {
                    this.textBoxTimeStatus.Text = value;
                }
            }
        }

        public string textBoxSatUpdateStatus_Text
        {
            get
            {
                return this.textBoxSatUpdateStatus.Text;
            }
            set
            {
                if (this.textBoxSatUpdateStatus.Text != value)
                {
                    this.textBoxSatUpdateStatus.Text = value;
                }
            }
        }

        public string textBoxOmnistarLongitude_Text
        {
            get
            {
                return this.textBoxOmnistarLongitude.Text;
            }
            set
            {
                if (this.textBoxOmnistarLongitude.Text != value)
                {
                    this.textBoxOmnistarLongitude.Text = value;
                }
            }
        }

        public string textBoxOmnistarElevation_Text
        {
            get
            {
                return this.textBoxOmnistarElevation.Text;
            }
            set
            {
                if (this.textBoxOmnistarElevation.Text != value)
                {
                    this.textBoxOmnistarElevation.Text = value;
                }
            }
        }

        public string textBoxOmniStarAzimuth_Text
        {
            get
            {
                return this.textBoxOmniStarAzimuth.Text;
            }
            set
            {
                if (this.textBoxOmniStarAzimuth.Text != value)
                {
                    this.textBoxOmniStarAzimuth.Text = value;
                }
            }
        }

        /// <summary>
        /// Unlike the text properties, this passes every value straight to the bar with no change
        /// check.
        /// </summary>
        public int verticalProgressBar1_Value1
        {
            get
            {
                return this.verticalProgressBar1.Value1;
            }
            set
            {
                this.verticalProgressBar1.Value1 = value;
            }
        }
    }
}
