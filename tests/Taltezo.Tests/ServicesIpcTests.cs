using System;
using System.Threading;
using Taltezo.Services.Ipc;
using Xunit;

namespace Taltezo.Tests
{
    public class ServicesIpcTests
    {
        [Fact]
        public void NamedEventSignalledElsewhereReachesTheSubscriber()
        {
            string name = "SvcTest." + Guid.NewGuid().ToString("N");
            IpcEvent evt = IpcEvent.GetEvent(name);
            try
            {
                Assert.True(evt.Owner);                      // nobody had the event yet
                Assert.Same(evt, IpcEvent.GetEvent(name));
                var raised = new ManualResetEventSlim();
                evt.EventRaised += (s, e) => raised.Set();
                using (EventWaitHandle other = EventWaitHandle.OpenExisting(name))
                    other.Set();                             // as another user of the name does
                Assert.True(raised.Wait(5000));
            }
            finally { evt.Dispose(); }
        }
    }
}
