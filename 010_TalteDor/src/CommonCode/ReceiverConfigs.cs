/*
 * Holds the receiver's positioning, heading and per-port message settings as text that property
 * grids bind to by name. A few members add numbers or formatted read-outs: the mask angle, the
 * baud rate, the longitude and the live attitude values. SerialConfigurator builds commands by
 * comparing Data copies of these objects with Original copies, so each class offers Copy as a
 * memberwise clone. Every member is a string, number or bool, so assigning a new value to a
 * setting on a copy leaves the source as it was.
 */
using System;
using System.Globalization;

namespace CommonCode
{
    /// <summary>
    /// Receiver settings for positioning and differential corrections, as text the way the
    /// receiver reports them ("YES"/"NO" for the modes). The property grids bind to them by name.
    /// </summary>
    public class RxConfig
    {
        /// <summary>
        /// Empty means unset: SerialConfigurator's changed test skips an empty value, so no command
        /// is built for it. A non-empty value is upper-cased before it is sent, so yes goes out as
        /// YES.
        /// </summary>
        public string DiffSource { get; set; }
        public string DiffType { get; set; }
        public string DiffMode { get; set; }
        public string MaxDiffAge { get; set; }
        public string Limit { get; set; }
        /// <summary>
        /// Either AUTO, in any case, or text containing PRN numbers. Only the digit runs are kept,
        /// so "133 / 135" is sent as $JWAASPRN,133,135.
        /// </summary>
        public string SBASSelectedPRN { get; set; }
        public string SBASPRNS { get; set; }
        public string Thisport { get; set; }
        public string BaseMode { get; set; }
        public string FixedLocationMode { get; set; }
        public string ForestMode { get; set; }
        public string GlofixMode { get; set; }
        public string GPSOnlyMode { get; set; }
        public string L1OnlyMode { get; set; }
        public string MixedMode { get; set; }
        public string NullNMEAMode { get; set; }
        public string SBASNoRTKMode { get; set; }
        public string SBASRMode { get; set; }
        public string SuretrackMode { get; set; }
        public string TimekeepMode { get; set; }
        public string TunnelMode { get; set; }
        /// <summary>
        /// Latitude and longitude go out together as one $JPOS,lat,lon command. This happens only
        /// when both are non-empty and the pair, joined as text, differs from the held pair.
        /// </summary>
        public string ApproximateLatitude { get; set; }
        public string ApproximateLongitude { get; set; }
        public string Decimals { get; set; }
        public string AirMode { get; set; }
        public string BindAltitudeAiding { get; set; }
        public string AidingNumericalValue { get; set; }
        public string SmoothingTime { get; set; }
        public string UsedL1Sats { get; set; }
        public string UsedL2Sats { get; set; }
        public string UsedG1Sats { get; set; }
        public string UsedG2Sats { get; set; }
        public bool IncludeSBAS { get; set; }
        public bool IncludeOmniVBS { get; set; }
        public bool IncludeOmniHP { get; set; }
        public bool IncludeRTCM2 { get; set; }
        public bool IncludeEDIF { get; set; }
        public bool IncludeDFX { get; set; }
        public bool IncludeCMR { get; set; }
        public bool IncludeRTCM3 { get; set; }
        public bool IncludeROX { get; set; }
        /// <summary>
        /// MaskAngle's text is built from this number, so 0 becomes "0", which is not empty and can
        /// still produce $JMASK,0.
        /// </summary>
        public int iMaskAngle { get; set; }

        /// <summary>The mask angle as text, bound to the grid; it is iMaskAngle.</summary>
        public string MaskAngle
        {
            get { return iMaskAngle.ToString(); }
            // Text that does not parse leaves iMaskAngle unchanged: "10" sets 10, while "ten"
            // keeps the previous value.
            set { int v; if (int.TryParse(value, out v)) iMaskAngle = v; }
        }

        public float fApproximateLongitude
        {
            // Parsed with the invariant culture, so "-122.5" gives -122.5f; an empty or unparsable
            // string yields 0.
            get { float v; return float.TryParse(ApproximateLongitude, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0.0f; }
        }

        /// <summary>
        /// Every text setting starts as "" rather than null, so the Length checks on
        /// ApproximateLatitude and ApproximateLongitude in ConfigCommands can run before any value
        /// is read.
        /// </summary>
        public RxConfig()
        {
            DiffSource = "";
            DiffType = "";
            DiffMode = "";
            MaxDiffAge = "";
            Limit = "";
            SBASSelectedPRN = "";
            SBASPRNS = "";
            Thisport = "";
            BaseMode = "";
            FixedLocationMode = "";
            ForestMode = "";
            GlofixMode = "";
            GPSOnlyMode = "";
            L1OnlyMode = "";
            MixedMode = "";
            NullNMEAMode = "";
            SBASNoRTKMode = "";
            SBASRMode = "";
            SuretrackMode = "";
            TimekeepMode = "";
            TunnelMode = "";
            ApproximateLatitude = "";
            ApproximateLongitude = "";
            Decimals = "";
            AirMode = "";
            BindAltitudeAiding = "";
            AidingNumericalValue = "";
            SmoothingTime = "";
            UsedL1Sats = "";
            UsedL2Sats = "";
            UsedG1Sats = "";
            UsedG2Sats = "";
        }

        public RxConfig Copy() { return (RxConfig)MemberwiseClone(); }
    }

    /// <summary>
    /// Heading-receiver settings as text, plus the live attitude values the heading screen shows.
    /// </summary>
    public class VectorConfig
    {
        public string HBias { get; set; }
        public string PBias { get; set; }
        public string GyroAid { get; set; }
        public string TiltAid { get; set; }
        public string MSEP { get; set; }
        public string CSEP { get; set; }
        public string HTAU { get; set; }
        public string HRTAU { get; set; }
        public string PTAU { get; set; }
        public string COGTAU { get; set; }
        public string SPDTAU { get; set; }
        public string NegativeTilt { get; set; }
        public string FlipBoard { get; set; }
        public string Level { get; set; }
        public string Exact { get; set; }
        /// <summary>
        /// ConfigCommands sends HE as 1 and GP as 0 in $JATT,NMEAHE, and passes any other text
        /// through upper-cased.
        /// </summary>
        public string NMEAHE { get; set; }
        public string HIGHMP { get; set; }
        /// <summary>
        /// Roll is sent as YES and Pitch as NO in $JATT,ROLL; any other text is passed through.
        /// </summary>
        public string BindRollConfig { get; set; }
        /// <summary>
        /// The three RAIM values go out together as one $JRAIM command, and only when RAIMHPR is
        /// non-empty.
        /// </summary>
        public string RAIMHPR { get; set; }
        public string RAIMProbHPR { get; set; }
        public string RAIMProbFalse { get; set; }
        public string QueryMode { get; set; }
        public string N2KMCODE { get; set; }
        public string N2KPCODE { get; set; }
        public string N2KVersion { get; set; }
        public string N2KModel { get; set; }

        /// <summary>
        /// These are live readings, not settings. fROT is the rate of turn per minute, and fHeading
        /// feeds both Heading and Yaw.
        /// </summary>
        public float fHeading, fROT;
        public double dPitch, dRoll, dHeave;
        public bool ValidHeading, HeadingFromGPS, MasterSNR;

        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        /// <summary>
        /// Uses the invariant culture so the decimal separator is a dot, e.g. 12.34 shows as 12.3°.
        /// </summary>
        public string Heading { get { return fHeading.ToString("0.0", Inv) + "°"; } }
        /// <summary>The rate of turn (fROT is per minute) in the unit chosen on the heading screen, °/s or °/min.</summary>
        public string ROT { get { return PM3.PocketMaxRegistryHandler.Instance.ROTTypeIndex == 0 ? (fROT / 60).ToString("0.0", Inv) + "°/s" : fROT.ToString("0.0", Inv) + "°/min"; } }
        public string Pitch { get { return dPitch.ToString("0.0", Inv) + "°"; } }
        public string Roll { get { return dRoll.ToString("0.0", Inv) + "°"; } }
        public string Yaw { get { return fHeading.ToString("0.0", Inv) + "°"; } }
        /// <summary>
        /// Shown with two decimals in metres, e.g. 0.456 shows as 0.46 m.
        /// </summary>
        public string Heave { get { return dHeave.ToString("0.00", Inv) + " m"; } }

        /// <summary>
        /// All settings start as "", so ConfigCommands' RAIMHPR.Length check and its ToUpper calls
        /// find a string rather than null.
        /// </summary>
        public VectorConfig()
        {
            HBias = "";
            PBias = "";
            GyroAid = "";
            TiltAid = "";
            MSEP = "";
            CSEP = "";
            HTAU = "";
            HRTAU = "";
            PTAU = "";
            COGTAU = "";
            SPDTAU = "";
            NegativeTilt = "";
            FlipBoard = "";
            Level = "";
            Exact = "";
            NMEAHE = "";
            HIGHMP = "";
            BindRollConfig = "";
            RAIMHPR = "";
            RAIMProbHPR = "";
            RAIMProbFalse = "";
            QueryMode = "";
            N2KMCODE = "";
            N2KPCODE = "";
            N2KVersion = "";
            N2KModel = "";
        }

        public VectorConfig Copy() { return (VectorConfig)MemberwiseClone(); }
    }

    /// <summary>
    /// One serial port's baud rate and message output rates ("0" is off), bound to the messages grid.
    /// </summary>
    public class PortConfig
    {
        /// <summary>
        /// 0 means no baud rate is known. PortCommands emits $JBAUD only for a positive value that
        /// differs from the held one.
        /// </summary>
        public int iBaudRate { get; set; }

        /// <summary>
        /// Text that fails to parse leaves iBaudRate unchanged.
        /// </summary>
        public string sBaudRate
        {
            get { return iBaudRate.ToString(); }
            set { int v; if (int.TryParse(value, out v)) iBaudRate = v; }
        }

        /// <summary>
        /// SerialConfigurator reads and writes these by reflection under the name "s" + short
        /// message name + "Rate", so renaming one breaks SetRate and PortCommands for that message.
        /// RateNumber turns the text into Hz: "5 sec" becomes 0.2 and "Off" becomes 0.
        /// </summary>
        public string sGGARate { get; set; }
        public string sGLLRate { get; set; }
        public string sGNSRate { get; set; }
        public string sGRSRate { get; set; }
        public string sGSARate { get; set; }
        public string sGSTRate { get; set; }
        public string sGSVRate { get; set; }
        public string sRD1Rate { get; set; }
        public string sRMCRate { get; set; }
        public string sRRERate { get; set; }
        public string sVTGRate { get; set; }
        public string sZDARate { get; set; }
        public string sHPRRate { get; set; }
        public string sROTRate { get; set; }
        public string sHDTRate { get; set; }
        public string sHEVRate { get; set; }
        public string sHDGRate { get; set; }
        public string sGNGNSRate { get; set; }
        public string sGNGSARate { get; set; }
        public string sGLGSVRate { get; set; }
        public string sRTCM3Rate { get; set; }
        public string sDFXRate { get; set; }
        public string sROXRate { get; set; }
        public string sCMRRate { get; set; }
        public string sPASHRRate { get; set; }
        public string sPTSS1Rate { get; set; }
        public string sALMRate { get; set; }
        public string sDTMRate { get; set; }
        public string sHDMRate { get; set; }

        public PortConfig()
        {
            // A new port starts with baud 0 and every message Off. With no held port to compare
            // against, PortCommands then emits nothing for it.
            Initialize(true);
        }

        /// <summary>Turns every message off; with bIncludeBaud the baud rate is cleared too.</summary>
        public void Initialize(bool bIncludeBaud)
        {
            // With bIncludeBaud false the port keeps its baud rate, and only the message outputs
            // are reset to Off.
            if (bIncludeBaud) iBaudRate = 0;
            sGGARate = "Off";
            sGLLRate = "Off";
            sGNSRate = "Off";
            sGRSRate = "Off";
            sGSARate = "Off";
            sGSTRate = "Off";
            sGSVRate = "Off";
            sRD1Rate = "Off";
            sRMCRate = "Off";
            sRRERate = "Off";
            sVTGRate = "Off";
            sZDARate = "Off";
            sHPRRate = "Off";
            sROTRate = "Off";
            sHDTRate = "Off";
            sHEVRate = "Off";
            sHDGRate = "Off";
            sGNGNSRate = "Off";
            sGNGSARate = "Off";
            sGLGSVRate = "Off";
            sRTCM3Rate = "Off";
            sDFXRate = "Off";
            sROXRate = "Off";
            sCMRRate = "Off";
            sPASHRRate = "Off";
            sPTSS1Rate = "Off";
            sALMRate = "Off";
            sDTMRate = "Off";
            sHDMRate = "Off";
        }

        public PortConfig Copy() { return (PortConfig)MemberwiseClone(); }
    }
}
