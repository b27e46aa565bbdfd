/*
 * Holds a date and time in the 16-byte Win32 SYSTEMTIME layout and fills it from a byte buffer, so
 * a time received as raw bytes can be read field by field; the sequential layout keeps the fields
 * in declared order for native calls.
 */
using System;
using System.Runtime.InteropServices;

namespace Taltezo.Services.Win32
{
    /// <summary>
    /// The Win32 SYSTEMTIME layout: eight little-endian 16-bit fields.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SystemTime
    {
        /// <summary>
        /// The field order must match both the native layout and the order Set reads in; reordering
        /// breaks either one.
        /// </summary>
        public ushort year;
        public ushort month;
        public ushort dayOfWeek;
        public ushort day;
        public ushort hour;
        public ushort minute;
        public ushort second;
        public ushort milliseconds;

        /// <summary>Reads the 16 bytes at pos and moves pos past them.</summary>
        public void Set(byte[] buffer, ref int pos)
        {
            // BitConverter reads in the machine's byte order, so on a little-endian host the bytes
            // 0C 00 give 12; fewer than two bytes left at pos throws.
            year = BitConverter.ToUInt16(buffer, pos); pos += 2;
            month = BitConverter.ToUInt16(buffer, pos); pos += 2;
            dayOfWeek = BitConverter.ToUInt16(buffer, pos); pos += 2;
            day = BitConverter.ToUInt16(buffer, pos); pos += 2;
            hour = BitConverter.ToUInt16(buffer, pos); pos += 2;
            minute = BitConverter.ToUInt16(buffer, pos); pos += 2;
            second = BitConverter.ToUInt16(buffer, pos); pos += 2;
            milliseconds = BitConverter.ToUInt16(buffer, pos); pos += 2;
        }
    }
}
