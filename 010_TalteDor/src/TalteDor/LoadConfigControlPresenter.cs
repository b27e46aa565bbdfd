/*
 * Sends a configuration file to the receiver line by line over the view's serial connection, once
 * the view reports that it has started. The constructor disables both close buttons and wires
 * their click handlers. It also saves the stream's IgnoreTimeout setting and forces it to true,
 * then starts a 250 ms timer. The timer polls view.Started, and on the first tick where it is true
 * it stops itself and calls ReadInConfigFile. That method sends or waits on each line, echoes it
 * to the view, and then restores IgnoreTimeout and re-enables the buttons. The close handlers
 * restore IgnoreTimeout again, and the disconnect variant also closes the stream.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Resources;
using SR;

namespace TalteDor
{
    /// <summary>
    /// Presenter for the configuration file loading view.
    /// </summary>
    public class LoadConfigControlPresenter
    {
        /// <summary>
        /// The only UI this presenter touches; every status, text and button change goes through
        /// this interface.
        /// </summary>
        private ILoadConfigControlView view;

        CommonCode.GPSDatabase db = CommonCode.GPSDatabase.Instance;

        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so the whole file send runs on that thread
        /// inside one tick, including every Thread.Sleep.
        /// </summary>
        private System.Windows.Forms.Timer timer1 = new System.Windows.Forms.Timer();
        /// <summary>
        /// The IgnoreTimeout value from before construction; it is written back when reading ends
        /// and again in each close handler.
        /// </summary>
        bool saveIgnoreTimeoutState;

        /// <summary>
        /// Constructor for the presenter.
        /// </summary>
        public LoadConfigControlPresenter(ILoadConfigControlView View)
        {
            view = View;

            // The buttons stay disabled until ReadInConfigFile finishes, so the dialog cannot be
            // closed partway through the send.
            view.buttonClose_Enabled = false;
            view.buttonDisconnectClose_Enabled = false;

            view.buttonCloseClick += new EventHandler(view_buttonCloseClick);
            view.buttonDisconnectCloseClick += new EventHandler(view_buttonDisconnectCloseClick);

            // Saved before being overridden so the caller's setting can be put back afterwards.
            saveIgnoreTimeoutState = view.SerialConnection.Stream.IgnoreTimeout;
            view.SerialConnection.Stream.IgnoreTimeout = true;

            // Ticks are delivered through the message loop, so none can run before this
            // constructor returns, even though the timer is enabled before Tick is attached.
            timer1.Enabled = true;
            timer1.Interval = 250;
            timer1.Tick += new EventHandler(timer1_Tick);
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Until the view reports Started, each 250 ms tick does nothing.
            if (view.Started)
            {
                // The timer is stopped before the long send so that the file is sent only once,
                // even if messages are pumped during it.
                timer1.Enabled = false;

                // Load config file
                ReadInConfigFile(view.ConfigFileName);

            }
        }

        private void ReadInConfigFile(string filename)
        {
            // The window's control box is hidden for the duration of the send and restored at the
            // end.
            view.this_ControlBox = false;
            view.labelStatus_Text = "Reading Config File...";

            // This command, wrapped in CR/LF pairs, goes out before any line of the file.
            OnWriteLine("\r\n" + "$JOFF" + "\r\n");

            try
            {// Open config file
                using (StreamReader fileStream = new StreamReader(filename))
                {
                    string szLine;
                    while ((szLine = fileStream.ReadLine()) != null)
                    {
                        // The check is made on the untrimmed line, so a ';' that is preceded by
                        // whitespace does not mark a comment.
                        if (szLine.StartsWith(";"))
                            continue;

                        bool bSuccess = false;
                        // A line that does not start with '$' is first tried as a delay. For
                        // example, "wait,2m" becomes "WAIT,2M", then "2M", then 2, which gives
                        // 120000 ms. A line with no S, M or H suffix keeps a delay of 0, and a
                        // non-numeric value makes Parse throw; both end with bSuccess false, so
                        // the line is sent as a command instead.
                        if (!szLine.Trim().StartsWith("$"))
                        {
                            // check for delay
                            try
                            {
                                string waitText = szLine.Trim().TrimEnd("\r\n".ToCharArray());

                                int delay = 0;
                                // parse out delay amount
                                waitText = waitText.ToUpper();
                                // The "WAIT," prefix is optional, so a bare "10S" is also a
                                // 10-second delay.
                                if (waitText.StartsWith("WAIT,")==true)
                                {
                                    waitText = waitText.Substring(5);
                                }
                                
                                // parse to see if in terms of seconds, minutes, or hours
                                if (waitText.EndsWith("M")==true)
                                {
                                    // TrimEnd removes every trailing M, so "2MM" also parses as 2.
                                    waitText = waitText.TrimEnd("M".ToCharArray());
                                    delay = Int32.Parse(waitText);
                                    // Very large counts overflow int: 40000M is 2.4 billion ms.
                                    // That either wraps to a negative value or throws, and in both
                                    // cases the line ends up being sent as a command.
                                    delay=delay*60000;
                                }
                                else if (waitText.EndsWith("H")==true)
                                {
                                    waitText = waitText.TrimEnd("H".ToCharArray());
                                    delay = Int32.Parse(waitText);
                                    delay=delay*3600000;
                                }
                                else if (waitText.EndsWith("S")==true)
                                {
                                    waitText = waitText.TrimEnd("S".ToCharArray());
                                    delay = Int32.Parse(waitText);
                                    delay=delay*1000;
                                }
                                
                                // Only a positive delay counts, so "WAIT,0S" falls through and is
                                // sent to the receiver as text.
                                if (delay>0) {
                                    view.textBoxFileData_Text = view.textBoxFileData_Text + "Waiting " + (delay/1000).ToString() + " seconds...\r\n";
                                    System.Threading.Thread.Sleep(delay);
                                    bSuccess = true;
                                }
                            }
                            catch (Exception)
                            {
                                bSuccess = false;
                                
                            }
                        }

                        // proceed to next step if wasn't a valid delay line
                        if (!bSuccess) {
                            // This path covers '$' lines and every line that did not parse as a
                            // delay; the text is sent and shown trimmed.
                            OnWriteLine(szLine.Trim());
                            view.textBoxFileData_Text = view.textBoxFileData_Text + szLine.Trim() + "\r\n";
                            
                            // 5-14-2019 Special case for Eclipse where JRELAY requires additional delay
                            System.Threading.Thread.Sleep(500);
                            // An upper-cased copy is used, so the keyword match ignores case. A
                            // JRELAY line waits 6.5 s in total and a PMVXG line waits 5.5 s.
                            szLine = szLine.Trim().ToUpper();
                            if (szLine.Contains("JRELAY"))
                            {
                                view.textBoxFileData_Text += "Waiting for RELAY command...\r\n";
                                System.Threading.Thread.Sleep(6000);
                            }
                            else if (szLine.Contains("PMVXG"))
                            {
                                view.textBoxFileData_Text += "Waiting for PMVXG command...\r\n";
                                System.Threading.Thread.Sleep(5000);
                            }
                        }
                    }
                    fileStream.Close();
                }
            }

            catch (System.Exception)
            {
                MessageBox.Show("Failed to open file " + filename, SharedResources.ApplicationNameVector, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            System.Threading.Thread.Sleep(200);

            view.labelStatus_Text = "Done.";


            // IgnoreTimeout is restored and the buttons are re-enabled whether or not the file was
            // sent completely.
            view.SerialConnection.Stream.IgnoreTimeout = saveIgnoreTimeoutState;
            view.buttonClose_Enabled = true;
            view.buttonDisconnectClose_Enabled = true;
            view.this_ControlBox = true;
        }

        private void view_buttonCancelClick(object sender, EventArgs e)
        {
            view.SerialConnection.Stream.IgnoreTimeout = saveIgnoreTimeoutState;
            view.FormDialogResult = FormDialogResult.Close;
            view.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Close restores the timeout setting, sets both dialog results and then asks the
        /// configurator to query the receiver settings again.
        /// </summary>
        private void view_buttonCloseClick(object sender, EventArgs e)
        {
            view.SerialConnection.Stream.IgnoreTimeout = saveIgnoreTimeoutState;
            view.FormDialogResult = FormDialogResult.Close;
            view.DialogResult = DialogResult.Cancel;
            view.labelStatus_Text = "Requerying receiver config...";
            view.SerialConnection.Configurator.ReQueryReceiverSettings();
        }

        /// <summary>
        /// Disconnect closes the serial stream after restoring its timeout setting, and reports
        /// Disconnect rather than Close.
        /// </summary>
        private void view_buttonDisconnectCloseClick(object sender, EventArgs e)
        {
            view.SerialConnection.Stream.IgnoreTimeout = saveIgnoreTimeoutState;
            view.SerialConnection.Stream.Close();
            view.FormDialogResult = FormDialogResult.Disconnect;
            view.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Every outgoing command in this presenter is written through this single method.
        /// </summary>
        private void OnWriteLine(string str)
        {
            view.SerialConnection.Stream.WriteLine(str);
        }
    }
}
