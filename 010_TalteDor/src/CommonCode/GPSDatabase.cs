/*
 * Keeps one shared model of the connected receiver, which parsers fill and screens read, plus
 * helpers that format raw values for display using the unit choices from PocketMaxRegistryHandler.
 * ProcessSerialData writes identity, position, satellite, correction and setting values into it as
 * lines arrive, and ParseCAN129540 fills the same satellite arrays from NMEA 2000 data. Settings
 * are held as Data*, which replies refresh and screens edit; StoreOriginalReceiverConfig copies
 * Data* into Found* and Original*, and Initialize replaces all of them with new objects. Terminal
 * text is appended and read under a lock, so callers on different threads do not interleave.
 * GetDiffIncludeString, GetModesString and WriteOutConfigToFile turn the Data* settings back into
 * command text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using PM3;

namespace CommonCode
{
    /// <summary>
    /// The one model of the connected receiver, shared by every screen and every connection: its
    /// identity, live position/heading/satellite data, correction-service status, the terminal text
    /// and the receiver settings, held three times (Data* as edited and read back, Original* as the
    /// receiver holds them, Found* as found on connect).
    /// </summary>
    public class GPSDatabase
    {
        /// <summary>
        /// Created when the type is first used. With the constructor private this is the only
        /// instance, so every connection and screen reads and writes the same values.
        /// </summary>
        private static readonly GPSDatabase instance = new GPSDatabase();
        public static GPSDatabase Instance { get { return instance; } }

        /// <summary>
        /// Invariant culture keeps '.' as the decimal separator in display strings and in the .par
        /// file, whatever the user's regional settings.
        /// </summary>
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        /// <summary>
        /// A separate lock object is used because ClearTerminalData replaces the builder; locking
        /// on the builder itself would let a reader and a clearer hold different locks.
        /// </summary>
        private readonly object terminalLock = new object();
        /// <summary>
        /// Character cap on the terminal text; AddToTerminalData drops the oldest characters beyond
        /// it.
        /// </summary>
        private const int MaxTerminalLength = 60000;

        public event EventHandler SaveStatusStringChanged;
        public event EventHandler VerboseTerminalEnabledChanged;
        public event EventHandler JshowMessagesUpdateEnabledChanged;

        /// <summary>
        /// Initialize sets every identity string to "" before any reply arrives, so properties such
        /// as IsVector and Eclipse can call StartsWith without a null check.
        /// </summary>
        private GPSDatabase()
        {
            Initialize();
        }

        #region run modes
        public bool runningInDemoMode;
        public bool runningInFullPocketMax;
        public bool OperatingInConfigMinMode;
        public bool LoggingData;
        /// <summary>
        /// While set, AddToTerminalData throws incoming text away rather than holding it, so
        /// whatever arrives during the pause is lost.
        /// </summary>
        public bool PauseTerminal;
        public string SerialPortName { get; set; }

        private bool verboseTerminalEnabled;
        public bool VerboseTerminalEnabled
        {
            get { return verboseTerminalEnabled; }
            set
            {
                // Notifies only on a real change, so setting the same value again does not raise
                // VerboseTerminalEnabledChanged.
                if (verboseTerminalEnabled == value) return;
                verboseTerminalEnabled = value;
                if (VerboseTerminalEnabledChanged != null) VerboseTerminalEnabledChanged(this, EventArgs.Empty);
            }
        }

        private bool jshowMessagesUpdateEnabled;
        public bool JshowMessagesUpdateEnabled
        {
            get { return jshowMessagesUpdateEnabled; }
            set
            {
                // As with the verbose flag, listeners hear only real changes.
                if (jshowMessagesUpdateEnabled == value) return;
                jshowMessagesUpdateEnabled = value;
                if (JshowMessagesUpdateEnabledChanged != null) JshowMessagesUpdateEnabledChanged(this, EventArgs.Empty);
            }
        }

        private string saveStatusString = "";
        public string SaveStatusString
        {
            get { return saveStatusString; }
            // Unlike the two flags above, every set raises SaveStatusStringChanged, even when the
            // text is unchanged.
            set
            {
                saveStatusString = value;
                if (SaveStatusStringChanged != null) SaveStatusStringChanged(this, EventArgs.Empty);
            }
        }
        #endregion

        #region receiver identity
        public int SerialNumber;
        public string FleetNumber, HardwareVersion, ProductionDateCode, DSPVersion, InUseAppFWVersion;
        public string InUseApplicationName, OtherApplicationName, ReceiverEngine, Sysver, ControlVersion;
        public int iInUseApplicationNumber;
        public int RxSubscriptionValue;
        public bool RxKnowsJDIFFInclude;
        public bool AuthorizedGLONASS, AuthorizedGalileo;
        public string sN2Kmcode, sN2Kpcode, sN2Kload, sN2Kcert, sN2Kaddress, sN2Kversion, sN2Kmodel;
        /// <summary>
        /// ProcessSerialData sets each of these to true when it reads the matching reply ($&gt;JI,
        /// $&gt;JT, $&gt;JAPP, $&gt;JK, $&gt;JNP, $&gt;JVERSION, $&gt;JRAIM or a $&gt;JATT
        /// setting); Initialize leaves them as they are.
        /// </summary>
        public bool bValidJI, bValidJT, bValidJAPP, bValidJK, bValidJNP, bValidJVersion, bValidTiltaid, bValidRAIM,
            bValidHighMP, bValidMSEP, bValidCSEP, bValidNegativeTilt, bValidFlipBoard, bValidLevel;

        /// <summary>A mini vector, named by its controller.</summary>
        public bool miniV { get { return ControlVersion.StartsWith("MINI_VECTOR"); } }
        /// <summary>A receiver with the UHF radio, named by its controller.</summary>
        public bool VA320 { get { return ControlVersion.StartsWith("VA320"); } }
        /// <summary>A heading receiver: a vector controller or an attitude application.</summary>
        public bool IsVector
        {
            // Uses ControlVersion from $>JVERSION and InUseApplicationName from $>JAPP; until
            // those replies arrive both are "" and this is false.
            get { return miniV || ControlVersion.StartsWith("VS") || InUseApplicationName.StartsWith("ATT") || InUseApplicationName.StartsWith("MFA"); }
        }
        public bool SBAS { get { return ReceiverEngine.StartsWith("SBAS"); } }
        /// <summary>
        /// Checks only the leading "E", so an E2 engine is also Eclipse.
        /// </summary>
        public bool Eclipse { get { return ReceiverEngine.StartsWith("E"); } }
        public bool Eclipse2 { get { return ReceiverEngine.StartsWith("E2"); } }

        /// <summary>The subscription code as the names of the services it unlocks, separated by spaces.</summary>
        public string SubscriptionString
        {
            get
            {
                // Bit i of RxSubscriptionValue switches on names[i]. For example, $>JK value 0x0B
                // has bits 0, 1 and 3 set and gives "SBAS BEACON RTK"; bits above 7 are ignored.
                string[] names = { "SBAS", "BEACON", "LBAND", "RTK", "GLONASS", "GALILEO", "HEADING", "20HZ" };
                var on = new List<string>();
                for (int i = 0; i < names.Length; i++)
                    if ((RxSubscriptionValue & (1 << i)) != 0) on.Add(names[i]);
                return string.Join(" ", on.ToArray());
            }
        }
        #endregion

        #region position, time and quality
        /// <summary>
        /// Signed decimal degrees, with south and west negative as ProcessSerialData's Degrees
        /// produces them.
        /// </summary>
        public double Latitude, Longitude;
        public float Height;
        public float HDOP, VDOP, PDOP, StdDevResiduals;
        public float sigmaLatitude, sigmaLongitude, sigmaAltitude;
        public float fErrorEllipseSigmaA, fErrorEllipseSigmaB, fErrorEllipseAzimuth;
        public float fCOG, fSpeed;
        public int AgeOfDiff, ReferenceStationID, NavMode;
        public int iARMStatus, iDSPStatus, iDIFFStatus;
        public int iUTCYear, iUTCMonth, iUTCDay;
        public int GPSWeek;
        public double GPSTimeOfWeek;
        public string sTimeString { get; set; }
        public int iTemperature, iRawGyroCount, iRawGyroAccumulation;
        public float fRawXTilt, fRawYTilt;

        public string sDateString
        {
            // Empty until an RMC sentence has supplied a date; the year, month and day are
            // zero-padded to four, two and two digits.
            get { return iUTCYear == 0 ? "" : iUTCYear.ToString("0000") + "/" + iUTCMonth.ToString("00") + "/" + iUTCDay.ToString("00"); }
        }

        private static PocketMaxRegistryHandler Units { get { return PocketMaxRegistryHandler.Instance; } }

        /// <summary>
        /// Worked example for 12.5125: index 0 gives d=12, m=30.75, mi=30, s=45.0, shown as
        /// 12°30'45.0000" N. Index 1 gives 12°30.750000' N. Any other index prints the signed value
        /// 12.51250000° with no hemisphere letter. Zero counts as N or E.
        /// </summary>
        private static string Angle(double value, bool latitude)
        {
            string hemi = latitude ? (value >= 0 ? "N" : "S") : (value >= 0 ? "E" : "W");
            double a = Math.Abs(value);
            switch (Units.DMSTypeIndex)
            {
                case 0:
                    {
                        int d = (int)a; double m = (a - d) * 60.0; int mi = (int)m; double s = (m - mi) * 60.0;
                        return d + "°" + mi.ToString("00") + "'" + s.ToString("00.0000", Inv) + "\" " + hemi;
                    }
                case 1:
                    {
                        int d = (int)a;
                        return d + "°" + ((a - d) * 60.0).ToString("00.000000", Inv) + "' " + hemi;
                    }
                default:
                    return value.ToString("0.00000000", Inv) + "°";
            }
        }

        public string sLatitude { get { return Angle(Latitude, true); } }
        public string sLongitude { get { return Angle(Longitude, false); } }
        /// <summary>
        /// HeightTypeIndex 1 shows feet, so 100 m becomes 328.084 ft; any other index shows metres.
        /// </summary>
        public string sHeight { get { return Units.HeightTypeIndex == 1 ? (Height / 0.3048).ToString("0.000", Inv) + " ft" : Height.ToString("0.000", Inv) + " m"; } }
        public string sHDOP { get { return HDOP.ToString("0.0", Inv); } }
        public string sAgeOfDiff { get { return AgeOfDiff.ToString(); } }
        /// <summary>
        /// UsedL1Sats is filled from GGA field 7 as a whole number in text.
        /// </summary>
        public string GNSSNumOfSats { get { return DataRxConfig.UsedL1Sats; } }
        public string COG { get { return fCOG.ToString("0.0", Inv) + "°"; } }

        /// <summary>
        /// fSpeed is held in m/s: RMC knots and VTG km/h are converted on the way in. 10 m/s shows
        /// as 36.00 km/h, 22.37 mph or 19.44 knots.
        /// </summary>
        public string Speed
        {
            get
            {
                switch (Units.SpeedTypeIndex)
                {
                    case 1: return (fSpeed * 3.6).ToString("0.00", Inv) + " km/h";
                    case 2: return (fSpeed * 2.236936).ToString("0.00", Inv) + " mph";
                    case 3: return (fSpeed * 1.943844).ToString("0.00", Inv) + " knots";
                    default: return fSpeed.ToString("0.00", Inv) + " m/s";
                }
            }
        }

        /// <summary>Horizontal precision from the latitude/longitude sigmas, scaled to the chosen confidence.</summary>
        public string sPrecision
        {
            get
            {
                // Root mean square of the two sigmas: 0.3 and 0.4 give sqrt((0.09+0.16)/2)=0.3536.
                // Index 0 scales this by 1.1774 to 0.416 m, index 1 leaves it alone, and indexes 2
                // and 3 double or triple it. Indexes outside 0..3 are clamped to the nearest end.
                double sigma = Math.Sqrt((sigmaLatitude * sigmaLatitude + sigmaLongitude * sigmaLongitude) / 2.0);
                double[] scale = { 1.1774, 1.0, 2.0, 3.0 };
                int i = Math.Min(Math.Max(Units.PrecisionTypeIndex, 0), scale.Length - 1);
                return (sigma * scale[i]).ToString("0.000", Inv) + " m";
            }
        }

        /// <summary>
        /// SetFixQuality sets this from the GGA fix quality: AUT, DIF, FIX, FLT or NO.
        /// </summary>
        public string DiffStatus { get { return DataRxConfig.DiffMode; } }
        #endregion

        #region satellites
        /// <summary>
        /// These sizes take effect only at the next ClearSatellites, which reallocates the arrays.
        /// </summary>
        public int iMaximumChannels = 16;
        public int iMaximumGLOChannels = 16;
        public int[] PRN, Elevations, Azimuths;
        public float[] fGPSL1SNRs, fGPSL2SNRs, fGPSL5SNRs;
        public int[] GLOPRN, GLOElevations, GLOAzimuths;
        public float[] fGLOL1SNRs, fGLOL2SNRs, fGLOL5SNRs;
        public int iGPSBars = 1, iGLOBars = 1;
        public int iSatsTracked, iStasAboveMask, iCorrections, iSBASSatellitesTracked, iSBASSatellitesUsed;

        /// <summary>
        /// Reads NMEA 2000 "GNSS satellites in view" (SID, mode, count, then 12 bytes a satellite:
        /// PRN, elevation and azimuth in 1e-4 rad, SNR in 0.01 dB, residual, status).
        /// </summary>
        public void ParseCAN129540(byte[] data)
        {
            // A message without its SID, mode and count bytes returns before the arrays are
            // cleared, so the previous satellites stay.
            if (data == null || data.Length < 3) return;
            ClearSatellites();
            // The loop ends at the stated count or at the last complete 12-byte block, whichever
            // comes first; a short final block is ignored.
            int count = data[2];
            int gps = 0, glo = 0, above = 0, sbas = 0;
            for (int i = 0; i < count && 3 + i * 12 + 12 <= data.Length; i++)
            {
                int at = 3 + i * 12;
                int prn = data[at];
                // Signed 1e-4 rad rounded to whole degrees: raw 7854 is 0.7854 rad, which is 45°.
                int el = (int)Math.Round(BitConverter.ToInt16(data, at + 1) / 10000.0 * 180.0 / Math.PI);
                // Unsigned, so the full circle fits: raw 31416 becomes 180°. SNR raw 4250 becomes
                // 42.5 dB.
                int az = (int)Math.Round(BitConverter.ToUInt16(data, at + 3) / 10000.0 * 180.0 / Math.PI);
                float snr = BitConverter.ToUInt16(data, at + 5) / 100.0f;
                // Counts every satellite in the message with positive elevation, including those
                // dropped because the arrays are full.
                if (el > 0) above++;
                // PRNs 65–96 go to the GLONASS arrays while slots remain. Once those are full, a
                // GLONASS PRN falls to the else branch and is stored in the GPS arrays. Any PRN
                // above 96 is also counted as SBAS.
                if (prn >= 65 && prn <= 96 && glo < iMaximumGLOChannels)
                {
                    GLOPRN[glo] = prn; GLOElevations[glo] = el; GLOAzimuths[glo] = az; fGLOL1SNRs[glo] = snr; glo++;
                }
                else if (gps < iMaximumChannels)
                {
                    if (prn > 96) sbas++;
                    PRN[gps] = prn; Elevations[gps] = el; Azimuths[gps] = az; fGPSL1SNRs[gps] = snr; gps++;
                }
            }
            // Counts only the satellites that were stored, not the count byte.
            iSatsTracked = gps + glo;
            iStasAboveMask = above;
            iSBASSatellitesTracked = sbas;
        }

        /// <summary>
        /// Replaces the arrays rather than zeroing them, so their sizes follow the current
        /// iMaximum* values. Code that kept a reference to an old array will not see later updates.
        /// </summary>
        public void ClearSatellites()
        {
            PRN = new int[iMaximumChannels]; Elevations = new int[iMaximumChannels]; Azimuths = new int[iMaximumChannels];
            fGPSL1SNRs = new float[iMaximumChannels]; fGPSL2SNRs = new float[iMaximumChannels]; fGPSL5SNRs = new float[iMaximumChannels];
            GLOPRN = new int[iMaximumGLOChannels]; GLOElevations = new int[iMaximumGLOChannels]; GLOAzimuths = new int[iMaximumGLOChannels];
            fGLOL1SNRs = new float[iMaximumGLOChannels]; fGLOL2SNRs = new float[iMaximumGLOChannels]; fGLOL5SNRs = new float[iMaximumGLOChannels];
        }
        #endregion

        #region correction services
        public bool bSBAS_AutoMode;
        public int iSBAS_PRN1, iSBAS_PRN2, iSBAS_PRN3;
        public int iSBAS_PRN1_BER, iSBAS_PRN2_BER, iSBAS_PRN3_BER;
        public int iSBAS_PRN1_Az, iSBAS_PRN2_Az, iSBAS_PRN3_Az;
        public int iSBAS_PRN1_Ele, iSBAS_PRN2_Ele, iSBAS_PRN3_Ele;
        public int iSBAS_PRN1_Lon, iSBAS_PRN2_Lon, iSBAS_PRN3_Lon;
        /// <summary>
        /// Rolling history of SBAS bit error rates from ParseRD1. Both lists are appended together
        /// and trimmed together to 100 entries, so index i in one matches index i in the other.
        /// </summary>
        public List<int> lSBASBER1 = new List<int>(), lSBASBER2 = new List<int>();

        public double Omnistar_FreqUsed;
        public int Omnistar_baud, Omnistar_BER;
        public double Omnistar_Longitude, Omnistar_Elevation, Omnistar_Azimuth;

        public int BeaconSS, BeaconSNR, BeaconMTP, BeaconWER;
        public string BeaconFrequency { get; set; }
        public string BeaconBaudrate { get; set; }
        public string BeaconID { get; set; }
        public string BeaconHealth { get; set; }
        public string sBeaconFrequencyMode { get; set; }
        public string sBeaconBaudMode { get; set; }
        #endregion

        #region vector and radio
        public string sUHFRadioVersion, sUHFRadioSerialNumber, sUHFRadioMode;
        public double dUHFRadioFrequency;
        public int iUHFRadioRSSI, iUHFRadioRxByteCount;
        #endregion

        #region settings
        public RxConfig DataRxConfig, OriginalRxConfig;
        public VectorConfig DataVectorConfig, OriginalVectorConfig;
        public PortConfig DataConfigPortA, DataConfigPortB, DataConfigPortC;
        public PortConfig OriginalConfigPortA, OriginalConfigPortB, OriginalConfigPortC;
        public RxConfig FoundRxConfig; public VectorConfig FoundVectorConfig; public PortConfig FoundConfigPortA, FoundConfigPortB, FoundConfigPortC;

        /// <summary>The differential types the receiver includes, as ",SBAS,RTCM3" after "$>JDIFF,INCLUDE".</summary>
        public string GetDiffIncludeString()
        {
            // Order follows these checks, not the order the options were set; with nothing
            // included the result is empty.
            var s = new StringBuilder();
            RxConfig c = DataRxConfig;
            if (c.IncludeSBAS) s.Append(",SBAS");
            if (c.IncludeOmniVBS) s.Append(",OMNIVBS");
            if (c.IncludeOmniHP) s.Append(",OMNIHP");
            if (c.IncludeRTCM2) s.Append(",RTCM2");
            if (c.IncludeEDIF) s.Append(",EDIF");
            if (c.IncludeDFX) s.Append(",DFX");
            if (c.IncludeCMR) s.Append(",CMR");
            if (c.IncludeRTCM3) s.Append(",RTCM3");
            if (c.IncludeROX) s.Append(",ROX");
            return s.ToString();
        }

        /// <summary>The receiver modes that are on, as ",BASE,TUNNEL" after "$>JMODES".</summary>
        public string GetModesString()
        {
            var s = new StringBuilder();
            RxConfig c = DataRxConfig;
            // Each pair is a mode name and its setting text. Only the exact text "YES" counts as
            // on. With only TIMEKEEP and TUNNEL on, the result is ",TIMEKEEP,TUNNEL".
            foreach (var m in new[] { new[] { "BASE", c.BaseMode }, new[] { "FIXLOC", c.FixedLocationMode }, new[] { "FOREST", c.ForestMode },
                new[] { "GLOFIX", c.GlofixMode }, new[] { "GPSONLY", c.GPSOnlyMode }, new[] { "L1ONLY", c.L1OnlyMode }, new[] { "MIXED", c.MixedMode },
                new[] { "NULLNMEA", c.NullNMEAMode }, new[] { "SBASNORTK", c.SBASNoRTKMode }, new[] { "SBASR", c.SBASRMode },
                new[] { "SURETRACK", c.SuretrackMode }, new[] { "TIMEKEEP", c.TimekeepMode }, new[] { "TUNNEL", c.TunnelMode } })
                if (m[1] == "YES") s.Append("," + m[0]);
            return s.ToString();
        }

        /// <summary>Keeps the settings as found on connect: Found, which Disconnect restores, and Original, which the configurator then keeps as the receiver holds them.</summary>
        public void StoreOriginalReceiverConfig()
        {
            // Call this after the connect-time replies have filled Data*, because both sets store
            // whatever Data* holds at that moment; each set comes from its own Copy() call.
            FoundRxConfig = DataRxConfig.Copy(); FoundVectorConfig = DataVectorConfig.Copy();
            FoundConfigPortA = DataConfigPortA.Copy(); FoundConfigPortB = DataConfigPortB.Copy(); FoundConfigPortC = DataConfigPortC.Copy();
            OriginalRxConfig = DataRxConfig.Copy();
            OriginalVectorConfig = DataVectorConfig.Copy();
            OriginalConfigPortA = DataConfigPortA.Copy();
            OriginalConfigPortB = DataConfigPortB.Copy();
            OriginalConfigPortC = DataConfigPortC.Copy();
        }

        /// <summary>Writes the current settings as a .par file: one receiver command a line, ";" starts a comment.</summary>
        public void WriteOutConfigToFile(string fileName)
        {
            // StreamWriter creates the file or overwrites an existing one. The header starts with
            // ';' so a loader reads it as a comment, and $JSAVE is written as the last line after
            // the commands from SerialConfigurator.ConfigCommands.
            using (var w = new StreamWriter(fileName))
            {
                w.WriteLine("; receiver configuration, serial number " + SerialNumber + ", " + DateTime.Now.ToString("yyyy-MM-dd HH:mm", Inv));
                foreach (string cmd in SerialConfigurator.ConfigCommands(this, false))
                    w.WriteLine(cmd);
                w.WriteLine("$JSAVE");
            }
        }
        #endregion

        #region terminal
        private StringBuilder terminal = new StringBuilder();
        /// <summary>
        /// Returns a snapshot taken under the lock, so a reader never sees a half-trimmed buffer.
        /// </summary>
        public string TerminalData { get { lock (terminalLock) return terminal.ToString(); } }

        /// <summary>Adds receiver or program text to the terminal unless it is paused; NMEA data only when verbose.</summary>
        public void AddToTerminalData(string str)
        {
            if (PauseTerminal) return;
            // When verbose output is off, only text starting with "$>" (command replies) gets
            // through. The test looks only at the start of str, so a chunk holding several lines
            // passes or fails as a whole.
            if (!VerboseTerminalEnabled && !str.StartsWith("$>")) return;
            lock (terminalLock)
            {
                terminal.Append(str);
                // Trims from the front: at 60,010 characters the first 10 are removed and the
                // newest 60,000 remain.
                if (terminal.Length > MaxTerminalLength)
                    terminal.Remove(0, terminal.Length - MaxTerminalLength);
            }
        }

        public void ClearTerminalData()
        {
            // Replaces the builder under the same lock that AddToTerminalData and TerminalData
            // use, so neither sees the old builder half-dropped.
            lock (terminalLock) terminal = new StringBuilder();
        }
        #endregion

        /// <summary>Forgets every receiver value, ready for a new connection.</summary>
        public void Initialize()
        {
            // Strings are reset to "" rather than null so that the StartsWith-based properties and
            // display code work before the first replies. Run-mode flags, the terminal text, the
            // bValid* flags and event subscribers are not touched.
            SerialPortName = "";
            FleetNumber = HardwareVersion = ProductionDateCode = DSPVersion = InUseAppFWVersion = "";
            InUseApplicationName = OtherApplicationName = ReceiverEngine = Sysver = ControlVersion = "";
            sN2Kmcode = sN2Kpcode = sN2Kload = sN2Kcert = sN2Kaddress = sN2Kversion = sN2Kmodel = "";
            sUHFRadioVersion = sUHFRadioSerialNumber = sUHFRadioMode = "";
            BeaconFrequency = BeaconBaudrate = BeaconID = BeaconHealth = sBeaconFrequencyMode = sBeaconBaudMode = "";
            sTimeString = "";
            SerialNumber = 0; RxSubscriptionValue = 0; iInUseApplicationNumber = 0;
            Latitude = Longitude = 0; Height = 0; HDOP = VDOP = PDOP = 0;
            fCOG = fSpeed = 0; iARMStatus = iDSPStatus = iDIFFStatus = 0; AgeOfDiff = ReferenceStationID = 0;
            iUTCYear = iUTCMonth = iUTCDay = 0;
            // GLONASS starts authorised and Galileo not.
            AuthorizedGLONASS = true; AuthorizedGalileo = false;
            lSBASBER1.Clear(); lSBASBER2.Clear();
            // Reallocates the satellite arrays at the current channel counts before the settings
            // objects are replaced.
            ClearSatellites();
            DataRxConfig = new RxConfig(); OriginalRxConfig = new RxConfig();
            DataVectorConfig = new VectorConfig(); OriginalVectorConfig = new VectorConfig();
            DataConfigPortA = new PortConfig(); DataConfigPortB = new PortConfig(); DataConfigPortC = new PortConfig();
            OriginalConfigPortA = new PortConfig(); OriginalConfigPortB = new PortConfig(); OriginalConfigPortC = new PortConfig();
        }
    }
}
