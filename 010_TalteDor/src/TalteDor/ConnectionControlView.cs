/*
 * Adapts the connect dialog to its presenter. The constructor adds CAN adapter names to the
 * connection-type list, relays the dialog's control events as public events, and then builds the
 * presenter. The presenter reads and drives the dialog only through the pass-through properties
 * and the panel methods. Because the list is passed by ref, the caller keeps the adapter names in
 * the order they were added to the combo.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TalteDor
{
    /// <summary>
    /// The connect dialog as its presenter drives it. Besides "Serial" and "TCP/IP" it offers every
    /// CAN adapter channel found, and hands that list back to its caller.
    /// </summary>
    public class ConnectionControlView : ConnectionControl, IConnectionControl
    {
        public event EventHandler ControlLoad;
        public event EventHandler buttonSearchClick;
        public event EventHandler buttonDemoClick;
        public event EventHandler buttonGoToPocketMAXClick;
        public event EventHandler buttonGoToConfigMinClick;
        public event EventHandler ControlDisposed;
        public event EventHandler comboBoxModeSelectedIndexChanged;
        public event EventHandler menuItemExitClick;
        public event EventHandler buttonDemoFileOKClick;
        public event EventHandler buttonDemoFileCancelClick;
        public event EventHandler comboBoxDemoFileOptionsSelectedIndexChanged;
        public event EventHandler comboBoxConnectionTypeSelectedIndexChanged;

        public global::CommonCode.SerialConnection SerialConnection { get; set; }
        public FormDialogResult FormDialogResult { get; set; }

        public ConnectionControlView(ref List<string> canReceivers)
        {
            // A null list is replaced so populateList has a list to work on. Since the parameter
            // is ref, the caller gets that new list back.
            if (canReceivers == null)
                canReceivers = new List<string>();
            new GenericCANDevice().populateList(canReceivers);
            // Names are appended after the items the combo already holds, so with two existing
            // items the first name lands at index 2. Entries the caller passed in are listed as
            // well.
            foreach (string adapter in canReceivers)
                comboBoxConnectionType.Items.Add(adapter);

            // Each relay forwards the original sender and arguments, so the sender is the inner
            // control, not this view. The null check lets an event fire when nobody listens.
            this.Load += (s, e) => { if (ControlLoad != null) ControlLoad(s, e); };
            buttonSearch.Click += (s, e) => { if (buttonSearchClick != null) buttonSearchClick(s, e); };
            buttonDemo.Click += (s, e) => { if (buttonDemoClick != null) buttonDemoClick(s, e); };
            this.Disposed += (s, e) => { if (ControlDisposed != null) ControlDisposed(s, e); };
            comboBoxMode.SelectedIndexChanged += (s, e) => { if (comboBoxModeSelectedIndexChanged != null) comboBoxModeSelectedIndexChanged(s, e); };
            buttonDemoFileOK.Click += (s, e) => { if (buttonDemoFileOKClick != null) buttonDemoFileOKClick(s, e); };
            buttonDemoFileCancel.Click += (s, e) => { if (buttonDemoFileCancelClick != null) buttonDemoFileCancelClick(s, e); };
            comboBoxDemoFileOptions.SelectedIndexChanged += (s, e) => { if (comboBoxDemoFileOptionsSelectedIndexChanged != null) comboBoxDemoFileOptionsSelectedIndexChanged(s, e); };
            comboBoxConnectionType.SelectedIndexChanged += (s, e) => { if (comboBoxConnectionTypeSelectedIndexChanged != null) comboBoxConnectionTypeSelectedIndexChanged(s, e); };

            // The presenter is built after every relay exists. Load and the clicks fire only once
            // the dialog is shown, so handlers attached here still receive them.
            ConnectionControlPresenter presenter = new ConnectionControlPresenter(this);
        }

        /// <summary>
        /// Returns the live item collection, so adding or clearing items through it changes the
        /// port list on screen directly.
        /// </summary>
        public ComboBox.ObjectCollection comboBoxPorts_Items { get { return comboBoxPorts.Items; } }

        /// <summary>
        /// Setting -1 clears the selection, and an index beyond the items throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public int comboBoxPorts_SelectedIndex
        {
            get { return comboBoxPorts.SelectedIndex; }
            set { comboBoxPorts.SelectedIndex = value; }
        }

        /// <summary>
        /// Each Enabled pass-through only forwards to the control; a disabled control still shows
        /// its value but ignores input.
        /// </summary>
        public bool buttonDemo_Enabled
        {
            get { return buttonDemo.Enabled; }
            set { buttonDemo.Enabled = value; }
        }

        public bool buttonSearch_Enabled
        {
            get { return buttonSearch.Enabled; }
            set { buttonSearch.Enabled = value; }
        }

        public bool comboBoxBaudRate_Enabled
        {
            get { return comboBoxBaudRate.Enabled; }
            set { comboBoxBaudRate.Enabled = value; }
        }

        public bool comboBoxPorts_Enabled
        {
            get { return comboBoxPorts.Enabled; }
            set { comboBoxPorts.Enabled = value; }
        }

        public bool comboBoxMode_Enabled
        {
            get { return comboBoxMode.Enabled; }
            set { comboBoxMode.Enabled = value; }
        }

        public bool comboBoxConnectionType_Enabled
        {
            get { return comboBoxConnectionType.Enabled; }
            set { comboBoxConnectionType.Enabled = value; }
        }

        public bool textBoxIP_Enabled
        {
            get { return textBoxIP.Enabled; }
            set { textBoxIP.Enabled = value; }
        }

        public bool textBoxPort_Enabled
        {
            get { return textBoxPort.Enabled; }
            set { textBoxPort.Enabled = value; }
        }

        /// <summary>
        /// When the index actually changes, the combo raises SelectedIndexChanged and the relay
        /// re-raises it, so the presenter's handler runs even when the presenter made the change.
        /// The same holds for the two index properties below.
        /// </summary>
        public int comboBoxMode_SelectedIndex
        {
            get { return comboBoxMode.SelectedIndex; }
            set { comboBoxMode.SelectedIndex = value; }
        }

        public int comboBoxDemoFileOptions_SelectedIndex
        {
            get { return comboBoxDemoFileOptions.SelectedIndex; }
            set { comboBoxDemoFileOptions.SelectedIndex = value; }
        }

        public int comboBoxConnectionType_SelectedIndex
        {
            get { return comboBoxConnectionType.SelectedIndex; }
            set { comboBoxConnectionType.SelectedIndex = value; }
        }

        public string comboBoxPorts_Text
        {
            get { return comboBoxPorts.Text; }
            set { comboBoxPorts.Text = value; }
        }

        /// <summary>
        /// If the new text matches an item, the combo selects it, which can raise the relayed
        /// comboBoxConnectionTypeSelectedIndexChanged.
        /// </summary>
        public string comboBoxConnectionType_Text
        {
            get { return comboBoxConnectionType.Text; }
            set { comboBoxConnectionType.Text = value; }
        }

        public string comboBoxBaudRate_Text
        {
            get { return comboBoxBaudRate.Text; }
            set { comboBoxBaudRate.Text = value; }
        }

        public string buttonSearch_Text
        {
            get { return buttonSearch.Text; }
            set { buttonSearch.Text = value; }
        }

        public string buttonDemo_Text
        {
            get { return buttonDemo.Text; }
            set { buttonDemo.Text = value; }
        }

        public string labelStatusLine1_Text
        {
            get { return labelStatusLine1.Text; }
            set { labelStatusLine1.Text = value; }
        }

        public string labelStatusLine2_Text
        {
            get { return labelStatusLine2.Text; }
            set { labelStatusLine2.Text = value; }
        }

        public string labelStatusLine3_Text
        {
            get { return labelStatusLine3.Text; }
            set { labelStatusLine3.Text = value; }
        }

        public string textBoxIP_Text
        {
            get { return textBoxIP.Text; }
            set { textBoxIP.Text = value; }
        }

        public string textBoxPort_Text
        {
            get { return textBoxPort.Text; }
            set { textBoxPort.Text = value; }
        }

        /// <summary>
        /// Each pair toggles visibility and z-order together. BringToFront shows a panel above its
        /// siblings, and SendToBack hides it beneath them. Showing one panel hides no other, so
        /// panels that share space must be sent back separately.
        /// </summary>
        public void panelDemoFile_BringToFront() { panelDemoFile.Visible = true; panelDemoFile.BringToFront(); }
        public void panelDemoFile_SendToBack() { panelDemoFile.Visible = false; panelDemoFile.SendToBack(); }
        public void panelStatus_BringToFront() { panelStatus.Visible = true; panelStatus.BringToFront(); }
        public void panelStatus_SendToBack() { panelStatus.Visible = false; panelStatus.SendToBack(); }
        public void panelSerialSettings_BringToFront() { panelSerialSettings.Visible = true; panelSerialSettings.BringToFront(); }
        public void panelSerialSettings_SendToBack() { panelSerialSettings.Visible = false; panelSerialSettings.SendToBack(); }
        public void panelTCPIPSettings_BringToFront() { panelTCPIPSettings.Visible = true; panelTCPIPSettings.BringToFront(); }
        public void panelTCPIPSettings_SendToBack() { panelTCPIPSettings.Visible = false; panelTCPIPSettings.SendToBack(); }
        public void panelCANSettings_BringToFront() { panelCANSettings.Visible = true; panelCANSettings.BringToFront(); }
        public void panelCANSettings_SendToBack() { panelCANSettings.Visible = false; panelCANSettings.SendToBack(); }
    }
}
