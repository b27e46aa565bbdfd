/*
 * Feeds hand-built binary frames to MruDecoder.Decode, together with a dialog descriptor that
 * lists each channel's variable and data type. Decode returns the number of channels decoded, or
 * -1 for the corrupted frame, and sets len to the bytes consumed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Taltezo.Services.Conversion;
using Taltezo.Services.MRU;
using Xunit;

namespace Taltezo.Tests
{
    public class NativeMruDecoderTests
    {
        [Fact]
        public void BinaryFrameFollowsTheDialogDescriptorAndItsChecksum()
        {
            MruDecoder.Mru5pDialogDesc desc = new MruDecoder.Mru5pDialogDesc(0x71);
            desc.AddChannel((ushort)MRU5Variables.Roll, DataType.FFLOAT);
            desc.AddChannel((ushort)MRU5Variables.Time_ticks, DataType.FI32);
            List<byte> frame = new List<byte> { 0x71 };
            frame.AddRange(BitConverter.GetBytes(0.25f));
            frame.AddRange(BitConverter.GetBytes(123456));
            // The frame ends with the 16-bit sum of every byte before it, little-endian on a
            // little-endian host. One header byte, 4 float bytes and 4 integer bytes plus this sum
            // make an 11-byte frame.
            frame.AddRange(BitConverter.GetBytes((ushort)frame.Sum(b => b)));
            int len = 0;
            MruDecoder.Mru5pOutData outData = new MruDecoder.Mru5pOutData();

            Assert.Equal(2, MruDecoder.Decode(Mru5pProtocols.MRU5P_P_MRUBIN, frame.ToArray(), ref len, desc, ref outData));
            Assert.Equal(frame.Count, len);
            Assert.Equal(0.25, outData.Channels[0].Value);
            Assert.Equal(DataType.FI32, outData.Channels[1].Format);
            Assert.Equal(123456, outData.Channels[1].Value);

            // Flipping one bit inside the roll value leaves the checksum stale, so the decoder
            // refuses the frame.
            frame[2] ^= 0x40;
            Assert.Equal(-1, MruDecoder.Decode(Mru5pProtocols.MRU5P_P_MRUBIN, frame.ToArray(), ref len, desc, ref outData));
        }

        [Fact]
        public void SignedByteChannelKeepsItsSign()
        {
            MruDecoder.Mru5pDialogDesc desc = new MruDecoder.Mru5pDialogDesc(0x71);
            desc.AddChannel((ushort)MRU5Variables.Roll, DataType.FI8);
            // The value -5 is sent as byte 251, so the checksum is 113 + 251 = 364, and the FI8
            // channel must read it back as -5, not 251.
            List<byte> frame = new List<byte> { 0x71, unchecked((byte)-5) };
            frame.AddRange(BitConverter.GetBytes((ushort)frame.Sum(b => b)));
            int len = 0;
            MruDecoder.Mru5pOutData outData = new MruDecoder.Mru5pOutData();

            Assert.Equal(1, MruDecoder.Decode(Mru5pProtocols.MRU5P_P_MRUBIN, frame.ToArray(), ref len, desc, ref outData));
            Assert.Equal(-5, outData.Channels[0].Value);
        }
    }
}
