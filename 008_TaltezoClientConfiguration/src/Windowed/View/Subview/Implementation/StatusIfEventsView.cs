/*
 * Combines a generic I/O port editor for the event output with a group holding the status server's
 * network interface and TCP port. The same list of IP network interfaces feeds both the port
 * editor and the server's combo box, while serial interfaces go only to the port editor. Changes
 * in the port editor, the combo box or the port text all surface as the base view's data changed
 * event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.HmiLib.Network;
using Taltezo.HmiLib.Views.Controls.Config;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    /// <summary>
    /// Status and event interface: the port the events go out on (serial or UDP, in 009's port editor) and the
    /// network interface and TCP port of the status server.
    /// </summary>
    public class StatusIfEventsView : BaseView, IStatusIfEventsView
    {
        private GenericIoPortConfig portConfig;
        private CaldeviaGroupBox grpServer;
        private CaldeviaComboBox cmbNetworkInterface;
        private CaldeviaTextBox tbTcpPort;

        public StatusIfEventsView() : base()
        {
            portConfig = new GenericIoPortConfig();
            portConfig.Title = "Event output";
            portConfig.Location = new Point(0, 3);
            portConfig.DataChanged += OnDataFieldChanged;
            grpServer = new CaldeviaGroupBox();
            grpServer.Text = "Status interface";
            // The group sits 6 pixels under the port editor's bottom as it stands right after
            // construction; e.g. an editor 100 pixels tall at y 3 ends at 103, which puts the
            // group at 109.
            grpServer.Location = new Point(0, portConfig.Bottom + 6);
            grpServer.Size = new Size(320, 80);
            ViewRows.AddLabel(grpServer, "Network interface", 22, 110);
            cmbNetworkInterface = new CaldeviaComboBox();
            cmbNetworkInterface.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbNetworkInterface.Location = new Point(130, 19);
            cmbNetworkInterface.Size = new Size(170, 21);
            cmbNetworkInterface.SelectedIndexChanged += OnDataFieldChanged;
            grpServer.Controls.Add(cmbNetworkInterface);
            tbTcpPort = ViewRows.AddText(grpServer, "TCP port", 50, 130, 66, OnDataFieldChanged);
            Controls.Add(portConfig);
            Controls.Add(grpServer);
            // The view's height follows the same chain: a group at 109 that is 80 tall ends at
            // 189, making the view 195 high.
            Size = new Size(360, grpServer.Bottom + 6);
        }

        /// <summary>
        /// Clears only the port editor and the TCP port text; the network interface selection and
        /// both interface lists remain.
        /// </summary>
        public void Clear()
        {
            portConfig.Clear();
            tbTcpPort.Clear();
        }

        public void PopulateIpNetworkInterfaceList(string[] values)
        {
            portConfig.PopulateIpNetworkInterfaceList(values);
            // Items are cleared before adding, so repeated calls replace the list, and any earlier
            // selection goes with it.
            cmbNetworkInterface.Items.Clear();
            cmbNetworkInterface.Items.AddRange(values);
        }

        public void PopulateSerialNetworkInterfaceList(string[] values)
        {
            portConfig.PopulateSerialNetworkInterfaceList(values);
        }

        public PortSetup PortSetup
        {
            get { return portConfig.PortSetup; }
            set { portConfig.PortSetup = value; }
        }

        public string NetworkInterface
        {
            // Returns an empty string, not null, when nothing is selected.
            get { return cmbNetworkInterface.SelectedItem as string ?? String.Empty; }
            set { cmbNetworkInterface.SelectedItem = value; }
        }

        public string TcpPort
        {
            // Kept as raw text; nothing here checks that it is a number or a port in range.
            get { return tbTcpPort.Text; }
            set { tbTcpPort.Text = value; }
        }

        private void OnDataFieldChanged(object sender, EventArgs e)
        {
            RaiseDataChangedEvent();
        }
    }
}
