/*
 * Declares the contract between a terminal and configuration screen and the code that drives it,
 * so that code only touches the screen through events, string and bool properties and a few
 * methods. The view raises plain EventHandler events for its pause and send buttons, its load and
 * disposal, and a grid of six slots on each of four levels, each slot with a button, a name box
 * and a value box. The driving code answers by reading and writing the matching text properties.
 * Invoke, BeginInvoke and InvokeRequired let that code move its updates onto the view's own thread
 * first. The view also hands out the serial connection it holds.
 */
using System;
using System.Windows.Forms;

namespace TalteDor
{
    /// <summary>
    /// A Windows Forms Control already has public Invoke, BeginInvoke and InvokeRequired members
    /// with these exact signatures, so a form or user control implementing this interface satisfies
    /// them without extra code.
    /// </summary>
    public interface ITerminalConfigControlView
    {
        #region Events

        /// <summary>
        /// Every event here is a plain System.EventHandler, so a handler gets only sender and
        /// EventArgs. To tell which button fired, subscribe to its own event, or compare sender.
        /// </summary>
        event System.EventHandler buttonTerminalPauseClick;
        event System.EventHandler buttonCommandSendClick;
        event System.EventHandler ControlDisposed;
        /// <summary>
        /// ControlLoad and ControlDisposed bracket the view's lifetime, so subscriptions or
        /// connection work started on load can be undone on disposal.
        /// </summary>
        event System.EventHandler ControlLoad;

        /// <summary>
        /// Twenty-four click events follow, six buttons per level for levels one to four, named
        /// button{slot}Lvl{level}Click; slot 3 on level 2 is button3Lvl2Click.
        /// </summary>
        event System.EventHandler button1Lvl1Click;
        event System.EventHandler button2Lvl1Click;
        event System.EventHandler button3Lvl1Click;
        event System.EventHandler button4Lvl1Click;
        event System.EventHandler button5Lvl1Click;
        event System.EventHandler button6Lvl1Click;

        event System.EventHandler button1Lvl2Click;
        event System.EventHandler button2Lvl2Click;
        event System.EventHandler button3Lvl2Click;
        event System.EventHandler button4Lvl2Click;
        event System.EventHandler button5Lvl2Click;
        event System.EventHandler button6Lvl2Click;

        event System.EventHandler button1Lvl3Click;
        event System.EventHandler button2Lvl3Click;
        event System.EventHandler button3Lvl3Click;
        event System.EventHandler button4Lvl3Click;
        event System.EventHandler button5Lvl3Click;
        event System.EventHandler button6Lvl3Click;

        event System.EventHandler button1Lvl4Click;
        event System.EventHandler button2Lvl4Click;
        event System.EventHandler button3Lvl4Click;
        event System.EventHandler button4Lvl4Click;
        event System.EventHandler button5Lvl4Click;
        event System.EventHandler button6Lvl4Click;

        /// <summary>
        /// Twenty-four change events for the name boxes, one for each slot and level, in the same
        /// numbering as the buttons.
        /// </summary>
        event System.EventHandler textBoxName1Lvl1TextChanged;
        event System.EventHandler textBoxName2Lvl1TextChanged;
        event System.EventHandler textBoxName3Lvl1TextChanged;
        event System.EventHandler textBoxName4Lvl1TextChanged;
        event System.EventHandler textBoxName5Lvl1TextChanged;
        event System.EventHandler textBoxName6Lvl1TextChanged;

        event System.EventHandler textBoxName1Lvl2TextChanged;
        event System.EventHandler textBoxName2Lvl2TextChanged;
        event System.EventHandler textBoxName3Lvl2TextChanged;
        event System.EventHandler textBoxName4Lvl2TextChanged;
        event System.EventHandler textBoxName5Lvl2TextChanged;
        event System.EventHandler textBoxName6Lvl2TextChanged;

        event System.EventHandler textBoxName1Lvl3TextChanged;
        event System.EventHandler textBoxName2Lvl3TextChanged;
        event System.EventHandler textBoxName3Lvl3TextChanged;
        event System.EventHandler textBoxName4Lvl3TextChanged;
        event System.EventHandler textBoxName5Lvl3TextChanged;
        event System.EventHandler textBoxName6Lvl3TextChanged;

        event System.EventHandler textBoxName1Lvl4TextChanged;
        event System.EventHandler textBoxName2Lvl4TextChanged;
        event System.EventHandler textBoxName3Lvl4TextChanged;
        event System.EventHandler textBoxName4Lvl4TextChanged;
        event System.EventHandler textBoxName5Lvl4TextChanged;
        event System.EventHandler textBoxName6Lvl4TextChanged;

        /// <summary>
        /// Twenty-four change events for the value boxes, numbered like the name boxes, so each
        /// slot has a name event and a value event.
        /// </summary>
        event System.EventHandler textBoxValue1Lvl1TextChanged;
        event System.EventHandler textBoxValue2Lvl1TextChanged;
        event System.EventHandler textBoxValue3Lvl1TextChanged;
        event System.EventHandler textBoxValue4Lvl1TextChanged;
        event System.EventHandler textBoxValue5Lvl1TextChanged;
        event System.EventHandler textBoxValue6Lvl1TextChanged;

        event System.EventHandler textBoxValue1Lvl2TextChanged;
        event System.EventHandler textBoxValue2Lvl2TextChanged;
        event System.EventHandler textBoxValue3Lvl2TextChanged;
        event System.EventHandler textBoxValue4Lvl2TextChanged;
        event System.EventHandler textBoxValue5Lvl2TextChanged;
        event System.EventHandler textBoxValue6Lvl2TextChanged;

        event System.EventHandler textBoxValue1Lvl3TextChanged;
        event System.EventHandler textBoxValue2Lvl3TextChanged;
        event System.EventHandler textBoxValue3Lvl3TextChanged;
        event System.EventHandler textBoxValue4Lvl3TextChanged;
        event System.EventHandler textBoxValue5Lvl3TextChanged;
        event System.EventHandler textBoxValue6Lvl3TextChanged;

        event System.EventHandler textBoxValue1Lvl4TextChanged;
        event System.EventHandler textBoxValue2Lvl4TextChanged;
        event System.EventHandler textBoxValue3Lvl4TextChanged;
        event System.EventHandler textBoxValue4Lvl4TextChanged;
        event System.EventHandler textBoxValue5Lvl4TextChanged;
        event System.EventHandler textBoxValue6Lvl4TextChanged;

        #endregion

        #region Supporting Methods

        /// <summary>
        /// Runs the delegate and blocks until it returns its result, which is returned as object
        /// and must be cast by the caller.
        /// </summary>
        object Invoke(Delegate method, params object[] args);

        /// <summary>
        /// Queues the delegate and returns at once; the IAsyncResult can be used to wait for or
        /// collect the result later.
        /// </summary>
        IAsyncResult BeginInvoke(Delegate method, params object[] args);

        #endregion

        #region Properties

        /// <summary>
        /// Checked before touching any property below from a background thread. When true, route
        /// the update through Invoke or BeginInvoke.
        /// </summary>
        bool InvokeRequired { get; }

        /// <summary>
        /// The button captions are grouped by slot, then level, unlike the events, which are
        /// grouped by level. button1Lvl1_Text through button1Lvl4_Text are slot 1 on all four
        /// levels.
        /// </summary>
        string button1Lvl1_Text { get; set;}
        string button1Lvl2_Text { get; set;}
        string button1Lvl3_Text { get; set;}
        string button1Lvl4_Text { get; set;}

        string button2Lvl1_Text { get; set;}
        string button2Lvl2_Text { get; set;}
        string button2Lvl3_Text { get; set;}
        string button2Lvl4_Text { get; set;}

        string button3Lvl1_Text { get; set;}
        string button3Lvl2_Text { get; set;}
        string button3Lvl3_Text { get; set;}
        string button3Lvl4_Text { get; set;}

        string button4Lvl1_Text { get; set;}
        string button4Lvl2_Text { get; set;}
        string button4Lvl3_Text { get; set;}
        string button4Lvl4_Text { get; set;}

        string button5Lvl1_Text { get; set;}
        string button5Lvl2_Text { get; set;}
        string button5Lvl3_Text { get; set;}
        string button5Lvl4_Text { get; set;}

        string button6Lvl1_Text { get; set;}
        string button6Lvl2_Text { get; set;}
        string button6Lvl3_Text { get; set;}
        string button6Lvl4_Text { get; set;}

        /// <summary>
        /// Name box text for each slot and level, grouped by slot like the captions.
        /// </summary>
        string textBoxName1Lvl1_Text { get; set;}
        string textBoxName1Lvl2_Text { get; set;}
        string textBoxName1Lvl3_Text { get; set;}
        string textBoxName1Lvl4_Text { get; set;}

        string textBoxName2Lvl1_Text { get; set;}
        string textBoxName2Lvl2_Text { get; set;}
        string textBoxName2Lvl3_Text { get; set;}
        string textBoxName2Lvl4_Text { get; set;}

        string textBoxName3Lvl1_Text { get; set;}
        string textBoxName3Lvl2_Text { get; set;}
        string textBoxName3Lvl3_Text { get; set;}
        string textBoxName3Lvl4_Text { get; set;}

        string textBoxName4Lvl1_Text { get; set;}
        string textBoxName4Lvl2_Text { get; set;}
        string textBoxName4Lvl3_Text { get; set;}
        string textBoxName4Lvl4_Text { get; set;}

        string textBoxName5Lvl1_Text { get; set;}
        string textBoxName5Lvl2_Text { get; set;}
        string textBoxName5Lvl3_Text { get; set;}
        string textBoxName5Lvl4_Text { get; set;}

        string textBoxName6Lvl1_Text { get; set;}
        string textBoxName6Lvl2_Text { get; set;}
        string textBoxName6Lvl3_Text { get; set;}
        string textBoxName6Lvl4_Text { get; set;}

        /// <summary>
        /// Value box text in the same slot-then-level order, so slot n on level m pairs
        /// textBoxName{n}Lvl{m}_Text with textBoxValue{n}Lvl{m}_Text.
        /// </summary>
        string textBoxValue1Lvl1_Text { get; set;}
        string textBoxValue1Lvl2_Text { get; set;}
        string textBoxValue1Lvl3_Text { get; set;}
        string textBoxValue1Lvl4_Text { get; set;}

        string textBoxValue2Lvl1_Text { get; set;}
        string textBoxValue2Lvl2_Text { get; set;}
        string textBoxValue2Lvl3_Text { get; set;}
        string textBoxValue2Lvl4_Text { get; set;}

        string textBoxValue3Lvl1_Text { get; set;}
        string textBoxValue3Lvl2_Text { get; set;}
        string textBoxValue3Lvl3_Text { get; set;}
        string textBoxValue3Lvl4_Text { get; set;}

        string textBoxValue4Lvl1_Text { get; set;}
        string textBoxValue4Lvl2_Text { get; set;}
        string textBoxValue4Lvl3_Text { get; set;}
        string textBoxValue4Lvl4_Text { get; set;}

        string textBoxValue5Lvl1_Text { get; set;}
        string textBoxValue5Lvl2_Text { get; set;}
        string textBoxValue5Lvl3_Text { get; set;}
        string textBoxValue5Lvl4_Text { get; set;}

        string textBoxValue6Lvl1_Text { get; set;}
        string textBoxValue6Lvl2_Text { get; set;}
        string textBoxValue6Lvl3_Text { get; set;}
        string textBoxValue6Lvl4_Text { get; set;}

        /// <summary>
        /// These are methods rather than properties, so callers change the status panel's stacking
        /// order without being able to read it back.
        /// </summary>
        void panelStatus_BringToFront();
        void panelStatus_SendToBack();

        /// <summary>
        /// Paired with labelStatusTitle_Text: a title line plus a body line for the status panel.
        /// </summary>
        string labelStatus_Text { get; set; }

        string labelStatusTitle_Text { get; set; }

        /// <summary>
        /// Each check box has a click event to report the user's change and a settable Checked
        /// property so code can read or restore the state.
        /// </summary>
        event System.EventHandler checkBoxJShowUpdateEnabledClick;
        bool checkBoxJShowUpdateEnabled_Checked { get; set; }

        event System.EventHandler checkBoxVerboseTerminalEnabledClick;
        bool checkBoxVerboseTerminalEnabled_Checked { get; set; }

        /// <summary>
        /// Get-only, so the collection itself cannot be swapped, but callers can add, remove or
        /// clear the command entries inside it.
        /// </summary>
        ComboBox.ObjectCollection comboBoxTerminalCommands_Items { get; }

        /// <summary>
        /// Whole terminal contents as one string; appending means reading it, concatenating and
        /// writing back.
        /// </summary>
        string textBoxTerminal_Text { get; set; }

        /// <summary>
        /// The combo box's typed or selected text, which may differ from any item in
        /// comboBoxTerminalCommands_Items.
        /// </summary>
        string comboBoxTerminalCommands_Text { get; set; }

        /// <summary>
        /// Settable caption, so the pause button's label can be changed to match whether output is
        /// paused.
        /// </summary>
        string buttonTerminalPause_Text { get; set; }


        /// <summary>
        /// Index into comboBoxTerminalCommands_Items, letting code pick an entry by position
        /// instead of by text.
        /// </summary>
        int comboBoxTerminalCommands_SelectedIndex { get; set; }

        #endregion

        #region

        /// <summary>
        /// Get-only, so callers use the view's connection but cannot replace it through this
        /// interface.
        /// </summary>
        CommonCode.SerialConnection SerialConnection
        {
            get;
        }

        #endregion

    }

    #region Delegates

    // Writing this delegate here because this will otherwise
    //  cause a circular dependancy if declared in
    //  TerminalConfigView.cs.
    public delegate void InvokeDelegate();
    #endregion
}
