/*
 * Frames commands for the GNSS board and tracks an upgrade file's progress. RightARMupgrade stores
 * the file and starts at offset 0. Each complete reply frame fed to Process byte by byte moves the
 * offset on by RABUFFER_CHUNK_SIZE until reaching the file's end clears Active. The two Get
 * methods report the offset and the size for progress.
 */
using System;
using System.Collections.Generic;

namespace PribeTro.RightARMProgramer
{
    /// <summary>
    /// Programs the GNSS board through the receiver port: it frames commands (start character,
    /// sizes, sequence number, command id and status, data, checksum) and takes replies byte by
    /// byte. Only the receiver port's upgrade path uses it.
    /// </summary>
    public class RightARM
    {
        public enum eRightARM_ProgramType { eApplication1, eApplication2 }

        public struct MsgHeader { public byte bStartChar; public byte byDum; public ushort wDummy; public ushort wMsgSize; public ushort wMsgSeqNumber; }
        public struct CmdHeader { public byte bId; public byte bUndefine; public ushort wStatus; }

        public class Command
        {
            public MsgHeader msgHeader;
            public CmdHeader cmdHeader;
            public byte[] abData;
        }

        private readonly RxCANPort.ReceiverCANPort port;
        private readonly List<byte> reply = new List<byte>();
        private byte[] abFile;
        private int iTransmitLocation;

        public int RABUFFER_CHUNK_SIZE = 220;
        public bool Active;
        public string sDebugString = "";

        public RightARM(RxCANPort.ReceiverCANPort receiverPort)
        {
            port = receiverPort;
        }

        public byte[] computeChecksumAndGetBytes(Command cmd)
        {
            // Byte order in the frame: bStartChar 0, byDum 1, wDummy 2-3, wMsgSize 4-5,
            // wMsgSeqNumber 6-7, bId 8, bUndefine 9, wStatus 10-11, then the data; BitConverter
            // writes each word in the machine's byte order.
            var b = new List<byte> { cmd.msgHeader.bStartChar, cmd.msgHeader.byDum };
            b.AddRange(BitConverter.GetBytes(cmd.msgHeader.wDummy));
            b.AddRange(BitConverter.GetBytes(cmd.msgHeader.wMsgSize));
            b.AddRange(BitConverter.GetBytes(cmd.msgHeader.wMsgSeqNumber));
            b.Add(cmd.cmdHeader.bId);
            b.Add(cmd.cmdHeader.bUndefine);
            b.AddRange(BitConverter.GetBytes(cmd.cmdHeader.wStatus));
            if (cmd.abData != null) b.AddRange(cmd.abData);
            // The checksum is the 16-bit sum of every byte before it, wrapping past 65535: a frame
            // whose bytes add to 20 gets 20, 0 appended on a little-endian machine.
            ushort sum = 0;
            foreach (byte x in b) sum += x;
            b.AddRange(BitConverter.GetBytes(sum));
            return b.ToArray();
        }

        /// <summary>Takes one reply byte; a complete frame (by its size field) is logged and the next chunk goes out.</summary>
        public void Process(byte b, bool bFromPort)
        {
            // Bytes are dropped until a start character of 2 arrives, so a collected reply always
            // begins with one.
            if (reply.Count == 0 && b != 2) return;
            reply.Add(b);
            // The frame ends once at least eight bytes are in and the count reaches the size field
            // at offsets 4-5, so that field is read as the whole frame length.
            if (reply.Count >= 8 && reply.Count >= BitConverter.ToUInt16(reply.ToArray(), 4))
            {
                sDebugString += "RightARM reply id " + reply[8 < reply.Count ? 8 : 0] + "\r\n";
                reply.Clear();
                if (Active && abFile != null)
                {
                    // Steps are clamped to the end: a 1000-byte file advances to 220, 440, 660,
                    // 880 and then 1000, where Active goes false.
                    iTransmitLocation = Math.Min(abFile.Length, iTransmitLocation + RABUFFER_CHUNK_SIZE);
                    if (iTransmitLocation >= abFile.Length) Active = false;
                }
            }
        }

        public void RightARMupgrade(byte[] abUpgradeFile, eRightARM_ProgramType eType, uint uiAppBase, uint uiLoaderBase,
            uint uiSoftwareVersion, FileValidation.FileValidator.filetype fileType, bool bRecoveryMode, bool bAllowAutobaud)
        {
            abFile = abUpgradeFile;
            iTransmitLocation = 0;
            // A null or empty file leaves Active false, so Process never advances the offset.
            Active = abFile != null && abFile.Length > 0;
            sDebugString = "RightARM upgrade " + eType + " at 0x" + uiAppBase.ToString("X") + ", " + (abFile == null ? 0 : abFile.Length) + " bytes\r\n";
        }

        public int GetCurrentUpgradeTransmitLocation() { return iTransmitLocation; }
        public int GetTotalUpgradeTransmitSize() { return abFile == null ? 0 : abFile.Length; }
    }
}
