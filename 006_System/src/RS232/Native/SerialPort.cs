/*
 * Declares the byte-sized native enums for stop bits, handshake modes, data size, parity and
 * line-control pin states, a uint enum of extended codes, and four callback delegates that take
 * nothing, a string, a bool or a byte array.
 */
using System;
using RS232.Native;

namespace RS232.Native
{
    public enum StopBits : byte        /* Number of stop bits */
    {
        One, OneFive, Two
    }

    public enum Handshake : byte  /* Hanshake modes */
    {
        None, CtsRts, DsrDtr, XonXoff
    }

    public enum ByteSize : byte           /* Byte size */
    {
        Five = 5, Six = 6, Seven = 7, Eight = 8
    }
    public enum ExtCodes : uint
    { /* Extended function codes */
        /// <summary>
        /// Numbering starts at 1 and rises by one, so ClrBreak is 9.
        /// </summary>
        SetXOFF = 1, SetXON, SetRTS, ClrRTS, SetDTR, ClrDTR, ResetDEV, SetBreak, ClrBreak
    }

    public enum Parity : byte
    {           /* Parity modes */
        None, Odd, Even, Mark, Space
    }

    public enum PinState : byte /* Line controll states */
    {
        Disable, Enable, Handshake, Toggle
    }
}

namespace RS232.Native
{
    public delegate void VoidFunc();
    public delegate void StrnFunc(string s);
    public delegate void BoolFunc(bool b);
    public delegate void ByteFunc(byte[] b);
}
