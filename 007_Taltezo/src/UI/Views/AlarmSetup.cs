/*
 * Backs an options page for alarm display, history length and the listening connection by mapping
 * each public property onto its designer control. Getters parse the control text and fall back to
 * fixed defaults when parsing fails. The multicast and broadcast radio buttons decide what txtHost
 * holds and whether it shows. Broadcast writes the broadcast address and hides the box, while
 * multicast shows it and puts in a default group unless it already holds a multicast address.
 * Protocol's setter reads Host, so Host should be set first.
 */
using System;
using System.Windows.Forms;
using Taltezo.UI.Controls;
using Taltezo.UI.Drawing;
using Taltezo.Services.AppFramework.Events;
using Taltezo.Services.Network;
using System.Net.Sockets;
using System.Net;
using System.ComponentModel;

namespace Taltezo.UI.Views
{
    public partial class AlarmSetup : CaldeviaOptionPage
    {
        public AlarmSetup()
        {
            InitializeComponent();
        }

        public override string PageTitle
        {
            get { return "Alarms"; }
        }

        #region Public Properties
        /// <summary>
        /// Default multicast group put into txtHost whenever multicast is chosen or the address
        /// fails validation and the text isn't a multicast address.
        /// </summary>
        const string DEFAULT_MULTICAST = "239.255.0.3";

        /// <summary>
        /// Gets or sets the message history period.
        /// </summary>
        public TimeSpan AlarmPeriod
        {
            get
            {
                int hours;
                // Text that isn't a whole number, such as empty or "1.5", reads as 24 hours.
                if (Int32.TryParse(tbPeriod.Text, out hours))
                    return TimeSpan.FromHours(hours);

                return TimeSpan.FromHours(24);
            }
            set
            {
                // TotalHours can be fractional: 90 minutes writes "1.5", which the getter can't
                // parse and so reads back as 24 hours.
                tbPeriod.Text = value.TotalHours.ToString();
            }
        }

        /// <summary>
        /// Gets or sets the Max number of alarm messages recorded.
        /// </summary>
        public int MaxNofMessages
        {
            get
            {
                int maxEvents;
                if (Int32.TryParse(tbMaxNofEvents.Text, out maxEvents))
                    return maxEvents;

                // Unparseable text reads as 500 messages.
                return 500;
            }
            set
            {
                tbMaxNofEvents.Text = value.ToString();
            }
        }
        /// <summary>
        /// Get or sets the event severity to display on the top bar.
        /// </summary>
        public EventSeverity Severity
        {
            get
            {
                if (rbAlarm.Checked)
                    return EventSeverity.Alarm;
                if (rbWarning.Checked)
                    return EventSeverity.Warning;
                // Neither alarm nor warning checked gives Info.
                return EventSeverity.Info;


            }
            set
            {
                switch (value)
                {
                    // Any value other than Alarm or Warning shares the Info case.
                    default:
                    case EventSeverity.Info:
                        rbInformation.Checked = true;
                        break;
                    case EventSeverity.Alarm:
                        rbAlarm.Checked = true;
                        break;
                    case EventSeverity.Warning:
                        rbWarning.Checked = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Gets the type of network connection to use for listener.
        /// </summary>
        public ProtocolType Protocol
        {
            get { return ProtocolType.Udp; }
            // The assigned value is ignored; the radio button is chosen from the current Host, and
            // checking it fires that button's CheckedChanged handler, which can rewrite txtHost.
            set
            {
                if (IPAddressUtil.IsMulticastAddress(Host))
                    rbMulticast.Checked = true;
                else
                    rbBroadcast.Checked = true;
            }
        }

        /// <summary>
        /// Gets or sets the host name for the network connection.
        /// </summary>
        public IPAddress Host
        {
            get
            {
                IPAddress ipAddress;
                // Text that isn't an IP address, such as the designer's initial "localhost", reads
                // as the broadcast address.
                if (IPAddress.TryParse(txtHost.Text, out ipAddress))
                    return ipAddress;
                else
                    return IPAddress.Broadcast;
            }
            set
            {
                txtHost.Text = value.ToString();
            }
        }
        #endregion

        private void rbMulticast_CheckedChanged(object sender, EventArgs e)
        {
            if (rbMulticast.Checked)
            {
                txtHost.Visible = true;
                lblAddress.Visible = true;

                // A multicast address the user already typed is kept; anything else becomes the
                // default group.
                if (!ValidateMulticastIp(txtHost.Text))
                    txtHost.Text = DEFAULT_MULTICAST;
            }
        }

        private void rbBroadcast_CheckedChanged(object sender, EventArgs e)
        {
            if (rbBroadcast.Checked)
            {
                // Writing the broadcast address keeps Host in step with the choice while the box
                // is hidden.
                txtHost.Text = IPAddress.Broadcast.ToString();
                txtHost.Visible = false;
                lblAddress.Visible = false;
            }
        }

        private void UncheckAllConnectionTypes()
        {
            rbMulticast.Checked = false;
            rbBroadcast.Checked = false;
        }

        private void OnAddressValidating(object sender, CancelEventArgs e)
        {
            // Invalid text is replaced rather than cancelling the event, so focus is never held in
            // the box.
            if (!ValidateMulticastIp(txtHost.Text))
                txtHost.Text = DEFAULT_MULTICAST;
        }


        private bool ValidateMulticastIp(string host)
        {
            // Accepts anything IPAddressUtil.IsValid accepts that parses to a multicast address,
            // except the broadcast address, compared by its string form.
            IPAddress address;
            return IPAddressUtil.IsValid(host) && !host.Equals(IPAddress.Broadcast.ToString())
                && IPAddress.TryParse(host, out address) && IPAddressUtil.IsMulticastAddress(address);
        }
    }
}
