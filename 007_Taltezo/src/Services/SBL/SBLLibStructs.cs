/*
 * Defines the message vocabulary for an SBL server exchange: action ids, open modes, return codes,
 * name-length limits, a message header carrying an SBLActionId, and one struct per request or
 * response. Every struct uses sequential layout with Pack = 1, so its fields sit back to back with
 * no padding when marshalled. Text fields are fixed-size char arrays whose property setters resize
 * the array to the declared length, so the marshalled size stays constant whatever string is
 * assigned.
 */
using System;
using System.Runtime.InteropServices;

namespace Taltezo.Services.SBL
{
    /// <summary>
    /// All structures and enumerations declared for SBL use.
    /// </summary>
    public partial class SBLLibStructs
    {
        #region SBLActionId

        /// <summary>
        /// Each even value is a request and the following odd value its response, e.g.
        /// SBL_OpenWrite 2 pairs with SBL_OpenWriteResp 3; SBL_ErrorResp 16 has no request. The
        /// numbers are what the header's actionId holds, so existing values must keep their
        /// numbers.
        /// </summary>
        public enum SBLActionId
        {
            SBL_Init			= 0,
            SBL_InitResp		= 1,
            SBL_OpenWrite		= 2,
            SBL_OpenWriteResp	= 3,
            SBL_OpenRead		= 4,
            SBL_OpenReadResp	= 5,
            SBL_Close			= 6,
            SBL_CloseResp		= 7,
            SBL_Write			= 8,
            SBL_WriteResp		= 9,
            SBL_Read			= 10,
            SBL_ReadResp		= 11,
            SBL_Status			= 12,
            SBL_StatusResp		= 13,
            SBL_SetGpsTime		= 14,
            SBL_SetGpsTimeResp	= 15,
            SBL_ErrorResp		= 16
        };

        #endregion

        #region SBLOpenMode

        /// <summary>
        /// NOT_OPEN is 0, so a zeroed value means nothing is open.
        /// </summary>
        public enum SBLOpenMode
        {
            NOT_OPEN    = 0,
            OPEN_READ   = 1,
            OPEN_WRITE	= 2
        };

        #endregion

        #region SBLSrvReturnCode

        /// <summary>
        /// SBL_SRV_OK is 0 and every nonzero code reports a failure or an end condition such as end
        /// of file or a read timeout; SBLSrvMsgErrorResp carries one of these.
        /// </summary>
        public enum SBLSrvReturnCode
        {
            SBL_SRV_OK					= 0,

            SBL_SRV_MAGIC_ERROR			= 1,
            SBL_SRV_STATE_ERROR			= 2,
            SBL_SRV_ACTION_SIZE_ERROR	= 3,
            SBL_SRV_DATA_SIZE_ERROR		= 4,

            SBL_SRV_COMM_ERROR			= 5,
            SBL_SRV_CALL_ERROR			= 6,
            SBL_SRV_READ_TIMEOUT		= 7,
            SBL_SRV_END_OF_FILE			= 8,
            SBL_SRV_PARAM_ERROR         = 9
        }

        #endregion

        #region SBL constants

        public const int    SBL_MAX_BLOCK_VALUE_LEN		= 131072;
        /// <summary>
        /// The directory, file and application name lengths serve both as the SizeConst of the
        /// matching char arrays and as the length their setters resize to; changing one without the
        /// other would make the marshalled size disagree with the array.
        /// </summary>
        public const int	SBL_MAX_DIR_NAME_LEN	    = 256;
        public const int	SBL_MAX_FILE_NAME_LEN	    = 256;
        public const int	SBL_MAX_APP_NAME_LEN        = 16;

        #endregion

        #region SBLSrvMsgHeader

        /// <summary>
        /// Four 4-byte fields with no padding make a 16-byte header; actionId is an int-backed
        /// enum, so it marshals as its numeric value.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SBLSrvMsgHeader : ISBLAction
        {
            public uint             magic;
            public uint				seqNo;
            public SBLActionId		actionId;
            public uint				actionStructSize;
        }

        #endregion

        #region SBLSrvMsgInit

        /// <summary>
        /// Body of SBL_Init: a fixed 256-element log directory name followed by the file age and
        /// length limits.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SBLSrvMsgInit : ISBLAction
        {
            #region Fields

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = SBL_MAX_DIR_NAME_LEN)]
            private char[]	_logDir;
	        private Int32	_nMaxFileAge;	// minutes, zero means none
            private Int32	_nMaxFileLength;	// bytes, zero means none

            #endregion

            #region Properties

            /// <summary>
            /// The setter copies the string, then pads with '\0' or truncates to 256 elements, e.g.
            /// "logs" becomes 4 characters plus 252 '\0'; a null value throws. The getter builds a
            /// string from the whole array, so the padding characters stay in the result.
            /// </summary>
            public string LogDir
            {
                get { return new string(_logDir); }
                set
                {
                    _logDir = value.ToCharArray();
                    Array.Resize(ref _logDir, SBL_MAX_DIR_NAME_LEN);
                }
            }

            public Int32 MaxFileAge
            {
                get { return _nMaxFileAge; }
                set { _nMaxFileAge = value; }
            }

            public Int32 MaxFileLength
            {
                get { return _nMaxFileLength; }
                set { _nMaxFileLength = value; }
            }

            #endregion
        }

        #endregion

        #region SBLSrvMsgInitResp

        /// <summary>
        /// Responses without payload hold a single placeholder byte and no properties, so their
        /// body is one byte.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SBLSrvMsgInitResp : ISBLAction
        {
            // Empty
            private byte _dummy;
        }

        #endregion

        #region SBLSrvMsgOpenWrite

        /// <summary>
        /// Body of SBL_OpenWrite: file version, start time and a 16-element application name, in
        /// that order with no padding.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SBLSrvMsgOpenWrite : ISBLAction
        {
            #region Fields

            private UInt32 _fileVersion;
	        private Int64 _startTime;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = SBL_MAX_APP_NAME_LEN)]
	        private char[] _appName;

            #endregion

            #region Properties

            public UInt32 FileVersion
            {
                get { return _fileVersion; }
                set { _fileVersion = value; }
            }

            public Int64 StartTime
            {
                get { return _startTime; }
                set { _startTime = value; }
            }

            /// <summary>
            /// Same pad-or-truncate rule as LogDir at 16 elements: a 20-character name keeps only
            /// its first 16 characters.
            /// </summary>
            public string AppName
            {
                get { return new string(_appName); }
                set
                {
                    _appName = value.ToCharArray();
                    Array.Resize(ref _appName, SBL_MAX_APP_NAME_LEN);
                }
            }

            #endregion
        }

        #endregion

        #region SBLSrvMsgOpenWriteResp

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SBLSrvMsgOpenWriteResp : ISBLAction
        {
            // Empty
            private byte _dummy;
        }

        #endregion

        #region SBLSrvMsgOpenRead

        /// <summary>
        /// Body of SBL_OpenRead: only the 256-element file name, handled like LogDir.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SBLSrvMsgOpenRead : ISBLAction
        {
            #region Fields

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = SBL_MAX_FILE_NAME_LEN)]
	        private char[] _fileName;

            #endregion

            #region Properties

            public string FileName
            {
                get { return new string(_fileName); }
                set
                {
                    _fileName = value.ToCharArray();
                    Array.Resize(ref _fileName, SBL_MAX_FILE_NAME_LEN);
                }
            }

            #endregion
        }

        #endregion

        #region SBLSrvMsgOpenReadResp

        /// <summary>
        /// Reply to SBL_OpenRead describing the opened file; with Pack = 1 its fields occupy 4 + 8
        /// + 8 + 4 = 24 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SBLSrvMsgOpenReadResp : ISBLAction
        {
            #region Fields

            private UInt32   _fileVersion;
            private Int64    _startTime;
            private Int64    _endTime;
	        private UInt32   _dataBlockCount;

            #endregion

            #region Properties

            public UInt32 FileVersion
            {
                get { return _fileVersion; }
                set { _fileVersion = value; }
            }

            public Int64 StartTime
            {
                get { return _startTime; }
                set { _startTime = value; }
            }

            public Int64 EndTime
            {
                get { return _endTime; }
                set { _endTime = value; }
            }

            public UInt32 DataBlockCount
            {
                get { return _dataBlockCount; }
                set { _dataBlockCount = value; }
            }

            #endregion
        }

        #endregion

        #region SBLSrvMsgClose

        /// <summary>
        /// Body of SBL_Close: the end time as a 64-bit value.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SBLSrvMsgClose : ISBLAction
        {
            #region Fields

            private Int64 _endTime;

            #endregion

            #region Properties

            public Int64 EndTime
            {
                get { return _endTime; }
                set { _endTime = value; }
            }

            #endregion
        }

        #endregion

        #region SBLSrvMsgCloseResp

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SBLSrvMsgCloseResp : ISBLAction
        {
            // Empty
            private byte _dummy;
        }

        #endregion

        #region SBLSrvMsgWrite

        /// <summary>
        /// Body of SBL_Write describing one data block: time stamp, whether it is configuration
        /// data, type, type version and size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SBLSrvMsgWrite : ISBLAction
        {
            #region Fields

            private Int64	_timeStamp;
	        private bool	_configData;
            private UInt32  _dataType;
	        private UInt32  _dataTypeVersion;
            private UInt32  _dataSize;

            #endregion

            #region Properties

            public Int64 TimeStamp
            {
                get { return _timeStamp; }
                set { _timeStamp = value; }
            }

            public bool ConfigData
            {
                get { return _configData; }
                set { _configData = value; }
            }

            public UInt32 DataType
            {
                get { return _dataType; }
                set { _dataType = value; }
            }

            public UInt32 DataTypeVersion
            {
                get { return _dataTypeVersion; }
                set { _dataTypeVersion = value; }
            }

            public UInt32 DataSize
            {
                get { return _dataSize; }
                set { _dataSize = value; }
            }

            #endregion
        }

        #endregion

        #region SBLSrvMsgWriteResp

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SBLSrvMsgWriteResp : ISBLAction
        {
            // Empty
            private byte _dummy;
        }

        #endregion

        #region SBLSrvMsgRead

        /// <summary>
        /// SBL_Read carries no parameters; the placeholder byte is its whole body.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SBLSrvMsgRead : ISBLAction
        {
            // Empty
            private byte _dummy;
        }

        #endregion

        #region SBLSrvMsgReadResp

        /// <summary>
        /// Reply to SBL_Read; More is stored as a byte, so it occupies one byte in the packed
        /// layout ahead of the 64-bit time stamp.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SBLSrvMsgReadResp : ISBLAction
        {
            #region Fields

            private byte  _more;
	        private Int64  _timeStamp;
	        private UInt32 _dataType;
	        private UInt32 _dataTypeVersion;
	        private UInt32 _dataSize;

            #endregion

            #region Properties

            /// <summary>
            /// Any nonzero byte reads as true; setting writes exactly 1 or 0.
            /// </summary>
            public bool More
            {
                get { return _more != 0; }
                set { _more = value ? (byte)1 : (byte)0; }
            }

            public Int64 TimeStamp
            {
                get { return _timeStamp; }
                set { _timeStamp = value; }
            }

            public UInt32 DataType
            {
                get { return _dataType; }
                set { _dataType = value; }
            }

            public UInt32 DataTypeVersion
            {
                get { return _dataTypeVersion; }
                set { _dataTypeVersion = value; }
            }

            public UInt32 DataSize
            {
                get { return _dataSize; }
                set { _dataSize = value; }
            }

            #endregion
        }

        #endregion

        #region SBLSrvMsgStatus

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SBLSrvMsgStatus : ISBLAction
        {
            // Empty
            private byte _dummy;
        }

        #endregion

        #region SBLSrvMsgStatusResp

        /// <summary>
        /// Reply to SBL_Status: two byte flags exposed as bools, then disk space in bytes and two
        /// counters, 1 + 1 + 8 + 8 + 4 + 4 = 26 bytes packed.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=1)]
        public struct SBLSrvMsgStatusResp : ISBLAction
        {
            #region Fields

            private byte   _open;
	        private byte   _status;
	        private Int64  _logDiskFreeBytes;
	        private Int64  _logDiskTotalBytes;
	        private UInt32 _numIoErrorsSinceLastStatus;
	        private UInt32 _numSecondsSinceLastData;

            #endregion

            #region Properties

            /// <summary>
            /// Open and Status each map a nonzero byte to true and store 1 or 0 when set.
            /// </summary>
            public bool Open
            {
                get { return _open != 0; }
                set { _open = value ? (byte)1 : (byte)0; }
            }

            public bool Status
            {
                get { return _status != 0; }
                set { _status = value ? (byte)1 : (byte)0; }
            }

            public Int64 LogDiskFreeBytes
            {
                get { return _logDiskFreeBytes; }
                set { _logDiskFreeBytes = value; }
            }

            public Int64 LogDiskTotalBytes
            {
                get { return _logDiskTotalBytes; }
                set { _logDiskTotalBytes = value; }
            }

            public UInt32 NumIoErrorsSinceLastStatus
            {
                get { return _numIoErrorsSinceLastStatus; }
                set { _numIoErrorsSinceLastStatus = value; }
            }

            public UInt32 NumSecondsSinceLastData
            {
                get { return _numSecondsSinceLastData; }
                set { _numSecondsSinceLastData = value; }
            }

            #endregion
        }

        #endregion

        #region SBLSrvMsgSetGpsTime

        /// <summary>
        /// Body of SBL_SetGpsTime: the time as a 64-bit integer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=1)]
        public struct SBLSrvMsgSetGpsTime : ISBLAction
        {
            #region Fields

            private Int64 _gpsTime;

            #endregion

            #region Properties

            public Int64 GpsTime
            {
                get { return _gpsTime; }
                set { _gpsTime = value; }
            }

            #endregion
        }

        #endregion

        #region SBLSrvMsgSetGpsTimeResp

        /// <summary>
        /// Acknowledges SBL_SetGpsTime with only the placeholder byte.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=1)]
        public struct SBLSrvMsgSetGpsTimeResp : ISBLAction
        {
            // Empty
            private byte _dummy;
        }

        #endregion

        #region SBLSrvMsgErrorResp

        /// <summary>
        /// Body of SBL_ErrorResp; Status holds an SBLSrvReturnCode as its 4-byte numeric value.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=1)]
        public struct SBLSrvMsgErrorResp : ISBLAction
        {
            #region Fields

            private SBLSrvReturnCode _status;

            #endregion

            #region Properties

            public SBLSrvReturnCode Status
            {
                get { return _status; }
                set { _status = value; }
            }

            #endregion
        }

        #endregion
    }
}
