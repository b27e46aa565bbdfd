/*
 * Runs the receiver connection dialog by reacting to view events and driving the view's panels,
 * buttons and status labels. On load it fills the port list from the system's serial port names
 * and restores the last good settings from the registry handler. The Search button builds a
 * connection for the chosen type (serial, TCP/IP or CAN), attaches the stream's status, search and
 * connect handlers, and opens it. A second press while the stream is open closes it instead. The
 * Demo path does the same with a file-backed connection. A successful connect, marshalled to the
 * UI thread, sets the shared database flags, saves settings to the registry and closes the dialog
 * with a Close result.
 */
using System;

namespace TalteDor
{
    using CommonCode;
    using PM3;
    using SR;
    using System.IO.Ports;
    using System.Windows.Forms;

    /// <summary>
    /// The view's events hold delegates to this presenter, so the presenter stays reachable for as
    /// long as the view does, even though the view keeps no field for it.
    /// </summary>
    public class ConnectionControlPresenter
    {
        private IConnectionControl view;
        /// <summary>
        /// Set only by a "BaudRate" property message from the stream. If no such message arrives
        /// before connecting it stays 0, and that 0 is what gets saved as the last good baud rate.
        /// </summary>
        private int ConnectedBaudRate;
        // Model
        private GPSDatabase db = GPSDatabase.Instance;
        private CommonResources cr = new CommonResources();
        /// <summary>
        /// Shared store for the last socket address and port, serial port, baud rate, mode and
        /// connection type. Read on construction and load, and written back only by
        /// LaunchPocketMAXVector.
        /// </summary>
        private PocketMaxRegistryHandler registryHandler = PocketMaxRegistryHandler.Instance;
        // Demo file
        private string ExternalDemoFileName = "";

        // Constructor
        public ConnectionControlPresenter(IConnectionControl View)
        {
            view = View;
            
            // Every handler is attached once here and never detached by this presenter.
            view.ControlLoad += new EventHandler(view_ControlLoad);
            view.buttonSearchClick += new EventHandler(view_buttonSearchClick);
            view.buttonDemoClick += new EventHandler(view_buttonDemoClick);
            view.ControlDisposed += new EventHandler(view_ControlDisposed);
            view.comboBoxModeSelectedIndexChanged += new EventHandler(view_comboBoxModeSelectedIndexChanged);
            view.menuItemExitClick += new EventHandler(view_menuItemExitClick);
            view.buttonDemoFileCancelClick += new EventHandler(view_buttonDemoFileCancelClick);
            view.buttonDemoFileOKClick += new EventHandler(view_buttonDemoFileOKClick);
            view.comboBoxDemoFileOptionsSelectedIndexChanged += new EventHandler(view_comboBoxDemoFileOptionsSelectedIndexChanged);
            view.comboBoxConnectionTypeSelectedIndexChanged += new EventHandler(view_comboBoxConnectionTypeSelectedIndexChanged);

            // Seeded before the load event so the TCP/IP panel shows the last used socket values
            // as soon as it appears.
            view.textBoxIP_Text = registryHandler.SocketAddress;
            view.textBoxPort_Text = registryHandler.SocketPort;
        }

        void view_menuItemExitClick(object sender, EventArgs e)
        {
            // Application.Exit ends the whole application's message loops, not only this dialog.
            Application.Exit();
        }

        void view_comboBoxConnectionTypeSelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 selects serial and 1 selects TCP/IP. Every other index, including -1, falls
            // to the CAN panel, guarded only by the combo text being non-null.
            switch (view.comboBoxConnectionType_SelectedIndex)
            {
                case 0:
                    ShowSerialSettingsPanel();
                    break;
                case 1:
                    ShowTCPIPConnectionPanel();
                    break;
                default:
                    if(view.comboBoxConnectionType_Text != null) ShowCANConnectionPanel();
                    break;
            }

        }

        /// <summary>
        /// Each Show helper sends the other two panels to the back before bringing its own to the
        /// front, so only the chosen settings panel is visible on top.
        /// </summary>
        private void ShowSerialSettingsPanel()
        {
            view.panelTCPIPSettings_SendToBack();
            view.panelCANSettings_SendToBack();
            view.panelSerialSettings_BringToFront();

        }
        private void ShowTCPIPConnectionPanel()
        {
            view.panelSerialSettings_SendToBack();
            view.panelCANSettings_SendToBack();
            view.panelTCPIPSettings_BringToFront();
        }
        private void ShowCANConnectionPanel()
        {
            view.panelTCPIPSettings_SendToBack();
            view.panelSerialSettings_SendToBack();
            view.panelCANSettings_BringToFront();
        }
        
        // External selection event
        void view_comboBoxDemoFileOptionsSelectedIndexChanged(object sender, EventArgs e)
        {
            // Only index 1 (external) acts here. Choosing a file saves its path and runs the demo
            // OK handler directly, so the demo starts at once. Dismissing the dialog runs the demo
            // Cancel handler and restores the inputs.
            if (view.comboBoxDemoFileOptions_SelectedIndex == 1)
            {
                // External
                OpenFileDialog fileDialog = new OpenFileDialog();
                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    ExternalDemoFileName = fileDialog.FileName;
                    view_buttonDemoFileOKClick(null, null);
                }
                else
                {
                    view_buttonDemoFileCancelClick(null, null);
                }

                // Disposed once the result has been handled; by then the chosen path has already
                // been copied into ExternalDemoFileName.
                fileDialog.Dispose();
            }
        }

        /// <summary>
        /// Reverses a started demo, which is recognised by the button caption "Cancel". It
        /// re-enables every input, clears two status lines, restores the "Demo Mode" caption and
        /// resets Thisport to "PORTA".
        /// </summary>
        private void CancelDemoClick()
        {
            view.comboBoxMode_Enabled = true;
            view.comboBoxPorts_Enabled = true;
            view.comboBoxBaudRate_Enabled = true;
            view.comboBoxConnectionType_Enabled = true;
            view.textBoxIP_Enabled = true;
            view.textBoxPort_Enabled = true;
            view.labelStatusLine1_Text = "";
            view.labelStatusLine2_Text = "";
            view.buttonSearch_Enabled = true;
            view.buttonDemo_Enabled = true;
            view.buttonDemo_Text = "Demo Mode";
            db.DataRxConfig.Thisport = "PORTA";
        }

        /// <summary>
        /// Locks all inputs and swaps the status panel for the demo file panel, where the OK and
        /// Cancel buttons wait. Resetting the option to index 0 means a raised selection-changed
        /// event does nothing; only index 1 opens a file dialog.
        /// </summary>
        private void StartDemoClick()
        {
            view.buttonDemo_Enabled = false;
            view.buttonSearch_Enabled = false;
            view.comboBoxBaudRate_Enabled = false;
            view.comboBoxMode_Enabled = false;
            view.comboBoxPorts_Enabled = false;
            view.comboBoxConnectionType_Enabled = false;
            view.textBoxPort_Enabled = false;
            view.textBoxIP_Enabled = false;
            view.comboBoxDemoFileOptions_SelectedIndex = 0;
            view.panelStatus_SendToBack();
            view.panelDemoFile_BringToFront();
        }

        void view_buttonDemoClick(object sender, EventArgs e)
        {
            // The same button both starts and backs out of demo mode. The decision is keyed on its
            // caption, which the demo OK handler sets to "Cancel".
            if (view.buttonDemo_Text == "Cancel")
                CancelDemoClick();
            else
                StartDemoClick();
        }

        /// <summary>
        /// Used before any demo stream exists, so it only re-enables the inputs and shows the
        /// status panel again. The labels and the Demo caption are left as they were.
        /// </summary>
        void view_buttonDemoFileCancelClick(object sender, EventArgs e)
        {
            view.buttonDemo_Enabled = true;
            view.buttonSearch_Enabled = true;
            view.comboBoxBaudRate_Enabled = true;
            view.comboBoxMode_Enabled = true;
            view.comboBoxPorts_Enabled = true;
            view.comboBoxConnectionType_Enabled = true;
            view.textBoxPort_Enabled = true;
            view.textBoxIP_Enabled = true;

            // Show status instead
            view.panelDemoFile_SendToBack();
            view.panelStatus_BringToFront();
        }

        /// <summary>
        /// Shows the status panel, labels demo mode, locks every input except the Demo button (now
        /// captioned "Cancel"), and sets Thisport to "PORTA". It opens a file-backed stream when
        /// none is open, or closes the open one. LaunchDemoMode runs in both cases.
        /// </summary>
        void view_buttonDemoFileOKClick(object sender, EventArgs e)
        {
            // Show status instead
            view.panelDemoFile_SendToBack();
            view.panelStatus_BringToFront();

            // Set Labels
            view.labelStatusLine1_Text = "Demo Mode";
            view.labelStatusLine2_Text = "Select configuration method:";

            // Disable stuff
            view.comboBoxMode_Enabled = false;
            view.comboBoxPorts_Enabled = false;
            view.comboBoxBaudRate_Enabled = false;
            view.comboBoxConnectionType_Enabled = false;
            view.textBoxPort_Enabled = false;
            view.textBoxIP_Enabled = false;
            view.buttonSearch_Enabled = false;
            view.buttonDemo_Enabled = true;
            view.buttonDemo_Text = "Cancel";

            db.DataRxConfig.Thisport = "PORTA";
            // Actual Demo mode
            if (view.SerialConnection == null || view.SerialConnection.Stream.IsOpen == false)
            {
                FileStreamFactory SerialConnectionFactory = new FileStreamFactory();
                // Receives the demo option index and the external path. The path is "" unless the
                // external option's file dialog returned a file.
                SerialConnectionFactory.SetConnection(view.comboBoxDemoFileOptions_SelectedIndex, ExternalDemoFileName);
                view.SerialConnection = SerialConnectionFactory.GetSerialConnection();
                // Demo streams get the same four handlers as live searches, so their status,
                // search and connect events drive the same UI.
                view.SerialConnection.Stream.PropertyChanged += new StringChangedEventArgs(stream_PropertyChanged);
                view.SerialConnection.Stream.SearchStarted += new EventHandler(stream_SearchStarted);
                view.SerialConnection.Stream.SearchCancelled += new EventHandler(stream_SearchCancelled);
                view.SerialConnection.Stream.Connected += new EventHandler(stream_Connected);
                view.SerialConnection.Stream.Open();
            }
            else
            {
                view.labelStatusLine1_Text = "";
                view.labelStatusLine2_Text = "";
                view.labelStatusLine3_Text = "";
                view.SerialConnection.Stream.Close();
            }

            LaunchDemoMode();
        }

        /// <summary>
        /// Detaches the four handlers from the current connection only. A new delegate with the
        /// same target and method removes the matching subscription, so a disposed view receives no
        /// further stream events.
        /// </summary>
        void view_ControlDisposed(object sender, EventArgs e)
        {
            if (view.SerialConnection != null)
            {
                view.SerialConnection.Stream.PropertyChanged -= new StringChangedEventArgs(stream_PropertyChanged);
                view.SerialConnection.Stream.SearchStarted -= new EventHandler(stream_SearchStarted);
                view.SerialConnection.Stream.SearchCancelled -= new EventHandler(stream_SearchCancelled);
                view.SerialConnection.Stream.Connected -= new EventHandler(stream_Connected);
            }

        }

        // PM is on index 0 in drop down box
        void view_comboBoxModeSelectedIndexChanged(object sender, EventArgs e)
        {
            // Config or full mode?
            if (view.comboBoxMode_SelectedIndex == 0)
            {
                // Mode 0 lets the user pick a baud rate and mode 1 locks the baud combo. Mode 2
                // warns on every selection and re-enables the baud combo. Modes saved by
                // LaunchPocketMAXVector are never 2, so restoring on load does not trigger the
                // warning.
                view.comboBoxBaudRate_Enabled = true;
            }
            else if (view.comboBoxMode_SelectedIndex == 1)
            {
                view.comboBoxBaudRate_Enabled = false;
            }
            else if (view.comboBoxMode_SelectedIndex == 2)
            {
                MessageBox.Show("Warning: All receiver messages will be turned off in this mode!");
                view.comboBoxBaudRate_Enabled = true;
            }
        }

        // Driver is connected to the receiver.
        void stream_Connected(object sender, EventArgs e)
        {
            // Stream events can arrive off the UI thread. Invoke runs the launch on the control's
            // thread because it writes labels, buttons and dialog results.
            if (view.InvokeRequired)
            {
                view.Invoke(new InvokeDelegate(LaunchPocketMAXVector), null);
            }
            else
            {
                LaunchPocketMAXVector();
            }
        }

        // Update Status in real time
        void stream_PropertyChanged(object sender, string PropertyName, string Value)
        {
            // Status messages
            if (PropertyName == "Status1")
            {
                // Only "Status1", "Status2" and "BaudRate" are handled; any other property name is
                // ignored.
                view.labelStatusLine1_Text = Value;
            }
            else if (PropertyName == "Status2")
            {
                view.labelStatusLine2_Text = Value;
            }
            else if (PropertyName == "BaudRate")
            {
                // int.Parse throws on non-numeric text. A value of "115200" becomes 115200 and is
                // later saved as the last good baud rate.
                ConnectedBaudRate = int.Parse(Value);
            }

            
        }

        // Search Started
        void stream_SearchStarted(object sender, EventArgs e)
        {
            // Clears the status lines and locks every setting while the search runs. The Search
            // button is renamed Cancel so a second press reaches the Close branch of the search
            // handler.
            view.labelStatusLine1_Text = "";
            view.labelStatusLine2_Text = "";
            view.buttonDemo_Enabled = false;
            view.buttonSearch_Enabled = true;                // allow cancel
            view.comboBoxBaudRate_Enabled = false;
            view.comboBoxPorts_Enabled = false;
            view.comboBoxMode_Enabled = false;
            view.textBoxIP_Enabled = false;
            view.textBoxPort_Enabled = false;
            view.comboBoxConnectionType_Enabled = false;
            view.buttonSearch_Text = SharedResources.Cancel;
        }

        // Search Cancelled
        void stream_SearchCancelled(object sender, EventArgs e)
        {
            // Restores every control that SearchStarted locked, re-enables Demo and puts the
            // Search caption back.
            view.buttonDemo_Enabled = true;
            view.buttonSearch_Enabled = true;
            view.comboBoxBaudRate_Enabled = true;
            view.comboBoxPorts_Enabled = true;
            view.comboBoxMode_Enabled = true;
            view.textBoxIP_Enabled = true;
            view.textBoxPort_Enabled = true;
            view.comboBoxConnectionType_Enabled = true;
            view.buttonSearch_Text = SharedResources.Search;
            view.labelStatusLine1_Text = "Search Cancelled.";
        }

        // LOAD ======================================================================================================
        private void view_ControlLoad(object sender, EventArgs e)
        {
            // Initialize Singleton
            db.Initialize();
            // Stays ExitApplication unless a live connect or the demo launch replaces it with
            // Close, so closing the dialog any other way signals an application exit.
            view.FormDialogResult = FormDialogResult.ExitApplication;

            // Set initial baud rate
            view.comboBoxBaudRate_Text = "19200";

            // Clear Ports
            view.comboBoxPorts_Items.Clear();

            // Put in detected ports
            string[] ports = SerialPort.GetPortNames();
            // Each raw port name is normalised before it is listed. For example, "$device\COM3:"
            // is split on the backslash to "COM3:", and its trailing ':' is then trimmed to give
            // "COM3".
            foreach (string serialPort in ports)
            {

                // Take out the "$Device\"
                string port = serialPort;

                // A name starting with "$" but containing no backslash leaves split[1] out of
                // range. The exception is caught and that port is skipped.
                if (serialPort.StartsWith(@"$"))
                {
                    string[] split;

                    try
                    {
                        split = serialPort.Split("\\".ToCharArray());
                        port = split[1];
                    }
                    catch
                    {
                        continue;
                    }
                }
                // Compares the raw name, so only an exact "COM0" is dropped.
                if (serialPort == @"COM0") continue;

                while (!(port[port.Length - 1] >= '0' && port[port.Length - 1] <= '9')) port = port.Substring(0,port.Length - 1);

                // After trailing non-digits are trimmed, the name is cut at the first character
                // above 'z'. For "COM1xÿ2" this gives "COM1x", and the check below drops the "x"
                // to leave "COM1".
                string newport = port;
                int index = 0;
                foreach (char item in port.ToCharArray())
                {
                    if ((item > 'z'))
                    {
                        newport = port.Substring(0, index);
                        break;
                    }
                    index++;
                }

                // Only one trailing non-digit is removed here, unlike the loop above, which
                // removes every one.
                if (newport[newport.Length - 1] < '0' || newport[newport.Length - 1] > '9') newport = newport.Substring(0, newport.Length - 1);

                view.comboBoxPorts_Items.Add(newport);
            }

            // Catch out of range exceptions
            try
            {
                // If there has been a previously good selection, use it instead
                view.comboBoxMode_SelectedIndex = 0;        // default to PM serial
                // With an empty port list, setting index 0 throws, and the catch below then
                // disables Search. A saved port, baud rate and mode replace these defaults when
                // the saved port name is non-empty.
                view.comboBoxPorts_SelectedIndex = 0;       // default to first
                if (registryHandler.LastGoodSerialPort.Length > 0)
                {
                    view.comboBoxBaudRate_Text = registryHandler.LastGoodBaudRate.ToString();
                    view.comboBoxPorts_Text = registryHandler.LastGoodSerialPort;
                    view.comboBoxMode_SelectedIndex = registryHandler.ConnectionMode;
                }
            }
            catch (Exception)
            {
                // This catch is also reached when a saved mode is out of range. Search is disabled
                // only when no ports were found.
                if (view.comboBoxPorts_Items.Count == 0)
                {
                    view.buttonSearch_Enabled = false;
                }
            }

            // Last connection type
            try
            {
                // Setting the index fires the connection-type handler, which shows the matching
                // settings panel. An out-of-range saved value is swallowed and leaves the default
                // selection.
                view.comboBoxConnectionType_SelectedIndex = registryHandler.ConnectionType;
            }
            catch (Exception)
            { }
        }
        // LOAD END ==================================================================================================

        void view_buttonSearchClick(object sender, EventArgs e)
        {
            // Check here for serial port connection type

            if (view.comboBoxConnectionType_SelectedIndex == 0)
            {
                // Serial settings

                if (view.SerialConnection == null || view.SerialConnection.Stream.IsOpen == false)
                {
                    // retrieve the user settings in the main control
                    SerialPortFactory SerialConnectionFactory = new SerialPortFactory();
                    // The baud text is parsed here; after load it is "19200" unless a saved rate
                    // replaced it. The mode index goes to the factory unchanged.
                    SerialConnectionFactory.SetConnection(view.comboBoxPorts_Text, int.Parse(view.comboBoxBaudRate_Text), view.comboBoxMode_SelectedIndex);
                    view.SerialConnection = SerialConnectionFactory.GetConnection();
                    // Handlers are attached before Open, so events raised during opening reach the
                    // UI.
                    view.SerialConnection.Stream.IgnoreTimeout = false;
                    view.SerialConnection.Stream.PropertyChanged += new StringChangedEventArgs(stream_PropertyChanged);
                    view.SerialConnection.Stream.SearchStarted += new EventHandler(stream_SearchStarted);
                    view.SerialConnection.Stream.SearchCancelled += new EventHandler(stream_SearchCancelled);
                    view.SerialConnection.Stream.Connected += new EventHandler(stream_Connected);
                    view.SerialConnection.Stream.Open();
                }
                else
                {
                    // Reached when the stream is already open, for example during a search. It
                    // clears the three status lines and closes the stream, which is left with its
                    // handlers still attached.
                    view.labelStatusLine1_Text = "";
                    view.labelStatusLine2_Text = "";
                    view.labelStatusLine3_Text = "";
                    view.SerialConnection.Stream.Close();
                }
            }
            else if (view.comboBoxConnectionType_SelectedIndex == 1)
            {
                if (view.SerialConnection == null || view.SerialConnection.Stream.IsOpen == false)
                {
                    // retrieve the user settings in the main control
                    SocketFactory SerialConnectionFactory = new SocketFactory();
                    // Passes the IP and port exactly as typed; both were seeded from the registry
                    // in the constructor.
                    SerialConnectionFactory.SetConnection(view.textBoxIP_Text, view.textBoxPort_Text);
                    view.SerialConnection = SerialConnectionFactory.GetSerialConnection();
                    view.SerialConnection.Stream.IgnoreTimeout = false;
                    view.SerialConnection.Stream.PropertyChanged += new StringChangedEventArgs(stream_PropertyChanged);
                    view.SerialConnection.Stream.SearchStarted += new EventHandler(stream_SearchStarted);
                    view.SerialConnection.Stream.SearchCancelled += new EventHandler(stream_SearchCancelled);
                    view.SerialConnection.Stream.Connected += new EventHandler(stream_Connected);
                    view.SerialConnection.Stream.Open();
                }
                else
                {
                    view.labelStatusLine1_Text = "";
                    view.labelStatusLine2_Text = "";
                    view.labelStatusLine3_Text = "";
                    view.SerialConnection.Stream.Close();
                }
            }
            else
            {
                // Start the CAN Search.
                if (view.SerialConnection == null || view.SerialConnection.Stream.IsOpen == false)
                {
                    // retrieve the user settings in the main control
                    CANFactory SerialConnectionFactory = new CANFactory();
                    // The connection-type combo text is passed as both of the first two arguments,
                    // followed by the fixed string "250000".
                    SerialConnectionFactory.SetConnection(view.comboBoxConnectionType_Text, view.comboBoxConnectionType_Text, "250000");
                    view.SerialConnection = SerialConnectionFactory.GetSerialConnection();
                    view.SerialConnection.Stream.IgnoreTimeout = false;
                    view.SerialConnection.Stream.PropertyChanged += new StringChangedEventArgs(stream_PropertyChanged);
                    view.SerialConnection.Stream.SearchStarted += new EventHandler(stream_SearchStarted);
                    view.SerialConnection.Stream.SearchCancelled += new EventHandler(stream_SearchCancelled);
                    view.SerialConnection.Stream.Connected += new EventHandler(stream_Connected);
                    view.SerialConnection.Stream.Open();
                }
                else
                {
                    view.labelStatusLine1_Text = "";
                    view.labelStatusLine2_Text = "";
                    view.labelStatusLine3_Text = "";
                    view.SerialConnection.Stream.Close();
                }
            }
        }
        
        /// <summary>
        /// Switches the shared database into live full mode, saves the settings that just worked,
        /// and asks the configurator to set up messages. It then enables periodic message handling
        /// and closes the dialog.
        /// </summary>
        private void LaunchPocketMAXVector()
        {
            view.labelStatusLine2_Text = "Select configuration method:";
            view.buttonSearch_Enabled = false;
            view.buttonDemo_Enabled = false;
            db.runningInDemoMode = false;
            db.runningInFullPocketMax = true;
            db.OperatingInConfigMinMode = false;
            // store registry entries
            registryHandler.ConnectionType = view.comboBoxConnectionType_SelectedIndex;
            if (view.comboBoxConnectionType_SelectedIndex == 1)
            {
                registryHandler.SocketAddress = view.textBoxIP_Text;
                registryHandler.SocketPort = view.textBoxPort_Text;
            }
            else if (view.comboBoxConnectionType_SelectedIndex != 2)
            {
                // Runs for every type other than 1 and 2; CAN (2) saves neither a port nor a baud
                // rate. For example, serial with a "38400" baud message saves 38400 together with
                // the port text.
                registryHandler.LastGoodBaudRate = ConnectedBaudRate;
                registryHandler.LastGoodSerialPort = view.comboBoxPorts_Text;
            }

            // if we are trying to start up configuration/message close mode, default to the PM
            // configuration only setting.
            if (view.comboBoxMode_SelectedIndex == 2)
                registryHandler.ConnectionMode = 0;
            else
                registryHandler.ConnectionMode = view.comboBoxMode_SelectedIndex;

            // nice text
            string ApplicationName = SharedResources.ApplicationNameVector;

            view.labelStatusLine2_Text = "Configuring Receiver for " + ApplicationName + "...";

            //store the current configuration of the receiver in our database
            db.StoreOriginalReceiverConfig();

            // Called only after StoreOriginalReceiverConfig, so the saved snapshot is taken before
            // the configurator sets up messages.
            view.SerialConnection.Configurator.SetupRequiredMessages(false);
            view.labelStatusLine2_Text = "Loading " + ApplicationName + "...";

            // kick off event handlers for periodic messages
            db.JshowMessagesUpdateEnabled = true;
            db.VerboseTerminalEnabled = true;
            
            // Replaces the ExitApplication default set on load.
            view.FormDialogResult = FormDialogResult.Close;
            view.DialogResult = System.Windows.Forms.DialogResult.Cancel;   // global negate so closefailedsearch doesn't trigger
        }

        /// <summary>
        /// Follows the same steps as the live launch but sets the demo flag. It writes nothing to
        /// the registry and makes no configurator call, so a demo session leaves the saved
        /// connection settings unchanged.
        /// </summary>
        private void LaunchDemoMode()
        {
            db.runningInFullPocketMax = true;
            db.OperatingInConfigMinMode = false;
            db.runningInDemoMode = true;
            view.buttonSearch_Enabled = false;
            view.buttonDemo_Enabled = false;

            // nice text
            string ApplicationName = SharedResources.ApplicationNameVector;

            view.labelStatusLine2_Text = "Configuring Receiver for " + ApplicationName + "...";

            //store the current configuration of the receiver in our database
            db.StoreOriginalReceiverConfig();

            view.labelStatusLine2_Text = "Loading " + ApplicationName + "...";

            // kick off event handlers for periodic messages
            db.JshowMessagesUpdateEnabled = true;
            db.VerboseTerminalEnabled = true;

            view.FormDialogResult = FormDialogResult.Close;
            view.DialogResult = System.Windows.Forms.DialogResult.Cancel;   // global negate so closefailedsearch doesn't trigger

        }
    }
}
