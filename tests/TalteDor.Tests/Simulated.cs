using System;
using System.Threading;
using SimReceiver;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TalteDor.Tests
{
    /// <summary>One simulated receiver on free ports of this machine, shared by the tests; the PCAN stand-in is pointed at it.</summary>
    public class SimulatedReceiver : IDisposable
    {
        public readonly Server Server = new Server(0, 0);

        public SimulatedReceiver()
        {
            Environment.SetEnvironmentVariable("TALTEDOR_SIM_CAN_PORT", Server.CanPort.ToString());
        }

        public void Dispose()
        {
            Server.Dispose();
        }
    }

    [CollectionDefinition("receiver")]
    public class ReceiverCollection : ICollectionFixture<SimulatedReceiver> { }

    public static class Wait
    {
        public static bool For(Func<bool> condition, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                if (condition()) return true;
                Thread.Sleep(100);
            }
            return condition();
        }
    }
}
