/*
 * Drives the main window: it shows a modal connection dialog at load, then swaps one control at a
 * time into the main panel, starting from a launch pad. The serial connection returned by that
 * dialog is handed to most of the controls it opens. The current control and its type are shared
 * state: Home and Back ask it to close, and the timer reads its type. A one-second timer watches
 * how long the serial stream has gone without data. After more than 4 seconds it re-requests the
 * messages it needs, and after more than 15 it offers a timeout dialog that can lead back to the
 * connection dialog.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;


using CommonCode;
using SR;

namespace TalteDor
{
	public class MainFormPresenter
	{
		private IMainFormView view;
		/// <summary>
		/// Shared singleton whose flags (demo mode, full PocketMax mode, terminal pause) are read
		/// or set here and by other code.
		/// </summary>
		private GPSDatabase db = GPSDatabase.Instance;

		/// <summary>
		/// Only compared against Terminal, in the timer tick.
		/// </summary>
		private ControlTypes CurrentControlType;
		/// <summary>
		/// Null until the first ShowLaunchPadControl runs; Home, Back and every launch pad handler
		/// call CloseControl on it.
		/// </summary>
		private ICustomControl CurrentControl;
		/// <summary>
		/// Set from the connection dialog and replaced each time that dialog is shown again; the
		/// timer checks it for null before using it.
		/// </summary>
		private SerialConnection mySerialConnection;
		private System.Windows.Forms.Timer timer1 = new System.Windows.Forms.Timer();
		/// <summary>
		/// Passed by reference to the connection dialog, which may assign it; nothing else here
		/// reads it.
		/// </summary>
		private List<string> alCANRxList;
		/// <summary>
		/// Becomes true once the required messages have been requested, and is cleared only after
		/// the timeout dialog, so the request is made at most once per timeout cycle.
		/// </summary>
		private bool requestedMessages = false;

		public MainFormPresenter(IMainFormView View)
		{
			this.view = View;
			// With this set, closing the form goes through the save-settings dialog in
			// view_MainFormClosing.
			view.PromptBeforeClose = true;
			
			view.MainFormViewLoad += view_MainFormViewLoad;
			view.MainFormClosing += view_MainFormClosing;

			view.buttonBackClick += view_buttonBackClick;
			view.buttonHomeClick += view_buttonHomeClick;

			view.exitToolStripMenuItemClick += view_exitToolStripMenuItemClick;

			// Starts ticking before load; early ticks do nothing because the tick checks
			// mySerialConnection for null. Being a Forms timer, it ticks on the UI thread.
			timer1.Enabled = true;
			timer1.Interval = 1000;
			timer1.Tick += this.timer1_Tick;

		}    


		private void mySerialConnection_WriteLine(object sender, string str)
		{
			mySerialConnection.Stream.WriteLine(str);
		}

		private void view_MainFormViewLoad(object sender, EventArgs e)
		{
			// The connection dialog is shown before the main form is displayed to the user.
			ShowConnectionControl();
		}

		private void view_exitToolStripMenuItemClick(object sender, EventArgs e)
		{
			view.Close(true);					//true force close
		}


		/// <summary>
		/// When prompting, cancelling the save-settings dialog keeps the form open; any other
		/// result lets it close.
		/// </summary>
		private void view_MainFormClosing(object sender, FormClosingEventArgs e)
		{
			if (view.PromptBeforeClose)
			{
				e.Cancel = ShowSaveSettingsControl();
			}
			else
			{
				e.Cancel = false;
			}           
		}

		private bool ShowSaveSettingsControl()
		{
			// Disposed by the using block once its dialog result has been read.
			using (SaveSettingsControlView SettingsControl = new SaveSettingsControlView(mySerialConnection))
			{
				SettingsControl.StartPosition = FormStartPosition.CenterParent;
				SettingsControl.ShowInTaskbar = false;
				DialogResult dr = SettingsControl.ShowDialog();

				if (dr == DialogResult.Cancel)
				{
					return true;        //return true to cancel close                       
				}
				else
				{
					return false;       //return false to not cancel close        
				}
			}
		}

		private void view_buttonHomeClick(object sender, EventArgs e)
		{
			// The current control may veto leaving by returning Cancel; otherwise a new launch pad
			// is built from scratch.
			DialogResult dr = CurrentControl.CloseControl();
			if (dr != DialogResult.Cancel)
				ShowLaunchPadControl();
		}

		private void view_buttonBackClick(object sender, EventArgs e)
		{
			ShowPreviousControl();
		}





		/// <summary>
		/// Behaves the same as Home, because every screen other than the launch pad is opened
		/// directly from it, so "previous" is always the launch pad.
		/// </summary>
		private void ShowPreviousControl()
		{
			DialogResult dr = CurrentControl.CloseControl();
			if (dr != DialogResult.Cancel)
				ShowLaunchPadControl();
		}

		/// <summary>
		/// Builds a new launch pad on each call and subscribes all of its button handlers. Back is
		/// disabled because the launch pad is the root screen. The previous control is not closed
		/// here; callers have already done that.
		/// </summary>
		private void ShowLaunchPadControl()
		{
			LaunchPadControlView LaunchPadControl = new LaunchPadControlView();
			LaunchPadControl.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			LaunchPadControl.buttonReceiverInfoClick += launchPad_buttonReceiverInfoClick;
			LaunchPadControl.buttonHeadingInfoClick += launchPad_buttonHeadingInfoClick;
			LaunchPadControl.buttonPositionInfoClick += launchPad_buttonPositionInfoClick;
			LaunchPadControl.buttonSatelliteInfoClick += launchPad_buttonSatelliteInfoClick;
            LaunchPadControl.buttonSBASInfoClick += launchPad_buttonSBASInfoClick;
            LaunchPadControl.buttonBeaconInfoClick += launchPad_buttonBeaconInfoClick;
			LaunchPadControl.buttonLBandInfoClick += launchPad_buttonLBandInfoClick;
			LaunchPadControl.buttonAboutClick += launchPad_buttonAboutClick;
			LaunchPadControl.buttonHeadingConfigClick += launchPad_buttonHeadingConfigClick;
			LaunchPadControl.buttonPositioningConfigClick += launchPad_buttonPositioningConfigClick;
			LaunchPadControl.buttonDGPSConfigClick += launchPad_buttonDGPSConfigClick;
			LaunchPadControl.buttonMessagesConfigClick += launchPad_buttonMessagesConfigClick;
			LaunchPadControl.buttonReceiverConfigClick += launchPad_buttonReceiverConfigClick;
			LaunchPadControl.buttonTerminalConfigClick += launchPad_buttonTerminalConfigClick;
			LaunchPadControl.buttonDiagnosticsConfigClick += launchPad_buttonDiagnosticsConfigClick;

            view.panelControls_Controls.Clear();
            view.panelControls_Controls.Add(LaunchPadControl);
			view.panelControls_Focus();
			view.buttonBack_Enabled = false;

			CurrentControl = LaunchPadControl;
			CurrentControlType = ControlTypes.LaunchPad;
		}


		private void ShowConnectionControl()
		{
			// The dialog receives alCANRxList by reference.
			ConnectionControlView ConnectionControl = new ConnectionControlView(ref alCANRxList);
			ConnectionControl.Name = "Connect";
			// The title is the application name followed by the assembly version.
			ConnectionControl.Text = SharedResources.ApplicationNameVector + " " + 
                this.GetType().Assembly.GetName().Version.ToString();
			ConnectionControl.Dock = DockStyle.Fill;
			ConnectionControl.StartPosition = FormStartPosition.CenterScreen;

			// The main form stays hidden while the modal dialog runs, and is shown again only if
			// the user did not choose to exit.
			view.Hide();

			ConnectionControl.ShowDialog();
			// Taken whatever the dialog result was, so it is set before the exit check below.
			mySerialConnection = ConnectionControl.SerialConnection;

			if (ConnectionControl.FormDialogResult == FormDialogResult.ExitApplication)
			{
				// Uses the non-forcing close, unlike the Exit menu item, which passes true.
				view.Close(false);
			}
			else
			{
				ShowLaunchPadControl();
				view.Show();
			}
			// Disposed only after its SerialConnection and FormDialogResult have been read.
			ConnectionControl.Dispose();
		}


		/// <summary>
		/// Every launch pad handler follows this pattern: create the view, enable Back, replace the
		/// panel contents, close the previous control, then record the new control and its type.
		/// </summary>
		private void launchPad_buttonReceiverInfoClick(object sender, EventArgs e)
		{
			ReceiverInfoControlView ReceiverInfoControl = new ReceiverInfoControlView();
			ReceiverInfoControl.Anchor = AnchorStyles.Top | AnchorStyles.Left;

			//Needs to switch displays
			view.buttonBack_Enabled = true;
            view.panelControls_Controls.Clear();
            view.panelControls_Controls.Add(ReceiverInfoControl);
			view.panelControls_Focus();
			// Closing happens after the new view is already in the panel, and its DialogResult is
			// ignored, so unlike Home and Back, this switch cannot be vetoed.
			CurrentControl.CloseControl();

			CurrentControl = ReceiverInfoControl;
			CurrentControlType = ControlTypes.ReceiverInfo;
		}

		private void launchPad_buttonHeadingInfoClick(object sender, EventArgs e)
		{
			// Controls that talk to the receiver get mySerialConnection; ReceiverInfo, LBand,
			// Beacon, About and Diagnostics are built without it.
			HeadingInfoControlView HPRInfoControl = new HeadingInfoControlView(mySerialConnection);
			HPRInfoControl.Anchor = AnchorStyles.Top | AnchorStyles.Left;

			//Needs to switch displays
			view.buttonBack_Enabled = true;
			view.panelControls_Controls.Clear();
			view.panelControls_Controls.Add(HPRInfoControl);
			view.panelControls_Focus();
			CurrentControl.CloseControl();

			CurrentControl = HPRInfoControl;
			CurrentControlType = ControlTypes.HeadingInfo;
		}

		private void launchPad_buttonPositionInfoClick(object sender, EventArgs e)
		{
			PositionInfoControlView PositioningInfoControl = new PositionInfoControlView(mySerialConnection);
			PositioningInfoControl.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			// Only this view and the diagnostics view are also sized to the panel, rather than
			// relying on their anchor alone.
			PositioningInfoControl.Size = view.panelControls_Size;

			//Needs to switch displays
			view.buttonBack_Enabled = true;
            view.panelControls_Controls.Clear();
            view.panelControls_Controls.Add(PositioningInfoControl);
			view.panelControls_Focus();
			CurrentControl.CloseControl();

			CurrentControl = PositioningInfoControl;
			CurrentControlType = ControlTypes.PositionInfo;
		}

		private void launchPad_buttonSatelliteInfoClick(object sender, EventArgs e)
		{
			SatellitesInfoControlView SatellitesInfoControl = new SatellitesInfoControlView(mySerialConnection);
			SatellitesInfoControl.Anchor = AnchorStyles.Top | AnchorStyles.Left;

            //Needs to switch displays
            view.buttonBack_Enabled = true;
			view.panelControls_Controls.Clear();
			view.panelControls_Controls.Add(SatellitesInfoControl);
			view.panelControls_Focus();
			CurrentControl.CloseControl();

			CurrentControl = SatellitesInfoControl;
			CurrentControlType = ControlTypes.SatellitesInfo;
		}

		private void launchPad_buttonLBandInfoClick(object sender, EventArgs e)
		{
			LBandInfoControlView LBandInfoControl = new LBandInfoControlView();
			LBandInfoControl.Anchor = AnchorStyles.Top | AnchorStyles.Left;

			//Needs to switch displays
			view.buttonBack_Enabled = true;
			view.panelControls_Controls.Clear();
			view.panelControls_Controls.Add(LBandInfoControl);
			view.panelControls_Focus();
			CurrentControl.CloseControl();

			CurrentControl = LBandInfoControl;
			CurrentControlType = ControlTypes.LBandInfo;
		}

		private void launchPad_buttonBeaconInfoClick(object sender, EventArgs e)
		{
			BeaconInfoControlView BeaconInfoControl = new BeaconInfoControlView();
			BeaconInfoControl.Anchor = AnchorStyles.Top | AnchorStyles.Left;

			//Needs to switch displays
			view.buttonBack_Enabled = true;
			view.panelControls_Controls.Clear();
			view.panelControls_Controls.Add(BeaconInfoControl);
			view.panelControls_Focus();
			CurrentControl.CloseControl();

			CurrentControl = BeaconInfoControl;
			CurrentControlType = ControlTypes.BeaconInfo;
		}

        private void launchPad_buttonSBASInfoClick(object sender, EventArgs e)
        {
            SBASInfoControlView SBASInfoControl = new SBASInfoControlView(mySerialConnection);
            SBASInfoControl.Anchor = AnchorStyles.Top | AnchorStyles.Left;

            //Needs to switch displays
            view.buttonBack_Enabled = true;
            view.panelControls_Controls.Clear();
            view.panelControls_Controls.Add(SBASInfoControl);
            view.panelControls_Focus();
            CurrentControl.CloseControl();

            CurrentControl = SBASInfoControl;
            CurrentControlType = ControlTypes.SBASInfo;
        }

		private void launchPad_buttonAboutClick(object sender, EventArgs e)
		{
			AboutControlView AboutInfoControl = new AboutControlView();
			AboutInfoControl.Anchor = AnchorStyles.Top | AnchorStyles.Left;

			//Needs to switch displays
			view.buttonBack_Enabled = true;
			view.panelControls_Controls.Clear();
			view.panelControls_Controls.Add(AboutInfoControl);
			view.panelControls_Focus();
			CurrentControl.CloseControl();


			CurrentControl = AboutInfoControl;
			CurrentControlType = ControlTypes.AboutInfo;
		}

		private void launchPad_buttonHeadingConfigClick(object sender, EventArgs e)
		{
			HeadingConfigControlView HeadingConfigControl = new HeadingConfigControlView(mySerialConnection);
			HeadingConfigControl.Anchor = AnchorStyles.Top | AnchorStyles.Left;

			//Needs to switch displays
			view.buttonBack_Enabled = true;
			view.panelControls_Controls.Clear();
			view.panelControls_Controls.Add(HeadingConfigControl);
			view.panelControls_Focus();
			CurrentControl.CloseControl();

			CurrentControl = HeadingConfigControl;
			CurrentControlType = ControlTypes.HeadingConfig;
		}

		private void launchPad_buttonPositioningConfigClick(object sender, EventArgs e)
		{
			PositioningConfigControlView PositioningConfigControl = new PositioningConfigControlView(mySerialConnection);
			PositioningConfigControl.Anchor = AnchorStyles.Top | AnchorStyles.Left;

			//Needs to switch displays
			view.buttonBack_Enabled = true;
			view.panelControls_Controls.Clear();
			view.panelControls_Controls.Add(PositioningConfigControl);
			view.panelControls_Focus();
			CurrentControl.CloseControl();

			CurrentControl = PositioningConfigControl;
			CurrentControlType = ControlTypes.PositioningConfig;
		}

		private void launchPad_buttonDGPSConfigClick(object sender, EventArgs e)
		{
			DGPSConfigControlView DGPSConfigControl = new DGPSConfigControlView(mySerialConnection);
			DGPSConfigControl.Anchor = AnchorStyles.Top | AnchorStyles.Left;

			//Needs to switch displays
			view.buttonBack_Enabled = true;
			view.panelControls_Controls.Clear();
			view.panelControls_Controls.Add(DGPSConfigControl);
			view.panelControls_Focus();
			CurrentControl.CloseControl();

			CurrentControl = DGPSConfigControl;
			CurrentControlType = ControlTypes.DGPSConfig;
		}

		private void launchPad_buttonMessagesConfigClick(object sender, EventArgs e)
		{
			MessagesConfigControlView MessagesConfigControl = new MessagesConfigControlView(mySerialConnection);
			MessagesConfigControl.Anchor = AnchorStyles.Top | AnchorStyles.Left;

			//Needs to switch displays
			view.buttonBack_Enabled = true;
			view.panelControls_Controls.Clear();
			view.panelControls_Controls.Add(MessagesConfigControl);
			view.panelControls_Focus();
			CurrentControl.CloseControl();

			CurrentControl = MessagesConfigControl;
			CurrentControlType = ControlTypes.MessagesConfig;
		}

		private void launchPad_buttonReceiverConfigClick(object sender, EventArgs e)
		{
			ReceiverConfigControlView ReceiverConfigControl = new ReceiverConfigControlView(mySerialConnection);
			ReceiverConfigControl.Anchor = AnchorStyles.Top | AnchorStyles.Left;

			// A receiver reset raised by this view ends the session; see
			// ReceiverControl_ReceiverReset.
			ReceiverConfigControl.ReceiverReset += ReceiverControl_ReceiverReset;

			//Needs to switch displays
			view.buttonBack_Enabled = true;
			view.panelControls_Controls.Clear();
			view.panelControls_Controls.Add(ReceiverConfigControl);
			view.panelControls_Focus();
			CurrentControl.CloseControl();

			CurrentControl = ReceiverConfigControl;
			CurrentControlType = ControlTypes.ReceiverConfig;
		}

		/// <summary>
		/// Closes the serial stream first, then closes the main form with the non-forcing close.
		/// </summary>
		private void ReceiverControl_ReceiverReset(object sender, EventArgs e)
		{
			mySerialConnection.Stream.Close();
			view.Close(false);
		}


		private void launchPad_buttonTerminalConfigClick(object sender, EventArgs e)
		{
			TerminalConfigControlView TerminalConfigControl = new TerminalConfigControlView(mySerialConnection);
			TerminalConfigControl.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            // Clears the shared pause flag so the terminal starts unpaused each time it is opened.
            db.PauseTerminal = false;

			//Needs to switch displays
			view.buttonBack_Enabled = true;
			view.panelControls_Controls.Clear();
			view.panelControls_Controls.Add(TerminalConfigControl);
			view.panelControls_Focus();
			CurrentControl.CloseControl();

			CurrentControl = TerminalConfigControl;
			CurrentControlType = ControlTypes.Terminal;
		}

		private void launchPad_buttonDiagnosticsConfigClick(object sender, EventArgs e)
		{
			DiagnosticsConfigControlView DiagnosticsConfigControl = new DiagnosticsConfigControlView();
			DiagnosticsConfigControl.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			DiagnosticsConfigControl.Size = view.panelControls_Size;

			//Needs to switch displays
			view.buttonBack_Enabled = true;
            view.panelControls_Controls.Clear();
            view.panelControls_Controls.Add(DiagnosticsConfigControl);
			view.panelControls_Focus();
			CurrentControl.CloseControl();

			CurrentControl = DiagnosticsConfigControl;
			CurrentControlType = ControlTypes.DiagnosticsConfig;
		}


		/// <summary>
		/// Runs only for a real connection: not in demo mode, in full PocketMax mode, and after a
		/// serial connection has been set.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{

            if(!db.runningInDemoMode &&    //Only do the following if we are not running in demo mode
                db.runningInFullPocketMax && mySerialConnection != null)  // And we are really running in full PocketMax mode
            {
                // While the terminal is shown, the stream's connection timer is reset on every
                // tick.
                if (CurrentControlType == ControlTypes.Terminal)
                {
                    mySerialConnection.Stream.ResetConnectionTimer();
                }
 
                if (!requestedMessages)
                {
                    TimeSpan ts = mySerialConnection.Stream.TimeSinceDataReceived;

                    // For example, 5 seconds of silence with requestedMessages false triggers the
                    // request once; later silent ticks skip it until the flag is cleared.
                    if (ts.TotalSeconds > 4)
                    {
                        // The timer is stopped during the buffer clear and message setup, and the
                        // update panel is brought to the front for that time, so no other tick
                        // starts in the middle.
                        timer1.Enabled = false;
                        view.panelUpdate_BringToFront();
                        mySerialConnection.Processor.ClearSerialBuffer();
                        mySerialConnection.Configurator.SetupRequiredMessages(false);
                        view.panelUpdate_SendToBack();
                        requestedMessages = true;
                        timer1.Enabled = true;
                    }
                }
            

				// No new messages in 15 seconds
				if (!mySerialConnection.Stream.IgnoreTimeout)   //Normally we timeout and do the following....
					if (mySerialConnection.Stream.TimeSinceDataReceived.TotalSeconds > 15)
					{
						// Stopped while the modal dialog is open, because ShowDialog keeps pumping
						// messages and this timer would otherwise keep ticking and could open
						// another dialog.
						timer1.Enabled = false;

						ConnectionTimeoutControlView ConnectionTimeoutControl = new ConnectionTimeoutControlView(mySerialConnection);
						ConnectionTimeoutControl.StartPosition = FormStartPosition.CenterParent;
						ConnectionTimeoutControl.ShowDialog();

						if (ConnectionTimeoutControl.FormDialogResult == FormDialogResult.Disconnect)
						{
							// Runs the connection flow again, which replaces mySerialConnection
							// and rebuilds the launch pad.
							ShowConnectionControl();
						}

						ConnectionTimeoutControl.Dispose();

						// Cleared so that the required messages are requested again on the
						// recovered or new connection.
						requestedMessages = false;
						timer1.Enabled = true;
					}
			}
			
		}


	}
}
