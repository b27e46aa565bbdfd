// Stand-in for the SafeNet Sentinel SuperPro .NET wrapper (namespace SafeNet, class Superpro),
// with only the members Taltezo's SuperproDongle calls. The driver answers, but no SuperPro
// unit is attached to this machine: every call that needs a unit reports SP_UNIT_NOT_FOUND, so
// the licence check answers unlicensed. The return codes are numbered here in their order of
// use; they are not the vendor's values.
using System;

namespace SafeNet
{
    public class Superpro
    {
        public const int SPRO_APIPACKET_SIZE = 1028;

        public enum SpReturnCode
        {
            SP_SUCCESS,
            SP_FAIL_ON_DRIVER_COMM,
            QUERY_FAILED,
            SP_INVALID_FUNCTION_CODE,
            SP_INVALID_PACKET,
            SP_UNIT_NOT_FOUND,
            SP_ACCESS_DENIED,
            SP_INVALID_MEMORY_ADDRESS,
            SP_INVALID_ACCESS_CODE,
            SP_PORT_IS_BUSY,
            SP_WRITE_NOT_READY,
            SP_NO_PORT_FOUND,
            SP_ALREADY_ZERO,
            SP_DRIVER_OPEN_ERROR,
            SP_DRIVER_NOT_INSTALLED,
            SP_IO_COMMUNICATIONS_ERROR,
            SP_PACKET_TOO_SMALL,
            SP_INVALID_PARAMETER,
            SP_MEM_ACCESS_ERROR,
            SP_VERSION_NOT_SUPPORTED,
            SP_OS_NOT_SUPPORTED,
            SP_QUERY_TOO_LONG,
            SP_INVALID_COMMAND,
            SP_MEM_ALIGNMENT_ERROR,
            SP_DRIVER_IS_BUSY,
            SP_PORT_ALLOCATION_FAILURE,
            SP_PORT_RELEASE_FAILURE,
            SP_ACQUIRE_PORT_TIMEOUT,
            SP_SIGNAL_NOT_SUPPORTED,
            SP_UNKNOWN_MACHINE,
            SP_SYS_API_ERROR,
            SP_UNIT_IS_BUSY,
            SP_INVALID_PORT_TYPE,
            SP_INVALID_MACH_TYPE,
            SP_INVALID_IRQ_MASK,
            SP_INVALID_CONT_METHOD,
            SP_INVALID_PORT_FLAGS,
            SP_INVALID_LOG_PORT_CFG,
            SP_INVALID_OS_TYPE,
            SP_INVALID_LOG_PORT_NUM,
            SP_INVALID_ROUTER_FLGS,
            SP_INIT_NOT_CALLED,
            SP_DRVR_TYPE_NOT_SUPPORTED,
            SP_SERVER_PROBABLY_NOT_UP,
            SP_UNKNOWN_HOST,
            SP_SENDTO_FAILED,
            SP_SOCKET_CREATION_FAILED,
            SP_NORESOURCES,
            SP_BROADCAST_NOT_SUPPORTED,
            SP_BAD_SERVER_MESSAGE,
            SP_NO_SERVER_RUNNING,
            SP_NO_NETWORK,
            SP_NO_SERVER_RESPONSE,
            SP_NO_LICENSE_AVAILABLE,
            SP_INVALID_LICENSE,
            SP_INVALID_OPERATION,
            SP_BUFFER_TOO_SMALL,
            SP_INTERNAL_ERROR,
            SP_PACKET_ALREADY_INITIALIZED,
            SP_PROTOCOL_NOT_INSTALLED,
            SP_NO_LEASE_FEATURE,
            SP_LEASE_EXPIRED,
            SP_COUNTER_LIMIT_REACHED,
            SP_NO_DIGITAL_SIGNATURE,
            SP_SYS_FILE_CORRUPTED,
            SP_STRING_BUFFER_TOO_LONG,
            SH_BAD_ALGO,
            SH_LONG_MSG,
            SH_READ_ERROR,
            SH_NOT_ENOUGH_MEMORY,
            SH_CANNOT_OPEN,
            SH_WRITE_ERROR,
            SH_CANNOT_OVERWRITE,
            SH_TOO_MANY_RELOCATION,
            SH_BAD_RELOCATION,
            SH_INVALID_HEADER,
            SH_TMP_CREATE_ERROR,
            SH_PRG_TOO_SMALL,
            SH_PATH_NOT_THERE,
            SH_OUT_OF_RANGE,
            SH_NUMBER_EXPECTED,
            SH_NOT_WINFILE,
            SH_WIN3_OR_HIGHER,
            SH_WIN_VERSION_WARNING,
            SH_SELF_LOAD_FILE,
            SH_WITHOUT_ENTRY,
            SH_BAD_FILESPEC,
            SH_SYNTAX,
            SH_BAD_OPTION,
            SH_TOO_MANY_FSPECS,
            SH_TOO_MANY_SEEDS,
            SH_NO_ENC_SEED,
            SH_NO_HOOK_WARNING,
            SH_UNSUPPORTED_EXE,
            SH_TOOMANYFILES,
            SH_BAD_FILE_INFO,
            SH_NOT_WIN32FILE,
            SH_INVALID_MACHINE,
            SH_INVALID_SECTION,
            SH_INVALID_RELOC,
            SH_NO_PESHELL,
        }

        public int LastResult { get; private set; }

        private int Result(SpReturnCode code)
        {
            LastResult = (int)code;
            return LastResult;
        }

        public int RNBOsproFormatPacket(int size)
        {
            return Result(size >= SPRO_APIPACKET_SIZE ? SpReturnCode.SP_SUCCESS : SpReturnCode.SP_PACKET_TOO_SMALL);
        }

        public int RNBOsproInitialize() { return Result(SpReturnCode.SP_SUCCESS); }

        public int RNBOsproSetContactServer(string server)
        {
            return Result(string.IsNullOrEmpty(server) ? SpReturnCode.SP_INVALID_PARAMETER : SpReturnCode.SP_SUCCESS);
        }

        /// <summary>
        /// Reports success with major, minor, revision and driver type all set to 0; the real call
        /// fills them in from the installed driver.
        /// </summary>
        public int RNBOsproGetVersion(ref byte major, ref byte minor, ref byte revision, ref byte osDriverType)
        {
            major = minor = revision = osDriverType = 0;
            return Result(SpReturnCode.SP_SUCCESS);
        }

        /// <summary>
        /// The developer ID is ignored here, so no ID ever finds a unit; the real call searches the
        /// attached keys for one that carries the given developer ID.
        /// </summary>
        public int RNBOsproFindFirstUnit(int developerId) { return Result(SpReturnCode.SP_UNIT_NOT_FOUND); }

        public int RNBOsproRead(ushort address, ref ushort data) { return Result(SpReturnCode.SP_UNIT_NOT_FOUND); }

        public int RNBOsproGetHardLimit(out ushort hardLimit)
        {
            hardLimit = 0;
            return Result(SpReturnCode.SP_UNIT_NOT_FOUND);
        }

        public int RNBOsproGetKeyType(ref ushort keyFamily, ref ushort formFactor, ref ushort memorySize)
        {
            return Result(SpReturnCode.SP_UNIT_NOT_FOUND);
        }

        public int RNBOsproQuery(ushort address, byte[] query, byte[] response, ref uint response32, short length)
        {
            return Result(SpReturnCode.SP_UNIT_NOT_FOUND);
        }

        public int RNBOsproReleaseLicense(ushort licenseId, ref ushort numLicenses)
        {
            return Result(SpReturnCode.SP_UNIT_NOT_FOUND);
        }

        public int RNBOsproCleanup() { return Result(SpReturnCode.SP_SUCCESS); }
    }
}
