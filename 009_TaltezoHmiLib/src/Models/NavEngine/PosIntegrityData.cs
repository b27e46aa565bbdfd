/*
 * Stores the position, error and integrity figures of one navigation engine PVT sample for
 * display. Update fills it by copying each field from an SxSystemPVT and mapping its integrity
 * flag and status codes onto the HMI's own types. The position flags pass through SetFixType into
 * a PositionFixType bitmask, which the boolean constellation and correction properties and
 * StatusDIFF then read. Error ellipse half axes and the EPE are derived on read from the stored
 * deviations and the 2D error. Static helpers turn a reference point ID or a PosVelStatus bitmask
 * into display text.
 */
using System;
using System.Linq;
using Taltezo.Services.DataStructures.DapNavEngine;
using Taltezo.Services.GeoLib;
using Taltezo.Services.DataStructures.DapSwLib;
using Taltezo.Services.AppFramework;

namespace Taltezo.HmiLib.Models.NavEngine
{
    /// <summary>
    /// A subset of data available in SYSTEMPVT data struct
    /// Mainly Usage in PosCheckerControl
    /// </summary>
    public class PosIntegrityData
    {
        /// <summary>
        ///The reference point for which the following data are valid.
        ///Same values as in PosRecord
        /// </summary>
        public enum RefPointID
        {
            NavRefPos,
            Antenna,
            IMU,
            Antenna2,
            AntennaC,
            Undefined
        };

        /// <summary>
        /// Zero until a time is set, and that zero is what IsValid tests.
        /// </summary>
        double timeTag;
        /// <summary>
        /// rms horisontal position error [m]
        /// </summary>
        double epe2d;
        /// <summary>
        /// Horizontal confidence level [m] - Estimated positioning error within a 99.73% probability
        /// </summary>
        double externalReliabilityLimit;

        /// <summary>
        /// Filled from the PVT's computed accuracy, alongside the required limit held in
        /// externalReliabilityLimit.
        /// </summary>
        double externalReliability;

        /// <summary>
        /// Direction of major axis of error ellipse [rad]
        /// </summary>
        double dirMajAxis;
        /// <summary>
        /// Position status indicators -> GPS, Glonass, Galileo...
        /// Eg. Status to show corrections on screen
        /// </summary>
        private PositionFixType pos_fix_type;

        /// <summary>
        /// Set by Update through NEDMUtilities.ConvertSystemStatusFlag from the sample's
        /// position/velocity status flag.
        /// </summary>
        private SensorStatus _PVTSensorStatus;
        /// <summary>
        /// Holds the sample's raw status word cast to PosVelStatus; it has no public setter.
        /// </summary>
        private PosVelStatus _statusPVT;
        private Geog position;
        /// <summary>
        /// Keeps its previous value when Update meets an integrity flag outside the three it maps.
        /// </summary>
        private SystemStatus integrityStatus;
        /// <summary>
        /// Written through DQI, which caps it at 9.
        /// </summary>
        private byte dqi;
        /// <summary>
        /// The estimated position in latitude, longitude and depth.
        /// </summary>
        public Geog Position
        {
          get { return position; }
          set { position = value; }
        }
        /// <summary>
        /// The reference point for which the following data are valid.
        /// </summary>
        public PosIntegrityData.RefPointID ReferencePointID
        {
            // refpoint starts as Antenna and nothing in this class assigns it again, so this reads
            // Antenna on every instance.
            get { return refpoint;}
        }

        /// <summary>
        /// 	The GPS sensor transmission status (if the last sample was valid this time).
        /// </summary>
        public SensorStatus PVTSensorStatus
        {
            get { return _PVTSensorStatus; }
            set { _PVTSensorStatus = value; }
        }

        /// <summary>
        /// Status flags indicating filter status and quality. (UInt32)
        /// Indicator to dim fields in Pos/Speed screen
        /// </summary>
        public PosVelStatus StatusPVT
        {
            // Read-only; only Update fills it.
            get { return _statusPVT; }
        }

        /// <summary>		
        /// Direction of major axis of error ellipse, i.e. 
        /// direction of minimum standard deviation. [rad]
        /// </summary>
        public double DirMajorAxis
        {
            get { return dirMajAxis; }
            set { dirMajAxis = value; }
        }

        /// <summary>
        /// Both deviations start at 10 m, so both half axes read 24.47 m before the first Update.
        /// </summary>
        private double minStd = 10.0, maxStd = 10.0;
        /// <summary>
        /// Minimum standard deviation in heading direction [m] (95% - multiply with 2.447 for RMS error)
        /// </summary>
        public double MinStd
        {
            get { return minStd; }
            set { minStd = value; }
        }

        /// <summary>
        /// Maximum standard deviation in heading direction [m] (95% - multiply with 2.447 for RMS error)
        /// </summary>
        public double MaxStd
        {
            get { return maxStd; }
            set { maxStd = value; }
        }

        /// <summary>
        /// Starts at 99 until Update copies the sample's value.
        /// </summary>
        private float hdop = 99.0f;
        #region Init
        private PosIntegrityData.RefPointID refpoint = RefPointID.Antenna;

        public PosIntegrityData()
        {
           
        }
        #endregion

        public bool IsValid
        {
          // A time tag of zero means no sample has been stored, which is the state of a new
          // instance.
          get { return (timeTag != 0); }
        }
        /// <summary>
        /// Time of last IMU update in sensors (GPS Time).[sec]
        /// </summary>
        public double TimeTag
        {
          get { return timeTag; }
          set { timeTag = value; }
        }
        /// <summary>
        /// Horisontal position error [m]
        /// </summary>
        public double EPE2D
        {
            get { return epe2d; }
            set { epe2d = value; }
        }
        /// <summary>
        /// Acceptable confidence/quality limit [m]
        /// </summary>
        public double ExternalReliabilityLimit
        {
            get { return externalReliabilityLimit; }
            set { externalReliabilityLimit = value; }
        }
        /// <summary>
        /// Confidence/quality level [m]
        /// </summary>
        public double ExternalReliability
        {
            get { return externalReliability; }
            set { externalReliability = value; }
        }
        /// <summary>
        /// Data Quality Indicator: 
        /// 0 - Invalid
        /// 1 - Autonomous (Normal GPS)
        /// 2 - DGPS
        /// 3 - PPS (Precise Positioning Service) 
        /// 4 - RTK (Real Time Kinematic) fixed mode
        /// 5 - Float RTK (5-9 proprietary extensions)
        /// 6 - Estimated (Dead Reckoning)
        /// 7 - Manual input
        /// 8 - Simulator
        /// 9 - Network/Proprietary
        /// </summary>
        public byte DQI
        {
            get { return dqi; }
            // Values above 9 are stored as 9, so 12 becomes 9, while 0 to 9 pass unchanged.
            set { dqi = Math.Min((byte)9, value); }
        }
        /// <summary>
        /// Integrity status of the PVTData (OK, Warning or Alarm)
        /// </summary>
        public SystemStatus IntegrityStatus
        {
            get { return integrityStatus; }
            set { integrityStatus = value; }
        }
        /// <summary>
        /// Minor half axis in error ellipse based on minStd [m] (95%)
        /// </summary>
        public double MinorHalfAxis
        {
            // Scales the standard deviation to the 95% half axis; minStd 2 m gives 4.894 m.
            get { return (minStd * 2.447); }
        }
        /// <summary>
        /// Major half axis in error ellipse based on maxStd [m] (95%)
        /// </summary>
        public double MajorHalfAxis
        {
            // Same scaling as MinorHalfAxis, applied to maxStd.
            get { return (maxStd * 2.447); }
        }
        /// <summary>
        /// Horizontal position error (RMS) [m]
        /// </summary>
        public double EPE
        {
            // Derived on each read from epe2d through NEDMUtilities.SigmaToEPE rather than stored.
            get { return NEDMUtilities.SigmaToEPE(epe2d); }
        }

        public static string RefPointIDToString(RefPointID id)
        {
          RefPointID rp = id;
          // Undefined and any other value fall to the default branch and yield null, so callers
          // must handle a missing label.
          switch (rp)
          {
            case RefPointID.Antenna:
              return "Antenna";
            case RefPointID.Antenna2:
              return "Antenna 2";
            case RefPointID.AntennaC:
              return "Antenna Center";
            case RefPointID.IMU:
              return "IMU";
            case RefPointID.NavRefPos:
              return "NavRefPos";
            default:
              return null;
          }
        }
        /// <summary>
        /// Time of last valid GNSS fix
        /// </summary>
        public double LastValidGNSSFix { get; private set; }

        /// <summary>
        /// Fix time minus the time of the last valid GNSS fix, set only by Update.
        /// </summary>
        public double GNSSFixAge { get; private set; }
        /// <summary>
        /// Updates the properties according to the operators defined in the delegate properties upon construction of the object with respect to the data supplied.
        /// </summary>
        /// <param name="pvt">An SxSystemPVT used as data source</param>
        /// <returns>true when data was successfully set, false otherwise</returns>
        public bool Update(SxSystemPVT pvt)
        {
            // The time tag is taken even when the position is invalid, so IsValid turns true after
            // any Update with a non-zero fix time.
            TimeTag = pvt.dFixTime;
            if (pvt.bValidPosition)
            {
                // Latitude, longitude and height are copied in that order into a new Geog.
                Position = new Geog(pvt.Position.lat, pvt.Position.lon, pvt.Position.hgt);
            }
            else
            {
                // An invalid position is stored as NaN coordinates instead of keeping the previous
                // fix.
                Position = new Geog(Double.NaN, Double.NaN, Double.NaN);
            }
            // Rebuilds the fix type from scratch, so flags absent from this sample are cleared.
            SetFixType(pvt.uiPositionFlags);
            DQI = pvt.btDQI;
            EPE2D = pvt.fEPE2D;
            ExternalReliabilityLimit = pvt.dAccLimit; // Confidence required
            ExternalReliability = pvt.dComputedAcc;
            DirMajorAxis = pvt.HErrorEll.fDirMajorAxis;
            MaxStd = pvt.HErrorEll.fMaxStd;
            MinStd = pvt.HErrorEll.fMinStd;
            LastValidGNSSFix = pvt.dLastValidGnssFix;
            // For example, a fix time of 100.5 s and a last valid fix at 98.0 s give an age of 2.5
            // s.
            GNSSFixAge = pvt.dFixTime - pvt.dLastValidGnssFix;
            // The three known flags map to Safe, Caution and Unsafe; there is no default branch,
            // so any other value leaves IntegrityStatus unchanged.
            switch (pvt.IntegrityFlag)
            {
                case SxIntFlag.Ok:
                    IntegrityStatus = SystemStatus.Safe;
                    break;
                case SxIntFlag.Warning:
                    IntegrityStatus = SystemStatus.Caution;
                    break;
                case SxIntFlag.Alarm:
                    IntegrityStatus = SystemStatus.Unsafe;
                    break;
            }
            _PVTSensorStatus = NEDMUtilities.ConvertSystemStatusFlag(pvt.StatusPosVel);
            // A direct cast keeps every bit of the raw word, including bits with no named
            // PosVelStatus value.
            _statusPVT = (PosVelStatus)pvt.uiPosVelStatus;
            Hdop = pvt.fHdop;
            return true;
          
        }

        /// <summary>
        /// Convert bitmask with position status code to text
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public static string PVTStatusToString(PosVelStatus status)
        {
            // Ok yields an empty string; any other value gets a header line with the status as
            // eight hex digits, followed by one message per set bit.
            string str = "";
            if (status != PosVelStatus.Ok)
            {
                // The header already ends with CRLF, so the first message follows without a
                // separator and later ones are preceded by a comma and CRLF. For example, with
                // GNSS timeout and heading missing both set, the result is the header, "GNSS
                // timeout", a comma and line break, then "Heading missing".
                str = string.Format("PVT Status: {0:X8}h:\r\n", (int)status); 

                // Each bit is tested on its own, so several messages can appear, in the order of
                // these checks.
                if ((status & PosVelStatus.PVST_UNKNOWN) != 0)
                {
                    if (str.Length != 0 && !str.EndsWith("\r\n"))
                        str += ",\r\n";
                    str += "Reduced, invalid due to unknown reason";
                }
                if ((status & PosVelStatus.PVST_GPSTIMEOUT) != 0)
                {
                    if (str.Length != 0 && !str.EndsWith("\r\n"))
                        str += ",\r\n";
                    str += "GNSS timeout";
                }
                if ((status & PosVelStatus.PVST_NODATA) != 0)
                {
                    if (str.Length != 0 && !str.EndsWith("\r\n"))
                        str += ",\r\n";
                    str += "No IMU nor GPS data";
                }
                if ((status & PosVelStatus.PVST_RTKDEV_HIGH) != 0)
                {
                    if (str.Length != 0 && !str.EndsWith("\r\n"))
                        str += ",\r\n";
                    str += "Low RTK position accuracy";
                }
                if ((status & PosVelStatus.PVST_PHASEDEV_HIGH) != 0)
                {
                    if (str.Length != 0 && !str.EndsWith("\r\n"))
                        str += ",\r\n";
                    str += "Too large difference between GNSS velocity and system velocity";
                }
                if ((status & PosVelStatus.PVST_IMUTIMEOUT) != 0)
                {
                    if (str.Length != 0 && !str.EndsWith("\r\n"))
                        str += ",\r\n";
                    str += "IMU timeout";
                }
                if ((status & PosVelStatus.PVST_STARTUP) != 0)
                {
                    if (str.Length != 0 && !str.EndsWith("\r\n"))
                        str += ",\r\n";
                    str += "Low accuracy due to startup";
                }
                if ((status & PosVelStatus.PVST_NOHEAD) != 0)
                {
                    if (str.Length != 0 && !str.EndsWith("\r\n"))
                        str += ",\r\n";
                    str += "Heading missing";
                }
                if ((status & PosVelStatus.PVST_HPOSLIM) != 0)
                {
                    if (str.Length != 0 && !str.EndsWith("\r\n"))
                        str += ",\r\n";
                    str += "Low position accuracy";
                }
                if ((status & PosVelStatus.PVST_HEAD_RP_INVAL) != 0)
                {
                    if (str.Length != 0 && !str.EndsWith("\r\n"))
                        str += ",\r\n";
                    str += "Heading or roll/pitch is invalid";
                }
                if ((status & PosVelStatus.PVST_DGNSSTIMEOUT) != 0)
                {
                    if (str.Length != 0 && !str.EndsWith("\r\n"))
                        str += ",\r\n";
                    str += "GNSS corrections unavailable (timeout)";
                }
                if ((status & PosVelStatus.PVST_GPSONLY) != 0)
                {
                    if (str.Length != 0 && !str.EndsWith("\r\n"))
                        str += ",\r\n";
                    str += "GNSS only mode";
                }
                if ((status & PosVelStatus.PVST_GPSONLY_INVALID) != 0)
                {
                    if (str.Length != 0 && !str.EndsWith("\r\n"))
                        str += ",\r\n";
                    str += "No position";
                }
                if ((status & PosVelStatus.PVST_FILTER_RESET) != 0)
                {
                    if (str.Length != 0 && !str.EndsWith("\r\n"))
                        str += ",\r\n";
                    str += "Filter recently reset";
                }
                if ((status & PosVelStatus.PVST_NO_DGNSS) != 0)
                {
                    if (str.Length != 0 && !str.EndsWith("\r\n"))
                        str += ",\r\n";
                    str += "GNSS corrections unavailable";
                }
                if ((status & PosVelStatus.PVST_BAD_IMUSTATUS) != 0)
                {
                    if (str.Length != 0 && !str.EndsWith("\r\n"))
                        str += ",\r\n";
                    str += "IMU sensor status is invalid";
                }
                if ((status & PosVelStatus.PVST_INVALID_TIME) != 0)
                {
                    if (str.Length != 0 && !str.EndsWith("\r\n"))
                        str += ",\r\n";
                    str += "IMU or system time is invalid";
                }
                if ((status & PosVelStatus.PVST_REJECT_POS) != 0)
                {
                    if (str.Length != 0 && !str.EndsWith("\r\n"))
                        str += ",\r\n";
                    str += "Several GNSS position samples rejected";
                }
                if ((status & PosVelStatus.PVST_REJECT_PHASE) != 0)
                {
                    if (str.Length != 0 && !str.EndsWith("\r\n"))
                        str += ",\r\n";
                    str += "Several GNSS velocity samples rejected";
                }
                if ((status & PosVelStatus.PVST_IMU_LOST_PPS) != 0)
                {
                    if (str.Length != 0 && !str.EndsWith("\r\n"))
                        str += ",\r\n";
                    str += "IMU sensor lost time sync";
                }
                if ((status & PosVelStatus.PVST_OPEN_GATE) != 0)
                {
                    if (str.Length != 0 && !str.EndsWith("\r\n"))
                        str += ",\r\n";
                    str += "No gate test: gate is open";
                }
                if ((status & PosVelStatus.PVST_POS_INOVATION) != 0)
                {
                    if (str.Length != 0 && !str.EndsWith("\r\n"))
                        str += ",\r\n";
                    str += "Too large difference between system position and GNSS position";
                }
                if ((status & PosVelStatus.PVST_INERTIAL) != 0)
                {
                    if (str.Length != 0 && !str.EndsWith("\r\n"))
                        str += ",\r\n";
                    str += "Running on inertial only";
                }
                if ((status & PosVelStatus.PVST_HDOPLIM) != 0)
                {
                    if (str.Length != 0 && !str.EndsWith("\r\n"))
                        str += ",\r\n";
                    str += "HDOP limit exceeded";
                }
                if ((status & PosVelStatus.PVST_INTEGRITY) != 0)
                {
                    if (str.Length != 0 && !str.EndsWith("\r\n"))
                        str += ",\r\n";
                    // Set bits that none of these checks cover show up only in the hex value of
                    // the header.
                    str += "Integrity check";
                }
            }
            return str;
        }

        public bool GPS
        {
            // Each of these flags tests one bit of the mask built by SetFixType.
            get { return ((pos_fix_type & PositionFixType.GPS) != 0); }
        }
        public bool Geo
        {
            // Reports the SBAS flag.
            get { return ((pos_fix_type & PositionFixType.SBAS) != 0); }
        }
        public bool Glonass
        {
            get { return ((pos_fix_type & PositionFixType.Glonass) != 0); }
        }
        public bool DGPS
        {
            get { return ((pos_fix_type & PositionFixType.DGPS) != 0); }
        }
        public bool DGlonass
        {
            get { return ((pos_fix_type & PositionFixType.DGlonass) != 0); }
        }
        public bool XP
        {
            // XP, HP and G2 test their own flags in the same way.
            get { return ((pos_fix_type & PositionFixType.DrametixXP) != 0); }
        }
        public bool HP
        {
            get { return ((pos_fix_type & PositionFixType.DrametixHP) != 0); }
        }
        public bool G2
        {
            get { return ((pos_fix_type & PositionFixType.DrametixG2) != 0); }
        }
        public bool IMU
        {
            get { return ((pos_fix_type & PositionFixType.IMU) != 0); }
        }

        /// <summary>
        /// Position status indicator related to DGPS/DGLONASS
        /// </summary>
        public SystemStatus StatusDIFF
        {
          get {
            // Neither correction gives Unsafe, exactly one (the XOR) gives Caution, and both give
            // Safe. Flags 66 (GPS plus DGPS) set DGPS alone, so the result is Caution.
            if (!DGlonass && !DGPS)
              return SystemStatus.Unsafe;
            if (DGlonass ^ DGPS)
              return SystemStatus.Caution;
            return SystemStatus.Safe;
          }
        }

        public float Hdop
        {
            get { return hdop; }
            set { hdop = value; }
        }

        private bool IsSet(uint ft, uint mask)
        {
          // True only when every bit of mask is set in ft; each mask used in SetFixType is a
          // single bit, so this tests one bit.
          return (ft & mask) == mask;
        }



        public void SetFixType(uint uiPositionFlags)
        {
            // Starts from Unknown and ORs in one PositionFixType value per set input bit.
            this.pos_fix_type = PositionFixType.Unknown;

            // Each test maps one input bit to one type; for example, flags 66 (2 + 64) give GPS
            // and DGPS.
            if (IsSet(uiPositionFlags, 1u))
            {
                this.pos_fix_type |= PositionFixType.Multiref;
            }
            if (IsSet(uiPositionFlags, 2u))
            {
                this.pos_fix_type |= PositionFixType.GPS;
            }
            if (IsSet(uiPositionFlags, 4u))
            {
                this.pos_fix_type |= PositionFixType.Glonass;
            }
            if (IsSet(uiPositionFlags, 8u))
            {
                this.pos_fix_type |= PositionFixType.Galileo;
            }
            if (IsSet(uiPositionFlags, 16u))
            {
                this.pos_fix_type |= PositionFixType.SBAS;
            }
            if (IsSet(uiPositionFlags, 64u))
            {
                this.pos_fix_type |= PositionFixType.DGPS;
            }
            if (IsSet(uiPositionFlags, 128u))
            {
                this.pos_fix_type |= PositionFixType.DGlonass;
            }
            if (IsSet(uiPositionFlags, 256u))
            {
                this.pos_fix_type |= PositionFixType.DGalileo;
            }
            // The tests are not in bit order, but each one only ORs in a value, so the order does
            // not change the result.
            if (IsSet(uiPositionFlags, 32u))
            {
                this.pos_fix_type |= PositionFixType.SBASFilter;
            }
            if (IsSet(uiPositionFlags, 512u))
            {
                this.pos_fix_type |= PositionFixType.DrametixHP;
            }
            if (IsSet(uiPositionFlags, 1024u))
            {
                this.pos_fix_type |= PositionFixType.DrametixXP;
            }
            if (IsSet(uiPositionFlags, 524288u))
            {
                this.pos_fix_type |= PositionFixType.DrametixG2;
            }
            if (IsSet(uiPositionFlags, 2048u))
            {
                this.pos_fix_type |= PositionFixType.RTK_L1;
            }
            if (IsSet(uiPositionFlags, 4096u))
            {
                this.pos_fix_type |= PositionFixType.RTK_L1L2;
            }
            if (IsSet(uiPositionFlags, 131072u))
            {
                this.pos_fix_type |= PositionFixType.IMU;
            }
            if (IsSet(uiPositionFlags, 8192u))
            {
                this.pos_fix_type |= PositionFixType.RTK_IonosphereCompensated;
            }
            if (IsSet(uiPositionFlags, 16384u))
            {
                this.pos_fix_type |= PositionFixType.RTK_WideLane;
            }
            if (IsSet(uiPositionFlags, 32768u))
            {

                this.pos_fix_type |= PositionFixType.RTK_Floatfilter;
            }
        }

        public PositionFixType PosFixType
        {
            // Holds the mask from the last SetFixType call; before any call it has the enum's
            // default value.
            get { return pos_fix_type; }
        }
    }
}
