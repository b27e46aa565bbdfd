/*
 * A TcpListener plays the engine's report stream, and KsReportManager reads it through an
 * NmeaDataClient. The test writes 201 lines one at a time and waits for DebugEntryRecieved after
 * each one. It then checks that only the 200 newest entries are kept and that the oldest is
 * dropped first.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Taltezo.HmiLib.DataModel.Alarms.NavEngine;
using Taltezo.Services.AppFramework.Events;
using Taltezo.Services.Nmea;
using Xunit;

namespace Taltezo.HmiLib.Tests
{
    /// <summary>The engine's KS report stream on 127.0.0.1, read by the report manager through its NmeaDataClient.</summary>
    public class KsReportTests
    {
        [Fact]
        public void EachReportBecomesAnEntryAndOnlyTheLast200AreKept()
        {
            TcpListener engine = new TcpListener(IPAddress.Loopback, 0);
            engine.Start();
            try
            {
                using (KsReportManager reports = new KsReportManager())
                using (AutoResetEvent arrived = new AutoResetEvent(false))
                {
                    // Waiting for each entry before the next write keeps every report in its own
                    // write.
                    reports.DebugEntryRecieved += (sender, e) => arrived.Set();
                    NmeaDataClient client = new NmeaDataClient("KsReport");
                    // The client is attached as the report source before it connects.
                    reports.ReportSource = client;
                    Assert.True(client.Connect("127.0.0.1", ((IPEndPoint)engine.LocalEndpoint).Port, ProtocolType.Tcp));

                    using (TcpClient stream = engine.AcceptTcpClient())
                    {
                        // One report a write, each line ended by CR LF.
                        for (int i = 1; i <= 201; i++)
                        {
                            byte[] line = Encoding.ASCII.GetBytes("KS " + i + ": filter reset\r\n");
                            stream.GetStream().Write(line, 0, line.Length);
                            // Each report must arrive within 10 s, or the test fails naming the
                            // report.
                            Assert.True(arrived.WaitOne(10000), "report " + i + " not received");
                        }
                    }

                    // 201 reports were written and the limit is 200, so only "KS 1" is dropped.
                    Assert.Equal(200, reports.ReportEntries.Count);
                    Assert.Equal("KS 2: filter reset", reports.ReportEntries.First().Message);
                    // The same list, read through the IServerDebugManager interface, ends with the
                    // newest report.
                    Assert.Equal("KS 201: filter reset", ((IServerDebugManager)reports).ReportEntries.Last().Message);
                }
            }
            finally
            {
                // Stops the listener even when an assertion failed.
                engine.Stop();
            }
        }
    }
}
