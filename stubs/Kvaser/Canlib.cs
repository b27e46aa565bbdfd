// Stand-in for Kvaser's CANlib .NET interface (canlibCLSNET), with only the members TalteDor calls.
// No Kvaser adapter is on this machine: opening any channel fails, so no Kvaser channel is listed.
namespace canlibCLSNET
{
    public static class Canlib
    {
        public enum canStatus
        {
            canOK = 0,
            canERR_NOMSG = -2,
            canERR_NOTFOUND = -3,
        }

        public const int canOPEN_NO_INIT_ACCESS = 0x0100;
        public const int canOPEN_REQUIRE_INIT_ACCESS = 0x0080;
        public const int canOPEN_ACCEPT_VIRTUAL = 0x0020;
        public const int canBITRATE_250K = -3;
        public const int canCHANNELDATA_CARD_TYPE = 4;

        public const uint canHWTYPE_LAPCAN = 2, canHWTYPE_CANPARI = 3, canHWTYPE_PCCAN = 8, canHWTYPE_PCICAN = 9,
            canHWTYPE_USBCAN = 11, canHWTYPE_PCICAN_II = 40, canHWTYPE_USBCAN_II = 42, canHWTYPE_ACQUISITOR = 46,
            canHWTYPE_LEAF = 48, canHWTYPE_PC104_PLUS = 50, canHWTYPE_PCICANX_II = 52, canHWTYPE_MEMORATOR_PRO = 54,
            canHWTYPE_USBCAN_PRO = 56, canHWTYPE_BLACKBIRD = 58, canHWTYPE_MEMORATOR_LIGHT = 60, canHWTYPE_EAGLE = 62;

        public static void canInitializeLibrary() { }

        public static int canOpenChannel(int channel, int flags) { return (int)canStatus.canERR_NOTFOUND; }

        public static canStatus canClose(int handle) { return canStatus.canERR_NOTFOUND; }

        public static canStatus canGetBusParams(int handle, out long freq, out int tseg1, out int tseg2, out int sjw, out int noSamp, out int syncmode)
        {
            freq = 0; tseg1 = tseg2 = sjw = noSamp = syncmode = 0;
            return canStatus.canERR_NOTFOUND;
        }

        public static canStatus canSetBusParams(int handle, int freq, int tseg1, int tseg2, int sjw, int noSamp, int syncmode)
        {
            return canStatus.canERR_NOTFOUND;
        }

        public static canStatus canBusOn(int handle) { return canStatus.canERR_NOTFOUND; }

        public static canStatus canBusOff(int handle) { return canStatus.canERR_NOTFOUND; }

        public static canStatus canWrite(int handle, int id, byte[] msg, int dlc, int flag) { return canStatus.canERR_NOTFOUND; }

        /// <summary>
        /// Every read ends in canERR_NOMSG with all out values zero and msg untouched, whereas
        /// CANlib hands back a waiting frame.
        /// </summary>
        public static canStatus canRead(int handle, out int id, byte[] msg, out int dlc, out int flag, out long time)
        {
            id = dlc = flag = 0; time = 0;
            return canStatus.canERR_NOMSG;
        }

        /// <summary>
        /// The buffer always comes back null with canERR_NOTFOUND, whereas CANlib fills it for a
        /// channel that exists.
        /// </summary>
        public static canStatus canGetChannelData(int channel, int item, out object buffer)
        {
            buffer = null;
            return canStatus.canERR_NOTFOUND;
        }
    }
}
