/*
 * Edits the data pool name, network interface and UDP multicast address and port, and every field
 * change raises DataChanged. The address and port are also checked on every text change through
 * events the controller answers. A refused value is only marked by the error provider, not
 * reverted. The network interface list is filled separately and kept when the view is cleared.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.ClientConfiguration.Windowed.View.EventArgument;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Implementation
{
    /// <summary>
    /// Data pool set-up: its name, the network interface and the UDP multicast address and port it sends on.
    /// </summary>
    public class DataPoolView : BaseView, IDataPoolView
    {
        private CaldeviaGroupBox grpDataPool;
        private CaldeviaTextBox tbName;
        private CaldeviaComboBox cmbNetworkInterface;
        private CaldeviaTextBox tbUdpAddress;
        private CaldeviaTextBox tbUdpPort;
        private ErrorProvider errorProvider;

        public event EventHandler<ValidationEventArgs<string>> ValidatingUdpAddress;
        public event EventHandler<ValidationEventArgs<string>> ValidatingUdpPort;

        public DataPoolView() : base()
        {
            errorProvider = new ErrorProvider();
            grpDataPool = new CaldeviaGroupBox();
            grpDataPool.Text = "Data pool";
            grpDataPool.Location = new Point(0, 3);
            grpDataPool.Size = new Size(320, 135);
            tbName = ViewRows.AddText(grpDataPool, "Name", 22, 130, 150, OnDataFieldChanged);
            ViewRows.AddLabel(grpDataPool, "Network interface", 50, 110);
            cmbNetworkInterface = new CaldeviaComboBox();
            cmbNetworkInterface.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbNetworkInterface.Location = new Point(130, 47);
            cmbNetworkInterface.Size = new Size(170, 21);
            cmbNetworkInterface.SelectedIndexChanged += OnDataFieldChanged;
            grpDataPool.Controls.Add(cmbNetworkInterface);
            tbUdpAddress = ViewRows.AddText(grpDataPool, "UDP address", 78, 130, 110, OnDataFieldChanged);
            // Runs on every keystroke, so a partly typed address can stay marked until it is
            // complete.
            tbUdpAddress.TextChanged += (s, e) => Validate(tbUdpAddress, ValidatingUdpAddress);
            tbUdpPort = ViewRows.AddText(grpDataPool, "UDP port", 106, 130, 60, OnDataFieldChanged);
            tbUdpPort.TextChanged += (s, e) => Validate(tbUdpPort, ValidatingUdpPort);
            Controls.Add(grpDataPool);
            Size = new Size(353, 145);
        }

        public void Clear()
        {
            tbName.Clear();
            // Clearing a non-empty UDP box raises TextChanged, which validates the empty text.
            tbUdpAddress.Clear();
            tbUdpPort.Clear();
            // The interface list is filled before the view is cleared and loaded, so it stays.
            cmbNetworkInterface.SelectedIndex = -1;
        }

        public void PopulateNetworkInterfaceList(string[] values)
        {
            cmbNetworkInterface.Items.Clear();
            // Replacing the items drops any selection, so NetworkInterface has to be set again
            // after the list is refilled.
            cmbNetworkInterface.Items.AddRange(values);
        }

        public string DataPoolName
        {
            get { return tbName.Text; }
            set { tbName.Text = value; }
        }

        /// <summary>
        /// The item shown, e.g. "eth0 (10.0.0.1)"; setting selects the item that starts with the interface name.
        /// </summary>
        public string NetworkInterface
        {
            // Gives an empty string, not null, when nothing is selected.
            get { return cmbNetworkInterface.SelectedItem as string ?? String.Empty; }
            set
            {
                foreach (string item in cmbNetworkInterface.Items)
                {
                    // "eth0" matches the item "eth0" or one starting "eth0 (", but not one
                    // starting "eth01 (". The loop does not stop at a match, so the last matching
                    // item wins. With no match the current selection stays.
                    if (item == value || item.StartsWith(value + " (", StringComparison.Ordinal))
                    {
                        cmbNetworkInterface.SelectedItem = item;
                    }
                }
            }
        }

        public string UdpAddress
        {
            get { return tbUdpAddress.Text; }
            set { tbUdpAddress.Text = value; }
        }

        public string UdpPort
        {
            get { return tbUdpPort.Text; }
            set { tbUdpPort.Text = value; }
        }

        private void Validate(Control field, EventHandler<ValidationEventArgs<string>> validating)
        {
            ValidationEventArgs<string> args = new ValidationEventArgs<string>(field.Text);
            if (validating != null)
            {
                validating(this, args);
                // With no subscriber the mark is left as it is.
                errorProvider.SetError(field, args.ValidationResult ? String.Empty : args.Message);
            }
        }

        private void OnDataFieldChanged(object sender, EventArgs e)
        {
            RaiseDataChangedEvent();
        }
    }
}
