/*
 * Shows a dialog while a serial stream has stopped sending data. A half-second timer counts the
 * seconds since data last arrived and the seconds left before a reset. It closes the dialog when
 * data comes back, or disconnects once SecondsUntilReset has passed. Either button stops the
 * polling and chooses how the dialog closes.
 */
using System;
using System.IO;
using System.Windows.Forms;

using CommonCode;

namespace TalteDor
{
    public class ConnectionTimeoutControlPresenter
    {
        ISerialStreamTimeoutControlView view;

        private GPSDatabase db = GPSDatabase.Instance;

        private bool TimerEnabled;
        /// <summary>
        /// Set on the first tick, so the buffer is cleared and the messages are requested only
        /// once.
        /// </summary>
        private bool requestedMessages;
        private Timer timer1 = new Timer();
        private int SecondsUntilReset = 120;

        public ConnectionTimeoutControlPresenter(ISerialStreamTimeoutControlView View)
        {
            this.view = View;
            view.buttonIgnoreClick += new EventHandler(view_buttonIgnoreClick);
            view.buttonReConnectClick += new EventHandler(view_buttonReConnectClick);

            TimerEnabled = true;
            timer1.Interval = 500; //ms
            timer1.Enabled = true;
            timer1.Tick += new EventHandler(timer1_Tick);
            // Runs one tick right away, so the labels do not wait for the first 500 ms.
            timer1_Tick(null, null);
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            if (TimerEnabled)
            {
                if (!requestedMessages)
                {
                    view.SerialConnection.Processor.ClearSerialBuffer();
                    view.SerialConnection.Configurator.SetupRequiredMessages(false);
                    requestedMessages = true;
                }
                // The timer is restarted only in the waiting branch, so polling stops as soon as a
                // result is chosen.
                timer1.Enabled = false;
                // Convert.ToInt32 rounds to the nearest whole number: 1.6 s gives 2 and keeps the
                // dialog open, while 1.4 s gives 1 and closes it.
                int timeupdate = Convert.ToInt32(view.SerialConnection.Stream.TimeSinceDataReceived.TotalSeconds);
                view.labelDataRx_Text = "No data received for " + timeupdate.ToString() + " seconds";
                view.labelReset_Text = "Resetting in: " + 
                    (SecondsUntilReset - timeupdate).ToString() + " seconds";
                // Data arrived within the last two seconds, so the link counts as recovered.
                if (timeupdate < 2)
                {
                    timer1.Enabled = false;
                    view.FormDialogResult = FormDialogResult.Close;
                    view.DialogResult = DialogResult.Cancel;
                }
                else if (timeupdate > SecondsUntilReset)
                {
                    // For example, 121 seconds without data closes the stream and reports
                    // Disconnect.
                    timer1.Enabled = false;
                    view.SerialConnection.Stream.Close();
                    view.FormDialogResult = FormDialogResult.Disconnect;
                    view.DialogResult = DialogResult.Cancel;
                }
                else
                {
                    timer1.Enabled = true;
                }
            }
        }

        private void view_buttonIgnoreClick(object sender, EventArgs e)
        {
            // Clearing this turns any tick still pending into a no-op.
            TimerEnabled = false;
            view.SerialConnection.Stream.IgnoreTimeout = true;
            timer1.Enabled = false;
            view.FormDialogResult = FormDialogResult.Close;
            view.DialogResult = DialogResult.Cancel;
        }

        private void view_buttonReConnectClick(object sender, EventArgs e)
        {
            TimerEnabled = false;
            view.SerialConnection.Stream.IgnoreTimeout = false;
            timer1.Enabled = false;
            view.SerialConnection.Stream.Close();
            view.FormDialogResult = FormDialogResult.Disconnect;
            view.DialogResult = DialogResult.Cancel;
        }
    }
}
