using System.Linq;
using Taltezo.HmiLib.Controllers;
using Taltezo.HmiLib.Models;
using Taltezo.HmiLib.Models.DataEntities;
using Taltezo.HmiLib.Views.Controls;
using Taltezo.HmiLib.Views.StatusView;
using Xunit;

namespace Taltezo.HmiLib.Tests
{
    public class LinkBarTests
    {
        [Fact]
        public void LinksReportedToTheModelAppearAsBarsAndGoWhenRemoved()
        {
            using (BarStatusView view = new BarStatusView())
            {
                // The model is a shared instance, so this test removes its links and detaches it
                // at the end.
                BarStatusController controller = new BarStatusController { View = view, Model = BarStatusModel.Instance };
                BarStatusModel links = BarStatusModel.Instance;

                links.BeginUpdateLinkItems();
                // Link 2 is reported before link 1; the view still orders the bars by id.
                links.UpdateLinkItem(2, "SBAS", 3, 1, 25.0, 30, LinkTypes.LT_SBAS_FMT, LinkStatus.Warning);
                links.UpdateLinkItem(1, "DGNSS 1", 6, 5, 2.0, 30, LinkTypes.LT_RTCM_FMT, LinkStatus.OK);
                // The view is checked only after the update batch is closed.
                links.EndUpdateLinkItems();

                // Bars are kept in link id order.
                Assert.Equal(new[] { 1, 2 }, view.Items.Select(item => item.ID).ToArray());
                Assert.Equal("DGNSS 1", view.Items[0].LinkName);
                Assert.Equal(LinkStatus.Warning, view.Items[1].LinkStatus);

                links.BeginUpdateLinkItems();
                links.Remove(2);
                links.EndUpdateLinkItems();
                Assert.Equal(new[] { 1 }, view.Items.Select(item => item.ID).ToArray());

                // Left empty so other tests using the shared model start with no links.
                links.BeginUpdateLinkItems();
                links.Remove(1);
                links.EndUpdateLinkItems();
                controller.Model = null;
            }
        }

        [Fact]
        public void ABarRemovedByItsIndexLeavesTheView()
        {
            using (BarStatusView view = new BarStatusView())
            {
                LinkInfo link = new LinkInfo(1);
                link.Update("DGNSS 1", 6, 5, 2.0, 30, LinkTypes.LT_RTCM_FMT, LinkStatus.OK);
                // Set by id 1 but removed by index 0: the two are separate ways in.
                view.SetItem(1, link);
                view.RemoveStatusBarItemAtIndex(0);
                Assert.Equal(0, view.StatusBarItemCount);
                // The bar control itself leaves the view, not just its entry.
                Assert.Empty(view.Controls.OfType<BarMeter>());
            }
        }
    }
}
