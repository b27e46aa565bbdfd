/*
 * Serves as the passive view of a model-view-presenter pair for a serial terminal page: a Windows
 * Forms control that holds no decision logic and only relays input and sets widgets. Each wired
 * widget event (pause, send, key presses in the command box, two option check boxes, a grid of 24
 * command buttons, and 24 name plus 24 value text boxes) is turned into a public event for a
 * subscriber. Each widget the subscriber needs is exposed as a plain property. The constructor
 * builds the presenter with this view, wires every widget event, and only then raises ControlLoad,
 * so setup runs with forwarding already in place. CloseControl shows a status panel while the
 * connection's configurator reads receiver settings back, hides it, and disposes the control,
 * which surfaces as ControlDisposed.
 */
namespace TalteDor
{
    /// <summary>
    /// None of the widgets used here are declared in this class; they come from the
    /// TerminalConfigControl base. The presenter is handed this object typed as
    /// ITerminalConfigControlView, so a property or event added here is reachable from the
    /// presenter only if that interface declares it too.
    /// </summary>
    public class TerminalConfigControlView : TerminalConfigControl, TalteDor.ITerminalConfigControlView, ICustomControl
    {
        // ======= EVENTs =======
        public event System.EventHandler buttonTerminalPauseClick;

        /// <summary>
        /// Raised from two paths: a click on the send button, where sender is that button, and key
        /// character 13 in the command combo box, where sender is this view and the EventArgs are
        /// new. A handler therefore must not assume sender is a Button.
        /// </summary>
        public event System.EventHandler buttonCommandSendClick;

        /// <summary>
        /// Raised from the control's own Disposed event, so subscribers learn of teardown from any
        /// path that disposes this control, including the Dispose call at the end of CloseControl.
        /// </summary>
        public event System.EventHandler ControlDisposed;

        /// <summary>
        /// Raised only once, at the end of the constructor. A handler attached after construction
        /// never sees it, so subscription has to happen while the constructor is still running, for
        /// example inside the presenter constructor that receives this view.
        /// </summary>
        public event System.EventHandler ControlLoad;

        /// <summary>
        /// Set once in the constructor and never replaced. CloseControl dereferences its
        /// Configurator, so a null connection passed in fails there with a NullReferenceException
        /// rather than at construction.
        /// </summary>
        private CommonCode.SerialConnection _myConnection;

        /// <summary>
        /// Read-only access to the constructor's connection, so code holding the view can reach the
        /// serial link and its configurator without keeping a separate reference.
        /// </summary>
        public CommonCode.SerialConnection SerialConnection
        {
            get { return _myConnection; }
        }

        /// <summary>
        /// Taken from the handler's shared Instance when the object is created; as a field
        /// initializer it runs before the base constructor and before any statement in the
        /// constructor body.
        /// </summary>
        private PM3.HotKeyRegistryHandler hotKeys = PM3.HotKeyRegistryHandler.Instance;

        /// <summary>
        /// The order of steps matters. The connection is stored first, so SerialConnection is
        /// already valid while the presenter is being built. Then the widgets are wired, and
        /// ControlLoad is raised last, so any setup triggered by it runs with every forwarding
        /// handler attached.
        /// </summary>
        public TerminalConfigControlView(CommonCode.SerialConnection inConnection)
        {
            _myConnection = inConnection;

            // Passing the view through its interface type limits the presenter to the members
            // ITerminalConfigControlView declares, not the full control surface.
            TalteDor.ITerminalConfigControlView _view = this;
            // The view keeps no field for the presenter. Anything the presenter wants to hear from
            // the view, including ControlLoad, has to be subscribed before this constructor
            // returns, because ControlLoad is raised below within the same call.
            TalteDor.TerminalConfigControlPresenter presenter = new TalteDor.TerminalConfigControlPresenter(_view);
            
            #region FORM CONTROL EVENTS
            // Disposal is relayed like any widget event, mapping the component's Disposed event
            // onto ControlDisposed through TerminalConfigControlView_Disposed.
            this.Disposed += new System.EventHandler(this.TerminalConfigControlView_Disposed);

            // Pause and send relay their Click events straight through. The combo box is wired on
            // KeyPress instead, so that a key typed in it can trigger the same send event as the
            // button.
            this.buttonTerminalPause.Click += new System.EventHandler(this.buttonTerminalPause_Click);
            this.buttonCommandSend.Click += new System.EventHandler(this.buttonCommandSend_Click);
            this.comboBoxTerminalCommands.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxTerminalCommands_KeyPress);

            // option menu
            this.checkBoxJShowUpdateEnabled.Click += new System.EventHandler(this.checkBoxJShowUpdateEnabled_Click);
            // Both option boxes relay Click, not CheckedChanged. Setting their Checked properties
            // from code therefore does not reach subscribers; only interaction with the box itself
            // raises the events.
            this.checkBoxVerboseTerminalEnabled.Click += new System.EventHandler(this.checkBoxVerboseTerminalEnabled_Click);

            // commands pressed
            this.button1Lvl1.Click += new System.EventHandler(this.button1Lvl1_Click);
            this.button2Lvl1.Click += new System.EventHandler(this.button2Lvl1_Click);
            this.button3Lvl1.Click += new System.EventHandler(this.button3Lvl1_Click);
            this.button4Lvl1.Click += new System.EventHandler(this.button4Lvl1_Click);
            this.button5Lvl1.Click += new System.EventHandler(this.button5Lvl1_Click);
            this.button6Lvl1.Click += new System.EventHandler(this.button6Lvl1_Click);

            // Level 2 repeats the scheme of level 1: positions 1 to 6, each button handler
            // forwarding to the event with the same position and level, e.g. button3Lvl2 to
            // button3Lvl2_Click to button3Lvl2Click. A cell missing any of those three links drops
            // its clicks silently.
            this.button1Lvl2.Click += new System.EventHandler(this.button1Lvl2_Click);
            this.button2Lvl2.Click += new System.EventHandler(this.button2Lvl2_Click);
            this.button3Lvl2.Click += new System.EventHandler(this.button3Lvl2_Click);
            this.button4Lvl2.Click += new System.EventHandler(this.button4Lvl2_Click);
            this.button5Lvl2.Click += new System.EventHandler(this.button5Lvl2_Click);
            this.button6Lvl2.Click += new System.EventHandler(this.button6Lvl2_Click);

            this.button1Lvl3.Click += new System.EventHandler(this.button1Lvl3_Click);
            this.button2Lvl3.Click += new System.EventHandler(this.button2Lvl3_Click);
            this.button3Lvl3.Click += new System.EventHandler(this.button3Lvl3_Click);
            this.button4Lvl3.Click += new System.EventHandler(this.button4Lvl3_Click);
            this.button5Lvl3.Click += new System.EventHandler(this.button5Lvl3_Click);
            this.button6Lvl3.Click += new System.EventHandler(this.button6Lvl3_Click);

            // Level 4 is the last row wired. Adding a level means six new wirings here, six relay
            // methods, six events and six _Text properties, plus the matching name and value boxes
            // below.
            this.button1Lvl4.Click += new System.EventHandler(this.button1Lvl4_Click);
            this.button2Lvl4.Click += new System.EventHandler(this.button2Lvl4_Click);
            this.button3Lvl4.Click += new System.EventHandler(this.button3Lvl4_Click);
            this.button4Lvl4.Click += new System.EventHandler(this.button4Lvl4_Click);
            this.button5Lvl4.Click += new System.EventHandler(this.button5Lvl4_Click);
            this.button6Lvl4.Click += new System.EventHandler(this.button6Lvl4_Click);

            // text boxes
            this.textBoxName1Lvl1.TextChanged += new System.EventHandler(this.textBoxName1Lvl1_TextChanged);
            this.textBoxName2Lvl1.TextChanged += new System.EventHandler(this.textBoxName2Lvl1_TextChanged);
            this.textBoxName3Lvl1.TextChanged += new System.EventHandler(this.textBoxName3Lvl1_TextChanged);
            this.textBoxName4Lvl1.TextChanged += new System.EventHandler(this.textBoxName4Lvl1_TextChanged);
            this.textBoxName5Lvl1.TextChanged += new System.EventHandler(this.textBoxName5Lvl1_TextChanged);
            this.textBoxName6Lvl1.TextChanged += new System.EventHandler(this.textBoxName6Lvl1_TextChanged);

            // Name boxes relay TextChanged rather than a commit event such as Leave, so
            // subscribers are told of every edit as it happens, not only when the user finishes.
            this.textBoxName1Lvl2.TextChanged += new System.EventHandler(this.textBoxName1Lvl2_TextChanged);
            this.textBoxName2Lvl2.TextChanged += new System.EventHandler(this.textBoxName2Lvl2_TextChanged);
            this.textBoxName3Lvl2.TextChanged += new System.EventHandler(this.textBoxName3Lvl2_TextChanged);
            this.textBoxName4Lvl2.TextChanged += new System.EventHandler(this.textBoxName4Lvl2_TextChanged);
            this.textBoxName5Lvl2.TextChanged += new System.EventHandler(this.textBoxName5Lvl2_TextChanged);
            this.textBoxName6Lvl2.TextChanged += new System.EventHandler(this.textBoxName6Lvl2_TextChanged);

            this.textBoxName1Lvl3.TextChanged += new System.EventHandler(this.textBoxName1Lvl3_TextChanged);
            this.textBoxName2Lvl3.TextChanged += new System.EventHandler(this.textBoxName2Lvl3_TextChanged);
            this.textBoxName3Lvl3.TextChanged += new System.EventHandler(this.textBoxName3Lvl3_TextChanged);
            this.textBoxName4Lvl3.TextChanged += new System.EventHandler(this.textBoxName4Lvl3_TextChanged);
            this.textBoxName5Lvl3.TextChanged += new System.EventHandler(this.textBoxName5Lvl3_TextChanged);
            this.textBoxName6Lvl3.TextChanged += new System.EventHandler(this.textBoxName6Lvl3_TextChanged);

            this.textBoxName1Lvl4.TextChanged += new System.EventHandler(this.textBoxName1Lvl4_TextChanged);
            this.textBoxName2Lvl4.TextChanged += new System.EventHandler(this.textBoxName2Lvl4_TextChanged);
            this.textBoxName3Lvl4.TextChanged += new System.EventHandler(this.textBoxName3Lvl4_TextChanged);
            this.textBoxName4Lvl4.TextChanged += new System.EventHandler(this.textBoxName4Lvl4_TextChanged);
            this.textBoxName5Lvl4.TextChanged += new System.EventHandler(this.textBoxName5Lvl4_TextChanged);
            this.textBoxName6Lvl4.TextChanged += new System.EventHandler(this.textBoxName6Lvl4_TextChanged);

            // Value boxes use the same relay scheme as the name boxes. Their TextChanged also
            // fires when code assigns a new Text, which is why each _Text setter below skips
            // assignment when the text is already equal.
            this.textBoxValue1Lvl1.TextChanged += new System.EventHandler(this.textBoxValue1Lvl1_TextChanged);
            this.textBoxValue2Lvl1.TextChanged += new System.EventHandler(this.textBoxValue2Lvl1_TextChanged);
            this.textBoxValue3Lvl1.TextChanged += new System.EventHandler(this.textBoxValue3Lvl1_TextChanged);
            this.textBoxValue4Lvl1.TextChanged += new System.EventHandler(this.textBoxValue4Lvl1_TextChanged);
            this.textBoxValue5Lvl1.TextChanged += new System.EventHandler(this.textBoxValue5Lvl1_TextChanged);
            this.textBoxValue6Lvl1.TextChanged += new System.EventHandler(this.textBoxValue6Lvl1_TextChanged);

            this.textBoxValue1Lvl2.TextChanged += new System.EventHandler(this.textBoxValue1Lvl2_TextChanged);
            this.textBoxValue2Lvl2.TextChanged += new System.EventHandler(this.textBoxValue2Lvl2_TextChanged);
            this.textBoxValue3Lvl2.TextChanged += new System.EventHandler(this.textBoxValue3Lvl2_TextChanged);
            this.textBoxValue4Lvl2.TextChanged += new System.EventHandler(this.textBoxValue4Lvl2_TextChanged);
            this.textBoxValue5Lvl2.TextChanged += new System.EventHandler(this.textBoxValue5Lvl2_TextChanged);
            this.textBoxValue6Lvl2.TextChanged += new System.EventHandler(this.textBoxValue6Lvl2_TextChanged);

            this.textBoxValue1Lvl3.TextChanged += new System.EventHandler(this.textBoxValue1Lvl3_TextChanged);
            this.textBoxValue2Lvl3.TextChanged += new System.EventHandler(this.textBoxValue2Lvl3_TextChanged);
            this.textBoxValue3Lvl3.TextChanged += new System.EventHandler(this.textBoxValue3Lvl3_TextChanged);
            this.textBoxValue4Lvl3.TextChanged += new System.EventHandler(this.textBoxValue4Lvl3_TextChanged);
            this.textBoxValue5Lvl3.TextChanged += new System.EventHandler(this.textBoxValue5Lvl3_TextChanged);
            this.textBoxValue6Lvl3.TextChanged += new System.EventHandler(this.textBoxValue6Lvl3_TextChanged);

            this.textBoxValue1Lvl4.TextChanged += new System.EventHandler(this.textBoxValue1Lvl4_TextChanged);
            this.textBoxValue2Lvl4.TextChanged += new System.EventHandler(this.textBoxValue2Lvl4_TextChanged);
            this.textBoxValue3Lvl4.TextChanged += new System.EventHandler(this.textBoxValue3Lvl4_TextChanged);
            this.textBoxValue4Lvl4.TextChanged += new System.EventHandler(this.textBoxValue4Lvl4_TextChanged);
            this.textBoxValue5Lvl4.TextChanged += new System.EventHandler(this.textBoxValue5Lvl4_TextChanged);
            this.textBoxValue6Lvl4.TextChanged += new System.EventHandler(this.textBoxValue6Lvl4_TextChanged);
            #endregion

            // signal that the configurator should be setup now
            if (this.ControlLoad != null)
            {
                // Sender is this view. The raise is synchronous, so the constructor does not
                // return until every ControlLoad handler has finished, and an exception thrown by
                // a handler escapes from the constructor itself.
                this.ControlLoad(this, new System.EventArgs());
            }
        }

        #region FORM CONTROL EVENTS
        /// <summary>
        /// The check box itself is passed as sender. With AutoCheck on, WinForms toggles Checked
        /// before raising Click, so a handler already sees the new state through
        /// checkBoxJShowUpdateEnabled_Checked.
        /// </summary>
        private void checkBoxJShowUpdateEnabled_Click(object sender, System.EventArgs e)
        {
            if (this.checkBoxJShowUpdateEnabledClick != null)
                this.checkBoxJShowUpdateEnabledClick(sender, e);
        }

        /// <summary>
        /// Same relay for the verbose option. The null check makes a click with no subscriber a
        /// no-op.
        /// </summary>
        private void checkBoxVerboseTerminalEnabled_Click(object sender, System.EventArgs e)
        {
            if (this.checkBoxVerboseTerminalEnabledClick != null)
                this.checkBoxVerboseTerminalEnabledClick(sender, e);
        }

        /// <summary>
        /// Forwards the component's Disposed notification; sender is the control being disposed,
        /// passed through unchanged.
        /// </summary>
        private void TerminalConfigControlView_Disposed(object sender, System.EventArgs e)
        {
            if (this.ControlDisposed != null)
                this.ControlDisposed(sender, e);
        }

        /// <summary>
        /// Only key character 13 is intercepted; every other key press goes to the combo box
        /// untouched. The send is raised even when the box text is empty, so any check for an empty
        /// command is left to the subscriber.
        /// </summary>
        private void comboBoxTerminalCommands_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13)
            {
                // Marking the key press handled keeps the combo box from processing that character
                // itself, so the only effect of this key is the send event.
                e.Handled = true;
                if (this.buttonCommandSendClick != null)
                    this.buttonCommandSendClick(this, new System.EventArgs());
            }
        }
        /// <summary>
        /// Passes the button as sender. The event carries no state, so a subscriber works out
        /// paused or running from its own data or from buttonTerminalPause_Text.
        /// </summary>
        private void buttonTerminalPause_Click(object sender, System.EventArgs e)
        {
            if (this.buttonTerminalPauseClick != null)
                this.buttonTerminalPauseClick(sender, e);
        }

        /// <summary>
        /// The send event names no command text. A subscriber reads what to send from
        /// comboBoxTerminalCommands_Text at the moment the event arrives.
        /// </summary>
        private void buttonCommandSend_Click(object sender, System.EventArgs e)
        {
            if (this.buttonCommandSendClick != null)
                this.buttonCommandSendClick(sender, e);
        }
        #endregion

        #region FORM CONTROL PROPERTIES
        /// <summary>
        /// The getter returns the whole terminal text. The setter replaces it rather than
        /// appending, then places the caret at the end and scrolls to it so the newest output stays
        /// visible. There is no equality guard, so every set rescrolls even if the text is
        /// unchanged.
        /// </summary>
        public string textBoxTerminal_Text
        {
            get { return this.textBoxTerminal.Text; }
            set
            {
                this.textBoxTerminal.Text = value;
                // Length is read after the assignment, so it measures the new text: after setting
                // a 500-character string the caret sits at index 500, just past the last
                // character.
                this.textBoxTerminal.SelectionStart = this.textBoxTerminal.Text.Length;
                this.textBoxTerminal.ScrollToCaret();
            }
        }

        /// <summary>
        /// The getter returns whatever is in the edit portion, typed or selected. The setter
        /// assigns only when the value differs under ordinal string comparison, so writing the same
        /// command again raises no TextChanged on the combo box.
        /// </summary>
        public string comboBoxTerminalCommands_Text
        {
            get { return this.comboBoxTerminalCommands.Text; }
            set
            {
                if (this.comboBoxTerminalCommands.Text != value)
                {
                    this.comboBoxTerminalCommands.Text = value;
                }
            }
        }

        /// <summary>
        /// Exposes the live item collection, not a copy. Adding or removing through it changes the
        /// drop-down at once, and any limit on count or duplicates is up to the caller.
        /// </summary>
        public System.Windows.Forms.ComboBox.ObjectCollection comboBoxTerminalCommands_Items
        {
            get { return this.comboBoxTerminalCommands.Items; }
        }

        /// <summary>
        /// Same equality guard as the other text setters: the caption is assigned only when it
        /// differs, so toggling between two labels changes it each time, while repeating a label
        /// does nothing.
        /// </summary>
        public string buttonTerminalPause_Text
        {
            get { return this.buttonTerminalPause.Text; }
            set
            {
                if (this.buttonTerminalPause.Text != value)
                {
                    this.buttonTerminalPause.Text = value;
                }
            }
        }

        /// <summary>
        /// Passed straight to the combo box with no checking. Per WinForms, -1 clears the selection
        /// and an index outside -1 to Count - 1 throws ArgumentOutOfRangeException; a valid index
        /// also replaces the box text with that item's text.
        /// </summary>
        public int comboBoxTerminalCommands_SelectedIndex
        {
            get { return this.comboBoxTerminalCommands.SelectedIndex; }
            set { this.comboBoxTerminalCommands.SelectedIndex = value; }
        }
        #endregion

        #region ORDERED CONTROL EVENTS
        /// <summary>
        /// Unlike the private relays above, the grid relays are public, so other code can call e.g.
        /// button1Lvl1_Click(this, EventArgs.Empty) to raise button1Lvl1Click as if the cell were
        /// clicked. The sender given is forwarded unchanged.
        /// </summary>
        public void button1Lvl1_Click(object sender, System.EventArgs e)
        {
            if (this.button1Lvl1Click != null)
                this.button1Lvl1Click(sender, e);
        }

        /// <summary>
        /// Each event is declared right after its relay method; the grid has 24 such pairs,
        /// positions 1 to 6 on levels 1 to 4.
        /// </summary>
        public event System.EventHandler button1Lvl1Click;

        public void button1Lvl2_Click(object sender, System.EventArgs e)
        {
            if (this.button1Lvl2Click != null)
                this.button1Lvl2Click(sender, e);
        }

        public event System.EventHandler button1Lvl2Click;

        public void button1Lvl3_Click(object sender, System.EventArgs e)
        {
            if (this.button1Lvl3Click != null)
                this.button1Lvl3Click(sender, e);
        }

        public event System.EventHandler button1Lvl3Click;

        public void button1Lvl4_Click(object sender, System.EventArgs e)
        {
            if (this.button1Lvl4Click != null)
                this.button1Lvl4Click(sender, e);
        }

        public event System.EventHandler button1Lvl4Click;

        /// <summary>
        /// Naming puts position first and level second: button2Lvl1 is the second button wired in
        /// the level 1 block of the constructor, not the first of level 2.
        /// </summary>
        public void button2Lvl1_Click(object sender, System.EventArgs e)
        {
            if (this.button2Lvl1Click != null)
                this.button2Lvl1Click(sender, e);
        }

        public event System.EventHandler button2Lvl1Click;

        public void button2Lvl2_Click(object sender, System.EventArgs e)
        {
            if (this.button2Lvl2Click != null)
                this.button2Lvl2Click(sender, e);
        }

        public event System.EventHandler button2Lvl2Click;

        public void button2Lvl3_Click(object sender, System.EventArgs e)
        {
            if (this.button2Lvl3Click != null)
                this.button2Lvl3Click(sender, e);
        }

        public event System.EventHandler button2Lvl3Click;

        public void button2Lvl4_Click(object sender, System.EventArgs e)
        {
            if (this.button2Lvl4Click != null)
                this.button2Lvl4Click(sender, e);
        }

        public event System.EventHandler button2Lvl4Click;

        /// <summary>
        /// A handler added to button3Lvl1Click fires for this cell alone. One handler meant for
        /// several cells must be attached to each of their events and can tell them apart by
        /// sender.
        /// </summary>
        public void button3Lvl1_Click(object sender, System.EventArgs e)
        {
            if (this.button3Lvl1Click != null)
                this.button3Lvl1Click(sender, e);
        }

        public event System.EventHandler button3Lvl1Click;

        public void button3Lvl2_Click(object sender, System.EventArgs e)
        {
            if (this.button3Lvl2Click != null)
                this.button3Lvl2Click(sender, e);
        }

        public event System.EventHandler button3Lvl2Click;

        public void button3Lvl3_Click(object sender, System.EventArgs e)
        {
            if (this.button3Lvl3Click != null)
                this.button3Lvl3Click(sender, e);
        }

        public event System.EventHandler button3Lvl3Click;

        public void button3Lvl4_Click(object sender, System.EventArgs e)
        {
            if (this.button3Lvl4Click != null)
                this.button3Lvl4Click(sender, e);
        }

        public event System.EventHandler button3Lvl4Click;

        public void button4Lvl1_Click(object sender, System.EventArgs e)
        {
            if (this.button4Lvl1Click != null)
                this.button4Lvl1Click(sender, e);
        }

        public event System.EventHandler button4Lvl1Click;

        public void button4Lvl2_Click(object sender, System.EventArgs e)
        {
            if (this.button4Lvl2Click != null)
                this.button4Lvl2Click(sender, e);
        }

        public event System.EventHandler button4Lvl2Click;

        public void button4Lvl3_Click(object sender, System.EventArgs e)
        {
            if (this.button4Lvl3Click != null)
                this.button4Lvl3Click(sender, e);
        }

        public event System.EventHandler button4Lvl3Click;

        public void button4Lvl4_Click(object sender, System.EventArgs e)
        {
            if (this.button4Lvl4Click != null)
                this.button4Lvl4Click(sender, e);
        }

        public event System.EventHandler button4Lvl4Click;

        /// <summary>
        /// If no subscriber is attached to a cell's event, the null check drops its click without
        /// error.
        /// </summary>
        public void button5Lvl1_Click(object sender, System.EventArgs e)
        {
            if (this.button5Lvl1Click != null)
                this.button5Lvl1Click(sender, e);
        }

        public event System.EventHandler button5Lvl1Click;

        public void button5Lvl2_Click(object sender, System.EventArgs e)
        {
            if (this.button5Lvl2Click != null)
                this.button5Lvl2Click(sender, e);
        }

        public event System.EventHandler button5Lvl2Click;

        public void button5Lvl3_Click(object sender, System.EventArgs e)
        {
            if (this.button5Lvl3Click != null)
                this.button5Lvl3Click(sender, e);
        }

        public event System.EventHandler button5Lvl3Click;

        public void button5Lvl4_Click(object sender, System.EventArgs e)
        {
            if (this.button5Lvl4Click != null)
                this.button5Lvl4Click(sender, e);
        }

        public event System.EventHandler button5Lvl4Click;

        /// <summary>
        /// Position 6 is the highest wired in the constructor, so each level's row ends with this
        /// pattern.
        /// </summary>
        public void button6Lvl1_Click(object sender, System.EventArgs e)
        {
            if (this.button6Lvl1Click != null)
                this.button6Lvl1Click(sender, e);
        }

        public event System.EventHandler button6Lvl1Click;

        public void button6Lvl2_Click(object sender, System.EventArgs e)
        {
            if (this.button6Lvl2Click != null)
                this.button6Lvl2Click(sender, e);
        }

        public event System.EventHandler button6Lvl2Click;

        public void button6Lvl3_Click(object sender, System.EventArgs e)
        {
            if (this.button6Lvl3Click != null)
                this.button6Lvl3Click(sender, e);
        }

        public event System.EventHandler button6Lvl3Click;

        public void button6Lvl4_Click(object sender, System.EventArgs e)
        {
            if (this.button6Lvl4Click != null)
                this.button6Lvl4Click(sender, e);
        }

        /// <summary>
        /// Last grid event; the sequence runs position 1 across all four levels, then position 2,
        /// and so on, which differs from the level-by-level order used when wiring.
        /// </summary>
        public event System.EventHandler button6Lvl4Click;
        #endregion

        #region ORDERED CONTROL PROPERTIES
        /// <summary>
        /// The caption is assigned only when it differs by ordinal comparison: setting "Reset" over
        /// "reset" assigns, while setting "Reset" over "Reset" leaves the button untouched. Buttons
        /// raise no forwarded event on text change, so the guard here only avoids needless updates.
        /// </summary>
        public string button1Lvl1_Text
        {
            get { return this.button1Lvl1.Text; }
            set
            {
                if (this.button1Lvl1.Text != value)
                {
                    this.button1Lvl1.Text = value;
                }
            }
        }

        public string button1Lvl2_Text
        {
            get { return this.button1Lvl2.Text; }
            set
            {
                if (this.button1Lvl2.Text != value)
                {
                    this.button1Lvl2.Text = value;
                }
            }

        }

        public string button1Lvl3_Text
        {
            get { return this.button1Lvl3.Text; }
            set
            {
                if (this.button1Lvl3.Text != value)
                {
                    this.button1Lvl3.Text = value;
                }
            }

        }

        public string button1Lvl4_Text
        {
            get { return this.button1Lvl4.Text; }
            set
            {
                if (this.button1Lvl4.Text != value)
                {
                    this.button1Lvl4.Text = value;
                }
            }

        }

        /// <summary>
        /// Button captions are not user-editable, so the getter returns exactly what the last
        /// effective set assigned, or the base control's initial caption if none was set.
        /// </summary>
        public string button2Lvl1_Text
        {
            get { return this.button2Lvl1.Text; }
            set {

                if (this.button2Lvl1.Text != value)
                {
                    this.button2Lvl1.Text = value;
                }
            }

        }

        public string button2Lvl2_Text
        {
            get { return this.button2Lvl2.Text; }
            set {

                if (this.button2Lvl2.Text != value)
                {
                    this.button2Lvl2.Text = value;
                }
            }

        }

        public string button2Lvl3_Text
        {
            get { return this.button2Lvl3.Text; }
            set {

                if (this.button2Lvl3.Text != value)
                {
                    this.button2Lvl3.Text = value;
                }
            }

        }

        public string button2Lvl4_Text
        {
            get { return this.button2Lvl4.Text; }
            set {

                if (this.button2Lvl4.Text != value)
                {
                    this.button2Lvl4.Text = value;
                }
            }

        }

        public string button3Lvl1_Text
        {
            get { return this.button3Lvl1.Text; }
            set {

                if (this.button3Lvl1.Text != value)
                {
                    this.button3Lvl1.Text = value;
                }
            }

        }

        public string button3Lvl2_Text
        {
            get { return this.button3Lvl2.Text; }
            set {

                if (this.button3Lvl2.Text != value)
                {
                    this.button3Lvl2.Text = value;
                }
            }

        }

        public string button3Lvl3_Text
        {
            get { return this.button3Lvl3.Text; }
            set {

                if (this.button3Lvl3.Text != value)
                {
                    this.button3Lvl3.Text = value;
                }
            }

        }

        public string button3Lvl4_Text
        {
            get { return this.button3Lvl4.Text; }
            set {

                if (this.button3Lvl4.Text != value)
                {
                    this.button3Lvl4.Text = value;
                }
            }

        }

        /// <summary>
        /// Level-by-level order of these properties matches the relay events above: for each
        /// position, levels 1 to 4 in turn.
        /// </summary>
        public string button4Lvl1_Text
        {
            get { return this.button4Lvl1.Text; }
            set {

                if (this.button4Lvl1.Text != value)
                {
                    this.button4Lvl1.Text = value;
                }
            }

        }

        public string button4Lvl2_Text
        {
            get { return this.button4Lvl2.Text; }
            set {

                if (this.button4Lvl2.Text != value)
                {
                    this.button4Lvl2.Text = value;
                }
            }

        }

        public string button4Lvl3_Text
        {
            get { return this.button4Lvl3.Text; }
            set {

                if (this.button4Lvl3.Text != value)
                {
                    this.button4Lvl3.Text = value;
                }
            }

        }

        public string button4Lvl4_Text
        {
            get { return this.button4Lvl4.Text; }
            set {

                if (this.button4Lvl4.Text != value)
                {
                    this.button4Lvl4.Text = value;
                }
            }

        }

        public string button5Lvl1_Text
        {
            get { return this.button5Lvl1.Text; }
            set {

                if (this.button5Lvl1.Text != value)
                {
                    this.button5Lvl1.Text = value;
                }
            }

        }

        public string button5Lvl2_Text
        {
            get { return this.button5Lvl2.Text; }
            set {

                if (this.button5Lvl2.Text != value)
                {
                    this.button5Lvl2.Text = value;
                }
            }

        }

        public string button5Lvl3_Text
        {
            get { return this.button5Lvl3.Text; }
            set {

                if (this.button5Lvl3.Text != value)
                {
                    this.button5Lvl3.Text = value;
                }
            }

        }

        public string button5Lvl4_Text
        {
            get { return this.button5Lvl4.Text; }
            set {

                if (this.button5Lvl4.Text != value)
                {
                    this.button5Lvl4.Text = value;
                }
            }

        }

        public string button6Lvl1_Text
        {
            get { return this.button6Lvl1.Text; }
            set {

                if (this.button6Lvl1.Text != value)
                {
                    this.button6Lvl1.Text = value;
                }
            }

        }

        public string button6Lvl2_Text
        {
            get { return this.button6Lvl2.Text; }
            set {

                if (this.button6Lvl2.Text != value)
                {
                    this.button6Lvl2.Text = value;
                }
            }

        }

        public string button6Lvl3_Text
        {
            get { return this.button6Lvl3.Text; }
            set {

                if (this.button6Lvl3.Text != value)
                {
                    this.button6Lvl3.Text = value;
                }
            }

        }

        /// <summary>
        /// Last button caption property; the 24 caption properties correspond one-to-one with the
        /// 24 click events.
        /// </summary>
        public string button6Lvl4_Text
        {
            get { return this.button6Lvl4.Text; }
            set {

                if (this.button6Lvl4.Text != value)
                {
                    this.button6Lvl4.Text = value;
                }
            }

        }

        /// <summary>
        /// Name boxes are user-editable, so the getter returns whatever is currently typed. A
        /// setter that changes the text raises textBoxName1Lvl1TextChanged through its relay
        /// exactly as typing does. A subscriber that writes from inside its own TextChanged handler
        /// gets called again, and if it writes the same value the equality guard ends that chain.
        /// </summary>
        public string textBoxName1Lvl1_Text
        {
            get { return this.textBoxName1Lvl1.Text; }
            set
            {
                if (this.textBoxName1Lvl1.Text != value)
                {
                    this.textBoxName1Lvl1.Text = value;
                }
            }
        }

        /// <summary>
        /// Same guard as the other name boxes. Loading a saved name that already matches the box
        /// causes no assignment and no TextChanged, so such a load does not look like a user edit
        /// to subscribers.
        /// </summary>
        public string textBoxName1Lvl2_Text
        {
            get { return this.textBoxName1Lvl2.Text; }
            set {

                if (this.textBoxName1Lvl2.Text != value)
                {
                    this.textBoxName1Lvl2.Text = value;
                }
            }
        }

        public string textBoxName1Lvl3_Text
        {
            get { return this.textBoxName1Lvl3.Text; }
            set {

                if (this.textBoxName1Lvl3.Text != value)
                {
                    this.textBoxName1Lvl3.Text = value;
                }
            }
        }

        public string textBoxName1Lvl4_Text
        {
            get { return this.textBoxName1Lvl4.Text; }
            set {

                if (this.textBoxName1Lvl4.Text != value)
                {
                    this.textBoxName1Lvl4.Text = value;
                }
            }
        }

        public string textBoxName2Lvl1_Text
        {
            get { return this.textBoxName2Lvl1.Text; }
            set {

                if (this.textBoxName2Lvl1.Text != value)
                {
                    this.textBoxName2Lvl1.Text = value;
                }
            }
        }

        public string textBoxName2Lvl2_Text
        {
            get { return this.textBoxName2Lvl2.Text; }
            set {

                if (this.textBoxName2Lvl2.Text != value)
                {
                    this.textBoxName2Lvl2.Text = value;
                }
            }
        }

        public string textBoxName2Lvl3_Text
        {
            get { return this.textBoxName2Lvl3.Text; }
            set {

                if (this.textBoxName2Lvl3.Text != value)
                {
                    this.textBoxName2Lvl3.Text = value;
                }
            }
        }

        public string textBoxName2Lvl4_Text
        {
            get { return this.textBoxName2Lvl4.Text; }
            set {

                if (this.textBoxName2Lvl4.Text != value)
                {
                    this.textBoxName2Lvl4.Text = value;
                }
            }
        }

        /// <summary>
        /// The getter reflects the box at the moment of reading, so a subscriber reading it during
        /// TextChanged sees the text including the change just made.
        /// </summary>
        public string textBoxName3Lvl1_Text
        {
            get { return this.textBoxName3Lvl1.Text; }
            set {

                if (this.textBoxName3Lvl1.Text != value)
                {
                    this.textBoxName3Lvl1.Text = value;
                }
            }
        }

        public string textBoxName3Lvl2_Text
        {
            get { return this.textBoxName3Lvl2.Text; }
            set {

                if (this.textBoxName3Lvl2.Text != value)
                {
                    this.textBoxName3Lvl2.Text = value;
                }
            }
        }

        public string textBoxName3Lvl3_Text
        {
            get { return this.textBoxName3Lvl3.Text; }
            set {

                if (this.textBoxName3Lvl3.Text != value)
                {
                    this.textBoxName3Lvl3.Text = value;
                }
            }
        }

        public string textBoxName3Lvl4_Text
        {
            get { return this.textBoxName3Lvl4.Text; }
            set {

                if (this.textBoxName3Lvl4.Text != value)
                {
                    this.textBoxName3Lvl4.Text = value;
                }
            }
        }

        public string textBoxName4Lvl1_Text
        {
            get { return this.textBoxName4Lvl1.Text; }
            set {

                if (this.textBoxName4Lvl1.Text != value)
                {
                    this.textBoxName4Lvl1.Text = value;
                }
            }
        }

        public string textBoxName4Lvl2_Text
        {
            get { return this.textBoxName4Lvl2.Text; }
            set {

                if (this.textBoxName4Lvl2.Text != value)
                {
                    this.textBoxName4Lvl2.Text = value;
                }
            }
        }

        public string textBoxName4Lvl3_Text
        {
            get { return this.textBoxName4Lvl3.Text; }
            set {

                if (this.textBoxName4Lvl3.Text != value)
                {
                    this.textBoxName4Lvl3.Text = value;
                }
            }
        }

        public string textBoxName4Lvl4_Text
        {
            get { return this.textBoxName4Lvl4.Text; }
            set {

                if (this.textBoxName4Lvl4.Text != value)
                {
                    this.textBoxName4Lvl4.Text = value;
                }
            }
        }

        public string textBoxName5Lvl1_Text
        {
            get { return this.textBoxName5Lvl1.Text; }
            set {

                if (this.textBoxName5Lvl1.Text != value)
                {
                    this.textBoxName5Lvl1.Text = value;
                }
            }
        }

        public string textBoxName5Lvl2_Text
        {
            get { return this.textBoxName5Lvl2.Text; }
            set {

                if (this.textBoxName5Lvl2.Text != value)
                {
                    this.textBoxName5Lvl2.Text = value;
                }
            }
        }

        public string textBoxName5Lvl3_Text
        {
            get { return this.textBoxName5Lvl3.Text; }
            set {

                if (this.textBoxName5Lvl3.Text != value)
                {
                    this.textBoxName5Lvl3.Text = value;
                }
            }
        }

        public string textBoxName5Lvl4_Text
        {
            get { return this.textBoxName5Lvl4.Text; }
            set {

                if (this.textBoxName5Lvl4.Text != value)
                {
                    this.textBoxName5Lvl4.Text = value;
                }
            }
        }

        public string textBoxName6Lvl1_Text
        {
            get { return this.textBoxName6Lvl1.Text; }
            set {

                if (this.textBoxName6Lvl1.Text != value)
                {
                    this.textBoxName6Lvl1.Text = value;
                }
            }
        }

        public string textBoxName6Lvl2_Text
        {
            get { return this.textBoxName6Lvl2.Text; }
            set {

                if (this.textBoxName6Lvl2.Text != value)
                {
                    this.textBoxName6Lvl2.Text = value;
                }
            }
        }

        public string textBoxName6Lvl3_Text
        {
            get { return this.textBoxName6Lvl3.Text; }
            set {

                if (this.textBoxName6Lvl3.Text != value)
                {
                    this.textBoxName6Lvl3.Text = value;
                }
            }
        }

        /// <summary>
        /// Last name property; 24 name boxes in all, one per grid button position and level.
        /// </summary>
        public string textBoxName6Lvl4_Text
        {
            get { return this.textBoxName6Lvl4.Text; }
            set {

                if (this.textBoxName6Lvl4.Text != value)
                {
                    this.textBoxName6Lvl4.Text = value;
                }
            }
        }

        /// <summary>
        /// Value boxes carry the same position and level suffixes as the buttons and name boxes, so
        /// textBoxValue3Lvl2 pairs by name with button3Lvl2 and textBoxName3Lvl2. The guard and
        /// TextChanged behaviour match the name properties.
        /// </summary>
        public string textBoxValue1Lvl1_Text
        {
            get { return this.textBoxValue1Lvl1.Text; }
            set {

                if (this.textBoxValue1Lvl1.Text != value)
                {
                    this.textBoxValue1Lvl1.Text = value;
                }
            }
        }

        public string textBoxValue1Lvl2_Text
        {
            get { return this.textBoxValue1Lvl2.Text; }
            set {

                if (this.textBoxValue1Lvl2.Text != value)
                {
                    this.textBoxValue1Lvl2.Text = value;
                }
            }
        }

        public string textBoxValue1Lvl3_Text
        {
            get { return this.textBoxValue1Lvl3.Text; }
            set {

                if (this.textBoxValue1Lvl3.Text != value)
                {
                    this.textBoxValue1Lvl3.Text = value;
                }
            }
        }

        public string textBoxValue1Lvl4_Text
        {
            get { return this.textBoxValue1Lvl4.Text; }
            set {

                if (this.textBoxValue1Lvl4.Text != value)
                {
                    this.textBoxValue1Lvl4.Text = value;
                }
            }
        }

        public string textBoxValue2Lvl1_Text
        {
            get { return this.textBoxValue2Lvl1.Text; }
            set {

                if (this.textBoxValue2Lvl1.Text != value)
                {
                    this.textBoxValue2Lvl1.Text = value;
                }
            }
        }

        public string textBoxValue2Lvl2_Text
        {
            get { return this.textBoxValue2Lvl2.Text; }
            set {

                if (this.textBoxValue2Lvl2.Text != value)
                {
                    this.textBoxValue2Lvl2.Text = value;
                }
            }
        }

        public string textBoxValue2Lvl3_Text
        {
            get { return this.textBoxValue2Lvl3.Text; }
            set {

                if (this.textBoxValue2Lvl3.Text != value)
                {
                    this.textBoxValue2Lvl3.Text = value;
                }
            }
        }

        public string textBoxValue2Lvl4_Text
        {
            get { return this.textBoxValue2Lvl4.Text; }
            set {

                if (this.textBoxValue2Lvl4.Text != value)
                {
                    this.textBoxValue2Lvl4.Text = value;
                }
            }
        }

        /// <summary>
        /// Setting an empty string clears the box and raises TextChanged once, unless it was
        /// already empty, in which case the guard skips it.
        /// </summary>
        public string textBoxValue3Lvl1_Text
        {
            get { return this.textBoxValue3Lvl1.Text; }
            set {

                if (this.textBoxValue3Lvl1.Text != value)
                {
                    this.textBoxValue3Lvl1.Text = value;
                }
            }
        }

        public string textBoxValue3Lvl2_Text
        {
            get { return this.textBoxValue3Lvl2.Text; }
            set {

                if (this.textBoxValue3Lvl2.Text != value)
                {
                    this.textBoxValue3Lvl2.Text = value;
                }
            }
        }

        public string textBoxValue3Lvl3_Text
        {
            get { return this.textBoxValue3Lvl3.Text; }
            set {

                if (this.textBoxValue3Lvl3.Text != value)
                {
                    this.textBoxValue3Lvl3.Text = value;
                }
            }
        }

        public string textBoxValue3Lvl4_Text
        {
            get { return this.textBoxValue3Lvl4.Text; }
            set {

                if (this.textBoxValue3Lvl4.Text != value)
                {
                    this.textBoxValue3Lvl4.Text = value;
                }
            }
        }

        public string textBoxValue4Lvl1_Text
        {
            get { return this.textBoxValue4Lvl1.Text; }
            set {

                if (this.textBoxValue4Lvl1.Text != value)
                {
                    this.textBoxValue4Lvl1.Text = value;
                }
            }
        }

        public string textBoxValue4Lvl2_Text
        {
            get { return this.textBoxValue4Lvl2.Text; }
            set {

                if (this.textBoxValue4Lvl2.Text != value)
                {
                    this.textBoxValue4Lvl2.Text = value;
                }
            }
        }

        public string textBoxValue4Lvl3_Text
        {
            get { return this.textBoxValue4Lvl3.Text; }
            set {

                if (this.textBoxValue4Lvl3.Text != value)
                {
                    this.textBoxValue4Lvl3.Text = value;
                }
            }
        }

        public string textBoxValue4Lvl4_Text
        {
            get { return this.textBoxValue4Lvl4.Text; }
            set {

                if (this.textBoxValue4Lvl4.Text != value)
                {
                    this.textBoxValue4Lvl4.Text = value;
                }
            }
        }

        public string textBoxValue5Lvl1_Text
        {
            get { return this.textBoxValue5Lvl1.Text; }
            set {

                if (this.textBoxValue5Lvl1.Text != value)
                {
                    this.textBoxValue5Lvl1.Text = value;
                }
            }
        }

        public string textBoxValue5Lvl2_Text
        {
            get { return this.textBoxValue5Lvl2.Text; }
            set {

                if (this.textBoxValue5Lvl2.Text != value)
                {
                    this.textBoxValue5Lvl2.Text = value;
                }
            }
        }

        public string textBoxValue5Lvl3_Text
        {
            get { return this.textBoxValue5Lvl3.Text; }
            set {

                if (this.textBoxValue5Lvl3.Text != value)
                {
                    this.textBoxValue5Lvl3.Text = value;
                }
            }
        }

        public string textBoxValue5Lvl4_Text
        {
            get { return this.textBoxValue5Lvl4.Text; }
            set {

                if (this.textBoxValue5Lvl4.Text != value)
                {
                    this.textBoxValue5Lvl4.Text = value;
                }
            }
        }

        public string textBoxValue6Lvl1_Text
        {
            get { return this.textBoxValue6Lvl1.Text; }
            set {

                if (this.textBoxValue6Lvl1.Text != value)
                {
                    this.textBoxValue6Lvl1.Text = value;
                }
            }
        }

        public string textBoxValue6Lvl2_Text
        {
            get { return this.textBoxValue6Lvl2.Text; }
            set {

                if (this.textBoxValue6Lvl2.Text != value)
                {
                    this.textBoxValue6Lvl2.Text = value;
                }
            }
        }

        public string textBoxValue6Lvl3_Text
        {
            get { return this.textBoxValue6Lvl3.Text; }
            set {

                if (this.textBoxValue6Lvl3.Text != value)
                {
                    this.textBoxValue6Lvl3.Text = value;
                }
            }
        }

        /// <summary>
        /// Last value property; with the name properties this gives 48 editable text properties
        /// beside the 24 button captions.
        /// </summary>
        public string textBoxValue6Lvl4_Text
        {
            get { return this.textBoxValue6Lvl4.Text; }
            set {

                if (this.textBoxValue6Lvl4.Text != value)
                {
                    this.textBoxValue6Lvl4.Text = value;
                }
            }
        }
        #endregion

        #region ORDERED CONTROL EVENTS
        /// <summary>
        /// Raised on every change, typed or assigned: typing "AB" into an empty box raises it
        /// twice, first with text "A", then "AB". The text box is passed as sender, so one handler
        /// can serve several boxes.
        /// </summary>
        public void textBoxName1Lvl1_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxName1Lvl1TextChanged != null)
                this.textBoxName1Lvl1TextChanged(sender, e);
        }

        public event System.EventHandler textBoxName1Lvl1TextChanged;


        /// <summary>
        /// Public like the button relays, so other code can raise this event directly without the
        /// text actually changing.
        /// </summary>
        public void textBoxName1Lvl2_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxName1Lvl2TextChanged != null)
                this.textBoxName1Lvl2TextChanged(sender, e);
        }

        public event System.EventHandler textBoxName1Lvl2TextChanged;


        public void textBoxName1Lvl3_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxName1Lvl3TextChanged != null)
                this.textBoxName1Lvl3TextChanged(sender, e);
        }

        public event System.EventHandler textBoxName1Lvl3TextChanged;

        public void textBoxName1Lvl4_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxName1Lvl4TextChanged != null)
                this.textBoxName1Lvl4TextChanged(sender, e);
        }

        public event System.EventHandler textBoxName1Lvl4TextChanged;

        public void textBoxName2Lvl1_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxName2Lvl1TextChanged != null)
                this.textBoxName2Lvl1TextChanged(sender, e);
        }

        public event System.EventHandler textBoxName2Lvl1TextChanged;

        public void textBoxName2Lvl2_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxName2Lvl2TextChanged != null)
                this.textBoxName2Lvl2TextChanged(sender, e);
        }

        public event System.EventHandler textBoxName2Lvl2TextChanged;

        public void textBoxName2Lvl3_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxName2Lvl3TextChanged != null)
                this.textBoxName2Lvl3TextChanged(sender, e);
        }
         
        /// <summary>
        /// The event carries no text. Subscribers read the new content from textBoxName2Lvl3_Text
        /// or the sender.
        /// </summary>
        public event System.EventHandler textBoxName2Lvl3TextChanged;

        public void textBoxName2Lvl4_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxName2Lvl4TextChanged != null)
                this.textBoxName2Lvl4TextChanged(sender, e);
        }

        public event System.EventHandler textBoxName2Lvl4TextChanged;

        public void textBoxName3Lvl1_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxName3Lvl1TextChanged != null)
                this.textBoxName3Lvl1TextChanged(sender, e);
        }

        public event System.EventHandler textBoxName3Lvl1TextChanged;

        public void textBoxName3Lvl2_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxName3Lvl2TextChanged != null)
                this.textBoxName3Lvl2TextChanged(sender, e);
        }

        public event System.EventHandler textBoxName3Lvl2TextChanged;

        public void textBoxName3Lvl3_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxName3Lvl3TextChanged != null)
                this.textBoxName3Lvl3TextChanged(sender, e);
        }

        public event System.EventHandler textBoxName3Lvl3TextChanged;

        public void textBoxName3Lvl4_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxName3Lvl4TextChanged != null)
                this.textBoxName3Lvl4TextChanged(sender, e);
        }

        public event System.EventHandler textBoxName3Lvl4TextChanged;

        public void textBoxName4Lvl1_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxName4Lvl1TextChanged != null)
                this.textBoxName4Lvl1TextChanged(sender, e);
        }

        public event System.EventHandler textBoxName4Lvl1TextChanged;

        public void textBoxName4Lvl2_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxName4Lvl2TextChanged != null)
                this.textBoxName4Lvl2TextChanged(sender, e);
        }

        public event System.EventHandler textBoxName4Lvl2TextChanged;

        public void textBoxName4Lvl3_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxName4Lvl3TextChanged != null)
                this.textBoxName4Lvl3TextChanged(sender, e);
        }

        public event System.EventHandler textBoxName4Lvl3TextChanged;

        public void textBoxName4Lvl4_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxName4Lvl4TextChanged != null)
                this.textBoxName4Lvl4TextChanged(sender, e);
        }

        public event System.EventHandler textBoxName4Lvl4TextChanged;

        /// <summary>
        /// Name relays for position 5 follow the same shape; only the event field and the box
        /// differ.
        /// </summary>
        public void textBoxName5Lvl1_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxName5Lvl1TextChanged != null) 
                this.textBoxName5Lvl1TextChanged(sender, e);
        }

        public event System.EventHandler textBoxName5Lvl1TextChanged;

        public void textBoxName5Lvl2_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxName5Lvl2TextChanged != null) 
                this.textBoxName5Lvl2TextChanged(sender, e);
        }

        public event System.EventHandler textBoxName5Lvl2TextChanged;

        public void textBoxName5Lvl3_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxName5Lvl3TextChanged != null) 
                this.textBoxName5Lvl3TextChanged(sender, e);
        }

        public event System.EventHandler textBoxName5Lvl3TextChanged;

        public void textBoxName5Lvl4_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxName5Lvl4TextChanged != null) 
                this.textBoxName5Lvl4TextChanged(sender, e);
        }

        public event System.EventHandler textBoxName5Lvl4TextChanged;

        public void textBoxName6Lvl1_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxName6Lvl1TextChanged != null) 
                this.textBoxName6Lvl1TextChanged(sender, e);
        }

        public event System.EventHandler textBoxName6Lvl1TextChanged;

        public void textBoxName6Lvl2_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxName6Lvl2TextChanged != null) 
                this.textBoxName6Lvl2TextChanged(sender, e);
        }

        public event System.EventHandler textBoxName6Lvl2TextChanged;

        public void textBoxName6Lvl3_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxName6Lvl3TextChanged != null) 
                this.textBoxName6Lvl3TextChanged(sender, e);
        }

        public event System.EventHandler textBoxName6Lvl3TextChanged;

        public void textBoxName6Lvl4_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxName6Lvl4TextChanged != null) 
                this.textBoxName6Lvl4TextChanged(sender, e);
        }

        public event System.EventHandler textBoxName6Lvl4TextChanged;

        /// <summary>
        /// Value box relays start here. They have the same shape as the name relays but separate
        /// events, so a subscriber to a name event hears nothing about the value box in the same
        /// slot.
        /// </summary>
        public void textBoxValue1Lvl1_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxValue1Lvl1TextChanged != null) 
                this.textBoxValue1Lvl1TextChanged(sender, e);
        }

        public event System.EventHandler textBoxValue1Lvl1TextChanged;

        public void textBoxValue1Lvl2_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxValue1Lvl2TextChanged != null) 
                this.textBoxValue1Lvl2TextChanged(sender, e);
        }

        public event System.EventHandler textBoxValue1Lvl2TextChanged;

        public void textBoxValue1Lvl3_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxValue1Lvl3TextChanged != null) 
                this.textBoxValue1Lvl3TextChanged(sender, e);
        }

        public event System.EventHandler textBoxValue1Lvl3TextChanged;

        public void textBoxValue1Lvl4_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxValue1Lvl4TextChanged != null) 
                this.textBoxValue1Lvl4TextChanged(sender, e);
        }

        public event System.EventHandler textBoxValue1Lvl4TextChanged;

        public void textBoxValue2Lvl1_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxValue2Lvl1TextChanged != null) 
                this.textBoxValue2Lvl1TextChanged(sender, e);
        }

        public event System.EventHandler textBoxValue2Lvl1TextChanged;

        public void textBoxValue2Lvl2_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxValue2Lvl2TextChanged != null) 
                this.textBoxValue2Lvl2TextChanged(sender, e);
        }

        public event System.EventHandler textBoxValue2Lvl2TextChanged;

        public void textBoxValue2Lvl3_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxValue2Lvl3TextChanged != null) 
                this.textBoxValue2Lvl3TextChanged(sender, e);
        }

        public event System.EventHandler textBoxValue2Lvl3TextChanged;

        public void textBoxValue2Lvl4_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxValue2Lvl4TextChanged != null) 
                this.textBoxValue2Lvl4TextChanged(sender, e);
        }

        public event System.EventHandler textBoxValue2Lvl4TextChanged;

        public void textBoxValue3Lvl1_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxValue3Lvl1TextChanged != null) 
                this.textBoxValue3Lvl1TextChanged(sender, e);
        }

        public event System.EventHandler textBoxValue3Lvl1TextChanged;

        public void textBoxValue3Lvl2_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxValue3Lvl2TextChanged != null) 
                this.textBoxValue3Lvl2TextChanged(sender, e);
        }

        public event System.EventHandler textBoxValue3Lvl2TextChanged;

        public void textBoxValue3Lvl3_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxValue3Lvl3TextChanged != null) 
                this.textBoxValue3Lvl3TextChanged(sender, e);
        }

        public event System.EventHandler textBoxValue3Lvl3TextChanged;

        /// <summary>
        /// A subscriber that saves on every raise writes once per keystroke; the view itself does
        /// no batching or delay.
        /// </summary>
        public void textBoxValue3Lvl4_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxValue3Lvl4TextChanged != null) 
                this.textBoxValue3Lvl4TextChanged(sender, e);
        }

        public event System.EventHandler textBoxValue3Lvl4TextChanged;

        public void textBoxValue4Lvl1_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxValue4Lvl1TextChanged != null) 
                this.textBoxValue4Lvl1TextChanged(sender, e);
        }

        public event System.EventHandler textBoxValue4Lvl1TextChanged;

        public void textBoxValue4Lvl2_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxValue4Lvl2TextChanged != null) 
                this.textBoxValue4Lvl2TextChanged(sender, e);
        }

        public event System.EventHandler textBoxValue4Lvl2TextChanged;

        public void textBoxValue4Lvl3_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxValue4Lvl3TextChanged != null) 
                this.textBoxValue4Lvl3TextChanged(sender, e);
        }

        public event System.EventHandler textBoxValue4Lvl3TextChanged;

        public void textBoxValue4Lvl4_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxValue4Lvl4TextChanged != null) 
                this.textBoxValue4Lvl4TextChanged(sender, e);
        }

        public event System.EventHandler textBoxValue4Lvl4TextChanged;

        public void textBoxValue5Lvl1_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxValue5Lvl1TextChanged != null) 
                this.textBoxValue5Lvl1TextChanged(sender, e);
        }

        public event System.EventHandler textBoxValue5Lvl1TextChanged;

        public void textBoxValue5Lvl2_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxValue5Lvl2TextChanged != null) 
                this.textBoxValue5Lvl2TextChanged(sender, e);
        }

        public event System.EventHandler textBoxValue5Lvl2TextChanged;

        public void textBoxValue5Lvl3_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxValue5Lvl3TextChanged != null) 
                this.textBoxValue5Lvl3TextChanged(sender, e);
        }

        public event System.EventHandler textBoxValue5Lvl3TextChanged;

        public void textBoxValue5Lvl4_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxValue5Lvl4TextChanged != null) 
                this.textBoxValue5Lvl4TextChanged(sender, e);
        }

        public event System.EventHandler textBoxValue5Lvl4TextChanged;

        public void textBoxValue6Lvl1_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxValue6Lvl1TextChanged != null) 
                this.textBoxValue6Lvl1TextChanged(sender, e);
        }

        public event System.EventHandler textBoxValue6Lvl1TextChanged;

        public void textBoxValue6Lvl2_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxValue6Lvl2TextChanged != null) 
                this.textBoxValue6Lvl2TextChanged(sender, e);
        }

        public event System.EventHandler textBoxValue6Lvl2TextChanged;

        public void textBoxValue6Lvl3_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxValue6Lvl3TextChanged != null) 
                this.textBoxValue6Lvl3TextChanged(sender, e);
        }

        public event System.EventHandler textBoxValue6Lvl3TextChanged;

        public void textBoxValue6Lvl4_TextChanged(object sender, System.EventArgs e)
        {
            if (this.textBoxValue6Lvl4TextChanged != null) 
                this.textBoxValue6Lvl4TextChanged(sender, e);
        }

        /// <summary>
        /// Last of the 48 text-change events, matching the 48 TextChanged wirings in the
        /// constructor.
        /// </summary>
        public event System.EventHandler textBoxValue6Lvl4TextChanged;

        /// <summary>
        /// Declared here but raised by the private checkBoxJShowUpdateEnabled_Click relay near the
        /// top of the class.
        /// </summary>
        public event System.EventHandler checkBoxJShowUpdateEnabledClick;

        /// <summary>
        /// Raised by the private checkBoxVerboseTerminalEnabled_Click relay; assigning
        /// checkBoxVerboseTerminalEnabled_Checked does not raise it.
        /// </summary>
        public event System.EventHandler checkBoxVerboseTerminalEnabledClick;
        #endregion

        /// <summary>
        /// No guard and no event: setting Checked from code changes the box state without raising
        /// checkBoxJShowUpdateEnabledClick, so restoring saved options does not look like a user
        /// toggle.
        /// </summary>
        public bool checkBoxJShowUpdateEnabled_Checked
        {
            get { return this.checkBoxJShowUpdateEnabled.Checked; }
            set { this.checkBoxJShowUpdateEnabled.Checked = value; }
        }

        /// <summary>
        /// Same pass-through for the verbose option, with the same rule that only interaction with
        /// the box reaches subscribers.
        /// </summary>
        public bool checkBoxVerboseTerminalEnabled_Checked
        {
            get { return this.checkBoxVerboseTerminalEnabled.Checked; }
            set { this.checkBoxVerboseTerminalEnabled.Checked = value; }
        }

        /// <summary>
        /// After assigning, Update forces an immediate repaint. This matters because CloseControl
        /// sets the text and then blocks the UI thread in the settings re-query; without the
        /// repaint the new message would not appear until that work had finished.
        /// </summary>
        public string labelStatus_Text
        {
            get { return this.labelStatus.Text; }
            set
            {
                this.labelStatus.Text = value;
                this.labelStatus.Update();
            }
        }

        /// <summary>
        /// Same forced repaint as labelStatus_Text, so a title set just before a long synchronous
        /// call is visible during it.
        /// </summary>
        public string labelStatusTitle_Text
        {
            get { return this.labelStatusTitle.Text; }
            set
            {
                this.labelStatusTitle.Text = value;
                this.labelStatusTitle.Update();
            }
        }

        /// <summary>
        /// Showing the panel and raising it in z-order puts it over the rest of the control, and
        /// Update paints it at once, before the caller goes on with blocking work.
        /// </summary>
        public void panelStatus_BringToFront()
        {
            this.panelStatus.Visible = true;
            this.panelStatus.BringToFront();
            this.panelStatus.Update();
        }

        /// <summary>
        /// Hides the panel and moves it to the back. Update repaints the area it covered straight
        /// away, so the hidden panel does not stay drawn while the thread stays busy.
        /// </summary>
        public void panelStatus_SendToBack()
        {
            this.panelStatus.Visible = false;
            this.panelStatus.SendToBack();
            this.panelStatus.Update();
        }

        /// <summary>
        /// Runs its steps in a fixed order: show the status panel, set title and message, block
        /// while the configurator reads receiver settings back, hide the panel, then dispose. If
        /// ReQueryReceiverSettings throws, the panel stays shown and Dispose is not reached. The
        /// result is always DialogResult.None.
        /// </summary>
        public System.Windows.Forms.DialogResult CloseControl()
        {
            panelStatus_BringToFront();
            // Setting the title through the property instead of the label directly gets the forced
            // repaint, so it shows before the blocking call below.
            this.labelStatusTitle_Text = "Leaving";
            // The message is built from the shared resource name at the time of the call.
            this.labelStatus_Text = "Re-enabling " + SR.SharedResources.ApplicationNameVector + " required messages";
            SerialConnection.Configurator.ReQueryReceiverSettings();     // the commands sent may have changed settings: they are read back first
            // Reached only after the re-query returns, so the panel is visible for exactly the
            // length of that call.
            panelStatus_SendToBack();

            // Disposing triggers the Disposed relay, so ControlDisposed subscribers run inside
            // this call, before the method returns; the control must not be used after this point.
            Dispose();

            return System.Windows.Forms.DialogResult.None;
        }
    }
}
