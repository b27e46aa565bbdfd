/*
 * Exercises the process-wide DataPool singleton from end to end. The pool is named and started on
 * a multicast group, subscribes to its own structure, and publishes a buffer. It then reads that
 * buffer back through the StructureModified event and GetBuffer, checks the pool and source
 * listings, and checks that unsubscribing stops further events. Because the instance is shared,
 * the finally block must detach the handler and stop the pool.
 */
using System;
using System.Linq;
using System.Text;
using Taltezo.Services.DataPool;
using Xunit;

namespace Taltezo.Tests
{
    public class NativeDataPoolTests
    {
        [Fact]
        public void PublishedStructureReachesTheSubscriberWithItsData()
        {
            DataPool pool = DataPool.Instance;
            pool.ID = "native-test";
            pool.Name = "Native test pool";
            DataPoolEventArgs received = null;
            // The handler only keeps the last event's arguments, so received stays null until
            // ProcessEvents delivers one.
            DataPool.DataPoolEventHandler handler = (s, e) => received = e;
            pool.StructureModified += handler;
            Assert.True(pool.Start("239.255.0.3", 31999));
            try
            {
                Assert.True(pool.Subscribe(0, DataPool.LocalSource, 4711, 0, true));
                // Subscribing with instance 0 is expected to make instance 2 of the structure
                // count as subscribed.
                Assert.True(pool.HasSubscribers(4711, 2));
                Assert.True(pool.SetBuffer(4711, 2, Encoding.ASCII.GetBytes("heading 123.4")));

                Assert.True(pool.ProcessEvents(1000));
                Assert.Equal(4711u, received.StructureID);
                byte[] buffer = new byte[4];
                uint size = (uint)buffer.Length;
                // A 4-byte buffer is too small for the 13 ASCII bytes of "heading 123.4", so the
                // call fails and writes the needed length into size, which sizes the second
                // buffer.
                Assert.False(pool.GetBuffer(received.SenderID, received.SourceID, received.StructureID, received.InstanceID, buffer, ref size));
                buffer = new byte[size];
                Assert.True(pool.GetBuffer(received.SenderID, received.SourceID, received.StructureID, received.InstanceID, buffer, ref size));
                Assert.Equal("heading 123.4", Encoding.ASCII.GetString(buffer));

                // The entry whose SenderID equals this pool's PoolID is the pool itself.
                DataPool.PoolInfo me = pool.GetPools().Single(p => p.SenderID == pool.PoolID);
                Assert.Equal("Native test pool", me.PoolName);
                Assert.True(me.HasData);
                Assert.Equal(2, pool.GetSources().Single(s => s.SenderID == pool.PoolID).InstanceID);
                Assert.True(pool.SetBuffer(4712, 3, new byte[] { 1 }));
                Assert.Contains(pool.GetSources(), s => s.SenderID == pool.PoolID && s.StructureID == 4712 && s.InstanceID == 3);

                Assert.True(pool.Unsubscribe(0, DataPool.LocalSource, 4711, 0));
                Assert.True(pool.SetBuffer(4711, 2, new byte[] { 1 }));
                // With the subscription gone, the new buffer raises no event, so a zero wait
                // returns false.
                Assert.False(pool.ProcessEvents(0));
            }
            finally
            {
                pool.StructureModified -= handler;
                pool.Stop();
            }
        }
    }
}
