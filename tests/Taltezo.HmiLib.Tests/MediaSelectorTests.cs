using System.Threading;
using Taltezo.HmiLib.Utils.UsbSourceSelector;
using Xunit;

namespace Taltezo.HmiLib.Tests
{
    /// <summary>Drive selection through the media listener; this machine has one fixed drive (/) and no USB stick.</summary>
    public class MediaSelectorTests
    {
        private static string Status(UsbSourceSelectorView view)
        {
            return view.Controls.Find("stxLblMediaStatus", true)[0].Text;
        }

        [Fact]
        public void ListenerFindsTheInternalDriveAndSelectorBecomesReady()
        {
            var view = new UsbSourceSelectorView();
            // With true the fixed drive / is chosen; with false, as in the next test, nothing is.
            var selector = new UsbSourceSelectorController(view, true);
            int readyChanges = 0;
            selector.ReadyStateChanged += delegate { Interlocked.Increment(ref readyChanges); };
            try
            {
                selector.Initialize();
                // The listener works in the background, so readiness is polled for up to 30 s; on
                // failure the status text is shown.
                Assert.True(SpinWait.SpinUntil(() => selector.Ready, 30000), Status(view));
                Assert.Equal("/", selector.SelectedRootFolder);
                Assert.Contains("(/)", Status(view));
                // Becoming ready is reported once, not for every drive seen.
                Assert.Equal(1, readyChanges);
            }
            finally { selector.Shutdown(); view.Dispose(); }
        }

        [Fact]
        public void WithoutAUsbStickTheSelectorSaysSoAndIsNotReady()
        {
            var view = new UsbSourceSelectorView();
            var selector = new UsbSourceSelectorController(view, false);
            try
            {
                selector.Initialize();
                // Checked straight after Initialize, with no wait.
                Assert.False(selector.Ready);
                Assert.Null(selector.SelectedRootFolder);
                Assert.Equal("No USB stick found", Status(view));
            }
            finally { selector.Shutdown(); view.Dispose(); }
        }
    }
}
