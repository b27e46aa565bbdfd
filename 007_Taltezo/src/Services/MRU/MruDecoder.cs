/*
 * Decodes raw MRU 5 output bytes by handing them to a native library that has one exported decoder
 * per wire protocol. Decode picks the decoder from the protocol value. It passes the buffer, a
 * dialog description of the expected channels and formats, and an output structure that the native
 * code fills. The structs below mirror native layouts: each has fixed arrays of 24 channel slots
 * plus a byte counter, is filled through AddChannel, and is read back through Channels, which
 * copies only the used slots. Each output entry keeps its value as raw bytes and converts them
 * according to its format.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Taltezo.Services.Conversion;

namespace Taltezo.Services.MRU
{
    public class MruDecoder
    {
        /// <summary>
        /// All eight imports share one signature: the buffer, its length by reference, and the
        /// description and output structs by reference, so the native side can read and write them
        /// in place.
        /// </summary>
        [DllImport("swlibDLL.dll", EntryPoint = "_Mru5pDecode_MRUNormal")]
        private static extern int Mru5pDecode_MRUNormal(
            byte[] buffer, ref int bufLen,
            ref Mru5pDialogDesc desc,
            ref Mru5pOutData outData);

        [DllImport("swlibDLL.dll", EntryPoint = "_Mru5pDecode_NMEA")]
        private static extern int Mru5pDecode_NMEA(
            byte[] buffer, ref int bufLen,
            ref Mru5pDialogDesc desc,
            ref Mru5pOutData outData);

        [DllImport("swlibDLL.dll", EntryPoint = "_Mru5pDecode_SOUNDER")]
        private static extern int Mru5pDecode_SOUNDER(
            byte[] buffer, ref int bufLen,
            ref Mru5pDialogDesc desc,
            ref Mru5pOutData outData);

        [DllImport("swlibDLL.dll", EntryPoint = "_Mru5pDecode_TSS1")]
        private static extern int Mru5pDecode_TSS1(
            byte[] buffer, ref int bufLen,
            ref Mru5pDialogDesc desc,
            ref Mru5pOutData outData);

        [DllImport("swlibDLL.dll", EntryPoint = "_Mru5pDecode_EM3000")]
        private static extern int Mru5pDecode_EM3000(
            byte[] buffer, ref int bufLen,
            ref Mru5pDialogDesc desc,
            ref Mru5pOutData outData);

        [DllImport("swlibDLL.dll", EntryPoint = "_Mru5pDecode_ATLAS")]
        private static extern int Mru5pDecode_ATLAS(
            byte[] buffer, ref int bufLen,
            ref Mru5pDialogDesc desc,
            ref Mru5pOutData outData);

        [DllImport("swlibDLL.dll", EntryPoint = "_Mru5pDecode_Bin23")]
        private static extern int Mru5pDecode_Bin23(
            byte[] buffer, ref int bufLen,
            ref Mru5pDialogDesc desc,
            ref Mru5pOutData outData);

        [DllImport("swlibDLL.dll", EntryPoint = "_Mru5pDecode_PFreeHeave")]
        private static extern int Mru5pDecode_PFreeHeave(
            byte[] buffer, ref int bufLen,
            ref Mru5pDialogDesc desc,
            ref Mru5pOutData outData);

        /// <summary>
        /// Number of slots in the fixed channel arrays. It is also the SizeConst used for
        /// marshalling, and AddChannel allocates exactly this many slots.
        /// </summary>
        private const int MRU5P_MAX_CHANNELS = 24;
        private const String DLLFILE = "swlibDLL.dll";


        /// <summary>
        /// The incoming value of len is not read: the native decoder gets buffer.Length, and
        /// whatever length it writes back is returned through len. desc arrives by value, so
        /// anything the native code writes into it stays in this method's copy.
        /// </summary>
        public static int Decode( Mru5pProtocols protocol, byte[] buffer, ref int len, 
                                    Mru5pDialogDesc desc, ref Mru5pOutData outData)
        {
            int bufferLen = buffer.Length;
            // Stays -1 when protocol matches no case; then no native call is made and len becomes
            // buffer.Length.
            int result=-1;

            switch (protocol)
            { 
                case Mru5pProtocols.MRU5P_P_MRUBIN:
                    result = Mru5pDecode_MRUNormal(buffer, ref bufferLen, ref desc, ref outData);
                    break;

                case Mru5pProtocols.MRU5P_P_NMEAP:
                    result = Mru5pDecode_NMEA(buffer, ref bufferLen, ref desc, ref outData);
                    break;

                case Mru5pProtocols.MRU5P_P_SOUND:
                    result = Mru5pDecode_SOUNDER(buffer, ref bufferLen, ref desc, ref outData);
                    break;

                case Mru5pProtocols.MRU5P_P_TSS1:
                    result = Mru5pDecode_TSS1(buffer, ref bufferLen, ref desc, ref outData);
                    break;

                case Mru5pProtocols.MRU5P_P_EM3000:
                    result = Mru5pDecode_EM3000(buffer, ref bufferLen, ref desc, ref outData);
                    break;

                case Mru5pProtocols.MRU5P_P_ATLAS:
                    result = Mru5pDecode_ATLAS(buffer, ref bufferLen, ref desc, ref outData);
                    break;

                case Mru5pProtocols.MRU5P_P_BIN23:
                    result = Mru5pDecode_Bin23(buffer, ref bufferLen, ref desc, ref outData);
                    break;

                case Mru5pProtocols.MRU5P_P_PFHEAVE:
                    result = Mru5pDecode_PFreeHeave(buffer, ref bufferLen, ref desc, ref outData);
                    break;
            }
            len = bufferLen;
            return result;
        }

        /// <summary>
        /// One requested channel: a 16-bit source code and a format kept as a single byte cast from
        /// DataType.
        /// </summary>
        public struct Mru5pDialogDescEntry
        {
            private UInt16 _source;
            private Byte _format;
            
            public Mru5pDialogDescEntry(ushort source, DataType format)
            {
                this._source = source;
                this._format = (byte)format;
            }

            public UInt16 Source
            {
                get { return _source; }
                set { _source = value; }
            }
            public DataType Format
            {
                get { return (DataType)_format; }
                set { _format = (byte)value; }
            }
        }
        /// <summary>
        /// Description handed to the native decoder: a token byte, a used-slot count and an inline
        /// block of channel entries. Because it is a struct, AddChannel and ClearChannels change
        /// only the variable they are called on, not copies taken earlier.
        /// </summary>
        public struct Mru5pDialogDesc
        {
            private byte _token;
            private byte _channelCount;

            /// <summary>
            /// Marshalled inline as exactly 24 entries, however many are used.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MRU5P_MAX_CHANNELS)]
            private Mru5pDialogDescEntry[] _channels;
            public Mru5pDialogDesc(byte token)
            { 
                _token=token;
                _channelCount=0;
                _channels=null;
            }
            public byte Token
            {
                get { return _token; }
                set { _token = value; }
            }
            /// <summary>
            /// Returns a new array holding only the first _channelCount entries; e.g. after three
            /// AddChannel calls it returns three entries although 24 slots exist. Returns an empty
            /// array when no slots were ever allocated.
            /// </summary>
            public Mru5pDialogDescEntry[] Channels
            {
                get
                {
                    Mru5pDialogDescEntry[] tmpChannels = new Mru5pDialogDescEntry[_channelCount];

                    if (_channels != null)
                    {
                        Array.Copy(_channels, tmpChannels, _channelCount);
                    }
                    else
                    {
                        tmpChannels = new Mru5pDialogDescEntry[0];
                    }
                    return tmpChannels;
                }
             
            }

            /// <summary>
            /// Drops the slot array, so the next AddChannel allocates a fresh one.
            /// </summary>
            public void ClearChannels()
            {
                _channels = null;
                _channelCount = 0;
            }

            /// <summary>
            /// Allocates the 24 slots on first use and fills the next free one. A 25th call without
            /// ClearChannels indexes past the array and throws IndexOutOfRangeException.
            /// </summary>
            public void AddChannel(UInt16 source, DataType format)
            {
                if (_channels == null)
                {
                    _channels = new Mru5pDialogDescEntry[MRU5P_MAX_CHANNELS];
                }
                _channels[_channelCount].Source = source;
                _channels[_channelCount].Format = format;
                _channelCount++;
            }
        }

        /// <summary>
        /// One decoded channel, packed without padding to match the native layout: source, format
        /// byte, unstable flag and an 8-byte value block that the typed properties below read.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Mru5pOutDataEntry
        {
            private UInt16 _source;
            private byte _format;
            private bool _unstable;
        
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            private Byte[] _value;
        
            public Mru5pOutDataEntry(ushort source, DataType format)
            {
                this._source = source;
                this._format = (byte)format;
                _unstable = false;
                _value = new byte[8];
            }

            public UInt16 Source
            {
                get { return _source; }
                set { _source = value; }
            }
            public DataType Format
            {
                get { return (DataType)_format; }
                set { _format = (byte)value; }
            }
            public Boolean Unstable
            {
                get { return _unstable; }
                set { _unstable = value; }
            }
            /// <summary>
            /// The typed views read from offset 0 with BitConverter in machine byte order. Setters
            /// replace the block with the bytes of the new value; e.g. FloatValue = 1.5f leaves a
            /// 4-byte array.
            /// </summary>
            public float FloatValue
            {
                get { return BitConverter.ToSingle(_value,0); }
                set { _value = BitConverter.GetBytes(value); }
            }
            public Int32 Int32Value
            {
                get { return BitConverter.ToInt32(_value, 0); }
                set { _value = BitConverter.GetBytes(value); }
            }
            public Int16 Int16Value
            {
                get { return BitConverter.ToInt16(_value, 0); }
                set { _value = BitConverter.GetBytes(value); }
            }
            public UInt16 UInt16Value
            {
                get { return BitConverter.ToUInt16(_value, 0); }
                set { _value = BitConverter.GetBytes(value); }
            }
            public char CharValue
            {
                get { return BitConverter.ToChar(_value, 0); }
                set { _value = BitConverter.GetBytes(value); }
            }
            public byte ByteValue
            {
                get { return (byte)BitConverter.ToChar(_value, 0); }
                set { _value = BitConverter.GetBytes((Int16)value); }
            }
            public double DoubleValue
            {
                get { return BitConverter.ToDouble(_value, 0); }
                set { _value = BitConverter.GetBytes(value); }
            }
            /// <summary>
            /// Chooses the view from Format; e.g. FI16 reads two bytes as Int16, and FI8 reads the
            /// first byte as signed, so 0xFF gives -1.
            /// </summary>
            public double Value
            {

                get {
                    switch (Format)
                    {
                        case DataType.FBYTE:
                            return (double)ByteValue;
                        case DataType.FI8:
                            return (double)(sbyte)_value[0];
                        case DataType.FI16:
                            return (double)Int16Value;
                        case DataType.FWORD:
                            return (double)UInt16Value;
                        case DataType.FI32:
                            return (double)Int32Value;
                        case DataType.FFLOAT:
                            return (double)FloatValue;
                        case DataType.FDOUBLE:
                            return (double)DoubleValue;
                    }
                    // Formats without a case, such as FNONE, yield NaN instead of a number.
                    return Double.NaN;
                }
            }


        }

        /// <summary>
        /// Output filled by the native decoder: a count byte followed by 24 packed entries.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Mru5pOutData
        {
            private byte _channelCount;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MRU5P_MAX_CHANNELS)]
            private Mru5pOutDataEntry[] _channels;
        
            /// <summary>
            /// Copies out the first _channelCount entries, or returns an empty array when the count
            /// is 0.
            /// </summary>
            public Mru5pOutDataEntry[] Channels
            {
                get
                {
                    if (_channelCount == 0)
                    {
                        return new Mru5pOutDataEntry[0];
                    }
                    Mru5pOutDataEntry[] tmpChannels = new Mru5pOutDataEntry[_channelCount];

                    Array.Copy(_channels, tmpChannels, _channelCount);
                    return tmpChannels;
                }
            }

            public void ClearChannels()
            {
                _channels = null;
                _channelCount = 0;
            }
            /// <summary>
            /// Uses the same lazy allocation and 24-slot limit as the description's AddChannel.
            /// </summary>
            public void AddChannel(Mru5pOutDataEntry entry)
            {
                if (_channels == null)
                {
                    _channels = new Mru5pOutDataEntry[MRU5P_MAX_CHANNELS];
                }
                _channels[_channelCount] = entry;
                _channelCount++;
            }
        }
    }
}
