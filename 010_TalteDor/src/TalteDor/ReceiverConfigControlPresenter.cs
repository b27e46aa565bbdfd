/*
 * Gives a receiver settings panel three working actions, each started by a button event that the
 * constructor wires up. Loading sends a chosen file through a LoadConfigControlView over the
 * view's serial connection. Resetting writes two commands straight to the serial stream. Saving
 * asks the shared GPSDatabase singleton to write the configuration to a file. Both the load and
 * reset paths can end in view.OnReceiverReset, so the view can handle the dropped connection.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;
using System.IO;


using CommonCode;

namespace TalteDor
{
    #region Presenter
    public class ReceiverConfigControlPresenter
    {
        IReceiverConfigControlView view;
        CommonCode.GPSDatabase db = CommonCode.GPSDatabase.Instance;

        public ReceiverConfigControlPresenter(IReceiverConfigControlView View)
        {
            view = View;

            // The status panel starts empty and hidden, and only the reset and save handlers show
            // it.
            view.labelStatus_Text = "";
            view.HideStatusPanel();

            view.buttonLoadConfigClick += new EventHandler(view_buttonLoadConfigClick);
            view.buttonResetConfigClick += new EventHandler(view_buttonResetConfigClick);
            view.buttonSaveConfigClick += new EventHandler(view_buttonSaveConfigClick);
            view.buttonShowConfigClick += new EventHandler(view_buttonShowConfigClick);
        }

        void view_buttonLoadConfigClick(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "All files (*.*)|*.*";
            openFileDialog.InitialDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase).Replace(@"file:\", "");
            openFileDialog.Multiselect = false;
            openFileDialog.CheckFileExists = true;

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                LoadConfigControlView f = new LoadConfigControlView(view.SerialConnection);
                f.StartPosition = FormStartPosition.CenterParent;
                f.Start(openFileDialog.FileName);

                f.ShowDialog();

                // Only a Disconnect result tells the view that the receiver was reset; any other
                // result just closes the dialog.
                if (f.FormDialogResult == FormDialogResult.Disconnect)
                {
                    view.OnReceiverReset();
                }

                f.Dispose();
            }
            openFileDialog.Dispose();
        }

        void OnWriteLine(string str)
        {
            // Writes one command line to the serial stream as given, with no check on the
            // connection or the reply.
            view.SerialConnection.Stream.WriteLine(str);
        }

        void view_buttonResetConfigClick(object sender, EventArgs e)
        {
            if (DialogResult.Yes == MessageBox.Show("This will reset the receiver to factory defaults.\r\nYou will be disconnected once complete.\r\nDo you want to continue?", "Reset to Factory Defaults", MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
            {
                view.labelStatus_Text = "Resetting Receiver to Factory Defaults.\r\n\r\nPlease wait...";
                view.ShowStatusPanel();


                //Turn all messages off
                OnWriteLine("$JOFF,ALL");
                // This pause comes between switching off all message output and sending the reboot
                // command.
                Thread.Sleep(100);

                OnWriteLine("$JRESET,BOOT");

                // This loop waits 40 × 250 ms, 10 seconds in all, on the calling thread while the
                // receiver reboots.
                for (int i = 0; i < 10 * 4; i++)
                {
                    Thread.Sleep(250);
                }

                view.labelStatus_Text = "Done.";
                for (int i = 0; i < 4; i++)
                {
                    Thread.Sleep(250);
                }

                view.HideStatusPanel();

                // The view is notified only after the status panel is hidden.
                view.OnReceiverReset();
            }
        }

        void view_buttonSaveConfigClick(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "PAR files (*.par)|*.par|All files (*.*)|*.*";
            saveFileDialog.InitialDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase).Replace(@"file:\", "");

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                view.labelStatus_Text = "Saving Receiver Configuration to File...\r\n\r\nPlease wait...";
                view.ShowStatusPanel();
                // The status panel is shown before the write starts, and the two 1-second waits
                // run after it returns.
                db.WriteOutConfigToFile(saveFileDialog.FileName);

                for (int i = 0; i < 4; i++)
                {
                    Thread.Sleep(250);
                }

                view.labelStatus_Text = "Done.";
                for (int i = 0; i < 4; i++)
                {
                    Thread.Sleep(250);
                }
            }

            saveFileDialog.Dispose();
            // The panel is hidden whether or not the dialog was confirmed.
            view.HideStatusPanel();

        }

        void view_buttonShowConfigClick(object sender, EventArgs e)
        {
        }
    }
    #endregion
}
