/*
 * Wires the timeout dialog to its presenter. The constructor keeps the connection, titles the form
 * with the shared program name, relays both clicks and builds the presenter.
 */
using System;
using System.Windows.Forms;

namespace TalteDor
{
    /// <summary>The connection-timeout dialog as its presenter drives it.</summary>
    public class ConnectionTimeoutControlView : ConnectionTimeoutControl, ISerialStreamTimeoutControlView
    {
        public event EventHandler buttonIgnoreClick;
        public event EventHandler buttonReConnectClick;

        public global::CommonCode.SerialConnection SerialConnection { get; private set; }
        public FormDialogResult FormDialogResult { get; set; }

        /// <summary>
        /// The connection is stored and the relays attached first, so the presenter's constructor
        /// can already read SerialConnection and subscribe to the clicks.
        /// </summary>
        public ConnectionTimeoutControlView(global::CommonCode.SerialConnection serialConnection)
        {
            SerialConnection = serialConnection;
            Text = SR.SharedResources.ApplicationNameVector;
            buttonIgnore.Click += (s, e) => { if (buttonIgnoreClick != null) buttonIgnoreClick(s, e); };
            buttonReConnect.Click += (s, e) => { if (buttonReConnectClick != null) buttonReConnectClick(s, e); };
            new ConnectionTimeoutControlPresenter(this);
        }

        public string labelReset_Text { get { return labelReset.Text; } set { labelReset.Text = value; } }
        public string labelDataRx_Text { get { return labelDataRx.Text; } set { labelDataRx.Text = value; } }
    }
}
