/*
 * Presents the AIS settings page as properties over the designer's controls, which hold all the
 * state: layer visibility, own MMSI, connection protocol, host and port. Checking a connection
 * radio runs its handler, which shows or hides the address field and writes that type's default
 * host, so the order in which Host and Protocol are set matters. Key filters keep the MMSI box to
 * digits, and the port box is checked when focus leaves it. Numeric getters return 0 for text they
 * cannot parse.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Taltezo.Services.Network;

namespace Taltezo.HmiLib.OptionPages
{
    public partial class AisTargetConfig : Taltezo.UI.Controls.CaldeviaOptionPage
    {
        public AisTargetConfig()
        {
            InitializeComponent();
            // Only KeyPress can block a typed character, so this filter is the one that keeps
            // letters out of the MMSI box.
            txtMMSI.KeyPress += txtMMSI_KeyPress;
        }

        public override string PageTitle
        {
            get { return "AIS"; }
        }

        public bool ShowAisLayer
        {
            get { return chkAisLayer.Checked; }
            set { chkAisLayer.Checked = value; }
        }

        public ProtocolType Protocol
        {
            get
            {
                // Any state other than TCP reports Udp, including when no radio is checked.
                if (rbTcp.Checked)
                    return ProtocolType.Tcp;
                else
                    return ProtocolType.Udp;
            }
            set
            {
                if (value == ProtocolType.Tcp)
                {
                    // If TCP was not already checked, this runs rbTcp_CheckedChanged, which
                    // replaces Host with 127.0.0.1.
                    rbTcp.Checked = true;
                    return;
                }

                IPAddress addr;
                // Which UDP radio is checked depends on the current Host, so set Host before
                // Protocol. Checking a radio then runs its handler, which overwrites Host with
                // that type's default address, so a multicast Host is put back afterwards.
                string host = Host;
                bool isMulticast = IPAddress.TryParse(Host, out addr) && IPAddressUtil.IsMulticastAddress(addr);
                if (isMulticast)
                {
                    rbMulticast.Checked = true;
                    Host = host;
                }
                else
                {
                    rbBroadcast.Checked = true;
                }
            }
        }

        public string Host
        {
            get { return txtHost.Text; }
            set { txtHost.Text = value; }
        }

        public ushort Port
        {
            get
            {
                try
                {
                    // Text such as "abc", an empty box or "70000" (above 65535) throws here and
                    // reads as 0.
                    return UInt16.Parse(txtPort.Text);
                }
                catch
                {
                    return 0;
                }
            }
            set { txtPort.Text = value.ToString(); }
        }

        public uint OwnMMSI
        {
            get
            {
                try
                {
                    // Empty or non-numeric text gives 0, as does a value above 4294967295.
                    return UInt32.Parse(txtMMSI.Text);
                }
                catch (FormatException)
                {
                    return 0;
                }
                catch (OverflowException)
                {
                    return 0;
                }
            }
            // A value of 0 shows as "0" in the box.
            set { txtMMSI.Text = value.ToString(); }
        }

        #region control events

        private void txtMMSI_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // 8 is backspace
            if ((e.KeyValue < 48 || e.KeyValue > 57) && e.KeyValue != 8) e.Handled = true;
        }

        private void txtMMSI_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Control characters such as backspace stay allowed
            if ((e.KeyChar < '0' || e.KeyChar > '9') && !char.IsControl(e.KeyChar)) e.Handled = true;
        }

        private void rbTcp_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rbTcp.Checked)
            {
                lblAddress.Visible = true;
                txtHost.Visible = true;
                // Any host the user typed is replaced each time TCP becomes checked.
                txtHost.Text = "127.0.0.1";
            }
        }

        private void rbMulticast_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rbMulticast.Checked)
            {
                txtHost.Visible = true;
                lblAddress.Visible = true;
                txtHost.Text = "239.42.42.1";
            }
        }

        private void rbBroadcast_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rbBroadcast.Checked)
            {
                // Broadcast needs no address from the user, so the field is hidden and holds the
                // any-address.
                txtHost.Text = "0.0.0.0";
                txtHost.Visible = false;
                lblAddress.Visible = false;
            }
        }

        private void UncheckAllConnectionTypes()
        {
            // With all three cleared, Protocol reads as Udp.
            rbTcp.Checked = false;
            rbMulticast.Checked = false;
            rbBroadcast.Checked = false;
        }

        private void txtPort_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!ValidPort(txtPort.Text))
            {
                // Cancel keeps focus in the port box, and the selection lets the user type over
                // the bad value.
                e.Cancel = true;
                txtPort.Select(0, txtPort.Text.Length);
                lblMessage.Visible = true;
            }
            else
            {
                lblMessage.Visible = false;
            }
        }

        #endregion

        #region private methods

        private bool ValidPort(string port)
        {
            // Digits only, at any length: "99999" passes here, though Port then reads it as 0; an
            // empty string fails.
            Regex regex = new Regex("^\\d+$");
            return regex.IsMatch(port);
        }

        #endregion
    }
}
