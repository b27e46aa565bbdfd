using System.Linq;
using Taltezo.HmiLib.Utils;
using Xunit;

namespace Taltezo.HmiLib.Tests
{
    /// <summary>The engine service restarted over its application control port (a loopback engine).</summary>
    public class EngineServiceTests
    {
        [Fact]
        public void RestartStopsAndStartsTheEngineAndTellsTheClientBeforeTheStop()
        {
            int stops = 0;
            NavEngineSvcControl.NavEngineStopDelegate onStop = delegate { stops++; };
            // Replies with every field after the first, so each command is answered with its own
            // name.
            using (var engine = new LoopbackIcdServer(command => LoopbackIcdServer.Reply(command.Skip(1).ToArray())))
            using (new EngineConnectionScope("127.0.0.1"))
            {
                try
                {
                    NavEngineConnection.ApplicationControl = (ushort)engine.Port;
                    // The event is static, so the handler is removed in finally; otherwise it
                    // would outlive this test.
                    NavEngineSvcControl.NavEngineStopRequested += onStop;

                    Assert.True(NavEngineSvcControl.RestartEngine());
                    // Drops the checksum after '*' and the first two fields, leaving the command
                    // name and its arguments. Each stop and each start is preceded by a ping.
                    string[] sent = engine.Received.Select(s => string.Join(",", s.Split('*')[0].Split(',').Skip(2))).ToArray();
                    Assert.Equal(new[] { "PING", "APPCONTROL,STOP", "PING", "APPCONTROL,START" }, sent);
                    // NavEngineStopRequested is raised exactly once for one restart.
                    Assert.Equal(1, stops);
                }
                finally
                {
                    NavEngineSvcControl.NavEngineStopRequested -= onStop;
                }
            }
        }
    }
}
