using Taltezo.HmiLib.ICD.Commands;
using Xunit;

namespace Taltezo.HmiLib.Tests
{
    public class IcdCommandTests
    {
        [Fact]
        public void InfoCommandIsAnsweredByTheEngineOverTheCommandPort()
        {
            using (LoopbackIcdServer server = new LoopbackIcdServer(command => LoopbackIcdServer.Reply(command[1], command[2], command[3], "", "4.1.0")))
            {
                ICDConnectState state = TaltezoICD.BeginTransaction("127.0.0.1", server.Port);
                string version;
                bool answered = TaltezoICD.SendInfo(TaltezoICD.ICDInfoType.VERSION, state, 2000, out version);
                TaltezoICD.EndTransaction(state);

                Assert.True(answered);
                Assert.Equal("4.1.0", version);
                Assert.StartsWith("$PSXNC,", server.Received[0]);
                Assert.Contains(",INFO,VER,", server.Received[0]);
            }
        }

        [Fact]
        public void ReplyToAnotherCommandIsNotTakenAsTheAnswer()
        {
            // This engine answers every command as if it were a ping.
            using (LoopbackIcdServer server = new LoopbackIcdServer(command => LoopbackIcdServer.Reply(command[1], "PING")))
            {
                ICDConnectState state = TaltezoICD.BeginTransaction("127.0.0.1", server.Port);
                Assert.True(TaltezoICD.SendPing(state, 2000));
                Assert.False(TaltezoICD.SendStart(state, 2000));
                Assert.Contains("PING", TaltezoICD.FailResponse);
                TaltezoICD.EndTransaction(state);
            }
        }
    }
}
