/*
 * A Windows Forms control that re-raises the Click events of its three info buttons as its own
 * public events, passing along the original button as sender. The constructor creates a presenter
 * for itself and then attaches the button handlers. CloseControl disposes the control.
 */
using System;
using System.Windows.Forms;


namespace TalteDor
{
	public class DGPSInfoControlView : DGPSInfoControl, IDGPSInfoControlView, ICustomControl
	{
		public event EventHandler buttonBeaconInfoClick;
		public event EventHandler buttonSBASInfoClick;
		public event EventHandler buttonLBandInfoClick;

		public DGPSInfoControlView() : base()
		{
            IDGPSInfoControlView view = this;
            DGPSInfoControlPresenter presenter = new DGPSInfoControlPresenter(view);
            this.buttonBeaconInfo.Click += new EventHandler(buttonBeaconInfo_Click);
            this.buttonSBASInfo.Click += new EventHandler(buttonSBASInfo_Click);
            this.buttonLBandInfo.Click += new EventHandler(buttonLBandInfo_Click);
        }

        #region eventdelegate
        private void buttonBeaconInfo_Click(object sender, EventArgs e)
        {
            // The null check skips forwarding when nothing has subscribed, because invoking a null
            // event would throw.
            if (buttonBeaconInfoClick != null)
            {
                buttonBeaconInfoClick(sender, e);
            }
        }

        private void buttonSBASInfo_Click(object sender, EventArgs e)
        {
            if (buttonSBASInfoClick != null)
            {
                buttonSBASInfoClick(sender, e);
            }
        }

        private void buttonLBandInfo_Click(object sender, EventArgs e)
        {
            if (buttonLBandInfoClick != null)
            {
                buttonLBandInfoClick(sender, e);
            }
        }
        #endregion

		/// <summary>
		/// Disposes the control and always returns DialogResult.None, so closing gives callers no
		/// dialog outcome.
		/// </summary>
		public DialogResult CloseControl()
		{
			this.Dispose();
			return DialogResult.None;
		}
	}
}
