/*
 * Exercises four option pages as a host or user would: the AIS page's coupling of protocol, host
 * and multicast radio button, and its port check. It also covers the UTM page editing a copy of
 * the process-wide Position UTM options, and the ROV serial and Ethernet pages. Each page sits in
 * a Form so that ValidateChildren runs the pages' validators. A false result there means a child
 * control refused its text.
 */
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;
using Taltezo.HmiLib.Network;
using Taltezo.HmiLib.OptionPages;
using Taltezo.HmiLib.OptionPages.ChildControls;
using Taltezo.Services.GeoLib;
using Xunit;
using Position = Taltezo.Services.Conversion.Position;

namespace Taltezo.HmiLib.Tests
{
    /// <summary>The option pages for the AIS target layer, UTM and the ROV sources, hosted in a form.</summary>
    public class OptionPagesTests
    {
        [Fact]
        public void AisPageTakesTheConnectionTypeFromTheHostAndRefusesABadPort()
        {
            using (var form = new Form())
            using (var page = new AisTargetConfig())
            {
                form.Controls.Add(page);
                page.Host = "239.10.0.1";
                page.Protocol = ProtocolType.Udp;                   // a multicast group: multicast, keeping the group
                Assert.Equal("239.10.0.1", page.Host);
                // Switching to TCP replaces the multicast group with the loopback address.
                // Switching back to UDP without a group gives the broadcast address.
                page.Protocol = ProtocolType.Tcp;
                Assert.Equal(ProtocolType.Tcp, page.Protocol);
                Assert.Equal("127.0.0.1", page.Host);
                page.Protocol = ProtocolType.Udp;                   // no multicast group: broadcast
                Assert.Equal(ProtocolType.Udp, page.Protocol);
                Assert.Equal("0.0.0.0", page.Host);

                page.Port = 4001;
                Assert.True(form.ValidateChildren());
                // A numeric port passes validation. Putting a letter into the same box ("40a1")
                // makes ValidateChildren return false.
                page.Controls.Find("txtPort", true).Single().Text = "40a1";
                Assert.False(form.ValidateChildren());
            }
        }

        [Fact]
        public void AisPageReloadedWithTheMulticastDefaultStaysMulticast()
        {
            using (var form = new Form())
            using (var page = new AisTargetConfig())
            {
                form.Controls.Add(page);
                // Checking the radio button directly puts the page's default group into Host. Host
                // is read before the protocol changes and written back afterwards, as a reload
                // would.
                RadioButton multicast = (RadioButton)page.Controls.Find("rbMulticast", true).Single();
                multicast.Checked = true;                           // the operator's choice, with its default group
                string host = page.Host;
                page.Protocol = ProtocolType.Tcp;                   // another page state, then the settings read back
                page.Host = host;
                page.Protocol = ProtocolType.Udp;
                Assert.True(multicast.Checked);
                Assert.Equal(host, page.Host);
            }
        }

        [Fact]
        public void UtmPageEditsACopyOfThePresentationOptions()
        {
            // Position.UTMOptions is shared by the whole process, so a copy is taken here and
            // restored in finally whatever the assertions do.
            UTMOptions saved = new UTMOptions(Position.UTMOptions);
            try
            {
                Position.SetUTMOptions(new UTMOptions { ZoneMode = UtmZoneMode.Manual, ManualZone = 32, FalseEasting = true });
                using (var page = new UTMConfig())
                {
                    Assert.Equal(UtmZoneMode.Manual, page.Options.ZoneMode);
                    Assert.Equal(32, page.Options.ManualZone);
                    // The check box is found by its caption inside the editor control. Unticking
                    // it must change page.Options at once.
                    page.Controls.Find("utmOptionsEditor1", true).Single().Controls.OfType<CheckBox>().First(c => c.Text == "False easting").Checked = false;
                    Assert.False(page.Options.FalseEasting);
                    Assert.True(Position.UTMOptions.FalseEasting);       // applied only when the caller takes page.Options
                }
            }
            finally { Position.SetUTMOptions(saved); }
        }

        [Fact]
        public void RovSourcePagesShowTheSerialLineAndCheckTheEthernetPort()
        {
            using (var form = new Form())
            {
                var serial = new RovSerialConfig();
                var ethernet = new RovEthernetConfig();
                form.Controls.Add(serial);
                form.Controls.Add(ethernet);
                // CreateControl creates the form's and the pages' handles without showing the
                // form.
                form.CreateControl();

                serial.AvailablePorts = new[] { "COM1", "COM3" };
                // The port is given in lower case and must read back as "COM3", the spelling in
                // AvailablePorts.
                serial.Port = "com3";
                serial.BaudRate = SerialPortSetup.EBaudRate.BAUD_9600;
                serial.DataBits = 7;                                 // the O-7-2 line
                Assert.Equal("COM3", serial.Port);
                Assert.Equal(SerialPortSetup.EBaudRate.BAUD_9600, serial.BaudRate);
                // Parity and stop bits are never set here. They must follow from choosing 7 data
                // bits.
                Assert.Equal(SerialPortSetup.EParity.ODD, serial.Parity);
                Assert.Equal(2, serial.StopBits);

                ethernet.Port = 4331;
                Assert.True(form.ValidateChildren());
                // Text that is not a number fails validation, and Port then reads 0.
                ethernet.Controls.Find("txtPort", true).Single().Text = "port";
                Assert.False(form.ValidateChildren());
                Assert.Equal(0, ethernet.Port);
            }
        }
    }
}
