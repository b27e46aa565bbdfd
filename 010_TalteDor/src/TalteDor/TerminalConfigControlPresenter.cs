/*
 * Runs a serial terminal panel: it sends typed commands and 24 configurable hot-key strings to the
 * serial stream that the view exposes, and it shows the terminal text held by the GPSDatabase
 * singleton. The presenter subscribes to view events and to change events on the database, so
 * checkbox states and the status label follow the database flags in both directions. It also
 * copies every hot-key name and value text box into the HotKeyRegistryHandler singleton. A 200 ms
 * timer makes two configurator calls once, on its first tick, and after that refreshes the
 * terminal text box from the database unless the terminal is paused. Disposing the view detaches
 * the database handlers and stops the timer.
 */
namespace TalteDor
{
    using System;
    using System.Linq;
    using System.Windows.Forms;

    using CommonCode;

    using PM3;

    /// <summary>
    /// Passive-view presenter: all control state is read and written through
    /// ITerminalConfigControlView properties, and every user action arrives as a view event wired
    /// in the constructor. The view therefore holds no logic, and the presenter never touches
    /// WinForms controls directly, apart from the Invoke marshalling for one database event.
    /// </summary>
    public class TerminalConfigControlPresenter
    {
        /// <summary>
        /// The single view this presenter drives, set once in the constructor. Every handler below
        /// reads from it or writes to it, and OnWriteLine reaches the serial connection through it.
        /// </summary>
        private ITerminalConfigControlView view;
        /// <summary>
        /// Shared singleton, so any flag written here (PauseTerminal, VerboseTerminalEnabled,
        /// JshowMessagesUpdateEnabled) is seen by every other user of GPSDatabase.Instance. It
        /// outlives this presenter, which is why its events must be unsubscribed when the view is
        /// disposed.
        /// </summary>
        private GPSDatabase db = GPSDatabase.Instance;
        /// <summary>
        /// Shared singleton holding the 24 hot-key name/value pairs (slots 1 to 6 on levels 1 to
        /// 4). The presenter seeds the text boxes from it and writes every edit back into it, and
        /// the button handlers read values from it rather than from the text boxes.
        /// </summary>
        private HotKeyRegistryHandler hotKeys = HotKeyRegistryHandler.Instance;
        /// <summary>
        /// System.Windows.Forms.Timer, because only that namespace's Timer is imported. Its Tick
        /// runs on the UI thread, so timer1_Tick can set view properties without marshalling.
        /// </summary>
        private Timer timer1 = new Timer();
        /// <summary>
        /// Gate checked on every tick. Disposal clears this flag and releases timer1.
        /// </summary>
        private bool TimerEnabled;

        /// <summary>
        /// False until the first tick has made the configurator calls and cleared the terminal
        /// data; after that it stays true, so that block runs at most once per presenter.
        /// </summary>
        private bool configuredMessages = false;

        /// <summary>
        /// Wires the presenter to the view and the database, fills the hot-key text boxes from the
        /// registry, pushes those values through the TextChanged handlers, subscribes those
        /// handlers, and starts the refresh timer. The order matters: text is assigned before the
        /// TextChanged subscriptions, so the 48 assignments do not reach the presenter's handlers,
        /// and the explicit handler calls then sync the button captions once.
        /// </summary>
        public TerminalConfigControlPresenter(ITerminalConfigControlView View)
        {
            this.view = View;

            // Subscribed first so that cleanup is tied to the control's lifetime;
            // view_ControlDisposed undoes the three database subscriptions made below.
            this.view.ControlDisposed += this.view_ControlDisposed;

            // Command-entry, pause and checkbox events; each handler pushes one view value into
            // the database or out to the serial stream.
            this.view.buttonCommandSendClick += this.view_buttonCommandSendClick;
            this.view.buttonTerminalPauseClick += this.view_buttonTerminalPauseClick;
            this.view.ControlLoad += this.view_ControlLoad;
            this.view.checkBoxJShowUpdateEnabledClick += this.view_checkBoxJShowUpdateEnabledClick;
            this.view.checkBoxVerboseTerminalEnabledClick += this.view_checkBoxVerboseTerminalEnabledClick;

            // Database-to-view direction: these handlers update the checkboxes and status label
            // when the shared flags change, including changes made by other code.
            this.db.JshowMessagesUpdateEnabledChanged += this.db_JshowMessagesUpdateEnabledChanged;
            this.db.VerboseTerminalEnabledChanged += this.db_VerboseTerminalEnabledChanged;
            this.db.SaveStatusStringChanged += this.db_SaveStatusStringChanged;

            // Name text boxes take the stored captions for the six slots of level 1; levels 2 to 4
            // follow the same pattern below.
            this.view.textBoxName1Lvl1_Text = this.hotKeys.HotKeyName1Lvl1;
            this.view.textBoxName2Lvl1_Text = this.hotKeys.HotKeyName2Lvl1;
            this.view.textBoxName3Lvl1_Text = this.hotKeys.HotKeyName3Lvl1;
            this.view.textBoxName4Lvl1_Text = this.hotKeys.HotKeyName4Lvl1;
            this.view.textBoxName5Lvl1_Text = this.hotKeys.HotKeyName5Lvl1;
            this.view.textBoxName6Lvl1_Text = this.hotKeys.HotKeyName6Lvl1;

            this.view.textBoxName1Lvl2_Text = this.hotKeys.HotKeyName1Lvl2;
            this.view.textBoxName2Lvl2_Text = this.hotKeys.HotKeyName2Lvl2;
            this.view.textBoxName3Lvl2_Text = this.hotKeys.HotKeyName3Lvl2;
            this.view.textBoxName4Lvl2_Text = this.hotKeys.HotKeyName4Lvl2;
            this.view.textBoxName5Lvl2_Text = this.hotKeys.HotKeyName5Lvl2;
            this.view.textBoxName6Lvl2_Text = this.hotKeys.HotKeyName6Lvl2;

            this.view.textBoxName1Lvl3_Text = this.hotKeys.HotKeyName1Lvl3;
            this.view.textBoxName2Lvl3_Text = this.hotKeys.HotKeyName2Lvl3;
            this.view.textBoxName3Lvl3_Text = this.hotKeys.HotKeyName3Lvl3;
            this.view.textBoxName4Lvl3_Text = this.hotKeys.HotKeyName4Lvl3;
            this.view.textBoxName5Lvl3_Text = this.hotKeys.HotKeyName5Lvl3;
            this.view.textBoxName6Lvl3_Text = this.hotKeys.HotKeyName6Lvl3;

            this.view.textBoxName1Lvl4_Text = this.hotKeys.HotKeyName1Lvl4;
            this.view.textBoxName2Lvl4_Text = this.hotKeys.HotKeyName2Lvl4;
            this.view.textBoxName3Lvl4_Text = this.hotKeys.HotKeyName3Lvl4;
            this.view.textBoxName4Lvl4_Text = this.hotKeys.HotKeyName4Lvl4;
            this.view.textBoxName5Lvl4_Text = this.hotKeys.HotKeyName5Lvl4;
            this.view.textBoxName6Lvl4_Text = this.hotKeys.HotKeyName6Lvl4;

            // Value text boxes take the stored command strings, which the matching buttons send
            // when clicked.
            this.view.textBoxValue1Lvl1_Text = this.hotKeys.HotKeyValue1Lvl1;
            this.view.textBoxValue2Lvl1_Text = this.hotKeys.HotKeyValue2Lvl1;
            this.view.textBoxValue3Lvl1_Text = this.hotKeys.HotKeyValue3Lvl1;
            this.view.textBoxValue4Lvl1_Text = this.hotKeys.HotKeyValue4Lvl1;
            this.view.textBoxValue5Lvl1_Text = this.hotKeys.HotKeyValue5Lvl1;
            this.view.textBoxValue6Lvl1_Text = this.hotKeys.HotKeyValue6Lvl1;

            this.view.textBoxValue1Lvl2_Text = this.hotKeys.HotKeyValue1Lvl2;
            this.view.textBoxValue2Lvl2_Text = this.hotKeys.HotKeyValue2Lvl2;
            this.view.textBoxValue3Lvl2_Text = this.hotKeys.HotKeyValue3Lvl2;
            this.view.textBoxValue4Lvl2_Text = this.hotKeys.HotKeyValue4Lvl2;
            this.view.textBoxValue5Lvl2_Text = this.hotKeys.HotKeyValue5Lvl2;
            this.view.textBoxValue6Lvl2_Text = this.hotKeys.HotKeyValue6Lvl2;

            this.view.textBoxValue1Lvl3_Text = this.hotKeys.HotKeyValue1Lvl3;
            this.view.textBoxValue2Lvl3_Text = this.hotKeys.HotKeyValue2Lvl3;
            this.view.textBoxValue3Lvl3_Text = this.hotKeys.HotKeyValue3Lvl3;
            this.view.textBoxValue4Lvl3_Text = this.hotKeys.HotKeyValue4Lvl3;
            this.view.textBoxValue5Lvl3_Text = this.hotKeys.HotKeyValue5Lvl3;
            this.view.textBoxValue6Lvl3_Text = this.hotKeys.HotKeyValue6Lvl3;

            this.view.textBoxValue1Lvl4_Text = this.hotKeys.HotKeyValue1Lvl4;
            this.view.textBoxValue2Lvl4_Text = this.hotKeys.HotKeyValue2Lvl4;
            this.view.textBoxValue3Lvl4_Text = this.hotKeys.HotKeyValue3Lvl4;
            this.view.textBoxValue4Lvl4_Text = this.hotKeys.HotKeyValue4Lvl4;
            this.view.textBoxValue5Lvl4_Text = this.hotKeys.HotKeyValue5Lvl4;
            this.view.textBoxValue6Lvl4_Text = this.hotKeys.HotKeyValue6Lvl4;

            // Calling the handlers directly (sender and e are unused, so null is accepted) copies
            // each name onto its button caption and writes each name back into the registry.
            // Without these calls the buttons would keep their design-time captions until the user
            // edits a name.
            this.view_textBoxName1Lvl1TextChanged(null, null);
            this.view_textBoxName2Lvl1TextChanged(null, null);
            this.view_textBoxName3Lvl1TextChanged(null, null);
            this.view_textBoxName4Lvl1TextChanged(null, null);
            this.view_textBoxName5Lvl1TextChanged(null, null);
            this.view_textBoxName6Lvl1TextChanged(null, null);
            this.view_textBoxName1Lvl2TextChanged(null, null);
            this.view_textBoxName2Lvl2TextChanged(null, null);
            this.view_textBoxName3Lvl2TextChanged(null, null);
            this.view_textBoxName4Lvl2TextChanged(null, null);
            this.view_textBoxName5Lvl2TextChanged(null, null);
            this.view_textBoxName6Lvl2TextChanged(null, null);
            this.view_textBoxName1Lvl3TextChanged(null, null);
            this.view_textBoxName2Lvl3TextChanged(null, null);
            this.view_textBoxName3Lvl3TextChanged(null, null);
            this.view_textBoxName4Lvl3TextChanged(null, null);
            this.view_textBoxName5Lvl3TextChanged(null, null);
            this.view_textBoxName6Lvl3TextChanged(null, null);
            this.view_textBoxName1Lvl4TextChanged(null, null);
            this.view_textBoxName2Lvl4TextChanged(null, null);
            this.view_textBoxName3Lvl4TextChanged(null, null);
            this.view_textBoxName4Lvl4TextChanged(null, null);
            this.view_textBoxName5Lvl4TextChanged(null, null);
            this.view_textBoxName6Lvl4TextChanged(null, null);
            // The value handlers only write the text box value back into the registry, so these
            // calls leave the stored values as the text boxes now show them.
            this.view_textBoxValue1Lvl1TextChanged(null, null);
            this.view_textBoxValue2Lvl1TextChanged(null, null);
            this.view_textBoxValue3Lvl1TextChanged(null, null);
            this.view_textBoxValue4Lvl1TextChanged(null, null);
            this.view_textBoxValue5Lvl1TextChanged(null, null);
            this.view_textBoxValue6Lvl1TextChanged(null, null);
            this.view_textBoxValue1Lvl2TextChanged(null, null);
            this.view_textBoxValue2Lvl2TextChanged(null, null);
            this.view_textBoxValue3Lvl2TextChanged(null, null);
            this.view_textBoxValue4Lvl2TextChanged(null, null);
            this.view_textBoxValue5Lvl2TextChanged(null, null);
            this.view_textBoxValue6Lvl2TextChanged(null, null);
            this.view_textBoxValue1Lvl3TextChanged(null, null);
            this.view_textBoxValue2Lvl3TextChanged(null, null);
            this.view_textBoxValue3Lvl3TextChanged(null, null);
            this.view_textBoxValue4Lvl3TextChanged(null, null);
            this.view_textBoxValue5Lvl3TextChanged(null, null);
            this.view_textBoxValue6Lvl3TextChanged(null, null);
            this.view_textBoxValue1Lvl4TextChanged(null, null);
            this.view_textBoxValue2Lvl4TextChanged(null, null);
            this.view_textBoxValue3Lvl4TextChanged(null, null);
            this.view_textBoxValue4Lvl4TextChanged(null, null);
            this.view_textBoxValue5Lvl4TextChanged(null, null);
            this.view_textBoxValue6Lvl4TextChanged(null, null);

            // Each of the 24 buttons is bound to its own handler, which sends that slot's stored
            // value.
            this.view.button1Lvl1Click += this.view_button1Lvl1Click;
            this.view.button2Lvl1Click += this.view_button2Lvl1Click;
            this.view.button3Lvl1Click += this.view_button3Lvl1Click;
            this.view.button4Lvl1Click += this.view_button4Lvl1Click;
            this.view.button5Lvl1Click += this.view_button5Lvl1Click;
            this.view.button6Lvl1Click += this.view_button6Lvl1Click;

            this.view.button1Lvl2Click += this.view_button1Lvl2Click;
            this.view.button2Lvl2Click += this.view_button2Lvl2Click;
            this.view.button3Lvl2Click += this.view_button3Lvl2Click;
            this.view.button4Lvl2Click += this.view_button4Lvl2Click;
            this.view.button5Lvl2Click += this.view_button5Lvl2Click;
            this.view.button6Lvl2Click += this.view_button6Lvl2Click;

            this.view.button1Lvl3Click += this.view_button1Lvl3Click;
            this.view.button2Lvl3Click += this.view_button2Lvl3Click;
            this.view.button3Lvl3Click += this.view_button3Lvl3Click;
            this.view.button4Lvl3Click += this.view_button4Lvl3Click;
            this.view.button5Lvl3Click += this.view_button5Lvl3Click;
            this.view.button6Lvl3Click += this.view_button6Lvl3Click;

            this.view.button1Lvl4Click += this.view_button1Lvl4Click;
            this.view.button2Lvl4Click += this.view_button2Lvl4Click;
            this.view.button3Lvl4Click += this.view_button3Lvl4Click;
            this.view.button4Lvl4Click += this.view_button4Lvl4Click;
            this.view.button5Lvl4Click += this.view_button5Lvl4Click;
            this.view.button6Lvl4Click += this.view_button6Lvl4Click;

            // Subscribed only after the seeding above, so from here on every user edit to a name
            // updates both the registry and the button caption.
            this.view.textBoxName1Lvl1TextChanged += this.view_textBoxName1Lvl1TextChanged;
            this.view.textBoxName2Lvl1TextChanged += this.view_textBoxName2Lvl1TextChanged;
            this.view.textBoxName3Lvl1TextChanged += this.view_textBoxName3Lvl1TextChanged;
            this.view.textBoxName4Lvl1TextChanged += this.view_textBoxName4Lvl1TextChanged;
            this.view.textBoxName5Lvl1TextChanged += this.view_textBoxName5Lvl1TextChanged;
            this.view.textBoxName6Lvl1TextChanged += this.view_textBoxName6Lvl1TextChanged;

            this.view.textBoxName1Lvl2TextChanged += this.view_textBoxName1Lvl2TextChanged;
            this.view.textBoxName2Lvl2TextChanged += this.view_textBoxName2Lvl2TextChanged;
            this.view.textBoxName3Lvl2TextChanged += this.view_textBoxName3Lvl2TextChanged;
            this.view.textBoxName4Lvl2TextChanged += this.view_textBoxName4Lvl2TextChanged;
            this.view.textBoxName5Lvl2TextChanged += this.view_textBoxName5Lvl2TextChanged;
            this.view.textBoxName6Lvl2TextChanged += this.view_textBoxName6Lvl2TextChanged;

            this.view.textBoxName1Lvl3TextChanged += this.view_textBoxName1Lvl3TextChanged;
            this.view.textBoxName2Lvl3TextChanged += this.view_textBoxName2Lvl3TextChanged;
            this.view.textBoxName3Lvl3TextChanged += this.view_textBoxName3Lvl3TextChanged;
            this.view.textBoxName4Lvl3TextChanged += this.view_textBoxName4Lvl3TextChanged;
            this.view.textBoxName5Lvl3TextChanged += this.view_textBoxName5Lvl3TextChanged;
            this.view.textBoxName6Lvl3TextChanged += this.view_textBoxName6Lvl3TextChanged;

            this.view.textBoxName1Lvl4TextChanged += this.view_textBoxName1Lvl4TextChanged;
            this.view.textBoxName2Lvl4TextChanged += this.view_textBoxName2Lvl4TextChanged;
            this.view.textBoxName3Lvl4TextChanged += this.view_textBoxName3Lvl4TextChanged;
            this.view.textBoxName4Lvl4TextChanged += this.view_textBoxName4Lvl4TextChanged;
            this.view.textBoxName5Lvl4TextChanged += this.view_textBoxName5Lvl4TextChanged;
            this.view.textBoxName6Lvl4TextChanged += this.view_textBoxName6Lvl4TextChanged;

            // From here on every edit to a value updates the registry immediately; the button
            // reads that stored value when clicked.
            this.view.textBoxValue1Lvl1TextChanged += this.view_textBoxValue1Lvl1TextChanged;
            this.view.textBoxValue2Lvl1TextChanged += this.view_textBoxValue2Lvl1TextChanged;
            this.view.textBoxValue3Lvl1TextChanged += this.view_textBoxValue3Lvl1TextChanged;
            this.view.textBoxValue4Lvl1TextChanged += this.view_textBoxValue4Lvl1TextChanged;
            this.view.textBoxValue5Lvl1TextChanged += this.view_textBoxValue5Lvl1TextChanged;
            this.view.textBoxValue6Lvl1TextChanged += this.view_textBoxValue6Lvl1TextChanged;

            this.view.textBoxValue1Lvl2TextChanged += this.view_textBoxValue1Lvl2TextChanged;
            this.view.textBoxValue2Lvl2TextChanged += this.view_textBoxValue2Lvl2TextChanged;
            this.view.textBoxValue3Lvl2TextChanged += this.view_textBoxValue3Lvl2TextChanged;
            this.view.textBoxValue4Lvl2TextChanged += this.view_textBoxValue4Lvl2TextChanged;
            this.view.textBoxValue5Lvl2TextChanged += this.view_textBoxValue5Lvl2TextChanged;
            this.view.textBoxValue6Lvl2TextChanged += this.view_textBoxValue6Lvl2TextChanged;

            this.view.textBoxValue1Lvl3TextChanged += this.view_textBoxValue1Lvl3TextChanged;
            this.view.textBoxValue2Lvl3TextChanged += this.view_textBoxValue2Lvl3TextChanged;
            this.view.textBoxValue3Lvl3TextChanged += this.view_textBoxValue3Lvl3TextChanged;
            this.view.textBoxValue4Lvl3TextChanged += this.view_textBoxValue4Lvl3TextChanged;
            this.view.textBoxValue5Lvl3TextChanged += this.view_textBoxValue5Lvl3TextChanged;
            this.view.textBoxValue6Lvl3TextChanged += this.view_textBoxValue6Lvl3TextChanged;

            this.view.textBoxValue1Lvl4TextChanged += this.view_textBoxValue1Lvl4TextChanged;
            this.view.textBoxValue2Lvl4TextChanged += this.view_textBoxValue2Lvl4TextChanged;
            this.view.textBoxValue3Lvl4TextChanged += this.view_textBoxValue3Lvl4TextChanged;
            this.view.textBoxValue4Lvl4TextChanged += this.view_textBoxValue4Lvl4TextChanged;
            this.view.textBoxValue5Lvl4TextChanged += this.view_textBoxValue5Lvl4TextChanged;
            this.view.textBoxValue6Lvl4TextChanged += this.view_textBoxValue6Lvl4TextChanged;

            // The timer is started here, and the gate flag is set, before the interval and handler
            // are assigned; the first tick follows once the message loop runs.
            this.timer1.Enabled = true;
            this.TimerEnabled = true;
            // 200 ms gives five refreshes of the terminal text box per second.
            this.timer1.Interval = 200;
            this.timer1.Tick += this.timer1_Tick;
        }

        /// <summary>
        /// On load, only the JShow checkbox is initialised from the database, by running its change
        /// handler with null arguments.
        /// </summary>
        private void view_ControlLoad(object sender, System.EventArgs e)
        {
            this.db_JshowMessagesUpdateEnabledChanged(null, null);
        }

        /// <summary>
        /// Shows the database's current save status string in the status label each time the
        /// database reports that it changed.
        /// </summary>
        private void db_SaveStatusStringChanged(object sender, System.EventArgs e)
        {
            this.view.labelStatus_Text = this.db.SaveStatusString;
        }

        /// <summary>
        /// View-to-database direction for the verbose flag; db_VerboseTerminalEnabledChanged
        /// carries changes back the other way.
        /// </summary>
        private void view_checkBoxVerboseTerminalEnabledClick(object sender, System.EventArgs e)
        {
            this.db.VerboseTerminalEnabled = this.view.checkBoxVerboseTerminalEnabled_Checked;
        }

        /// <summary>
        /// Writes the checkbox state into the shared database flag; the database's change event
        /// then calls db_JshowMessagesUpdateEnabledChanged, which sets the checkbox to the value it
        /// already has.
        /// </summary>
        private void view_checkBoxJShowUpdateEnabledClick(object sender, System.EventArgs e)
        {
            this.db.JshowMessagesUpdateEnabled = this.view.checkBoxJShowUpdateEnabled_Checked;
        }

        /// <summary>
        /// Keeps the verbose checkbox in step with the database flag when the flag is changed.
        /// </summary>
        private void db_VerboseTerminalEnabledChanged(object sender, System.EventArgs e)
        {
            this.view.checkBoxVerboseTerminalEnabled_Checked = this.db.VerboseTerminalEnabled;
        }

        /// <summary>
        /// This event can be raised from a thread other than the UI thread, so InvokeRequired is
        /// checked and, if needed, the update is marshalled with the synchronous Invoke. The early
        /// return keeps the checkbox from also being set from the wrong thread.
        /// </summary>
        private void db_JshowMessagesUpdateEnabledChanged(object sender, System.EventArgs e)
        {
            if (this.view.InvokeRequired)
            {
                // The null argument array matches the parameterless
                // UpdatecheckBoxJShowUpdateEnabled that the InvokeDelegate wraps.
                this.view.Invoke(new InvokeDelegate(this.UpdatecheckBoxJShowUpdateEnabled), null);
                return;
            }

            this.UpdatecheckBoxJShowUpdateEnabled();
        }

        /// <summary>
        /// The actual UI update, kept in its own parameterless method so it can be passed to Invoke
        /// or called directly.
        /// </summary>
        private void UpdatecheckBoxJShowUpdateEnabled()
        {
            this.view.checkBoxJShowUpdateEnabled_Checked = this.db.JshowMessagesUpdateEnabled;
        }

        /// <summary>
        /// Every outgoing line goes through here: the Send button and all 24 hot-key buttons write
        /// to the stream of the view's serial connection, one WriteLine per call.
        /// </summary>
        private void OnWriteLine(string str)
        {
            this.view.SerialConnection.Stream.WriteLine(str);
        }

        #region ITerminalConfigControlView
        /// <summary>
        /// The database is a singleton that keeps references to these handlers, so they are
        /// detached here; otherwise it would keep calling into a disposed view. The flag is cleared
        /// before the timer is disposed, so any tick handled afterwards does nothing.
        /// </summary>
        private void view_ControlDisposed(object sender, System.EventArgs e)
        {
            this.db.JshowMessagesUpdateEnabledChanged -= this.db_JshowMessagesUpdateEnabledChanged;
            this.db.VerboseTerminalEnabledChanged -= this.db_VerboseTerminalEnabledChanged;
            this.db.SaveStatusStringChanged -= this.db_SaveStatusStringChanged;
            this.TimerEnabled = false;
            this.timer1.Dispose();
        }
        #endregion //ITerminalConfigControlView

        #region ITerminalConfigControlView

        /// <summary>
        /// Sends the combo box text as one line, adds it to the drop-down history if not already
        /// listed, then clears the entry so that the next command starts empty.
        /// </summary>
        private void view_buttonCommandSendClick(object sender, System.EventArgs e)
        {
            this.OnWriteLine(this.view.comboBoxTerminalCommands_Text);

            // Membership is tested with the upper-cased form of the text, while the item that gets
            // added keeps the text as typed.
            if (!this.view.comboBoxTerminalCommands_Items.Contains(this.view.comboBoxTerminalCommands_Text.ToUpper()))
            {
                this.view.comboBoxTerminalCommands_Items.Add(this.view.comboBoxTerminalCommands_Text);
            }

            // Clearing the text and setting SelectedIndex to -1 leaves no item selected, so the
            // next send uses only newly typed text.
            this.view.comboBoxTerminalCommands_Text = "";
            this.view.comboBoxTerminalCommands_SelectedIndex = -1;
        }
        #endregion //ITerminalConfigControlView

        #region ITerminalConfigControlView
        /// <summary>
        /// Toggles the shared pause flag, then labels the button with the action the next click
        /// will take: "resume" while paused, "pause" while running.
        /// </summary>
        private void view_buttonTerminalPauseClick(object sender, System.EventArgs e)
        {
            this.db.PauseTerminal = !this.db.PauseTerminal;

            if (this.db.PauseTerminal)
            {
                this.view.buttonTerminalPause_Text = "resume";
            }
            else
            {
                this.view.buttonTerminalPause_Text = "pause";
            }
        }
        #endregion //ITerminalConfigControlView

        /// <summary>
        /// Runs every 200 ms on the UI thread. The first tick performs the one-time configuration;
        /// every tick, including that first one, then copies the whole TerminalData string into the
        /// text box, replacing its content, unless the terminal is paused.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            if (this.TimerEnabled)
            {
                if (!this.configuredMessages)
                {
                    // Stops further ticks while the configurator calls run, so they cannot start
                    // again while this pass is still inside them; the timer is re-enabled only
                    // after configuredMessages is set.
                    this.timer1.Enabled = false;

                    // The status panel is raised with the title "Loading" around the configurator
                    // calls and sent back behind the other controls once they return.
                    this.view.panelStatus_BringToFront();
                    this.view.labelStatusTitle_Text = "Loading";

                    // Both configurator calls go through the view's serial connection, in this
                    // order: TurnOffRequiredMessages, then WriteOutReceiverConfig.
                    this.view.SerialConnection.Configurator.TurnOffRequiredMessages();
                    this.view.SerialConnection.Configurator.WriteOutReceiverConfig();

                    this.view.panelStatus_SendToBack();

                    // Terminal data is cleared after configuration, so the display is refreshed
                    // from a fresh buffer once setup is done.
                    this.db.ClearTerminalData();
                    this.configuredMessages = true;

                    this.timer1.Enabled = true;
                }

                // While paused, the text box keeps its last content; the database is not touched
                // here, and the next unpaused tick shows the whole current TerminalData.
                if (!db.PauseTerminal)
                {
                    this.view.textBoxTerminal_Text = this.db.TerminalData;
                }
            }
        }

        #region Hot Key Boxes

        #region Level 1

        /// <summary>
        /// Sends the stored value of slot 1 on level 1; an empty value sends nothing. All 24 button
        /// handlers follow this pattern, each reading its own slot from the registry.
        /// </summary>
        private void view_button1Lvl1Click(object sender, System.EventArgs e)
        {
            if (this.hotKeys.HotKeyValue1Lvl1.Length > 0)
            {
                this.OnWriteLine(this.hotKeys.HotKeyValue1Lvl1);
            }
        }

        private void view_button2Lvl1Click(object sender, System.EventArgs e)
        {
            if (this.hotKeys.HotKeyValue2Lvl1.Length > 0)
            {
                this.OnWriteLine(this.hotKeys.HotKeyValue2Lvl1);
            }
        }

        private void view_button3Lvl1Click(object sender, System.EventArgs e)
        {
            if (this.hotKeys.HotKeyValue3Lvl1.Length > 0)
            {
                this.OnWriteLine(this.hotKeys.HotKeyValue3Lvl1);
            }
        }

        private void view_button4Lvl1Click(object sender, System.EventArgs e)
        {
            if (this.hotKeys.HotKeyValue4Lvl1.Length > 0)
            {
                this.OnWriteLine(this.hotKeys.HotKeyValue4Lvl1);
            }
        }

        private void view_button5Lvl1Click(object sender, System.EventArgs e)
        {
            if (this.hotKeys.HotKeyValue5Lvl1.Length > 0)
            {
                this.OnWriteLine(this.hotKeys.HotKeyValue5Lvl1);
            }
        }

        private void view_button6Lvl1Click(object sender, System.EventArgs e)
        {
            if (this.hotKeys.HotKeyValue6Lvl1.Length > 0)
            {
                this.OnWriteLine(this.hotKeys.HotKeyValue6Lvl1);
            }
        }

        #endregion Level 1

        #region Level 2

        /// <summary>
        /// Level 2 handlers: same rule as level 1, each sending its slot's stored value only when
        /// it has at least one character.
        /// </summary>
        private void view_button1Lvl2Click(object sender, System.EventArgs e)
        {
            if (this.hotKeys.HotKeyValue1Lvl2.Length > 0)
            {
                this.OnWriteLine(this.hotKeys.HotKeyValue1Lvl2);
            }
        }

        private void view_button2Lvl2Click(object sender, System.EventArgs e)
        {
            if (this.hotKeys.HotKeyValue2Lvl2.Length > 0)
            {
                this.OnWriteLine(this.hotKeys.HotKeyValue2Lvl2);
            }
        }

        private void view_button3Lvl2Click(object sender, System.EventArgs e)
        {
            if (this.hotKeys.HotKeyValue3Lvl2.Length > 0)
            {
                this.OnWriteLine(this.hotKeys.HotKeyValue3Lvl2);
            }
        }

        private void view_button4Lvl2Click(object sender, System.EventArgs e)
        {
            if (this.hotKeys.HotKeyValue4Lvl2.Length > 0)
            {
                this.OnWriteLine(this.hotKeys.HotKeyValue4Lvl2);
            }
        }

        private void view_button5Lvl2Click(object sender, System.EventArgs e)
        {
            if (this.hotKeys.HotKeyValue5Lvl2.Length > 0)
            {
                this.OnWriteLine(this.hotKeys.HotKeyValue5Lvl2);
            }
        }

        private void view_button6Lvl2Click(object sender, System.EventArgs e)
        {
            if (this.hotKeys.HotKeyValue6Lvl2.Length > 0)
            {
                this.OnWriteLine(this.hotKeys.HotKeyValue6Lvl2);
            }
        }

        #endregion Level 2

        #region Level 3

        /// <summary>
        /// Level 3 handlers, identical in form, reading the Lvl3 registry values.
        /// </summary>
        private void view_button1Lvl3Click(object sender, System.EventArgs e)
        {
            if (this.hotKeys.HotKeyValue1Lvl3.Length > 0)
            {
                this.OnWriteLine(this.hotKeys.HotKeyValue1Lvl3);
            }
        }

        private void view_button2Lvl3Click(object sender, System.EventArgs e)
        {
            if (this.hotKeys.HotKeyValue2Lvl3.Length > 0)
            {
                this.OnWriteLine(this.hotKeys.HotKeyValue2Lvl3);
            }
        }

        private void view_button3Lvl3Click(object sender, System.EventArgs e)
        {
            if (this.hotKeys.HotKeyValue3Lvl3.Length > 0)
            {
                this.OnWriteLine(this.hotKeys.HotKeyValue3Lvl3);
            }
        }

        private void view_button4Lvl3Click(object sender, System.EventArgs e)
        {
            if (this.hotKeys.HotKeyValue4Lvl3.Length > 0)
            {
                this.OnWriteLine(this.hotKeys.HotKeyValue4Lvl3);
            }
        }

        private void view_button5Lvl3Click(object sender, System.EventArgs e)
        {
            if (this.hotKeys.HotKeyValue5Lvl3.Length > 0)
            {
                this.OnWriteLine(this.hotKeys.HotKeyValue5Lvl3);
            }
        }

        private void view_button6Lvl3Click(object sender, System.EventArgs e)
        {
            if (this.hotKeys.HotKeyValue6Lvl3.Length > 0)
            {
                this.OnWriteLine(this.hotKeys.HotKeyValue6Lvl3);
            }
        }

        #endregion Level 3

        #region Level 4

        /// <summary>
        /// Level 4 handlers, identical in form, reading the Lvl4 registry values.
        /// </summary>
        private void view_button1Lvl4Click(object sender, System.EventArgs e)
        {
            if (this.hotKeys.HotKeyValue1Lvl4.Length > 0)
            {
                this.OnWriteLine(this.hotKeys.HotKeyValue1Lvl4);
            }
        }

        private void view_button2Lvl4Click(object sender, System.EventArgs e)
        {
            if (this.hotKeys.HotKeyValue2Lvl4.Length > 0)
            {
                this.OnWriteLine(this.hotKeys.HotKeyValue2Lvl4);
            }
        }

        private void view_button3Lvl4Click(object sender, System.EventArgs e)
        {
            if (this.hotKeys.HotKeyValue3Lvl4.Length > 0)
            {
                this.OnWriteLine(this.hotKeys.HotKeyValue3Lvl4);
            }
        }

        private void view_button4Lvl4Click(object sender, System.EventArgs e)
        {
            if (this.hotKeys.HotKeyValue4Lvl4.Length > 0)
            {
                this.OnWriteLine(this.hotKeys.HotKeyValue4Lvl4);
            }
        }

        private void view_button5Lvl4Click(object sender, System.EventArgs e)
        {
            if (this.hotKeys.HotKeyValue5Lvl4.Length > 0)
            {
                this.OnWriteLine(this.hotKeys.HotKeyValue5Lvl4);
            }
        }

        /// <summary>
        /// Last of the 24 button handlers: slot 6 on level 4.
        /// </summary>
        private void view_button6Lvl4Click(object sender, System.EventArgs e)
        {
            if (this.hotKeys.HotKeyValue6Lvl4.Length > 0)
            {
                this.OnWriteLine(this.hotKeys.HotKeyValue6Lvl4);
            }
        }

        #endregion Level 4

        #region Names

        #region Name Event Handlers

        /// <summary>
        /// Each name handler stores the typed name in the registry and mirrors it onto the matching
        /// button caption, so caption and stored name always match after an edit. The constructor
        /// also calls these once with null arguments to set the captions at start-up.
        /// </summary>
        private void view_textBoxName1Lvl1TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyName1Lvl1 = this.view.textBoxName1Lvl1_Text;
            this.view.button1Lvl1_Text = this.view.textBoxName1Lvl1_Text;
        }

        private void view_textBoxName2Lvl1TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyName2Lvl1 = this.view.textBoxName2Lvl1_Text;
            this.view.button2Lvl1_Text = this.view.textBoxName2Lvl1_Text;
        }

        private void view_textBoxName3Lvl1TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyName3Lvl1 = this.view.textBoxName3Lvl1_Text;
            this.view.button3Lvl1_Text = this.view.textBoxName3Lvl1_Text;
        }

        private void view_textBoxName4Lvl1TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyName4Lvl1 = this.view.textBoxName4Lvl1_Text;
            this.view.button4Lvl1_Text = this.view.textBoxName4Lvl1_Text;
        }

        private void view_textBoxName5Lvl1TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyName5Lvl1 = this.view.textBoxName5Lvl1_Text;
            this.view.button5Lvl1_Text = this.view.textBoxName5Lvl1_Text;
        }

        private void view_textBoxName6Lvl1TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyName6Lvl1 = this.view.textBoxName6Lvl1_Text;
            this.view.button6Lvl1_Text = this.view.textBoxName6Lvl1_Text;
        }

        /// <summary>
        /// Level 2 name handlers, same two steps as level 1: store the name, then copy it to the
        /// caption.
        /// </summary>
        private void view_textBoxName1Lvl2TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyName1Lvl2 = this.view.textBoxName1Lvl2_Text;
            this.view.button1Lvl2_Text = this.view.textBoxName1Lvl2_Text;
        }

        private void view_textBoxName2Lvl2TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyName2Lvl2 = this.view.textBoxName2Lvl2_Text;
            this.view.button2Lvl2_Text = this.view.textBoxName2Lvl2_Text;
        }

        private void view_textBoxName3Lvl2TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyName3Lvl2 = this.view.textBoxName3Lvl2_Text;
            this.view.button3Lvl2_Text = this.view.textBoxName3Lvl2_Text;
        }

        private void view_textBoxName4Lvl2TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyName4Lvl2 = this.view.textBoxName4Lvl2_Text;
            this.view.button4Lvl2_Text = this.view.textBoxName4Lvl2_Text;
        }

        private void view_textBoxName5Lvl2TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyName5Lvl2 = this.view.textBoxName5Lvl2_Text;
            this.view.button5Lvl2_Text = this.view.textBoxName5Lvl2_Text;
        }

        private void view_textBoxName6Lvl2TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyName6Lvl2 = this.view.textBoxName6Lvl2_Text;
            this.view.button6Lvl2_Text = this.view.textBoxName6Lvl2_Text;
        }

        /// <summary>
        /// Level 3 name handlers, same pattern.
        /// </summary>
        private void view_textBoxName1Lvl3TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyName1Lvl3 = this.view.textBoxName1Lvl3_Text;
            this.view.button1Lvl3_Text = this.view.textBoxName1Lvl3_Text;
        }

        private void view_textBoxName2Lvl3TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyName2Lvl3 = this.view.textBoxName2Lvl3_Text;
            this.view.button2Lvl3_Text = this.view.textBoxName2Lvl3_Text;
        }

        private void view_textBoxName3Lvl3TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyName3Lvl3 = this.view.textBoxName3Lvl3_Text;
            this.view.button3Lvl3_Text = this.view.textBoxName3Lvl3_Text;
        }

        private void view_textBoxName4Lvl3TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyName4Lvl3 = this.view.textBoxName4Lvl3_Text;
            this.view.button4Lvl3_Text = this.view.textBoxName4Lvl3_Text;
        }

        private void view_textBoxName5Lvl3TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyName5Lvl3 = this.view.textBoxName5Lvl3_Text;
            this.view.button5Lvl3_Text = this.view.textBoxName5Lvl3_Text;
        }

        private void view_textBoxName6Lvl3TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyName6Lvl3 = this.view.textBoxName6Lvl3_Text;
            this.view.button6Lvl3_Text = this.view.textBoxName6Lvl3_Text;
        }

        /// <summary>
        /// Level 4 name handlers, same pattern.
        /// </summary>
        private void view_textBoxName1Lvl4TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyName1Lvl4 = this.view.textBoxName1Lvl4_Text;
            this.view.button1Lvl4_Text = this.view.textBoxName1Lvl4_Text;
        }

        private void view_textBoxName2Lvl4TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyName2Lvl4 = this.view.textBoxName2Lvl4_Text;
            this.view.button2Lvl4_Text = this.view.textBoxName2Lvl4_Text;
        }

        private void view_textBoxName3Lvl4TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyName3Lvl4 = this.view.textBoxName3Lvl4_Text;
            this.view.button3Lvl4_Text = this.view.textBoxName3Lvl4_Text;
        }

        private void view_textBoxName4Lvl4TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyName4Lvl4 = this.view.textBoxName4Lvl4_Text;
            this.view.button4Lvl4_Text = this.view.textBoxName4Lvl4_Text;
        }

        private void view_textBoxName5Lvl4TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyName5Lvl4 = this.view.textBoxName5Lvl4_Text;
            this.view.button5Lvl4_Text = this.view.textBoxName5Lvl4_Text;
        }

        private void view_textBoxName6Lvl4TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyName6Lvl4 = this.view.textBoxName6Lvl4_Text;
            this.view.button6Lvl4_Text = this.view.textBoxName6Lvl4_Text;
        }

        #endregion Name Event Handlers

        #endregion Names

        #region Values

        #region Value Event Handlers

        /// <summary>
        /// Each value handler only stores the typed command string; nothing is sent until the
        /// matching button is clicked, which reads the stored value at that moment.
        /// </summary>
        private void view_textBoxValue1Lvl1TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyValue1Lvl1 = this.view.textBoxValue1Lvl1_Text;
        }

        private void view_textBoxValue2Lvl1TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyValue2Lvl1 = this.view.textBoxValue2Lvl1_Text;
        }

        private void view_textBoxValue3Lvl1TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyValue3Lvl1 = this.view.textBoxValue3Lvl1_Text;
        }

        private void view_textBoxValue4Lvl1TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyValue4Lvl1 = this.view.textBoxValue4Lvl1_Text;
        }

        private void view_textBoxValue5Lvl1TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyValue5Lvl1 = this.view.textBoxValue5Lvl1_Text;
        }

        private void view_textBoxValue6Lvl1TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyValue6Lvl1 = this.view.textBoxValue6Lvl1_Text;
        }

        /// <summary>
        /// Level 2 value handlers, same single write into the registry.
        /// </summary>
        private void view_textBoxValue1Lvl2TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyValue1Lvl2 = this.view.textBoxValue1Lvl2_Text;
        }

        private void view_textBoxValue2Lvl2TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyValue2Lvl2 = this.view.textBoxValue2Lvl2_Text;
        }

        private void view_textBoxValue3Lvl2TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyValue3Lvl2 = this.view.textBoxValue3Lvl2_Text;
        }

        private void view_textBoxValue4Lvl2TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyValue4Lvl2 = this.view.textBoxValue4Lvl2_Text;
        }

        private void view_textBoxValue5Lvl2TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyValue5Lvl2 = this.view.textBoxValue5Lvl2_Text;
        }

        private void view_textBoxValue6Lvl2TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyValue6Lvl2 = this.view.textBoxValue6Lvl2_Text;
        }

        /// <summary>
        /// Level 3 value handlers, same pattern.
        /// </summary>
        private void view_textBoxValue1Lvl3TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyValue1Lvl3 = this.view.textBoxValue1Lvl3_Text;
        }

        private void view_textBoxValue2Lvl3TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyValue2Lvl3 = this.view.textBoxValue2Lvl3_Text;
        }

        private void view_textBoxValue3Lvl3TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyValue3Lvl3 = this.view.textBoxValue3Lvl3_Text;
        }

        private void view_textBoxValue4Lvl3TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyValue4Lvl3 = this.view.textBoxValue4Lvl3_Text;
        }

        private void view_textBoxValue5Lvl3TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyValue5Lvl3 = this.view.textBoxValue5Lvl3_Text;
        }

        private void view_textBoxValue6Lvl3TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyValue6Lvl3 = this.view.textBoxValue6Lvl3_Text;
        }

        /// <summary>
        /// Level 4 value handlers, same pattern.
        /// </summary>
        private void view_textBoxValue1Lvl4TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyValue1Lvl4 = this.view.textBoxValue1Lvl4_Text;
        }

        private void view_textBoxValue2Lvl4TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyValue2Lvl4 = this.view.textBoxValue2Lvl4_Text;
        }

        private void view_textBoxValue3Lvl4TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyValue3Lvl4 = this.view.textBoxValue3Lvl4_Text;
        }

        private void view_textBoxValue4Lvl4TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyValue4Lvl4 = this.view.textBoxValue4Lvl4_Text;
        }

        private void view_textBoxValue5Lvl4TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyValue5Lvl4 = this.view.textBoxValue5Lvl4_Text;
        }

        /// <summary>
        /// Last value handler: slot 6 on level 4, read later by view_button6Lvl4Click.
        /// </summary>
        private void view_textBoxValue6Lvl4TextChanged(object sender, System.EventArgs e)
        {
            this.hotKeys.HotKeyValue6Lvl4 = this.view.textBoxValue6Lvl4_Text;
        }

        #endregion Value Event Handlers

        #endregion Values

        #endregion // Hot Key Boxes
    }
}
