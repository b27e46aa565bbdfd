/*
 * Wraps a receiver configuration control around a serial connection supplied by its creator and
 * pairs it with a presenter. Clicks on the load, reset, save and show buttons are relayed as
 * public events. While work runs, the status panel can be shown, which disables all four buttons
 * until it is hidden again.
 */
using System;
using System.Windows.Forms;
using CommonCode;
using SR;

namespace TalteDor
{
    public class ReceiverConfigControlView : ReceiverConfigControl,IReceiverConfigControlView,ICustomControl
    {
        public event EventHandler buttonLoadConfigClick;
        public event EventHandler buttonResetConfigClick;
        public event EventHandler buttonSaveConfigClick;
        public event EventHandler buttonShowConfigClick;
        public event EventHandler ReceiverReset;

        private SerialConnection _myConnection;
        /// <summary>
        /// Exposes the connection passed to the constructor; nothing here replaces it.
        /// </summary>
        public SerialConnection SerialConnection
        {
            get
            {
                return _myConnection;
            }
        }

        public ReceiverConfigControlView(SerialConnection inConnection)
        {
            // Stored before the presenter is created, so the connection is already readable when
            // the presenter receives this view.
            _myConnection = inConnection;
            IReceiverConfigControlView view = this;
            ReceiverConfigControlPresenter p = new ReceiverConfigControlPresenter(view);


            buttonLoadConfig.Click += new EventHandler(buttonLoadConfig_Click);
            buttonResetConfig.Click += new EventHandler(buttonResetConfig_Click);
            buttonSaveConfig.Click += new EventHandler(buttonSaveConfig_Click);
            buttonShowConfig.Click += new EventHandler(buttonShowConfig_Click);
            
        }

        /// <summary>
        /// Each button handler relays the click with the original sender and does nothing when
        /// there are no subscribers.
        /// </summary>
        private void buttonLoadConfig_Click(object sender, EventArgs e)
        {
            if (buttonLoadConfigClick != null)
            {
                buttonLoadConfigClick(sender, e);
            }
        }

        private void buttonResetConfig_Click(object sender, EventArgs e)
        {
            if (buttonResetConfigClick != null)
            {
                buttonResetConfigClick(sender, e);
            }
        }
        
        private void buttonSaveConfig_Click(object sender, EventArgs e)
        {
            if (buttonSaveConfigClick != null)
            {
                buttonSaveConfigClick(sender, e);
            }
        }
        
        private void buttonShowConfig_Click(object sender, EventArgs e)
        {
            if (buttonShowConfigClick != null)
            {
                buttonShowConfigClick(sender, e);

            }
        }

        public void ShowStatusPanel()
        {
            panelStatus.Visible = true;
            panelStatus.BringToFront();
            // Update forces an immediate repaint, so the panel appears even if the UI thread stays
            // busy right after this call.
            panelStatus.Update();
            buttonLoadConfig.Enabled = false;
            buttonResetConfig.Enabled = false;
            buttonSaveConfig.Enabled = false;
            buttonShowConfig.Enabled = false;
        }

        public void HideStatusPanel()
        {
            panelStatus.Visible = false;
            panelStatus.SendToBack();
            panelStatus.Update();
            buttonLoadConfig.Enabled = true;
            buttonResetConfig.Enabled = true;
            buttonSaveConfig.Enabled = true;
            buttonShowConfig.Enabled = true;
        }

        public string labelStatus_Text
        {
            get
            {
                return labelStatus.Text;
            }
            set
            {
                // The label and panel are repainted at once, so new status text is visible without
                // waiting for the message loop.
                labelStatus.Text = value;
                labelStatus.Update();
                panelStatus.Update();
            }
        }

        /// <summary>
        /// Raises ReceiverReset with this view as sender.
        /// </summary>
        public void OnReceiverReset()
        {
            if (ReceiverReset != null)
            {
                ReceiverReset(this, new EventArgs());
            }
        }

        /// <summary>
        /// Disposes the control and always returns DialogResult.None.
        /// </summary>
        public DialogResult CloseControl()
        {
            this.Dispose();
            return System.Windows.Forms.DialogResult.None;
        }
    }
}
