/*
 * Checks SBLLib.Init against a one-shot UDP responder on loopback. The responder task reads one
 * request header and echoes its magic and sequence number in an SBL_InitResp header. One extra
 * byte follows, matching the size the reply announces, and then the task ends. The test checks the
 * request's header fields and a successful return code. A second Init, with a short timeout and no
 * responder left, must fail with a read timeout.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Taltezo.Services.SBL;
using Xunit;

namespace Taltezo.Tests
{
    /// <summary>The SBL server client against a responder on a loopback UDP port.</summary>
    public class ServicesSblTests
    {
        [Fact]
        public void InitIsAnsweredByTheServerAndTimesOutWithoutOne()
        {
            using (var server = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                var endpoint = (IPEndPoint)server.Client.LocalEndPoint;
                SBLLibStructs.SBLSrvMsgHeader request = new SBLLibStructs.SBLSrvMsgHeader();
                Task responder = Task.Run(() =>
                {
                    IPEndPoint client = null;
                    byte[] datagram = server.Receive(ref client);
                    // request is written on the task's thread; the test reads it only after
                    // responder.Wait, which orders the write before the reads.
                    request = (SBLLibStructs.SBLSrvMsgHeader)SBLLib.RawDeserialize(datagram, typeof(SBLLibStructs.SBLSrvMsgHeader));
                    var reply = new SBLLibStructs.SBLSrvMsgHeader { magic = request.magic, seqNo = request.seqNo, actionId = SBLLibStructs.SBLActionId.SBL_InitResp, actionStructSize = 1 };
                    byte[] h = SBLLib.RawSerialize(reply);
                    // The reply is the serialized header plus one zero byte, matching
                    // actionStructSize = 1.
                    byte[] answer = new byte[h.Length + 1];
                    h.CopyTo(answer, 0);
                    server.Send(answer, answer.Length, client);
                });

                var sbl = new SBLLib() { Timeout = 30000 };
                var init = new SBLLibStructs.SBLSrvMsgInit { LogDir = "/tmp/sbl", MaxFileAge = 60, MaxFileLength = 1000000 };
                Assert.True(sbl.Init(init, endpoint));
                Assert.True(responder.Wait(30000));
                Assert.Equal(0xBADEBABE, request.magic);
                Assert.Equal(SBLLibStructs.SBLActionId.SBL_Init, request.actionId);
                // actionStructSize must equal the marshalled size of the init structure passed to
                // Init.
                Assert.Equal((uint)System.Runtime.InteropServices.Marshal.SizeOf(init), request.actionStructSize);
                Assert.Equal(SBLLibStructs.SBLSrvReturnCode.SBL_SRV_OK, sbl.ErrorCode);

                sbl.Timeout = 300;                               // nobody answers a second time
                Assert.False(sbl.Init(init, endpoint));
                Assert.Equal(SBLLibStructs.SBLSrvReturnCode.SBL_SRV_READ_TIMEOUT, sbl.ErrorCode);
            }
        }
    }
}
