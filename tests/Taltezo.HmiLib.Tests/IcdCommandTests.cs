/*
 * Each test starts a LoopbackIcdServer with a scripted reply, opens a transaction, sends one
 * command with a 2000 ms timeout and ends the transaction. Together they check that a reply counts
 * only when it names the command sent. A FAIL reply is rejected and recorded in FailResponse, and
 * an engine time a fraction below a whole second comes back rounded up.
 */
using System;
using Taltezo.HmiLib.ICD.Commands;
using Xunit;

namespace Taltezo.HmiLib.Tests
{
    public class IcdCommandTests
    {
        [Fact]
        public void InfoCommandIsAnsweredByTheEngineOverTheCommandPort()
        {
            // Echoes fields 1 to 3 of the command, then an empty field and the version string.
            using (LoopbackIcdServer server = new LoopbackIcdServer(command => LoopbackIcdServer.Reply(command[1], command[2], command[3], "", "4.1.0")))
            {
                ICDConnectState state = TaltezoICD.BeginTransaction("127.0.0.1", server.Port);
                string version;
                bool answered = TaltezoICD.SendInfo(TaltezoICD.ICDInfoType.VERSION, state, 2000, out version);
                TaltezoICD.EndTransaction(state);

                Assert.True(answered);
                Assert.Equal("4.1.0", version);
                // Commands go out as $PSXNC sentences, and the VERSION info request is sent as
                // INFO,VER.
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
                // The reply names PING rather than the start command, so it is refused and kept in
                // FailResponse.
                Assert.False(TaltezoICD.SendStart(state, 2000));
                Assert.Contains("PING", TaltezoICD.FailResponse);
                TaltezoICD.EndTransaction(state);
            }
        }

        [Fact]
        public void FailReplyToACommandIsNotTakenAsSuccess()
        {
            // This engine refuses every command: FAIL, naming the command.
            using (LoopbackIcdServer server = new LoopbackIcdServer(command => LoopbackIcdServer.Reply(command[1], "FAIL", command[2])))
            {
                ICDConnectState state = TaltezoICD.BeginTransaction("127.0.0.1", server.Port);
                Assert.False(TaltezoICD.SendStart(state, 2000));
                // SendStart is sent as an APPCONTROL command, which is the name the FAIL reply
                // carries back.
                Assert.Contains("FAIL,APPCONTROL", TaltezoICD.FailResponse);
                TaltezoICD.EndTransaction(state);
            }
        }

        [Fact]
        public void EngineTimeJustBelowAWholeSecondRoundsUpToIt()
        {
            using (LoopbackIcdServer server = new LoopbackIcdServer(command => LoopbackIcdServer.Reply(command[1], "TIME", "2024", "5", "6", "7", "8", "12.9996")))
            {
                ICDConnectState state = TaltezoICD.BeginTransaction("127.0.0.1", server.Port);
                DateTime time = TaltezoICD.SendCurrentEngineTime(state, 2000);
                TaltezoICD.EndTransaction(state);

                // 12.9996 s becomes 13 s, not 12; the result is returned in UTC.
                Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 13, DateTimeKind.Utc), time);
            }
        }
    }
}
