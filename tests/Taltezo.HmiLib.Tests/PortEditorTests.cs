using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Taltezo.HmiLib.Network;
using Taltezo.HmiLib.Utils;
using Taltezo.HmiLib.Views.Controls.Config;
using Taltezo.Services.Conversion;
using Xunit;

namespace Taltezo.HmiLib.Tests
{
    /// <summary>The port editor filled as the configuration's event output page fills it.</summary>
    public class PortEditorTests
    {
        [Fact]
        public void PortLineShownInTheEditorComesBackWithTheEditedField()
        {
            NavEngineInterfaceMapper.InitializeOffline(EngineNetworkInterfaceMapper.EOS.Standard);
            using (var form = new Form())
            using (var editor = new GenericIoPortConfig())
            {
                form.Controls.Add(editor);
                var ip = new List<string> { "any" };
                ip.AddRange(NavEngineInterfaceMapper.Instance.GetIpLogicalNames(false));
                var serial = new List<string> { "---" };
                serial.AddRange(NavEngineInterfaceMapper.Instance.GetSerialLogicalNames(false));
                editor.PopulateIpNetworkInterfaceList(ip.ToArray());
                editor.PopulateSerialNetworkInterfaceList(serial.ToArray());

                editor.PortSetup = PortSetupString.Parse("ttyhx5 19200 e 7 1 rs-422");
                Field(editor, "tbDataBits").Text = "8";
                Assert.Equal("ttyhx5 19200 e 8 1 rs-422", editor.PortSetup.ToConfigString());

                editor.PortSetup = PortSetupString.Parse("udp uc eth0 127.0.0.1 5000 5001");
                int changes = 0;
                editor.DataChanged += (s, e) => changes++;
                Field(editor, "tbRemotePort").Text = "5002";
                Assert.Equal("udp uc eth0 127.0.0.1 5000 5002", editor.PortSetup.ToConfigString());
                Field(editor, "tbRemoteIp").Text = "127.0.0.9";
                Assert.Equal(2, changes);                        // a UDP field edited is a change, as a serial one is
            }
        }

        private static Control Field(Control editor, string name)
        {
            return editor.Controls.Find(name, true).Single();
        }
    }
}
