/*
 * Managed declarations of PCAN-Basic enums and the message struct passed to native calls.
 * TPCANMsg's attributes fix its unmanaged layout, with MSGTYPE as one byte and DATA as exactly 8
 * bytes, which is why GenericCANDevice pads shorter data arrays before writing.
 */
using System;
using System.Runtime.InteropServices;

namespace Peak.Can.Basic
{
    public enum TPCANDevice : byte
    {
        PCAN_NONE = 0,
        PCAN_PEAKCAN = 1,
        PCAN_ISA = 2,
        PCAN_DNG = 3,
        PCAN_PCI = 4,
        PCAN_USB = 5,
        PCAN_PCC = 6,
    }

    [Flags]
    public enum TPCANMessageType : byte
    {
        PCAN_MESSAGE_STANDARD = 0,
        PCAN_MESSAGE_RTR = 1,
        PCAN_MESSAGE_EXTENDED = 2,
        PCAN_MESSAGE_STATUS = 128,
    }

    public enum TPCANMode : byte
    {
        PCAN_MODE_STANDARD = 0,
        PCAN_MODE_EXTENDED = 2,
    }

    public struct TPCANMsg
    {
        public uint ID;
        [MarshalAs(UnmanagedType.U1)]
        public TPCANMessageType MSGTYPE;
        public byte LEN;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] DATA;
    }
}
