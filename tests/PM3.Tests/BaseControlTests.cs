/*
 * Shows a BaseControl in a form sized to it and lets pending messages run once. It then checks the
 * title and button texts, the set of RTCM3 check boxes, and that the base coordinate field starts
 * hidden.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PM3.Tests
{
    public class BaseControlTests
    {
        [Fact]
        public void BaseControl_lays_out_the_base_setup_panel_in_a_form()
        {
            var control = new BaseControl();
            using (var form = new Form { ClientSize = control.Size })
            {
                form.Controls.Add(control);
                form.Show();
                Application.DoEvents();
                string Text(string name) => control.Controls.Find(name, true).Single().Text;
                Assert.Equal("Base - Setup", Text("labelTitle"));
                Assert.Equal("Re-Average", Text("buttonReAverage"));
                Assert.Equal("Initialize", Text("buttonSetNewReference"));
                var rtcm = control.Controls.OfType<CheckBox>().Where(c => c.Name.StartsWith("checkBoxRTCM3_")).Select(c => c.Text);
                // The texts are sorted before comparing, so the order the boxes were added in does
                // not matter.
                Assert.Equal(new[] { "1004", "1005", "1006", "1007", "1008", "1012", "1033", "1104", "MSM2", "MSM3", "MSM4" }, rtcm.OrderBy(t => t));
                Assert.False(control.Controls.Find("numericUpDownBaseCoords", false).Single().Visible);
            }
        }
    }
}
