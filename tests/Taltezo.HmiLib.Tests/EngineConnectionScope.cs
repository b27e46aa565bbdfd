using System;
using Taltezo.HmiLib.Utils;
using Taltezo.Services.Network;
using Xunit;

// Several tests point NavEngineConnection (static) at an engine of their own.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Taltezo.HmiLib.Tests
{
    /// <summary>Points NavEngineConnection at a test's engine (0.0.0.0 = local); Dispose puts the old settings back.</summary>
    internal sealed class EngineConnectionScope : IDisposable
    {
        private readonly uint _source = NavEngineConnection.DataPoolSourceID;
        private readonly ushort _command = NavEngineConnection.CommandIF;
        private readonly ushort _appControl = NavEngineConnection.ApplicationControl;

        public EngineConnectionScope(string sourceAddress)
        {
            NavEngineConnection.DataPoolSourceID = IPAddressUtil.FromIP(sourceAddress);
        }

        public void Dispose()
        {
            NavEngineConnection.DataPoolSourceID = _source;
            NavEngineConnection.CommandIF = _command;
            NavEngineConnection.ApplicationControl = _appControl;
        }
    }
}
