/*
 * Fills the inherited typed key-value store with the program's named settings, using keys of the
 * form "Table:Name". Initialize adds the General and SerialConnection entries, InitPorts adds the
 * PortA entries, and ResetSerialConnectionVariables puts the SerialConnection entries back to
 * their starting values. AddItem throws when a key already exists in its typed map, and SetItem
 * throws when it does not. So each add method must run once before any reset or read, and running
 * one of them a second time on the same instance throws.
 */
namespace CommonCode
{
    /// <summary>
    /// Holds no state of its own: every value lives in the six typed dictionaries of MemoryMap. The
    /// dictionary that receives a key is chosen by the static type of the value passed to AddItem,
    /// so "" goes to the string map, false to the bool map, INITINT to the int map and INITFLOAT to
    /// the float map.
    /// </summary>
    public class LocalDatabase : MemoryMap
    {
        /// <summary>
        /// Creates an empty store: no keys exist until Initialize and InitPorts run, so any Get or
        /// Set before then throws.
        /// </summary>
        public LocalDatabase()
            : base()
        {

        }

        /// <summary>
        /// Initialize the database
        /// Sets all the global variables
        /// </summary>
        public void Initialize()
        {
            // Setup the General database table
            AddItem("General:bRunningInFullPocketMax", false);
            // The two General flags, this one and the one above, start false in the bool map.
            // ResetSerialConnectionVariables leaves them alone, so they keep whatever value was
            // last set.
            AddItem("General:bHasMenuProcessor", false);
            
            // Setup the SerialConnection database table
            AddItem("SerialConnection:PortName", "");
            // The SerialConnection table holds PortName (string map, starting as "" on the line
            // above) plus 51 bool flags starting false, 52 keys in all.
            // ResetSerialConnectionVariables sets these same 52 keys back to the same values, so a
            // key added here should be added there too, or it keeps its old value across a reset.
            AddItem("SerialConnection:bValidThisport", false);
            AddItem("SerialConnection:bValidJSHOW", false);
            AddItem("SerialConnection:bValidJNP", false);
            AddItem("SerialConnection:bValidJK", false);
            AddItem("SerialConnection:bValidJI", false);
            AddItem("SerialConnection:bValidJT", false);
            AddItem("SerialConnection:bValidJLimit", false);
            AddItem("SerialConnection:bValidJAPP", false);
            AddItem("SerialConnection:bValidJVersion", false);
            AddItem("SerialConnection:bValidGyroaid", false);
            AddItem("SerialConnection:bValidTiltaid", false);
            AddItem("SerialConnection:bValidNegativeTilt", false);
            AddItem("SerialConnection:bValidFlipBoard", false);
            AddItem("SerialConnection:bValidNMEAHE", false);
            AddItem("SerialConnection:bValidExact", false);
            AddItem("SerialConnection:bValidLevel", false);
            AddItem("SerialConnection:bValidHighMP", false);
            AddItem("SerialConnection:bValidMSEP", false);
            AddItem("SerialConnection:bValidCSEP", false);
            AddItem("SerialConnection:bValidAttSummary", false);
            AddItem("SerialConnection:bValidRAIM", false);
            AddItem("SerialConnection:bValidGGAALLGNSSNMEA", false);
            AddItem("SerialConnection:bValidRollConfig", false);
            AddItem("SerialConnection:bValidBin99Config", false);
            AddItem("SerialConnection:bValidMenuReply", false);
            AddItem("SerialConnection:bValidS320JAUTH", false);
            AddItem("SerialConnection:bValidS320JBuzzer", false);
            AddItem("SerialConnection:bValidS320Powerstate", false);
            AddItem("SerialConnection:bValidS320UTCOffset", false);
            AddItem("SerialConnection:bValidS320JTiltCalibrate", false);
            AddItem("SerialConnection:bValidS320JTiltConfig", false);
            AddItem("SerialConnection:bValidS320INTLT", false);
            AddItem("SerialConnection:bValidS320JBluetoothName", false);
            AddItem("SerialConnection:bValidS320JBluetoothPIN", false);
            AddItem("SerialConnection:bValidS320JBluetoothMAC", false);
            AddItem("SerialConnection:bValidS320APNCFG", false);
            AddItem("SerialConnection:bValidS320GSMCFG", false);
            AddItem("SerialConnection:bValidS320RadioVersion", false);
            AddItem("SerialConnection:bValidS320RadioBaseOutput", false);
            AddItem("SerialConnection:bValidS320RadioMode", false);
            AddItem("SerialConnection:bValidS320RadioValidModes", false);
            AddItem("SerialConnection:bValidS320JSMSCONFIG", false);
            AddItem("SerialConnection:bValidS320RadioFrequency", false);
            AddItem("SerialConnection:bValidS320RadioChannel", false);
            AddItem("SerialConnection:bValidS320RadioChannelSpacing", false);
            AddItem("SerialConnection:bValidS320RadioPower", false);
            AddItem("SerialConnection:bValidN2KMCODE", false);
            AddItem("SerialConnection:bValidN2KPCODE", false);
            AddItem("SerialConnection:bValidN2KModel", false);
            AddItem("SerialConnection:bValidN2KVersion", false);
            // This key ends with a semicolon, and ResetSerialConnectionVariables uses the same
            // spelling. Keys are compared character for character and case-sensitively, so any
            // caller must include the semicolon as well or its Get or Set throws.
            AddItem("SerialConnection:bValidJQueryMode;", false);     
        }

        /// <summary>
        /// Initialize Ports
        /// </summary>
        public void InitPorts()
        {
            // Only PortA is set up. InitPortA must not also be called separately on the same
            // instance, because its AddItem calls would throw for keys that already exist.
            InitPortA();
        }
        
        /// <summary>
        /// Initialize PortA
        /// </summary>
        public void InitPortA()
        {
            // The baud rate goes into the int map and starts at INITINT (-1); overload resolution
            // picks AddItem(string, int) because the constant is an int.
            AddItem("PortA:iBaudRate", INITINT);
            // The remaining 48 entries are rates in the float map, all starting at INITFLOAT (-1).
            // They must later be set with a float argument, such as SetItem("PortA:fGGARate",
            // 1.0f). A plain 1.0 is a double, so it targets the double map, where the key is
            // absent, and the call throws.
            AddItem("PortA:fGGARate", INITFLOAT);
            AddItem("PortA:fGLLRate", INITFLOAT);
            AddItem("PortA:fGNSRate", INITFLOAT);
            AddItem("PortA:fGRSRate", INITFLOAT);
            AddItem("PortA:fGSARate", INITFLOAT);
            AddItem("PortA:fGSTRate", INITFLOAT);
            AddItem("PortA:fGSVRate", INITFLOAT);
            AddItem("PortA:fRD1Rate", INITFLOAT);
            AddItem("PortA:fRMCRate", INITFLOAT);
            AddItem("PortA:fRRERate", INITFLOAT);
            AddItem("PortA:fVTGRate", INITFLOAT);
            AddItem("PortA:fZDARate", INITFLOAT);
            AddItem("PortA:fHPRRate", INITFLOAT);
            AddItem("PortA:fROTRate", INITFLOAT);
            AddItem("PortA:fHDTRate", INITFLOAT);
            AddItem("PortA:fHEVRate", INITFLOAT);
            AddItem("PortA:fHDGRate", INITFLOAT);
            AddItem("PortA:fGNGNSRate", INITFLOAT);
            AddItem("PortA:fGNGSARate", INITFLOAT);
            AddItem("PortA:fGLGSVRate", INITFLOAT);
            AddItem("PortA:fRTCM3Rate", INITFLOAT);
            AddItem("PortA:fDFXRate", INITFLOAT);
            AddItem("PortA:fROXRate", INITFLOAT);
            AddItem("PortA:fCMRRate", INITFLOAT);
            AddItem("PortA:fPASHRRate", INITFLOAT);
            AddItem("PortA:fPTSS1Rate", INITFLOAT);
            AddItem("PortA:fRTKSTATRate", INITFLOAT);
            AddItem("PortA:fGBSRate", INITFLOAT);
            AddItem("PortA:fALMRate", INITFLOAT);
            AddItem("PortA:fDTMRate", INITFLOAT);
            AddItem("PortA:fHDMRate", INITFLOAT);
            AddItem("PortA:fBin1Rate", INITFLOAT);
            AddItem("PortA:fBin2Rate", INITFLOAT);
            AddItem("PortA:fBin62Rate", INITFLOAT);
            AddItem("PortA:fBin65Rate", INITFLOAT);
            AddItem("PortA:fBin66Rate", INITFLOAT);
            AddItem("PortA:fBin69Rate", INITFLOAT);
            AddItem("PortA:fBin76Rate", INITFLOAT);
            AddItem("PortA:fBin80Rate", INITFLOAT);
            AddItem("PortA:fBin89Rate", INITFLOAT);
            AddItem("PortA:fBin93Rate", INITFLOAT);
            AddItem("PortA:fBin94Rate", INITFLOAT);
            AddItem("PortA:fBin95Rate", INITFLOAT);
            AddItem("PortA:fBin96Rate", INITFLOAT);
            AddItem("PortA:fBin97Rate", INITFLOAT);
            AddItem("PortA:fBin98Rate", INITFLOAT);
            AddItem("PortA:fBin99Rate", INITFLOAT);
            AddItem("PortA:fBin100Rate", INITFLOAT);
        }

        /// <summary>
        /// Reset the SerialConnection database variables to their default values
        /// </summary>
        public void ResetSerialConnectionVariables()
        {
            // Every key here must already exist from Initialize, because SetItem throws for an
            // absent key. The first missing key stops the reset, and the keys before it stay
            // reset. PortName gets the string overload because "" is a string, and each false
            // after it goes through the bool overload.
            SetItem("SerialConnection:PortName", "");
            SetItem("SerialConnection:bValidThisport", false);
            SetItem("SerialConnection:bValidJSHOW", false);
            SetItem("SerialConnection:bValidJNP", false);
            SetItem("SerialConnection:bValidJK", false);
            SetItem("SerialConnection:bValidJI", false);
            SetItem("SerialConnection:bValidJT", false);
            SetItem("SerialConnection:bValidJLimit", false);
            SetItem("SerialConnection:bValidJAPP", false);
            SetItem("SerialConnection:bValidJVersion", false);
            SetItem("SerialConnection:bValidGyroaid", false);
            SetItem("SerialConnection:bValidTiltaid", false);
            SetItem("SerialConnection:bValidNegativeTilt", false);
            SetItem("SerialConnection:bValidFlipBoard", false);
            SetItem("SerialConnection:bValidNMEAHE", false);
            SetItem("SerialConnection:bValidExact", false);
            SetItem("SerialConnection:bValidLevel", false);
            SetItem("SerialConnection:bValidHighMP", false);
            SetItem("SerialConnection:bValidMSEP", false);
            SetItem("SerialConnection:bValidCSEP", false);
            SetItem("SerialConnection:bValidAttSummary", false);
            SetItem("SerialConnection:bValidRAIM", false);
            SetItem("SerialConnection:bValidGGAALLGNSSNMEA", false);
            SetItem("SerialConnection:bValidRollConfig", false);
            SetItem("SerialConnection:bValidBin99Config", false);
            SetItem("SerialConnection:bValidMenuReply", false);
            SetItem("SerialConnection:bValidS320JAUTH", false);
            SetItem("SerialConnection:bValidS320JBuzzer", false);
            SetItem("SerialConnection:bValidS320Powerstate", false);
            SetItem("SerialConnection:bValidS320UTCOffset", false);
            SetItem("SerialConnection:bValidS320JTiltCalibrate", false);
            SetItem("SerialConnection:bValidS320JTiltConfig", false);
            SetItem("SerialConnection:bValidS320INTLT", false);
            SetItem("SerialConnection:bValidS320JBluetoothName", false);
            SetItem("SerialConnection:bValidS320JBluetoothPIN", false);
            SetItem("SerialConnection:bValidS320JBluetoothMAC", false);
            SetItem("SerialConnection:bValidS320APNCFG", false);
            SetItem("SerialConnection:bValidS320GSMCFG", false);
            SetItem("SerialConnection:bValidS320RadioVersion", false);
            SetItem("SerialConnection:bValidS320RadioBaseOutput", false);
            SetItem("SerialConnection:bValidS320RadioMode", false);
            SetItem("SerialConnection:bValidS320RadioValidModes", false);
            SetItem("SerialConnection:bValidS320JSMSCONFIG", false);
            SetItem("SerialConnection:bValidS320RadioFrequency", false);
            SetItem("SerialConnection:bValidS320RadioChannel", false);
            SetItem("SerialConnection:bValidS320RadioChannelSpacing", false);
            SetItem("SerialConnection:bValidS320RadioPower", false);
            SetItem("SerialConnection:bValidN2KMCODE", false);
            SetItem("SerialConnection:bValidN2KPCODE", false);
            SetItem("SerialConnection:bValidN2KModel", false);
            SetItem("SerialConnection:bValidN2KVersion", false);
            SetItem("SerialConnection:bValidJQueryMode;", false);
        }
    }
}
