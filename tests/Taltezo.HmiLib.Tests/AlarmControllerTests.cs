/*
 * Feeds one alarm to NavEngineAlarmController over a raw TCP stream and checks that its
 * acknowledgement goes to a LoopbackIcdServer acting as the engine's command port. A background
 * thread writes a single PSXNI EVT sentence and holds the connection open until the done event is
 * set. The static NavEngineConnection settings are pointed at the command port before the
 * controller is created. The test then polls for the unacknowledged list, checks the single entry,
 * and acknowledges it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Taltezo.HmiLib.DataModel.Alarms.NavEngine;
using Taltezo.HmiLib.Utils;
using Taltezo.Services.AppFramework.Events;
using Xunit;

namespace Taltezo.HmiLib.Tests
{
    public class AlarmControllerTests
    {
        [Fact]
        public void AlarmOnTheStreamBecomesActiveUnacknowledgedAndItsAcknowledgementGoesToTheEngine()
        {
            // The engine's command port answers PING and EVENT.
            using (LoopbackIcdServer engine = new LoopbackIcdServer(command => LoopbackIcdServer.Reply(command[1], command[2])))
            {
                TcpListener stream = new TcpListener(IPAddress.Loopback, 0);
                stream.Start();
                ManualResetEvent done = new ManualResetEvent(false);
                // The event id 0000001A in this sentence is the one the acknowledgement must name.
                // The text "GNSS:Position lost" is expected to surface as the message "Position
                // lost".
                string alarm = LoopbackIcdServer.Sentence("PSXNI", "1", "EVT", "1000000000", "127.0.0.1", "0000001A", "0", "A", "0", "1", "0", "GNSS:Position lost");
                new Thread(() =>
                {
                    try
                    {
                        using (TcpClient client = stream.AcceptTcpClient())
                        {
                            byte[] bytes = Encoding.ASCII.GetBytes(alarm);
                            client.GetStream().Write(bytes, 0, bytes.Length);
                            // Keeps the stream open for up to 60 s, so the controller does not see
                            // the connection drop before the test has checked its answer.
                            done.WaitOne(60000);                 // held open until the test has its answer
                        }
                    }
                    catch (Exception) { }                        // the test stopped the listener first
                }) { IsBackground = true }.Start();

                NavEngineConnection.DataPoolSourceID = 0;
                // These are static settings, so they must be set before the controller is built.
                NavEngineConnection.CommandIF = (ushort)engine.Port;
                try
                {
                using (NavEngineAlarmController controller = new NavEngineAlarmController())
                {
                    Assert.True(controller.Connect(ProtocolType.Tcp, IPAddress.Loopback, (ushort)((IPEndPoint)stream.LocalEndpoint).Port));

                    // Waits for the alarm to reach the controller's unacknowledged list.
                    List<IAlarmEntry> unacked = WaitFor(() => controller.UnackedEvents);
                    stream.Stop();

                    IAlarmEntry entry = Assert.Single(unacked);
                    Assert.True(entry.IsActive);
                    Assert.False(entry.IsAcknowledged);
                    Assert.Equal(EventSeverity.Alarm, entry.Severity);
                    Assert.Equal("Position lost", entry.Message);
                    Assert.Single(controller.ActiveEvents);

                    Assert.True(controller.AcknowledgeAlarm(entry));
                    // The acknowledgement must reach the command port as an EVENT command that
                    // carries the event id.
                    Assert.Contains(engine.Received, c => c.Contains(",EVENT,0000001A,0,3"));
                }
                }
                finally
                {
                    // Releases the writer thread so it closes its client, even when an assertion
                    // failed.
                    done.Set();
                    stream.Stop();
                }
            }
        }

        /// <summary>
        /// Polls the list every 50 ms for up to 30 s. It returns the list even if it is still
        /// empty, so Assert.Single fails instead of the wait hanging.
        /// </summary>
        private static List<IAlarmEntry> WaitFor(Func<List<IAlarmEntry>> list)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (list().Count == 0 && watch.ElapsedMilliseconds < 30000)
                Thread.Sleep(50);
            return list();
        }
    }
}
